/*
 * Converts FtpConnectionMode to and from the localised labels that GlobalizationUtils gives for
 * "Active" and "Passive".
 */
using System;
using System.ComponentModel;
using System.Globalization;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.Converters
{
    /// <summary>
    /// Shows an FTP connection mode in a property grid as a localized label and maps that label
    /// back to the enum.
    /// </summary>
    public class FtpConnectionModeConverter : EnumConverter
    {
        /// <summary>
        /// The same instance looks up the labels in both directions, so the text this converter
        /// shows is the text it matches when reading it back.
        /// </summary>
        private GlobalizationUtils _gu = new GlobalizationUtils();
        public FtpConnectionModeConverter()
            : base(typeof(FtpConnectionMode))
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
        {
            if (destinationType == typeof(string) && valueToConvert is FtpConnectionMode)
            {
                if ((FtpConnectionMode)valueToConvert == FtpConnectionMode.Active)
                {
                    return _gu.GetText("Active");
                }
                // Any value other than Active is shown with the Passive label.
                return _gu.GetText("Passive");
            }
            return base.ConvertTo(context, culture, valueToConvert, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
        {
            // Any string other than the localised Active label, and any non-string value, comes
            // back as Passive. It never throws and never falls back to the base converter.
            if (valueToConvert is string && valueToConvert.ToString() == _gu.GetText("Active"))
            {
                return FtpConnectionMode.Active;
            }
            return FtpConnectionMode.Passive;
        }
    }
}

using System;
using System.Globalization;
using System.ComponentModel;
using GalsaDex.Framework.Imaging.Analyzers;

namespace GalsaDex.Framework.Imaging.Converters
{
    /// <summary>
    /// Used to provide user friendly strings for an TransparencyAnswer property
    /// in the UI.
    /// </summary>
    public class TransparencyAnswerConverter : EnumConverter
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TransparencyAnswerConverter()
            : base(typeof(TransparencyAnswer))
        {
        }

        /// <summary>
        /// Handles conversion e.g. TransparencyAnswer to a string.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(TransparencyAnswer))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Handles conversion from a TransparencyAnswer to string.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
        {
            if ((destinationType == typeof(string)) &&
                (valueToConvert is TransparencyAnswer))
            {
                TransparencyAnswer option = (TransparencyAnswer)valueToConvert;

                // Every value other than HasTransparentPixels displays as "No Transparent Pixels".
                if (option == TransparencyAnswer.HasTransparentPixels)
                {
                    // These labels are fixed English text, not translated, and ConvertFrom must
                    // match them exactly.
                    return "Has Transparent Pixels";
                }
                else
                {
                    return "No Transparent Pixels";
                }
            }
            return base.ConvertTo(context, culture, valueToConvert, destinationType);
        }

        /// <summary>
        /// Handles conversion from a string to an TransparencyAnswer.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Handles converting from a string to an TransparencyAnswer.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
        {
            if (valueToConvert is string)
            {
                // The match is exact and case-sensitive; any other text reads back as
                // NoTransparentPixels.
                if (valueToConvert.ToString() == "Has Transparent Pixels")
                {
                    return TransparencyAnswer.HasTransparentPixels;
                }
                else
                {
                    return TransparencyAnswer.NoTransparentPixels;
                }
            }

            // Default
            return TransparencyAnswer.NoTransparentPixels;
        }
    }
}

/*
 * Converts PrintUnits values to display text and back. Both directions look up the same five keys
 * through one GlobalizationUtils instance, so text produced by ConvertTo is recognised by
 * ConvertFrom as long as each lookup returns the same string every time. Unknown values and
 * unmatched text both fall back to Inches instead of raising an error.
 */
using System;
using System.ComponentModel;

using GalsaDex.Framework.Common.Types;
using System.Reflection;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Common.Converters
{
    /// <summary>
    /// Shows PrintUnits values as localised text in property grids and parses that text back into
    /// the enum.
    /// </summary>
    public class PrintUnitsConverter : EnumConverter
    {
        /// <summary>
        /// One lookup helper per converter instance, built from the assembly holding this class;
        /// every conversion asks it for text using the enum member's name as the key.
        /// </summary>
        private GalsaDex.Framework.Common.Globalization.GlobalizationUtils _gu = new GalsaDex.Framework.Common.Globalization.GlobalizationUtils(Assembly.GetExecutingAssembly());

        /// <summary>
        /// Passing PrintUnits to the base lets EnumConverter handle the conversions this class does
        /// not take over itself.
        /// </summary>
        public PrintUnitsConverter()
            : base(typeof(PrintUnits))
        {
        }

        // The following code overrides the EnumConverter to implement
        // display of the PrintUnits Enum values in 
        // localized form.

        public override bool CanConvertTo(ITypeDescriptorContext context,
                                          Type destinationType)
        {
            if (destinationType == typeof(PrintUnits))
            {
                return true;
            }
            // Other destination types are left to EnumConverter to decide.
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
                                         System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Any PrintUnits value not listed below is shown as Inches.
            if ((destinationType == typeof(string)) && (value is PrintUnits))
            {
                // In the following statement, "value" is the Enum to be converted.
                PrintUnits units = (PrintUnits)value;

                // Each branch uses the member's own name as its lookup key; for example, Feet
                // yields whatever _gu.GetText("Feet") returns.
                if (units == PrintUnits.Inches)
                {
                    return _gu.GetText("Inches");
                }
                else if( units == PrintUnits.Feet )
                {
                    return _gu.GetText("Feet");
                }
                else if (units == PrintUnits.Metres)
                {
                    return _gu.GetText("Metres");
                }
                else if (units == PrintUnits.Centimetres)
                {
                    return _gu.GetText("Centimetres");
                }
                else if (units == PrintUnits.Millimetres)
                {
                    return _gu.GetText("Millimetres");
                }
                else
                {
                    return _gu.GetText("Inches");
                }
            }
            // Targets other than string, or values that are not PrintUnits, pass to EnumConverter
            // unchanged.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context,
                                            Type sourceType)
        {
            // Claiming string support lets typed text reach ConvertFrom.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
                                          System.Globalization.CultureInfo culture, object value)
        {
            // Keys are tried in a fixed order and GetText is called again for each comparison, so
            // if two lookups returned the same text, the earlier member wins, with Inches checked
            // first.
            if (value is string)
            {
                // The text must match the current localised name exactly; any unmatched string,
                // and any non-string value, becomes Inches.
                if (value.ToString() == _gu.GetText("Inches"))
                {
                    return PrintUnits.Inches;
                }
                else if (value.ToString() == _gu.GetText("Feet") )
                {
                    return PrintUnits.Feet;
                }
                else if (value.ToString() == _gu.GetText("Metres"))
                {
                    return PrintUnits.Metres;
                }
                else if (value.ToString() == _gu.GetText("Centimetres"))
                {
                    return PrintUnits.Centimetres;
                }
                else if (value.ToString() == _gu.GetText("Millimetres"))
                {
                    return PrintUnits.Millimetres;
                }
                else
                {
                    return PrintUnits.Inches;
                }
            }
            // A null value also lands here, because null is not a string.
            return PrintUnits.Inches;
        }
    }
}

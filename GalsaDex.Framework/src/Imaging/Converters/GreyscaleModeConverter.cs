/*
 * Maps GreyscaleMode values to and from fixed display strings for type-descriptor consumers such
 * as property grids. ConvertTo writes "Averaged" for Averaged and "Colour Corrected" for any other
 * value, and ConvertFrom reads those strings back. Only these two strings round-trip exactly.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.Converters
{
    public class GreyscaleModeConverter : EnumConverter
    {
        public GreyscaleModeConverter()
            : base(typeof(GreyscaleMode))
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(GreyscaleMode))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
        {
            if (destinationType == typeof(string) && valueToConvert is GreyscaleMode)
            {
                GreyscaleMode mode = (GreyscaleMode)valueToConvert;
                // Only Averaged is tested; every other GreyscaleMode value, ColourCorrected
                // included, falls through to "Colour Corrected".
                if (mode == GreyscaleMode.Averaged)
                {
                    return "Averaged";
                }
                return "Colour Corrected";
            }
            // Other destination types, or values that are not a GreyscaleMode, go to
            // EnumConverter's default handling.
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
            if (valueToConvert is string)
            {
                // The match is exact and case-sensitive with no trimming, so "colour corrected" or
                // "Colour Corrected " both yield Averaged.
                if (valueToConvert.ToString() == "Colour Corrected")
                {
                    return GreyscaleMode.ColourCorrected;
                }
                else
                {
                    return GreyscaleMode.Averaged;
                }
            }
            // Non-string input, null included, is not passed to the base converter and becomes
            // Averaged.
            return GreyscaleMode.Averaged;
        }

    }
}

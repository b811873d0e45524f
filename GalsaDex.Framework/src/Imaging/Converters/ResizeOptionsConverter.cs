/*
 * Turns ResizeOptions values into localized phrases for code that works through TypeConverter, and
 * parses those phrases back. ConvertTo passes a fixed English phrase for each value through
 * GlobalizationUtils.GetText. ConvertFrom compares incoming text with the same translated phrases,
 * so a round trip works only while GetText returns identical text both times. Text that matches
 * neither named option, and any non-string input, becomes AlwaysResize.
 */
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.Converters {
    public class ResizeOptionsConverter : System.ComponentModel.EnumConverter {
        /// <summary>
        /// One GlobalizationUtils instance per converter serves both conversion directions.
        /// </summary>
        private GalsaDex.Framework.Common.Globalization.GlobalizationUtils _gu = new GlobalizationUtils();

        public ResizeOptionsConverter() : base(typeof(GalsaDex.Framework.Imaging.Processors.ResizeOptions)) {
        } //ResizeOptionsConverter

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
            // Reports the enum type itself as a valid destination, in addition to what
            // EnumConverter allows.
            if (destinationType == typeof(GalsaDex.Framework.Imaging.Processors.ResizeOptions)) {
                return true;
            } //if
            return base.CanConvertTo (context, destinationType);
        } //CanConvertTo

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert, System.Type destinationType) {
            if (destinationType == typeof(string) && valueToConvert is GalsaDex.Framework.Imaging.Processors.ResizeOptions) {
                GalsaDex.Framework.Imaging.Processors.ResizeOptions value = (GalsaDex.Framework.Imaging.Processors.ResizeOptions) valueToConvert;
                if (value == GalsaDex.Framework.Imaging.Processors.ResizeOptions.OnlyResizeIfTooSmall) {
                    return _gu.GetText("Only Resize If Too Small");
                } else {
                    if (value == GalsaDex.Framework.Imaging.Processors.ResizeOptions.OnlyResizeIfTooBig) {
                        return _gu.GetText("Only Resize If Too Big");
                    } else {
                        // Any value other than the two checked ones, including undefined numeric
                        // values, is shown as the Always Resize text.
                        return _gu.GetText("Always Resize");
                    } //if
                } //if
            } //if
            // Other destination types, or values that are not ResizeOptions, fall back to
            // EnumConverter.
            return base.ConvertTo(context, culture, valueToConvert, destinationType);
        } //ConvertTo

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            } //if
            return base.CanConvertFrom (context, sourceType);
        } //CanConvertFrom

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert) {
            if (valueToConvert is string) {
                // Comparison is exact and case-sensitive against the translated text, so the
                // untranslated English phrase does not match once GetText returns a translation.
                if (valueToConvert.ToString() == _gu.GetText("Only Resize If Too Small")) {
                    return GalsaDex.Framework.Imaging.Processors.ResizeOptions.OnlyResizeIfTooSmall;
                } else {
                    if (valueToConvert.ToString() == _gu.GetText("Only Resize If Too Big")) {
                        return GalsaDex.Framework.Imaging.Processors.ResizeOptions.OnlyResizeIfTooBig;
                    } else {
                        return GalsaDex.Framework.Imaging.Processors.ResizeOptions.AlwaysResize;
                    } //if
                } //if
            } else {
                // Non-string input is not passed to the base class and always yields AlwaysResize.
                return GalsaDex.Framework.Imaging.Processors.ResizeOptions.AlwaysResize;
            } //if
        } //ConvertFrom
    } //ResizeOptionsConverter
} //GalsaDex.Framework.Imaging.Converters

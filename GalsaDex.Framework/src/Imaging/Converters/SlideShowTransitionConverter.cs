/*
 * Converts SlideShowTransition values to and from fixed English display phrases for code that goes
 * through TypeConverter. ConvertTo and ConvertFrom use the same three literal strings, so each
 * named value round-trips unchanged. Any unrecognised value or text falls back to Cut.
 */
namespace GalsaDex.Framework.Imaging.Converters {
    public class SlideShowTransitionConverter : System.ComponentModel.EnumConverter {
        public SlideShowTransitionConverter() : base(typeof(Processors.SlideShowTransition)) {
        } //SlideShowTransitionConverter

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
            // Reports the enum type itself as a valid destination, in addition to what
            // EnumConverter allows.
            if (destinationType == typeof(Processors.SlideShowTransition)) {
                return true;
            } //if
            return base.CanConvertTo (context, destinationType);
        } //CanConvertTo

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert, System.Type destinationType) {
            if (destinationType == typeof(string) && valueToConvert is Processors.SlideShowTransition) {
                Processors.SlideShowTransition value = (Processors.SlideShowTransition) valueToConvert;
                if (value == Processors.SlideShowTransition.CrossFade) {
                    return "Cross Fade";
                } else {
                    if (value == Processors.SlideShowTransition.FadeToBlack) {
                        return "Fade To Black";
                    } else {
                        // Any value besides CrossFade and FadeToBlack, including undefined numeric
                        // values, is shown as Cut.
                        return "Cut";
                    } //if
                } //if
            } //if
            // Other destination types, or values that are not SlideShowTransition, go to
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
                // Matching uses ordinal string equality, so "cross fade" or text with extra spaces
                // falls through to Cut.
                if (valueToConvert.ToString() == "Cross Fade") {
                    return Processors.SlideShowTransition.CrossFade;
                } else {
                    if (valueToConvert.ToString() == "Fade To Black") {
                        return Processors.SlideShowTransition.FadeToBlack;
                    } else {
                        return Processors.SlideShowTransition.Cut;
                    } //if
                } //if
            } else {
                // Non-string input skips EnumConverter and returns Cut.
                return Processors.SlideShowTransition.Cut;
            } //if
        } //ConvertFrom
    } //SlideShowTransitionConverter
} //GalsaDex.Framework.Imaging.Converters

/*
 * Turns WebsiteGalleryIfExistingMode values into display text and turns that text back into
 * values, so a property grid can show and edit the mode as a string. Both directions get their
 * text from the same GlobalizationUtils lookup, so a value only survives a round trip if GetText
 * returns the same string each time for a key. Any text or input that matches neither add mode
 * becomes Overwrite.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.Converters
{
    /// <summary>
    /// Used to provide user friendly strings for an WebsiteGalleryIfExistingMode property
    /// in the UI.
    /// </summary>
    public class WebsiteGalleryIfExistingModeConverter : EnumConverter
    {
        /// <summary>
        /// One lookup instance per converter, shared by ConvertTo and ConvertFrom so that the text
        /// shown and the text parsed come from the same source.
        /// </summary>
        GlobalizationUtils _gu = new GlobalizationUtils();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public WebsiteGalleryIfExistingModeConverter()
            : base(typeof(WebsiteGalleryIfExistingMode))
        {
        }

        /// <summary>
        /// Handles conversion e.g. WebsiteGalleryIfExistingMode to a string.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(WebsiteGalleryIfExistingMode))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Handles conversion from a WebsiteGalleryIfExistingMode to string.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
        {
            if ((destinationType == typeof(string)) &&
                (valueToConvert is WebsiteGalleryIfExistingMode))
            {
                WebsiteGalleryIfExistingMode option = (WebsiteGalleryIfExistingMode)valueToConvert;

                if (option == WebsiteGalleryIfExistingMode.AddImagesToEnd)
                {
                    return _gu.GetText("Add images to the end");
                }
                else if (option == WebsiteGalleryIfExistingMode.AddImagesToStart)
                {
                    return _gu.GetText("Add images to the start");
                }
                else
                {
                    // Every value other than the two add modes falls here, including Overwrite
                    // itself and any undefined numeric value cast to the enum.
                    return _gu.GetText("Overwrite");
                }
            }
            // Other destination types, or values that are not this enum, go to the EnumConverter
            // base handling.
            return base.ConvertTo(context, culture, valueToConvert, destinationType);
        }

        /// <summary>
        /// Handles conversion from a string to an WebsiteGalleryIfExistingMode.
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
        /// Handles converting from a string to an WebsiteGalleryIfExistingMode.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
        {
            // Non-string input, null included, skips this block and returns Overwrite without
            // consulting the base converter.
            if (valueToConvert is string)
            {
                // This is an exact, case-sensitive comparison, so text that differs only in case
                // or spacing does not match and ends up as Overwrite.
                if (valueToConvert.ToString() == _gu.GetText("Add images to the end"))
                {
                    return WebsiteGalleryIfExistingMode.AddImagesToEnd;
                }
                else if (valueToConvert.ToString() == _gu.GetText("Add images to the start"))
                {
                    return WebsiteGalleryIfExistingMode.AddImagesToStart;
                }
                else
                {
                    // For example, an empty string and the Overwrite text both reach this line.
                    return WebsiteGalleryIfExistingMode.Overwrite;
                }
            }

            // Default
            return WebsiteGalleryIfExistingMode.Overwrite;
        }
    }
}

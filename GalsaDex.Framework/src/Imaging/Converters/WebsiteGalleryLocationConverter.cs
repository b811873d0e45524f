/*
 * Maps WebsiteGalleryLocation values to and from localised display text for type-descriptor
 * consumers such as property grids. Both directions look up the same two keys through one
 * GlobalizationUtils instance. ConvertFrom recognises what ConvertTo wrote only while GetText
 * keeps returning the same text for a key. Any input not recognised as the remote text falls back
 * to LocalFolder.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.Converters
{
    public class WebsiteGalleryLocationConverter : EnumConverter
    {
        /// <summary>
        /// One instance per converter serves every lookup. The culture argument of ConvertTo and
        /// ConvertFrom is never passed to it.
        /// </summary>
        private GlobalizationUtils _gu = new GlobalizationUtils();
        public WebsiteGalleryLocationConverter()
            : base(typeof(WebsiteGalleryLocation))
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(WebsiteGalleryLocation))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
        {
            if (destinationType == typeof(string) && valueToConvert is WebsiteGalleryLocation)
            {
                WebsiteGalleryLocation webType = (WebsiteGalleryLocation)valueToConvert;
                // Only LocalFolder is tested; any other value is shown with the remote FTP text.
                if (webType == WebsiteGalleryLocation.LocalFolder)
                {
                    return _gu.GetText("Local Folder");
                }
                return _gu.GetText("Remote FTP Folder");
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
            if (valueToConvert is string)
            {
                // The input is compared with the translated text, not the key, using exact ordinal
                // equality. Any other string becomes LocalFolder.
                if (valueToConvert.ToString() == _gu.GetText("Remote FTP Folder"))
                {
                    return WebsiteGalleryLocation.RemoteFTPFolder;
                }
                else
                {
                    return WebsiteGalleryLocation.LocalFolder;
                }
            }
            // Non-string input, null included, skips the base converter and yields LocalFolder.
            return WebsiteGalleryLocation.LocalFolder;
        }

    }
}

using System;
using System.ComponentModel;
using System.Globalization;

using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.Converters
{
    /// <summary>
    /// Provides a type converter to convert ResizeType values to and from a string.
    /// </summary>
    public class ResizeTypeConverter : EnumConverter
    {
        private GlobalizationUtils _gu = new GlobalizationUtils();

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public ResizeTypeConverter()
            : base(typeof(ResizeType))
        {
        } // ResizeTypeConverter
        #endregion

        #region Type Converter Overrides
        /// <summary>
        /// Gets a value indicating whether this converter can convert an object in the specified source type to the native type of the converter. 
        /// </summary>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context. </param><param name="destinationType">A <see cref="T:System.Type"></see> that represents the type you wish to convert to. </param>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(ResizeType))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        } // CanConvertTo

        /// <summary>
        /// Converts the given value object to the specified type.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that represents the converted value.
        /// </returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param><param name="culture">A <see cref="T:System.Globalization.CultureInfo"></see>. If null is passed, the current culture is assumed.</param><param name="value">The <see cref="T:System.Object"></see> to convert.</param><param name="destinationType">The <see cref="T:System.Type"></see> to convert the <paramref name="value"></paramref> parameter to.</param><exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception><exception cref="T:System.ArgumentNullException">The <paramref name="destinationType"></paramref> parameter is null.</exception>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
        {
            if (destinationType == typeof(string) && valueToConvert is ResizeType)
            {
                ResizeType resizeType = (ResizeType)valueToConvert;

                if (resizeType == ResizeType.Screen)
                {
                    return _gu.GetText("Screen");
                }
                else if (resizeType == ResizeType.Print)
                {
                    return _gu.GetText("Print");
                }
                else
                {
                    return _gu.GetText("Screen");
                }
            }

            return base.ConvertTo(context, culture, valueToConvert, destinationType);
        } // ConvertTo

        /// <summary>
        /// Gets a value indicating whether this converter can convert an object from the specified source type to the native type of the converter. 
        /// </summary>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context. </param><param name="sourceType">A <see cref="T:System.Type"></see> that represents the type you wish to convert from. </param>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        } // CanConvertFrom

        /// <summary>
        /// Converts the given object to the native type of the converter.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that represents the converted value.
        /// </returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param><param name="culture">The <see cref="T:System.Globalization.CultureInfo"></see> to use as the current culture.</param><param name="value">The <see cref="T:System.Object"></see> to convert.</param><exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
        {
            if (valueToConvert is string)
            {
                if (valueToConvert.ToString() == _gu.GetText("Screen"))
                {
                    return ResizeType.Screen;
                }
                else if (valueToConvert.ToString() == _gu.GetText("Print"))
                {
                    return ResizeType.Print;
                }
                else
                {
                    return ResizeType.Screen;
                }
            }

            return ResizeType.Screen;
        } // ConvertFrom
        #endregion
    } // ResizeTypeConverter
} // GalsaDex.Framework.Imaging.Converters namespace

using System;
using System.ComponentModel;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Converts a RotateMode enumeration to display friendly strings.
	/// </summary>
	public class RotateModeConverter : EnumConverter
	{
		private GlobalizationUtils _gu = new GlobalizationUtils();

		/// <summary>
		/// Default constructor for RotateMode converter.
		/// </summary>
		public RotateModeConverter() : base(typeof(RotateMode))
		{
		}

		/// <summary>
		/// Overrides base CanConvertTo and will indicate that this converter supports converting an <see cref="RotateMode"/> to a string.
		/// </summary>
		/// <param name="context">Supplies the context information.</param>
		/// <param name="destinationType">Indicates whether this is a target type that can receive <see cref="RotateMode"/>.</param>
		/// <returns>True if the conversion can be done, false otherwise.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// This also reports true for RotateMode as a target type, in addition to the string
			// conversion handled in ConvertTo.
			if(destinationType == typeof(RotateMode))
			{
				return true;
			}
		
			return base.CanConvertTo (context, destinationType);
		}

		/// <summary>
		/// Overrides base ConvertTo and will convert an <see cref="RotateMode"/> to a string.
		/// </summary>
		/// <param name="context">Supplies the context information.</param>
		/// <param name="culture">The culture to represent the size in.</param>
		/// <param name="valueToConvert">The value to convert.</param>
		/// <param name="destinationType">The target type to convert the value to.</param>
		/// <returns>The converted value as an object.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert, Type destinationType)
		{
			if(destinationType == typeof(string) && valueToConvert is RotateMode)
			{
				RotateMode rotateMode = (RotateMode)valueToConvert;
		
				// Any value other than Auto, including undefined enum values, is shown as
				// "Manual".
				if(rotateMode == RotateMode.Auto)
				{
					return _gu.GetText("Auto");
				}
				else
				{
					return _gu.GetText("Manual");
				}
			}
			return base.ConvertTo (context, culture, valueToConvert, destinationType);
		}

		/// <summary>
		/// Overrides base CanConvertFrom and will indicate that this converter supports converting a string to an <see cref="RotateMode"/>.
		/// </summary>
		/// <param name="context">Supplies the context information.</param>
		/// <param name="sourceType">Indicates whether the source type is one that can be converted to an <see cref="RotateMode"/>.</param>
		/// <returns>True if the conversion can be done, false otherwise.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if(sourceType == typeof(string))
			{
				return true;
			}
		
			return base.CanConvertFrom (context, sourceType);
		}

		/// <summary>
		/// Overrides base ConvertFrom and will convert a string to an <see cref="RotateMode"/>.
		/// </summary>
		/// <param name="context">Supplies the context information.</param>
		/// <param name="culture">The culture to represent the size in.</param>
		/// <param name="valueToConvert">The value to convert.</param>
		/// <returns>The converted value as an object.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert)
		{
			if(valueToConvert is string)
			{
				// The text is compared with the localised label for the current culture, so only
				// that exact text maps to Auto.
				if(valueToConvert.ToString() == _gu.GetText("Auto"))
				{
					return RotateMode.Auto;
				}
				else
				{
					return RotateMode.Manual;
				}
			}
			// Any string that is not Auto, and any value that is not a string, becomes Manual;
			// this never throws.
			return RotateMode.Manual;
		}

	}
}

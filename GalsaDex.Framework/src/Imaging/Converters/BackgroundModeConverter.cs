/*
 * Lets property grids and other type-descriptor users show a BackgroundMode as a localized label
 * and read that label back. Both directions use the same GlobalizationUtils lookup, so a label
 * written by ConvertTo matches the text that ConvertFrom compares against.
 */
using System;
using System.ComponentModel;
using System.Globalization;	

using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Convert the background mode enum from english text to values and back.
	/// </summary>
	public class BackgroundModeConverter : EnumConverter
	{
		/// <summary>
		/// Supplies the localized labels for both ConvertTo and ConvertFrom.
		/// </summary>
		GlobalizationUtils _gu = new GlobalizationUtils();

		public BackgroundModeConverter() : base(typeof(BackgroundMode))
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(BackgroundMode))
			{
				return true;
			}

			return base.CanConvertTo (context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType) 
		{
			if (destinationType == typeof(string) && valueToConvert is BackgroundMode)
			{
				BackgroundMode val=(BackgroundMode)valueToConvert;
				// Only Colour is tested, so every other enum value is labelled as Image.
				if (val == BackgroundMode.Colour)
				{
					return _gu.GetText("Colour");
				}
				else
				{
					return _gu.GetText("Image");
				}
			}

			return base.ConvertTo(context, culture, valueToConvert, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			if(sourceType == typeof(string))
			{
				return true;
			}
			
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert) 
		{
			if(valueToConvert is string)
			{
				// Exact, case-sensitive match against the localized Image label; any other string,
				// including an empty one, becomes Colour.
				if( valueToConvert.ToString() == _gu.GetText("Image"))
				{
					return BackgroundMode.Image;
				}
				else
				{
					return BackgroundMode.Colour;
				}
			}
			
			// Non-string input does not reach the base converter and defaults to Colour.
			return BackgroundMode.Colour;
		}

	}
}

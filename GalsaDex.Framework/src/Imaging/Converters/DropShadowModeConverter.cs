/*
 * Maps DropShadowMode values to fixed English labels for display and parses those labels back,
 * with no localization lookup. ConvertTo and ConvertFrom use the same two literals, so changing a
 * label means editing it in both methods.
 */
using System;
using System.ComponentModel;
using System.Globalization;	

using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Convert the DropShadowMode enum from english text to values and back.
	/// </summary>
	public class DropShadowModeConverter : EnumConverter
	{
		public DropShadowModeConverter() : base(typeof(DropShadowMode))
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(DropShadowMode))
			{
				return true;
			}

			return base.CanConvertTo (context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType) 
		{
			if (destinationType == typeof(string) && valueToConvert is DropShadowMode)
			{
				DropShadowMode val=(DropShadowMode)valueToConvert;
				// Any value other than UseImageBounds gets the transparency-mask label.
				if (val == DropShadowMode.UseImageBounds)
				{
					return "Use Image Bounds";
				}
				else
				{
					return "Use Transparency Mask";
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
				// Ordinal, case-sensitive comparison: "use image bounds" or any unknown text
				// yields UseTransparencyMask.
				if( valueToConvert.ToString() == "Use Image Bounds")
				{
					return DropShadowMode.UseImageBounds;
				}
				else
				{
					return DropShadowMode.UseTransparencyMask;
				}
			}
			
			// Non-string input returns UseImageBounds without consulting the base converter,
			// unlike the string path, whose fallback is UseTransparencyMask.
			return DropShadowMode.UseImageBounds;
		}

	}
}

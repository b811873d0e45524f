/*
 * Maps BorderMode values to and from localized display text, such as for a property grid.
 * ConvertTo looks up text through the GlobalizationUtils instance, and ConvertFrom compares an
 * incoming string against the same lookup. A round trip therefore holds only while both lookups
 * return the same text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;


namespace GalsaDex.Framework.Imaging.Converters
{
	public class BorderModeConverter : EnumConverter
	{
		#region Private Variables
		/// <summary>
		/// Text source shared by both conversion directions.
		/// </summary>
		private GlobalizationUtils _gu = new GlobalizationUtils();
		#endregion
		
		
		#region Constructors
		public BorderModeConverter() : base(typeof(BorderMode))
		{
		}
		#endregion
		
		#region CanConvertTo
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(BorderMode))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		#endregion
		
		#region ConvertTo
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
		{
			if (destinationType == typeof(String) 
				&& valueToConvert is BorderMode)
			{
				BorderMode mode = (BorderMode)valueToConvert;
				
				// Every value other than Colour is shown with the "Image" text.
				if (mode == BorderMode.Colour)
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
		#endregion
		
		#region CanConvertFrom
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}
		#endregion
		
		#region ConvertFrom
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
		{
			if (valueToConvert is string)
			{
				// Exact, case-sensitive match against the localized "Image" text; any other
				// string, including the "Colour" text or an empty string, yields Colour.
				if (valueToConvert.ToString() == _gu.GetText("Image"))
				{
					return BorderMode.Image;
				}
				else
				{
					return BorderMode.Colour;
				}
			}
			
			// Non-string input falls back to Colour instead of reaching the base converter.
			return BorderMode.Colour;
		}
		#endregion
	}
}

/*
 * Shows ResizeMode values as readable English labels and parses those labels back, through the
 * TypeConverter model that EnumConverter belongs to. ConvertTo maps each named mode to a fixed
 * label, and ConvertFrom matches the same labels back, so the strings in the two methods must stay
 * identical for a value to round-trip; for example, BestFitAndPad becomes "Best Fit with Padding"
 * and back again. Anything it does not recognise falls back to the best-fit mode instead of
 * raising an error.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Summary description for ResizeModeConverter.
	/// </summary>
	public class ResizeModeConverter : EnumConverter
	{
		private GlobalizationUtils _gu = new GlobalizationUtils(); 
	

		/// <summary>
		/// Passing the enum type to EnumConverter lets the base class handle every conversion not
		/// overridden here, such as conversions to or from types other than string.
		/// </summary>
		public ResizeModeConverter(): base(typeof(ResizeMode))
		{
			
		}
	
		/// <summary>
		/// Overrides CanConvertTo
		/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType==typeof(ResizeMode))
			{
				return true;
			}
			return base.CanConvertTo (context, destinationType);
		}
		/// <summary>
		/// Override ConvertTo method
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="valueToConvert"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
		{
			// Only a string target with a ResizeMode value gets a custom label; every other target
			// goes to the base EnumConverter.
			if (destinationType==typeof(string)&& valueToConvert is ResizeMode)
			{
				switch ((ResizeMode)valueToConvert)
				{
					case ResizeMode.BestFit:
						return "Best Fit";
					case ResizeMode.BestFitAndPad :
						return "Best Fit with Padding";
					case ResizeMode.CropFit :
						return "Crop Fit";
					case ResizeMode.Exact :
						return "Exact Size";
					case ResizeMode.FixedHeight :
						return "Fixed Height";
					case ResizeMode.FixedWidth :
						return "Fixed Width";
					// A value outside the named members, such as an integer cast to ResizeMode, is
					// shown as "Best Fit".
					default :
						return "Best Fit";
				}
			}
			return base.ConvertTo (context, culture, valueToConvert, destinationType);
		}

		/// <summary>
		/// Overrides the CanConvertFrom method
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceType"></param>
		/// <returns></returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Accepting string input lets ConvertFrom receive the labels that ConvertTo produces.
			if (sourceType==typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom (context, sourceType);
		}
		/// <summary>
		/// Overrides the ConvertFrom method
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="valueToConvert"></param>
		/// <returns></returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
		{
			
			if (valueToConvert is string)
			{
				// The comparisons are exact and case-sensitive, so "best fit", or a label with
				// extra spaces, is not matched and falls through to the final else.
				if (valueToConvert.ToString()=="Best Fit")
				{
					return ResizeMode.BestFit;
				}
				else if (valueToConvert.ToString()=="Best Fit with Padding")
				{
					return ResizeMode.BestFitAndPad ;
				}	
				else if(valueToConvert.ToString()=="Crop Fit")
				{
					return ResizeMode.CropFit;
				}
				else if(valueToConvert.ToString()=="Exact Size")
				{
					return ResizeMode.Exact;
				}
				else if(valueToConvert.ToString()=="Fixed Width")
				{
					return ResizeMode.FixedWidth;
				}
				else if(valueToConvert.ToString()=="Fixed Height")
				{
					return ResizeMode.FixedHeight;
				}
				else
				{
					return ResizeMode.BestFit;
				}
			}
			// Non-string input, including null, is not passed to the base converter and always
			// yields BestFit.
			return ResizeMode.BestFit;
		}
	}
}

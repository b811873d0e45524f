/*
 * Converts CropMode values to and from display strings for property grids and other type
 * descriptor users. It matches on the text that GetText returns for "Crop By Amount" and "Crop To
 * Size", and other conversions fall through to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.Converters
{ 
	public class CropModeConverter : EnumConverter
	{
		GlobalizationUtils _gu = new GlobalizationUtils();

		public CropModeConverter() : base(typeof(CropMode))
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
		  if (destinationType == typeof(CropMode))
		  {
			return true;
		  }
		  return base.CanConvertTo(context, destinationType);
		}
 
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType) 
		{
		  //Convert from CropMode to a string
		  if ((destinationType == typeof(string)) && (valueToConvert is CropMode))
		  {
              CropMode cm = (CropMode)valueToConvert;
			  // Any value other than CropByAmount, including an undefined value cast to CropMode,
			  // maps to the "Crop To Size" text.
			  if (cm == CropMode.CropByAmount)
				return _gu.GetText("Crop By Amount");
			  else
				return _gu.GetText("Crop To Size");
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
			  // This is an exact comparison with the current GetText result, so any other string,
			  // including an empty one, yields CropToSize.
			  if (valueToConvert.ToString() == _gu.GetText("Crop By Amount"))
			  {
				  return CropMode.CropByAmount;
			  }
			  else
			  {
				  return CropMode.CropToSize;
			  }
		  }
		  // Non-string input, including null, is not handed to the base converter and always
		  // yields CropByAmount.
		  return CropMode.CropByAmount;
		}
	}
}

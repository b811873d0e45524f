using System;
using System.ComponentModel;
using System.Globalization;

using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Converts string to SupportedFormat
	/// </summary>
	public class SupportedFormatConverter : TypeConverter
	{
		/// <summary>
		/// List of supported formats
		/// </summary>
		private SupportedFormats _formats = new SupportedFormats();

		/// <summary>
		/// Constructor
		/// </summary>
		public SupportedFormatConverter()
		{
		}

		/// <summary>
		/// Can the converter convert to the destination type
		/// </summary>
		/// <param name="context">The context of this operation</param>
		/// <param name="destinationType">The type that we will convert this type to</param>
		/// <returns>True if its possible to perform the conversion</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Claims it can convert to SupportedFormat, but ConvertTo only handles conversion to
			// string; other destinations go to the base class.
			if (destinationType == typeof(SupportedFormat))
			{
				return true;
			}
			
			return base.CanConvertTo (context, destinationType);
		}

		/// <summary>
		/// Converts the given value to the destination type
		/// </summary>
		/// <param name="context">The context for this conversion</param>
		/// <param name="culture">Culture we are performing this conversion under</param>
		/// <param name="valueToConvert">The value that we will convert</param>
		/// <param name="destinationType">The destination type of the conversion</param>
		/// <returns>The converted value</returns>
		public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)  
		{
			// Uses the format's display name, which ConvertFrom matches again, so the two must
			// produce the same text.
			if(destinationType == typeof(String) && valueToConvert is SupportedFormat) 
			{
				SupportedFormat format = (SupportedFormat) valueToConvert;

				// return the format name
				return format.ToString();
			}

			return base.ConvertTo (context, culture, valueToConvert, destinationType);
		}

		/// <summary>
		/// Can the converter convert from a source type
		/// </summary>
		/// <param name="context">The context of the conversion</param>
		/// <param name="sourceType">The source type</param>
		/// <returns>True if its possible to convert from sourceType to the type handled by this converter</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)     
		{       
			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom (context, sourceType);
		}

		/// <summary>
		/// Converts the valueToConvert to the type of this converter
		/// </summary>
		/// <param name="context">The context of the conversion</param>
		/// <param name="culture">The culture this convertion should be performed using</param>
		/// <param name="valueToConvert">The value to convert</param>
		/// <returns>The converted value</returns>
		public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)  
		{
			// Finds the format by an exact, case-sensitive display name among the formats that
			// pass the override list. When two formats share a name, as the two Canon raw formats
			// do, the first one is returned.
			if (valueToConvert is string)
			{
				// find the matching format
				foreach(SupportedFormat format in _formats.Formats)
				{
					if (format.ToString() == valueToConvert.ToString())
					{
						return format;
					}
				}
			}

			// Unknown names and values that are not strings return null instead of throwing.
			return null;
		}
	}
}

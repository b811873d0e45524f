/*
 * Turns RotateDirection values into localized display text and back, with both directions going
 * through the same GlobalizationUtils lookups so that a round trip matches. ConvertTo maps
 * Clockwise to the localized "Clockwise" text and any other value to "Anti-clockwise", while
 * ConvertFrom checks a string only against the localized "Clockwise" text.
 */
using System;
using System.ComponentModel;

using GalsaDex.Framework.Common.Globalization;

using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Class that converts RotateDirection enumerations to strings
	/// </summary>
	public class RotateDirectionConverter : EnumConverter
	{
		private GlobalizationUtils _gu = new GlobalizationUtils();

		/// <summary>
		/// Constructor
		/// </summary>
		public RotateDirectionConverter() : base(typeof(RotateDirection))
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(RotateDirection))
			{
				return true;
			}
			
			return base.CanConvertTo (context, destinationType);
		}

		public override object ConvertTo (ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert, Type destinationType)  
		{
			if(destinationType == typeof(string) && valueToConvert is RotateDirection) 
			{
				RotateDirection direction = (RotateDirection) valueToConvert;
				
				// Any value other than Clockwise, including an undefined integer cast to
				// RotateDirection, gets the anti-clockwise text.
				if (direction == RotateDirection.Clockwise)
					return _gu.GetText("Clockwise");
				else
					return _gu.GetText("Anti-clockwise");
			}

			return base.ConvertTo (context, culture, valueToConvert, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)     
		{       
			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom (context, sourceType);
		}

		public override object ConvertFrom (ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert)  
		{
			if (valueToConvert is string)
			{
				// The match is exact and case-sensitive, so "clockwise" or text from another
				// culture gives AntiClockwise.
				if (valueToConvert.ToString() == _gu.GetText("Clockwise"))
				{
					return RotateDirection.Clockwise;
				}
				else
				{
					return RotateDirection.AntiClockwise;
				}
			}

			// Input that is not a string does not go to the base converter; it yields
			// AntiClockwise.
			return RotateDirection.AntiClockwise;
		}
	}
}

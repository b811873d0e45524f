/*
 * Maps EnlargeCanvasMode values to and from localized display text in the same way as the border
 * mode converter. ConvertTo picks a GetText phrase for each value, and ConvertFrom matches an
 * incoming string against the "Enlarge By Amount" phrase only.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;


namespace GalsaDex.Framework.Imaging.Converters
{
	public class EnlargeCanvasModeConverter : EnumConverter
	{
		#region Private Variables
		/// <summary>
		/// The same instance supplies text for both directions, which keeps display and parse
		/// strings in step.
		/// </summary>
		private GlobalizationUtils _gu = new GlobalizationUtils();
		#endregion
		
		
		#region Constructors
		public EnlargeCanvasModeConverter() : base(typeof(EnlargeCanvasMode))
		{
		}
		#endregion
		
		#region CanConvertTo
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// A string destination, which ConvertTo handles, is left to the base converter's
			// answer.
			if (destinationType == typeof(EnlargeCanvasMode))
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
				&& valueToConvert is EnlargeCanvasMode)
			{
				EnlargeCanvasMode mode = (EnlargeCanvasMode)valueToConvert;
				
				// Any value other than EnlargeByAmount, such as EnlargeToSize, is shown as
				// "Enlarge To Size".
				if (mode == EnlargeCanvasMode.EnlargeByAmount)
				{
					return _gu.GetText("Enlarge By Amount");
				}
				else
				{
					return _gu.GetText("Enlarge To Size");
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
				// Only an exact, case-sensitive match to the localized "Enlarge By Amount" text
				// gives EnlargeByAmount; every other string, even an empty one, gives
				// EnlargeToSize.
				if (valueToConvert.ToString() == _gu.GetText("Enlarge By Amount"))
				{
					return EnlargeCanvasMode.EnlargeByAmount;
				}
				else
				{
					return EnlargeCanvasMode.EnlargeToSize;
				}
			}
			
			// Non-string input yields EnlargeByAmount, so this fallback differs from the one for
			// unmatched strings.
			return EnlargeCanvasMode.EnlargeByAmount;
		}
		#endregion
	}
}

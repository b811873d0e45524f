/*
 * Maps ScreenUnits values to and from localized display text. ConvertTo gives the text keyed
 * "Percent" for Percent and the text keyed "Pixels" for any other value. ConvertFrom compares
 * against the same "Percent" text, so both directions must use one lookup for a value to survive a
 * round trip.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Reflection;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.Types;

namespace GalsaDex.Framework.Common.Converters
{
	public class ScreenUnitsConverter : EnumConverter
	{
		#region Private Variables
		/// <summary>
		/// Text lookup bound to this assembly, shared by ConvertTo and ConvertFrom.
		/// </summary>
		private GlobalizationUtils _gu = new GlobalizationUtils (Assembly.GetExecutingAssembly());
		#endregion

		public ScreenUnitsConverter() : base(typeof(ScreenUnits))
		{ 
		}

		#region Type Conversion
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof (ScreenUnits))
				return true;
			else
				return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof (string) && value is ScreenUnits)
			{
				ScreenUnits source = (ScreenUnits)value;
				if (source == ScreenUnits.Percent)
				{
					return _gu.GetText("Percent");
				}
				else
				{
					return _gu.GetText("Pixels");
				}
			}
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof (string))
				return true;
			 else
					return base.CanConvertFrom(context, sourceType);
		}
		/// <summary>
		/// Only an exact match with the current "Percent" text gives Percent; any other string, a
		/// null or a non-string value falls back to Pixels instead of throwing.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				if (value.ToString() == _gu.GetText("Percent"))
					return ScreenUnits.Percent;
				else
					return ScreenUnits.Pixels;
			}
			else
				return ScreenUnits.Pixels;
		}
		#endregion
	}
}

using System;
using System.ComponentModel;
using System.Globalization;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.IO;

namespace GalsaDex.Framework.Imaging.Converters
{
	/// <summary>
	/// Shows a GIF palette type as localised text and parses that text back.
	/// </summary>
	public class GifPaletteTypeConverter : EnumConverter
	{
		private static readonly string[] _texts = { "Standard", "Web Safe", "Most Popular Colours", "Optimised" };

		private GlobalizationUtils _gu = new GlobalizationUtils();

		public GifPaletteTypeConverter() : base(typeof(GifPaletteType))
		{
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert, Type destinationType)
		{
			if (destinationType == typeof(string) && valueToConvert is GifPaletteType)
			{
				return _gu.GetText(_texts[(int)valueToConvert]);
			}
			return base.ConvertTo(context, culture, valueToConvert, destinationType);
		}

		/// <summary>
		/// Reads the localised texts back; any other string is parsed as a member name.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
		{
			for (int i = 0; i < _texts.Length; i++)
			{
				if (_gu.GetText(_texts[i]).Equals(valueToConvert))
				{
					return (GifPaletteType)i;
				}
			}
			return base.ConvertFrom(context, culture, valueToConvert);
		}
	}
}

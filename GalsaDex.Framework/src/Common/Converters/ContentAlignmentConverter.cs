/*
 * Converts the nine ContentAlignment values to and from localized phrases. It uses two arrays kept
 * in the same order and looks up each English phrase through GlobalizationUtils at the time of the
 * call. Any text that is not a localized phrase falls back to EnumConverter, which parses member
 * names.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Common.Converters
{
	/// <summary>
	/// Shows a ContentAlignment as localized words, such as "Top Centre".
	/// </summary>
	public class ContentAlignmentConverter : EnumConverter
	{
		#region Private Variables
		private GlobalizationUtils _gu = new GlobalizationUtils (Assembly.GetExecutingAssembly());
		/// <summary>
		/// Must stay in the same order as _texts. Index i of each array names the same alignment,
		/// e.g. index 1 is TopCenter and "Top Centre".
		/// </summary>
		private static readonly ContentAlignment[] _values = { ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight, ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight, ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight };
		private static readonly string[] _texts = { "Top Left", "Top Centre", "Top Right", "Middle Left", "Middle Centre", "Middle Right", "Bottom Left", "Bottom Centre", "Bottom Right" };
		#endregion

		public ContentAlignmentConverter() : base(typeof(ContentAlignment))
		{
		}

		#region Type Conversion
		/// <summary>
		/// Declares string input convertible, so that ConvertFrom is used for the localized
		/// phrases.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof (string))
				return true;
			else
				return base.CanConvertFrom(context, sourceType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Array.IndexOf gives the position of the value in _values. For a value that is not
			// one of the nine it returns -1, and indexing _texts with -1 throws.
			if (destinationType == typeof (string) && value is ContentAlignment)
				return _gu.GetText(_texts[Array.IndexOf(_values, (ContentAlignment)value)]);
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// The localized texts are read back; other text is parsed as a member name.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Each phrase is localized again on every pass. Equals compares with the incoming
			// object, so a value that is not a string never matches and goes to the base class.
			for (int i = 0; i < _texts.Length; i++)
			{
				if (_gu.GetText(_texts[i]).Equals(value))
					return _values[i];
			}
			// EnumConverter reads member names such as "TopCenter".
			return base.ConvertFrom(context, culture, value);
		}
		#endregion
	}
}

using System;
using System.Globalization;
using System.ComponentModel;
using System.Reflection;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Common.Converters
{
	/// <summary>
	/// Shows a bool as the localized Yes or No text.
	/// </summary>
	public class BooleanConverter : System.ComponentModel.BooleanConverter
	{
		#region Private Variables
		private GlobalizationUtils _gu = new GlobalizationUtils (Assembly.GetExecutingAssembly());
		#endregion

		#region Type Conversion
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof (string) && value is bool)
				return (bool)value ? _gu.GetText("Yes") : _gu.GetText("No");
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// The Yes and No texts are read back; other text is parsed as a bool.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string && value.ToString() == _gu.GetText("Yes"))
				return true;
			else if (value is string && value.ToString() == _gu.GetText("No"))
				return false;
			else
				return base.ConvertFrom(context, culture, value);
		}
		#endregion
	}
}

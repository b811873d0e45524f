using System;
using System.ComponentModel;

using GalsaDex.Framework.Common.Globalization;

using GalsaDex.Framework.WorkFlowManagement.Enums;

namespace GalsaDex.Framework.WorkFlowManagement.Converters
{
	/// <summary>
	/// Class that converts AnalyzerOperator enumerations to strings
	/// </summary>
	public class AnalyzerOperatorConverter : EnumConverter
	{
		/// <summary>
		/// One text per operator, in the order of AnalyzerOperator; AnalyzerNonTextOperator uses
		/// the first six.
		/// </summary>
		private static readonly string[] _texts = { "Equal To", "Greater Than", "Less Than", "Greater Than Or Equal To", "Less Than Or Equal To", "Not Equal To", "Contains", "Starts With", "Ends With", "Does Not Start With", "Does Not End With", "Does Not Contain" };

		private GlobalizationUtils _gu = new GlobalizationUtils();

		/// <summary>
		/// Constructor
		/// </summary>
		public AnalyzerOperatorConverter() : base(typeof(AnalyzerOperator))
		{
		}

		protected AnalyzerOperatorConverter(Type operatorType) : base(operatorType)
		{
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom (context, sourceType);
		}

		public override object ConvertTo (ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert, Type destinationType)
		{
			if (destinationType == typeof(string) && valueToConvert != null && valueToConvert.GetType() == EnumType)
			{
				return _gu.GetText(_texts[(int)valueToConvert]);
			}

			return base.ConvertTo (context, culture, valueToConvert, destinationType);
		}

		/// <summary>
		/// Reads the localised texts back; any other string is parsed as a member name.
		/// </summary>
		public override object ConvertFrom (ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object valueToConvert)
		{
			foreach (int value in Enum.GetValues(EnumType))
			{
				if (_gu.GetText(_texts[value]).Equals(valueToConvert))
				{
					return Enum.ToObject(EnumType, value);
				}
			}

			return base.ConvertFrom (context, culture, valueToConvert);
		}
	}
}

using System;
using System.ComponentModel;
using System.Xml.Serialization;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.IO.Analyzers;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Enums;

namespace GalsaDex.Framework.WorkFlowManagement
{
	/// <summary>
	/// An abstract implementation of an analyzer. The framework provides default
	/// implementations for all of the analyzers provided by the framework or you
	/// can provide your own. Extends the  <see cref="WorkFlowAnalyzer" /> class
	/// and override the necessary methods.
	/// </summary>
	[Serializable()]
	public abstract class Analyzer : Operation
	{
		#region Public Properties
		/// <summary>
		/// Gets the answer type, this is the enumeration type which describes the
		/// analyzer and is often used by workflows to decide which operations to
		/// perform next.
		/// </summary>
		/// <value></value>
		[XmlIgnore()]
		[Browsable(false)]
		public abstract Type AnswerType
		{
			get;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets a converter that can be used to convert the answer for this analyzer. 
		/// Use this if you have created your own Answer enumeration and need to tag
		/// it with a User Interface readable text description.
		/// </summary>
		/// <value></value>
		[XmlIgnore()]
		[Browsable(false)]
		public virtual EnumConverter AnswerConverter
		{
			get
			{
				return (new EnumConverter(AnswerType));
			}
		}

		/// <summary>
		/// Gets a list of all possible answers. This can be used by the creator of your 
		/// WorkFlow to select different operations based on the analyzer results.
		/// </summary>
		/// <value></value>
		[XmlIgnore()]
		[Browsable(false)]
		public Enum[] PossibleAnswers
		{
			get
			{
				// The answers follow the declaration order of the enum names. For AnalyzerYesNo,
				// that gives one entry per declared member.
				string[]	values = Enum.GetNames(AnswerType);
				int			length = values.GetLength(0);
				Enum[]		results = new Enum[length];

				for (int index=0; index<length; index++)
				{
					results[index] = (Enum)Enum.Parse(AnswerType, values[index]);
				}
				return (results);
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Evaluates the given expression. So you can pass in an expresssion like 150 greater than 100 and
		/// this function will return YES or NO. The framework provides 2 versions of this function depending
		/// on the type of data you are trying to analyze.
		/// </summary>
		/// <param name="operand"></param>
		/// <param name="theOperator"></param>
		/// <param name="theValue"></param>
		/// <param name="ignoreCase"></param>
		/// <returns></returns>		
		protected AnalyzerYesNo EvaluateExpression(IComparable operand,AnalyzerOperator theOperator,IComparable theValue,bool ignoreCase)
		{
			bool	result = false;
			// The string forms are used only by the text operators (Contains, StartsWith and so
			// on). The comparison operators work on the original IComparable values, so ignoreCase
			// has no effect on them.
			String	sOperand = operand.ToString();
			String	sTheValue = theValue.ToString();

			if (ignoreCase)
			{
				// ToLower uses the current culture. The same lowering is applied to both sides, so
				// the text comparisons stay consistent with each other.
				sOperand = sOperand.ToLower();
				sTheValue = sTheValue.ToLower();
			}

			switch (theOperator)
			{
				case AnalyzerOperator.EqualTo:
					// EqualTo uses Equals, but NotEqual uses CompareTo. Operands of different
					// runtime types, such as a long and an int, can therefore give No for both.
					if (operand.Equals(theValue))
						result = true;
					break;
				case AnalyzerOperator.GreaterThan:
					// CompareTo needs theValue to be a type the operand can compare against. A
					// mismatched type usually throws ArgumentException rather than returning No.
					if (operand.CompareTo(theValue) > 0)
						result = true;
					break;
				case AnalyzerOperator.GreaterThanEqualTo:
					if (operand.CompareTo(theValue) >= 0)
						result = true;
					break;
				case AnalyzerOperator.LessThan:
					if (operand.CompareTo(theValue) < 0)
						result = true;
					break;
				case AnalyzerOperator.LessThanEqualTo:
					if (operand.CompareTo(theValue) <= 0)
						result = true;
					break;
				case AnalyzerOperator.NotEqual:
					if (operand.CompareTo(theValue) != 0)
						result = true;
					break;
				case AnalyzerOperator.Contains:
					// IndexOf without a comparison type is culture-sensitive. An empty sTheValue
					// matches at 0, so Contains is Yes and NotContains is No.
					if (sOperand.IndexOf(sTheValue) >= 0)
						result = true;
					break;
				case AnalyzerOperator.StartsWith:
					if (sOperand.StartsWith(sTheValue))
						result = true;
					break;
				case AnalyzerOperator.EndsWith:
					if (sOperand.EndsWith(sTheValue))
						result = true;
					break;
				case AnalyzerOperator.NotStartsWith:
					if (sOperand.StartsWith(sTheValue)==false)
						result = true;
					break;
				case AnalyzerOperator.NotEndsWith:
					if (sOperand.EndsWith(sTheValue)==false)
						result = true;
					break;
				case AnalyzerOperator.NotContains:
					if (sOperand.IndexOf(sTheValue)==-1)
						result = true;
					break;
			}

			if (result) 
				return (AnalyzerYesNo.Yes);
			else
				return (AnalyzerYesNo.No);
		}

		/// <summary>
		/// This overload has no text operators, so it does no string conversion and no case
		/// folding.
		/// </summary>
		protected AnalyzerYesNo EvaluateExpression(IComparable operand,AnalyzerNonTextOperator theOperator,IComparable theValue)
		{
			bool	result = false;

			switch (theOperator)
			{
				case AnalyzerNonTextOperator.EqualTo:
					if (operand.Equals(theValue))
						result = true;
					break;
				case AnalyzerNonTextOperator.GreaterThan:
					if (operand.CompareTo(theValue) > 0)
						result = true;
					break;
				case AnalyzerNonTextOperator.GreaterThanEqualTo:
					if (operand.CompareTo(theValue) >= 0)
						result = true;
					break;
				case AnalyzerNonTextOperator.LessThan:
					if (operand.CompareTo(theValue) < 0)
						result = true;
					break;
				case AnalyzerNonTextOperator.LessThanEqualTo:
					if (operand.CompareTo(theValue) <= 0)
						result = true;
					break;
				case AnalyzerNonTextOperator.NotEqual:
					if (operand.CompareTo(theValue) != 0)
						result = true;
					break;
			}

			if (result) 
				return (AnalyzerYesNo.Yes);
			else
				return (AnalyzerYesNo.No);
		}

		/// <summary>
		/// Gets the answer text based on the analyzers results.
		/// </summary>
		/// <param name="answer"></param>
		/// <returns></returns>
		protected string GetAnswerText(Enum answer)
		{
			// The answer is converted with the current thread culture, so the text can differ
			// between UI cultures.
			return(AnswerConverter.ConvertTo(null, System.Threading.Thread.CurrentThread.CurrentCulture, answer, typeof(string)).ToString());
		}
		#endregion
	}
}

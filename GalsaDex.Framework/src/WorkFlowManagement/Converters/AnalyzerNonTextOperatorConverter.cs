using GalsaDex.Framework.WorkFlowManagement.Enums;

namespace GalsaDex.Framework.WorkFlowManagement.Converters
{
	/// <summary>
	/// Class that converts AnalyzerNonTextOperator enumerations to strings, with the texts of the
	/// matching AnalyzerOperator members.
	/// </summary>
	public class AnalyzerNonTextOperatorConverter : AnalyzerOperatorConverter
	{
		public AnalyzerNonTextOperatorConverter() : base(typeof(AnalyzerNonTextOperator))
		{
		}
	}
}

using System;
using System.Xml.Serialization;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement
{
	/// <summary>
	/// An abstract implementation of a workflow analyzer. The framework provides default
	/// implementations for all of the analyzers provided by the framework or you
	/// can provide your own. Extend the WorkFlowAnalyzer class and overide the necessary
	/// methods.
	/// </summary>
	[Serializable()]
	public abstract class WorkFlowAnalyzer : Analyzer
	{
		#region Public Methods
		/// <summary>
		/// This function performs the analysis and returns the answer as an enum type. The
		/// proper way to use the WorkFlowAnalyzer. Call this function to get the user 
		/// friendly output.
		/// </summary>
		/// <returns>The analysis answer as an enum type.</returns>
		/// <exception cref="ProcessingException">This is thrown when an unexpected exception occurs.
		/// Check the inner exception for more information.</exception>
		public abstract Enum Analyze();
		#endregion
	}
}

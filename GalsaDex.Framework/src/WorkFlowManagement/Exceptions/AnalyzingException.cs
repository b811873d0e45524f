using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Exceptions
{
	/// <summary>
	/// Carries the analyzer that failed so callers can report which pipeline step caused the
	/// error.
	/// </summary>
	public class AnalyzingException : Exception
	{
		private IOperation _operation = null;

		public AnalyzingException(string message, IOperation operation)
			: base(message)
		{
			_operation = operation;
		}

		public AnalyzingException(string message, IOperation operation, Exception innerException)
			: base(message, innerException)
		{
			_operation = operation;
		}

		public IOperation Operation
		{
			get{return(_operation);}
		}
	}
}

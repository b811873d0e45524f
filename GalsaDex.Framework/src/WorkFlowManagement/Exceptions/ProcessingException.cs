/*
 * An exception that carries the IOperation that was running when it was thrown. Its constructors
 * mirror Exception's and only add the operation, which is exposed read-only through Operation.
 */
using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Exceptions
{
	public class ProcessingException : Exception
	{
		private IOperation _operation = null;

		/// <summary>
		/// This overload passes no message, so Message is the base Exception default.
		/// </summary>
		public ProcessingException(IOperation operation)
		{
			_operation = operation;
		}

		public ProcessingException(string message, IOperation operation)
			: base(message)
		{
			_operation = operation;
		}

		public ProcessingException(string message, IOperation operation, Exception innerException)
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

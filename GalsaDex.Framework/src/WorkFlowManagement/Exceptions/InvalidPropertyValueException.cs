/*
 * An exception for a property value rejected by a work-flow operation, carrying the IOperation it
 * came from. The three constructors match the base Exception ones, with the operation added to
 * each. Operation is read-only and returns whatever was passed in, including null.
 */
using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Exceptions
{
	public class InvalidPropertyValueException : Exception
	{
		private IOperation _operation				= null;

		public InvalidPropertyValueException(IOperation operation): base()
		{
			_operation = operation;
		}

		public InvalidPropertyValueException(string message, IOperation operation): base(message)
		{
			_operation = operation;
		}

		public InvalidPropertyValueException(string message, IOperation operation, Exception innerException): base(message, innerException)
		{
			_operation = operation;
		}

		public IOperation Operation
		{
			get
			{
				return _operation;
			}
		}
	}
}

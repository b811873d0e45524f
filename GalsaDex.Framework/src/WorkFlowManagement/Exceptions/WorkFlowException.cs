using System;

namespace GalsaDex.Framework.WorkFlowManagement.Exceptions
{
	/// <summary>
	/// A change asked of a workflow that its links do not allow.
	/// </summary>
	public class WorkFlowException : Exception
	{
		public WorkFlowException(string message)
			: base(message)
		{
		}
	}
}

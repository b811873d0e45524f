using System;

namespace GalsaDex.Framework.Imaging.Execeptions
{
	/// <summary>
	/// A branch of a workflow does not end in an End operation.
	/// </summary>
	public class NonTerminatedWorkFlowException : Exception
	{
		public NonTerminatedWorkFlowException(string message)
			: base(message)
		{
		}
	}
}

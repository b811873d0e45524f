/*
 * An exception that carries the workflow item involved in a loop-protection stop and the hit-count
 * limit that applied, both read-only after construction. The three constructors differ only in
 * whether they pass a message and an inner exception to the base Exception.
 */
using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Exceptions
{
	public class InfinateLoopException : Exception
	{
		private IWorkFlowItem _item = null;
		private int _infinateLoopProtectionHitCountLimit = 0;

		public InfinateLoopException(IWorkFlowItem item, int infinateLoopProtectionHitCountLimit)
		{
			_item = item;
			_infinateLoopProtectionHitCountLimit = infinateLoopProtectionHitCountLimit;
		}

		public InfinateLoopException(string message, IWorkFlowItem item, int infinateLoopProtectionHitCountLimit)
			: base(message)
		{
			_item = item;
			_infinateLoopProtectionHitCountLimit = infinateLoopProtectionHitCountLimit;
		}

		public InfinateLoopException(string message, IWorkFlowItem item, int infinateLoopProtectionHitCountLimit, Exception innerException)
			: base(message, innerException)
		{
			_item = item;
			_infinateLoopProtectionHitCountLimit = infinateLoopProtectionHitCountLimit;
		}

		public IWorkFlowItem Item
		{
			get { return _item; }
		}

		public int InfinateLoopProtectionHitCountLimit
		{
			get { return _infinateLoopProtectionHitCountLimit; }
		}
	}
}

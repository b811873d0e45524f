using System.Collections;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement
{
	/// <summary>
	/// One flag per lifecycle phase, all clear until set.
	/// </summary>
	public class WorkFlowItemWalkThroughState : IWorkFlowItemWalkThroughState
	{
		private Hashtable _flags = new Hashtable();

		public void Reset()
		{
			_flags.Clear();
		}

		public void SetStateFlag(WalkThroughMode mode, bool flag)
		{
			_flags[mode] = flag;
		}

		public bool GetStateFlag(WalkThroughMode mode)
		{
			return _flags.ContainsKey(mode) && (bool)_flags[mode];
		}
	}
}

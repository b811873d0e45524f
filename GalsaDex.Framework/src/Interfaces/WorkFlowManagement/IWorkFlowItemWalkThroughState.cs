/*
 * Holds one flag per walk-through phase, set and read by WalkThroughMode, with a Reset method.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IWorkFlowItemWalkThroughState
    {
        void Reset();
        void SetStateFlag(WalkThroughMode mode, bool flag);
        bool GetStateFlag(WalkThroughMode mode);
    }
}

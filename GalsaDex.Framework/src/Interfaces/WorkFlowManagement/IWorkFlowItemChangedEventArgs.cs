/*
 * Carries the item and the walk-through phase in which it changed.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IWorkFlowItemChangedEventArgs
    {
        IWorkFlowItem Item { get; }
        WalkThroughMode Mode { get; }
    }
}

/*
 * Carries the workflow item that was removed.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IWorkFlowItemRemovedArgs
    {
        IWorkFlowItem Item { get; }
    }
}

/*
 * Carries the workflow item that was added.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IWorkFlowItemAddedArgs
    {
        IWorkFlowItem Item { get; }
    }
}

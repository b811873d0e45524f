/*
 * Declares the signature for handlers told that a workflow item changed during a walk-through
 * phase.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates
{
    public delegate void WorkFlowItemChangedEventHandler(object sender, IWorkFlowItemChangedEventArgs e);
}

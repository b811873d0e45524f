/*
 * Declares the signature for handlers told that a workflow item was removed.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates
{
    public delegate void WorkFlowItemRemovedHandler(object sender, IWorkFlowItemRemovedArgs e);
}

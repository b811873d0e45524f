/*
 * Declares the signature for handlers told that a workflow item was added.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates
{
    public delegate void WorkFlowItemAddedHandler(object sender, IWorkFlowItemAddedArgs e);
}

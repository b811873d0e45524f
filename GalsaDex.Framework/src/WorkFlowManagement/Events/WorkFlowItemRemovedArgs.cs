/*
 * Holds the item removed from a workflow, fixed when the args are built and read-only afterwards,
 * as Item has no setter; a null item is kept as given.
 */
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Events
{
    /// <summary>
    /// Parameters for an item removed from a workflow.
    /// </summary>
    public class WorkFlowItemRemovedArgs : IWorkFlowItemRemovedArgs
    {
        private IWorkFlowItem _item = null;

        public WorkFlowItemRemovedArgs(IWorkFlowItem item)
        {
            _item = item;
        }

        public IWorkFlowItem Item
        {
            get
            {
                return _item;
            }
        }
    }
}

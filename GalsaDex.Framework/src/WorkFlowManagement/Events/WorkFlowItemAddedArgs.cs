/*
 * Hands WorkFlowItemAdded handlers the item that WorkFlowItemCollection.Add has just appended; Add
 * builds one only for an item not already in its list.
 */
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Events
{
    /// <summary>
    /// Parameters for an item added to a workflow.
    /// </summary>
    public class WorkFlowItemAddedArgs : IWorkFlowItemAddedArgs
    {
        private IWorkFlowItem _item = null;

        public WorkFlowItemAddedArgs(IWorkFlowItem item)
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

/*
 * Passes the flow-chart item given to the constructor to removal-event handlers, exposing it
 * read-only through Item, whatever reference was supplied, null included.
 */
using GalsaDex.Framework.Interfaces.Controls;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.Events
{
    public class FlowChartItemRemovedEventArgs : IFlowChartItemRemovedEventArgs
    {
        private IFlowChartItem _item = null;

        public FlowChartItemRemovedEventArgs(IFlowChartItem item)
        {
            _item = item;
        }

        public IFlowChartItem Item
        {
            get
            {
                return _item;
            }
        }
    }

}

/*
 * Declares the signature for handlers told that a flow chart item was removed from its list.
 */
namespace GalsaDex.Framework.Interfaces.Controls.Delegates
{
    public delegate void FlowChartItemRemovedEventHandler(object sender, IFlowChartItemRemovedEventArgs e);
}

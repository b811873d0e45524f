/*
 * Declares the signature for handlers told that a flow chart item was resized, with its old size.
 */
namespace GalsaDex.Framework.Interfaces.Controls.Delegates
{
    public delegate void FlowChartItemResizedEventHandler(object sender, IFlowChartItemResizedEventArgs e);
}

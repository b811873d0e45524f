/*
 * Declares the signature for handlers told that one end of a flow chart line changed item.
 */
namespace GalsaDex.Framework.Interfaces.Controls.Delegates
{
    public delegate void FlowChartLineItemChangedEventHandler(object sender, IFlowChartLineItemChangedEventArgs e);
}

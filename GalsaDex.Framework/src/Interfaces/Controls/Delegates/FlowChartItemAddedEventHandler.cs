/*
 * Declares the signature for handlers told that a flow chart item was added, with the sender and
 * the added-item arguments.
 */
namespace GalsaDex.Framework.Interfaces.Controls.Delegates
{
    public delegate void FlowChartItemAddedEventHandler(object sender, IFlowChartItemAddedEventArgs e);
}

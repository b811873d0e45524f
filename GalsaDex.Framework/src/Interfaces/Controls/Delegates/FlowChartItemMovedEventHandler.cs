/*
 * Declares the signature for handlers told that a flow chart item moved, with the old location in
 * the arguments.
 */
namespace GalsaDex.Framework.Interfaces.Controls.Delegates
{
    public delegate void FlowChartItemMovedEventHandler(object sender, IFlowChartItemMovedEventArgs e);
}

/*
 * Carries the flow chart item that was removed from the list.
 */
namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartItemRemovedEventArgs
    {
        IFlowChartItem Item { get; }
    }
}

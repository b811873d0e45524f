/*
 * Carries the flow chart item that was added to the list.
 */
namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartItemAddedEventArgs
    {
        IFlowChartItem Item { get; }
    }
}

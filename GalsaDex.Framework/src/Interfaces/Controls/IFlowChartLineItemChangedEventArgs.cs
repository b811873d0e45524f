/*
 * Carries the line whose end changed and the item it had before.
 */
namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartLineItemChangedEventArgs
    {
        IFlowChartLine Line { get; }
        IFlowChartItem OldItem { get; }
    }
}

/*
 * Carries the resized item with its width and height before resizing.
 */
namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartItemResizedEventArgs
    {
        IFlowChartItem Item { get; }
        int OldWidth { get; }
        int OldHeight { get; }
    }
}

/*
 * Carries the flow chart line that was added to the list.
 */
namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartLineAddedEventArgs
    {
        IFlowChartLine Line { get; }
    }
}

/*
 * Carries the flow chart line that an event concerns.
 */
namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartLineEventArgs
    {
        IFlowChartLine Line { get; }
    }
}

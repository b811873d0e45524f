/*
 * Carries the moved item and its location before the move.
 */
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartItemMovedEventArgs
    {
        IFlowChartItem Item { get; }
        Point OldLocation { get; }
    }
}

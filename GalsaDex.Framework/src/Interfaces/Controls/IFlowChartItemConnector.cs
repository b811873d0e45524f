/*
 * One attachment point on an item, with a settable location and an event that reports the previous
 * location.
 */
using GalsaDex.Framework.Interfaces.Controls.Delegates;
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartItemConnector
    {
        event LocationChangedEventHandler FlowChartItemConnectorLocationChanged;
        Point Location { get; set; }
    }
}

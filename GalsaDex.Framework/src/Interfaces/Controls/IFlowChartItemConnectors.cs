/*
 * Groups an item's four edge-midpoint connectors, reachable by name or by integer index, and
 * enumerable with a non-generic enumerator.
 */
using System.Collections.Generic;
using System.Collections;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartItemConnectors
    {
        IFlowChartItemConnector TopCentre { get; }
        IFlowChartItemConnector BottomCentre { get; }
        IFlowChartItemConnector MiddleLeft { get; }
        IFlowChartItemConnector MiddleRight { get; }
        IFlowChartItemConnector this[int index] { get; set; }
        IEnumerator GetEnumerator();
    }
}

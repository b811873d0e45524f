/*
 * Describes a line between two flow chart items, with start and end points, label text, selection
 * and highlight state, and the item at each end. Replacing either end item raises an event that
 * carries the old item. Further events cover moving the line and a duplicate link between items.
 * Serialize writes the line to XML and passes its Tag to a separate tag serializer.
 */
using System;
using GalsaDex.Framework.Interfaces.Controls.Delegates;
using System.Drawing;
using System.Xml;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartLine
    {
        event FlowChartLineItemChangedEventHandler FlowChartLineFromItemChanged;
        event FlowChartLineItemChangedEventHandler FlowChartLineToItemChanged;
        event FlowChartLineEventHandler FlowChartLineMoved;
        event FlowChartLineEventHandler DuplicateFlowChartItemLink;

        Guid Uid { get; set; }
        object Tag { get; set; }
        Point Start { get; set; }
        Point End { get; set; }
        string Text { get; set; }
        bool IsBeingMoved { get; set; }
        bool Selected { get; set; }
        bool Highlighted { get; set; }
        IFlowChartItem FromItem { get; set; }
        IFlowChartItem ToItem { get; set; }
        /// <summary>
        /// Each end can be locked to its item on its own.
        /// </summary>
        bool FromItemLocked { get; set; }
        bool ToItemLocked { get; set; }
        int InternalIndex { get; set; }
        int Index { get; }
        int DefaultLength { get; set; }
        int IndexFromParent { get; set; }

        void Serialize(XmlTextWriter writer, IFlowChartTagSerializer itemTagSerializer);
    }
}

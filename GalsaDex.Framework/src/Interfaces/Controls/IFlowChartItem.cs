/*
 * Describes one box on a flow chart: its identity, size and position, interaction flags such as
 * selection, dragging and resizing, and progress shown on it. It also exposes the connectors and
 * resize grips that belong to it. Events report moves and resizes to listeners, and Serialize
 * writes the item to XML.
 */
using System;
using System.Drawing;
using System.Xml;
using GalsaDex.Framework.Interfaces.Controls.Delegates;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IFlowChartItem
    {
        event FlowChartItemMovedEventHandler FlowChartItemMoved;
        event FlowChartItemResizedEventHandler FlowChartItemResized;

        Guid Uid { get; set; }
        object Tag { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        bool Highlighted { get; set; }
        bool IsBeingDragged { get; set; }
        bool IsBeingResized { get; set; }
        bool Selected { get; set; }
        bool StartItem { get; set; }
        string Text { get; set; }
        Point Location { get; set; }
        Point DragLocation { get; set; }
        bool IsNewItem { get; set; }
        int PercentageComplete { get; set; }
        IFlowChartItemConnectors Connectors { get; }
        IFlowChartItemGrips Grips { get; }
        FlowChartItemType ItemType { get; set; }
        /// <summary>
        /// Only InternalIndex can be assigned through this interface, while Index is read-only.
        /// </summary>
        int InternalIndex { get; set; }
        int Index { get; }
        Point BeingDraggedRelative { get; set; }
        bool AllowResize { get; set; }
        bool Disabled { get; set; }

        /// <summary>
        /// The Tag has no fixed type, so the tag serializer is passed in to write it into the same
        /// writer.
        /// </summary>
        void Serialize(XmlTextWriter writer, IFlowChartTagSerializer itemTagSerializer);
    }
}

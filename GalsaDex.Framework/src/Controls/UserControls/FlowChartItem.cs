/*
 * Keeps a flow-chart box's position and size and keeps its eight grip points and four connector
 * points placed on its edges. Setting Location, Width or Height changes the private fields and
 * recomputes those points in place. It then raises FlowChartItemMoved or FlowChartItemResized with
 * the values from before the change. The constructor places the points once and raises no event.
 * Serialize writes the item as one XML element and passes a non-null Tag to the given tag
 * serializer.
 */
using System;
using System.Drawing;
using System.Xml;

using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Controls.Delegates;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// A box on a FlowChart. Its connectors and grips follow its location and size.
	/// </summary>
	public class FlowChartItem : IFlowChartItem
	{
		/// <summary>
		/// Raised only when the new location differs from the current one; the event args carry the
		/// location from before the change.
		/// </summary>
		public event FlowChartItemMovedEventHandler FlowChartItemMoved;
		public event FlowChartItemResizedEventHandler FlowChartItemResized;

		private Point _location;
		private int _width;
		private int _height;
		/// <summary>
		/// The connector and grip objects are never replaced, so callers holding Connectors or
		/// Grips see later position updates.
		/// </summary>
		private FlowChartItemConnectors _connectors = new FlowChartItemConnectors();
		private FlowChartItemGrips _grips = new FlowChartItemGrips();

		public FlowChartItem(string text, Point location, int width, int height, FlowChartItemType itemType)
		{
			Text = text;
			_location = location;
			_width = width;
			_height = height;
			ItemType = itemType;
			// The fields are set directly rather than through the properties, so the points get
			// placed without raising any event.
			UpdateConnectorsAndGrips();
		}

		public Guid Uid { get; set; } = Guid.NewGuid();
		public object Tag { get; set; }
		public string Text { get; set; }
		public FlowChartItemType ItemType { get; set; }
		public bool Highlighted { get; set; }
		public bool IsBeingDragged { get; set; }
		public bool IsBeingResized { get; set; }
		public bool Selected { get; set; }
		public bool StartItem { get; set; }
		/// <summary>
		/// Where the item is drawn while it is dragged; it moves there when the drag ends.
		/// </summary>
		public Point DragLocation { get; set; }
		public bool IsNewItem { get; set; }
		public int PercentageComplete { get; set; }
		public int InternalIndex { get; set; }
		public int Index { get { return InternalIndex; } }
		/// <summary>
		/// The mouse position relative to the item's location while it is dragged.
		/// </summary>
		public Point BeingDraggedRelative { get; set; }
		public bool AllowResize { get; set; }
		public bool Disabled { get; set; }
		public IFlowChartItemConnectors Connectors { get { return _connectors; } }
		public IFlowChartItemGrips Grips { get { return _grips; } }

		public Point Location
		{
			get { return _location; }
			set
			{
				Point oldLocation = _location;
				// Assigning the current location does nothing: no recompute and no event.
				if (oldLocation != value)
				{
					_location = value;
					// The points move before the event is raised, so handlers already see the
					// connectors at the new location.
					UpdateConnectorsAndGrips();
					if (FlowChartItemMoved != null)
						FlowChartItemMoved(this, new FlowChartItemMovedEventArgs(this, oldLocation));
				}
			}
		}

		public int Width
		{
			get { return _width; }
			// Width and Height each go through Resize with the other side unchanged; setting both
			// raises two resize events.
			set { Resize(value, _height); }
		}

		public int Height
		{
			get { return _height; }
			set { Resize(_width, value); }
		}

		private void Resize(int width, int height)
		{
			int oldWidth = _width;
			int oldHeight = _height;
			if (oldWidth != width || oldHeight != height)
			{
				_width = width;
				_height = height;
				UpdateConnectorsAndGrips();
				if (FlowChartItemResized != null)
					FlowChartItemResized(this, new FlowChartItemResizedEventArgs(this, oldWidth, oldHeight));
			}
		}

		/// <summary>
		/// Grips sit on the corners and the middles of the sides; the connectors on the middles.
		/// </summary>
		private void UpdateConnectorsAndGrips()
		{
			// With location (10,20), width 100 and height 50, this gives right 110, bottom 70,
			// centre 60 and middle 45. Integer division truncates, so a width of 101 also gives
			// centre 60.
			int x = _location.X, y = _location.Y, right = x + _width, bottom = y + _height;
			int centre = x + _width / 2, middle = y + _height / 2;
			// The points run top-left, top-centre, top-right, middle-left, middle-right,
			// bottom-left, bottom-centre, bottom-right; the connectors take indices 1, 3, 4 and 6.
			Point[] points = { new Point(x, y), new Point(centre, y), new Point(right, y), new Point(x, middle),
				new Point(right, middle), new Point(x, bottom), new Point(centre, bottom), new Point(right, bottom) };
			points.CopyTo(_grips.Points, 0);
			_connectors.TopCentre.Location = points[1];
			_connectors.MiddleLeft.Location = points[3];
			_connectors.MiddleRight.Location = points[4];
			_connectors.BottomCentre.Location = points[6];
		}

		public void Serialize(XmlTextWriter writer, IFlowChartTagSerializer itemTagSerializer)
		{
			writer.WriteStartElement("FlowChartItem");
			writer.WriteAttributeString("Uid", Uid.ToString());
			writer.WriteAttributeString("Text", Text);
			writer.WriteAttributeString("X", _location.X.ToString());
			writer.WriteAttributeString("Y", _location.Y.ToString());
			writer.WriteAttributeString("Width", _width.ToString());
			writer.WriteAttributeString("Height", _height.ToString());
			writer.WriteAttributeString("ItemType", ItemType.ToString());
			writer.WriteAttributeString("StartItem", StartItem.ToString());
			writer.WriteAttributeString("Disabled", Disabled.ToString());
			// The tag serializer is only used when Tag is set, so the attributes above are all
			// that is written for an item without a tag.
			if (Tag != null)
				itemTagSerializer.Serialize(Tag, writer);
			writer.WriteEndElement();
		}
	}
}

/*
 * Keeps items and lines in two list objects whose events keep item and line handlers attached, the
 * scroll area sized to the items, and the chart's own events raised. Mouse handlers turn client
 * points into chart points and carry state from press to release in _movingLine or _draggingItems.
 * Painting shifts by the scroll position and draws the grid, then lines, then items on top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Controls.Delegates;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// Draws items and the lines between them on a grid. The user selects and drags items, drags
	/// the free end of a line onto an item to link the two, and drops FlowChartDragItems on it.
	/// Mouse events are passed on in chart coordinates, which include the scroll position.
	/// </summary>
	public class FlowChart : UserControl, IFlowChart
	{
		/// <summary>
		/// Raised by a mouse press only when the selected items differ from before, and after every
		/// drop of items.
		/// </summary>
		public event EventHandler FlowChartSelectedItemsChanged;
		public event FlowChartLineItemChangedEventHandler FlowChartLineToItemChanged;
		public event FlowChartItemAddedEventHandler FlowChartItemAdded;
		public event FlowChartLineEventHandler DuplicateFlowChartItemLink;

		private FlowChartItemList _items = new FlowChartItemList();
		private FlowChartLineList _lines = new FlowChartLineList();
		/// <summary>
		/// The line whose free end follows the pointer, from a press on that end until the release.
		/// </summary>
		private IFlowChartLine _movingLine;
		/// <summary>
		/// True from a left press on an item until the release; the items moved are those flagged
		/// IsBeingDragged.
		/// </summary>
		private bool _draggingItems;

		public FlowChart()
		{
			DoubleBuffered = true;
			ResizeRedraw = true;
			AutoScroll = true;
			AllowDrop = true;
			BackColor = Color.White;
			_items.FlowChartItemAdded += new FlowChartItemAddedEventHandler(Items_FlowChartItemAdded);
			_items.FlowChartItemRemoved += new FlowChartItemRemovedEventHandler(Items_FlowChartItemRemoved);
			_lines.FlowChartLineAdded += new FlowChartLineAddedEventHandler(Lines_FlowChartLineAdded);
		}

		#region Properties
		public IFlowChartItemList Items { get { return _items; } }
		public IFlowChartLineList Lines { get { return _lines; } }
		public bool SnapToGrid { get; set; }
		public Size GridSize { get; set; } = new Size(10, 10);
		public int GridMargin { get; set; } = 10;

		/// <summary>
		/// A new list in item order on each call, so OnMouseDown can keep one as a snapshot and
		/// compare it later.
		/// </summary>
		public IList<IFlowChartItem> SelectedItems
		{
			get
			{
				List<IFlowChartItem> selected = new List<IFlowChartItem>();
				foreach (IFlowChartItem item in _items)
				{
					if (item.Selected)
						selected.Add(item);
				}
				return selected;
			}
		}

		public IFlowChartLine SelectedLine
		{
			get
			{
				foreach (IFlowChartLine line in _lines)
				{
					if (line.Selected)
						return line;
				}
				return null;
			}
			// Every line but the given one is deselected; null deselects all lines.
			set
			{
				foreach (IFlowChartLine line in _lines)
					line.Selected = line == value;
			}
		}
		#endregion

		#region Grid and layout
		public Point GetNearestGridPosition(Point point)
		{
			// Rounds the distance from the margin to whole grid steps. With margin 10 and grid 10,
			// (27, 34) is 1.7 and 2.4 steps, rounded to 2 and 2, giving (30, 30). Math.Round sends
			// midpoints to the even step, so 1.5 and 2.5 both become 2.
			return new Point(GridMargin + (int)Math.Round((point.X - GridMargin) / (double)GridSize.Width) * GridSize.Width,
				GridMargin + (int)Math.Round((point.Y - GridMargin) / (double)GridSize.Height) * GridSize.Height);
		}

		public Point ScrolledPointToClientPoint(int x, int y)
		{
			// AutoScrollPosition is zero or negative when scrolled, so chart y 150 with the view
			// scrolled 100 down is client y 50; ChartPoint does the reverse.
			return new Point(x + AutoScrollPosition.X, y + AutoScrollPosition.Y);
		}

		public void InsertItemAfterLine(IFlowChartItem item, IFlowChartLine line)
		{
			// If any line already points to the item, the call changes nothing.
			foreach (IFlowChartLine other in _lines)
			{
				if (other.ToItem == item)
					return;
			}
			IFlowChartItem after = line.ToItem;
			// line must have a target. The item goes two grid rows below that target: with grid
			// height 10, margin 10 and a target at y 50 that is 30 high, it lands at y 100.
			int gap = 2 * GridSize.Height;
			Point location = GetNearestGridPosition(new Point(after.Location.X, after.Location.Y + after.Height + gap));
			foreach (IFlowChartItem other in _items)
			{
				// Every other item at or below that row moves down by the new item's height plus
				// the gap, to make room.
				if (other != item && other.Location.Y >= location.Y)
					other.Location = new Point(other.Location.X, other.Location.Y + item.Height + gap);
			}
			item.Location = location;
			foreach (IFlowChartLine afterLine in _lines)
			{
				// The first linked line leaving the target is turned to the new item, and the new
				// item's first unlinked line takes the old target, splicing the item into the
				// chain; if the item has no unlinked line, that link to the old target is lost.
				if (afterLine.FromItem == after && afterLine.ToItem != null)
				{
					IFlowChartItem next = afterLine.ToItem;
					afterLine.ToItem = item;
					foreach (IFlowChartLine itemLine in _lines)
					{
						if (itemLine.FromItem == item && itemLine.ToItem == null)
						{
							itemLine.ToItem = next;
							break;
						}
					}
					break;
				}
			}
			Invalidate();
		}

		private Point ChartPoint(Point clientPoint)
		{
			// Client point to chart point: scrolled 100 down, client y 50 is chart y 150.
			return new Point(clientPoint.X - AutoScrollPosition.X, clientPoint.Y - AutoScrollPosition.Y);
		}

		private void UpdateScrollSize()
		{
			Size size = Size.Empty;
			foreach (IFlowChartItem item in _items)
				size = new Size(Math.Max(size.Width, item.Location.X + item.Width), Math.Max(size.Height, item.Location.Y + item.Height));
			// The farthest item edges plus 40: an item at (300, 200) sized 100 by 40 gives (440,
			// 280); with no items the area is 40 by 40.
			AutoScrollMinSize = size + new Size(40, 40);
			Invalidate();
		}
		#endregion

		#region List events
		private void Items_FlowChartItemAdded(object sender, IFlowChartItemAddedEventArgs e)
		{
			// Removing first means an item added more than once still has a single handler, since
			// an equal delegate is removed.
			e.Item.FlowChartItemMoved -= new FlowChartItemMovedEventHandler(Item_FlowChartItemMoved);
			e.Item.FlowChartItemMoved += new FlowChartItemMovedEventHandler(Item_FlowChartItemMoved);
			UpdateScrollSize();
			if (FlowChartItemAdded != null)
				FlowChartItemAdded(this, e);
		}

		/// <summary>
		/// The lines from a removed item go with it; lines to it are left hanging.
		/// </summary>
		private void Items_FlowChartItemRemoved(object sender, IFlowChartItemRemovedEventArgs e)
		{
			e.Item.FlowChartItemMoved -= new FlowChartItemMovedEventHandler(Item_FlowChartItemMoved);
			// The lines are copied first because removing from _lines while enumerating it would
			// break the enumeration.
			List<IFlowChartLine> lines = new List<IFlowChartLine>();
			foreach (IFlowChartLine line in _lines)
				lines.Add(line);
			foreach (IFlowChartLine line in lines)
			{
				if (line.FromItem == e.Item)
					_lines.Remove(line);
				else if (line.ToItem == e.Item)
					line.ToItem = null;
			}
			UpdateScrollSize();
		}

		private void Item_FlowChartItemMoved(object sender, IFlowChartItemMovedEventArgs e)
		{
			UpdateScrollSize();
		}

		private void Lines_FlowChartLineAdded(object sender, IFlowChartLineAddedEventArgs e)
		{
			e.Line.FlowChartLineToItemChanged -= new FlowChartLineItemChangedEventHandler(Line_FlowChartLineToItemChanged);
			e.Line.FlowChartLineToItemChanged += new FlowChartLineItemChangedEventHandler(Line_FlowChartLineToItemChanged);
			e.Line.DuplicateFlowChartItemLink -= new FlowChartLineEventHandler(Line_DuplicateFlowChartItemLink);
			e.Line.DuplicateFlowChartItemLink += new FlowChartLineEventHandler(Line_DuplicateFlowChartItemLink);
			Invalidate();
		}

		private void Line_FlowChartLineToItemChanged(object sender, IFlowChartLineItemChangedEventArgs e)
		{
			// This class attaches these handlers but never detaches them, so the check keeps lines
			// no longer in _lines from raising the chart's events.
			if (FlowChartLineToItemChanged != null && _lines.Contains(e.Line))
				FlowChartLineToItemChanged(this, e);
		}

		private void Line_DuplicateFlowChartItemLink(object sender, IFlowChartLineEventArgs e)
		{
			if (DuplicateFlowChartItemLink != null && _lines.Contains(e.Line))
				DuplicateFlowChartItemLink(this, e);
		}
		#endregion

		#region Mouse and drag and drop
		private IFlowChartItem ItemAt(Point point)
		{
			// Searches from the end because later items are painted over earlier ones, so the
			// topmost item under the point wins.
			for (int i = _items.Count - 1; i >= 0; i--)
			{
				IFlowChartItem item = _items[i];
				if (new Rectangle(item.Location, new Size(item.Width, item.Height)).Contains(point))
					return item;
			}
			return null;
		}

		/// <summary>
		/// The line whose end (ends only is true) or whose length passes within 4 pixels of the point.
		/// </summary>
		private IFlowChartLine LineAt(Point point, bool endsOnly)
		{
			foreach (IFlowChartLine line in _lines)
			{
				Point start = line.Start, end = line.End;
				// Length is at least 1 so a zero-length line does not divide by zero; along is the
				// 0..1 fraction to the segment's point nearest the given one. For a line from (0,
				// 0) to (100, 0) and the point (30, 3), along is 0.3, the nearest point is (30,
				// 0), and the squared distance of 9 is within 16.
				double length = Math.Max(1, Math.Sqrt(Math.Pow(end.X - start.X, 2) + Math.Pow(end.Y - start.Y, 2)));
				double along = Math.Max(0, Math.Min(1, ((point.X - start.X) * (end.X - start.X) + (point.Y - start.Y) * (end.Y - start.Y)) / (length * length)));
				if (endsOnly)
					along = 1;
				double dx = start.X + along * (end.X - start.X) - point.X, dy = start.Y + along * (end.Y - start.Y) - point.Y;
				// 16 is 4 pixels squared. Lines whose target is locked cannot have their end
				// grabbed, but can still be hit along their length.
				if (dx * dx + dy * dy <= 16 && !(endsOnly && line.ToItemLocked))
					return line;
			}
			return null;
		}

		/// <summary>
		/// A press on a line's free end starts moving that end; a press on an item selects it (with
		/// Ctrl, adds it to the selection) and starts dragging the selected items; a press on a
		/// line selects the line.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Point point = ChartPoint(e.Location);
			Focus();
			IList<IFlowChartItem> selectedBefore = SelectedItems;
			// A line end is looked for first, and only with the left button, so an end lying over
			// an item grabs the line, not the item.
			IFlowChartLine endLine = e.Button == MouseButtons.Left ? LineAt(point, true) : null;
			IFlowChartItem item = endLine == null ? ItemAt(point) : null;
			// Pressing an already selected item keeps the whole selection, so several items can be
			// dragged from any of them.
			if (item == null || !item.Selected)
			{
				if (item == null || (ModifierKeys & Keys.Control) == 0)
				{
					foreach (IFlowChartItem other in _items)
						other.Selected = false;
				}
				if (item != null)
					item.Selected = true;
			}
			// A grabbed end selects its line and a pressed item deselects all lines; otherwise the
			// line under the point, or none, becomes selected.
			SelectedLine = endLine != null || item != null ? endLine : LineAt(point, false);
			if (endLine != null)
			{
				_movingLine = endLine;
				endLine.End = point;
				endLine.IsBeingMoved = true;
			}
			else if (item != null && e.Button == MouseButtons.Left)
			{
				_draggingItems = true;
				foreach (IFlowChartItem selected in SelectedItems)
				{
					selected.IsBeingDragged = true;
					selected.DragLocation = selected.Location;
					// Each item keeps its offset from the pointer, so a group moves together.
					selected.BeingDraggedRelative = new Point(point.X - selected.Location.X, point.Y - selected.Location.Y);
				}
			}
			Invalidate();
			if (FlowChartSelectedItemsChanged != null && !SelectedItems.SequenceEqual(selectedBefore))
				FlowChartSelectedItemsChanged(this, EventArgs.Empty);
			base.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point point = ChartPoint(e.Location);
			if (_movingLine != null)
			{
				_movingLine.End = point;
				Invalidate();
			}
			else if (_draggingItems)
			{
				// Only DragLocation follows the pointer; Location changes on release.
				foreach (IFlowChartItem item in _items)
				{
					if (item.IsBeingDragged)
						item.DragLocation = PlaceAt(new Point(point.X - item.BeingDraggedRelative.X, point.Y - item.BeingDraggedRelative.Y));
				}
				Invalidate();
			}
			base.OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
		}

		/// <summary>
		/// A line end let go over an item other than its own links the line to it; let go
		/// elsewhere, the line is unlinked. Dragged items move to where they were drawn.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			Point point = ChartPoint(e.Location);
			if (_movingLine != null)
			{
				IFlowChartItem target = ItemAt(point);
				_movingLine.IsBeingMoved = false;
				// Released over the line's own source item, the line keeps the target it had.
				if (target != _movingLine.FromItem)
					_movingLine.ToItem = target;
				_movingLine = null;
			}
			if (_draggingItems)
			{
				_draggingItems = false;
				foreach (IFlowChartItem item in _items)
				{
					if (item.IsBeingDragged)
					{
						item.IsBeingDragged = false;
						item.Location = item.DragLocation;
					}
				}
			}
			Invalidate();
			base.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
		}

		/// <summary>
		/// Keeps a point on the chart, on the nearest grid point when SnapToGrid is set.
		/// </summary>
		private Point PlaceAt(Point point)
		{
			// Negative coordinates become 0 before any snapping.
			point = new Point(Math.Max(0, point.X), Math.Max(0, point.Y));
			return SnapToGrid ? GetNearestGridPosition(point) : point;
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			e.Effect = e.Data.GetDataPresent(typeof(FlowChartDragItems)) ? DragDropEffects.Copy : DragDropEffects.None;
			base.OnDragOver(e);
		}

		/// <summary>
		/// The dropped items are placed at the drop point (offset by their own locations),
		/// added with their lines, and become the selection.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			FlowChartDragItems dragItems = e.Data.GetData(typeof(FlowChartDragItems)) as FlowChartDragItems;
			if (dragItems != null)
			{
				// e.X and e.Y are screen coordinates, so they are turned into client and then
				// chart points.
				Point point = ChartPoint(PointToClient(new Point(e.X, e.Y)));
				foreach (IFlowChartItem item in _items)
					item.Selected = false;
				foreach (IFlowChartItem item in dragItems.FlowChartItems)
				{
					// Dragged items carry locations relative to the drop point: dropped at (200,
					// 100), an item at (0, 60) lands at (200, 160), before snapping.
					item.Location = PlaceAt(new Point(point.X + item.Location.X, point.Y + item.Location.Y));
					item.IsNewItem = false;
					item.Selected = true;
					_items.Add(item);
				}
				foreach (IFlowChartLine line in dragItems.FlowChartLines)
					_lines.Add(line);
				if (FlowChartSelectedItemsChanged != null)
					FlowChartSelectedItemsChanged(this, EventArgs.Empty);
			}
			base.OnDragDrop(e);
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			Rectangle visible = new Rectangle(ChartPoint(Point.Empty), ClientSize);
			// A zero or negative grid size would keep the loops below from ending, so no grid is
			// drawn then.
			if (GridSize.Width > 0 && GridSize.Height > 0)
			{
				// Starts at the grid column at or just before the visible left edge: a left edge
				// of 105 with margin and grid 10 starts at 100. The Max keeps it from starting
				// before the margin.
				for (int x = GridMargin + Math.Max(0, (visible.Left - GridMargin) / GridSize.Width) * GridSize.Width; x < visible.Right; x += GridSize.Width)
				{
					for (int y = GridMargin + Math.Max(0, (visible.Top - GridMargin) / GridSize.Height) * GridSize.Height; y < visible.Bottom; y += GridSize.Height)
						g.FillRectangle(Brushes.Silver, x, y, 1, 1);
				}
			}
			g.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (IFlowChartLine line in _lines)
			{
				using (Pen pen = new Pen(line.Selected ? Color.Blue : Color.Black, line.Selected ? 2 : 1))
				{
					pen.CustomEndCap = new AdjustableArrowCap(4, 4);
					g.DrawLine(pen, line.Start, line.End);
				}
				// Line text sits at the line's midpoint, 3 pixels to the right.
				if (!string.IsNullOrEmpty(line.Text))
					g.DrawString(line.Text, Font, Brushes.Black, (line.Start.X + line.End.X) / 2 + 3, (line.Start.Y + line.End.Y) / 2);
			}
			// Items are drawn after the lines, so they cover the line ends.
			foreach (IFlowChartItem item in _items)
				PaintItem(g, item);
			base.OnPaint(e);
		}

		/// <summary>
		/// Analyzers are diamonds, terminators and islands rounded, image sources and outputs
		/// slanted, other items rectangles. Disabled items are grey, highlighted ones yellow, and
		/// the percentage complete fills the item from the left.
		/// </summary>
		private void PaintItem(Graphics g, IFlowChartItem item)
		{
			Rectangle r = new Rectangle(item.Location, new Size(item.Width, item.Height));
			using (GraphicsPath path = new GraphicsPath())
			{
				switch (item.ItemType)
				{
					case FlowChartItemType.Analyzer:
						path.AddPolygon(new Point[] { new Point(r.X + r.Width / 2, r.Y), new Point(r.Right, r.Y + r.Height / 2), new Point(r.X + r.Width / 2, r.Bottom), new Point(r.X, r.Y + r.Height / 2) });
						break;
					case FlowChartItemType.Terminator:
					case FlowChartItemType.AutoEndProcessor:
					case FlowChartItemType.WorkFlowIsland:
					case FlowChartItemType.FromParent:
					case FlowChartItemType.ToChild:
						// Half circles as wide as the item is high form the ends, and closing the
						// figure draws the straight top and bottom.
						path.AddArc(r.X, r.Y, r.Height, r.Height, 90, 180);
						path.AddArc(r.Right - r.Height, r.Y, r.Height, r.Height, 270, 180);
						path.CloseFigure();
						break;
					case FlowChartItemType.ImageSource:
					case FlowChartItemType.OutputOperation:
						path.AddPolygon(new Point[] { new Point(r.X + 10, r.Y), new Point(r.Right, r.Y), new Point(r.Right - 10, r.Bottom), new Point(r.X, r.Bottom) });
						break;
					default:
						path.AddRectangle(r);
						break;
				}
				g.FillPath(item.Disabled ? Brushes.LightGray : item.Highlighted ? Brushes.LightYellow : Brushes.White, path);
				if (item.PercentageComplete > 0)
				{
					g.SetClip(path);
					// Integer arithmetic, capped at 100 percent and clipped to the shape: a width
					// of 120 at 45 percent fills 54 pixels.
					g.FillRectangle(Brushes.LightGreen, r.X, r.Y, r.Width * Math.Min(100, item.PercentageComplete) / 100, r.Height);
					g.ResetClip();
				}
				using (Pen pen = new Pen(item.Disabled ? Color.Gray : Color.Black, item.StartItem ? 2 : 1))
					g.DrawPath(pen, path);
			}
			using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
				g.DrawString(item.Text, Font, item.Disabled ? Brushes.Gray : Brushes.Black, r, format);
			if (item.Selected)
			{
				foreach (Point grip in item.Grips.Points)
					g.FillRectangle(Brushes.Blue, grip.X - 2, grip.Y - 2, 5, 5);
			}
			if (item.IsBeingDragged)
			{
				// The dashed outline at DragLocation shows where the item will land while it is
				// still drawn at Location.
				using (Pen pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
					g.DrawRectangle(pen, new Rectangle(item.DragLocation, r.Size));
			}
		}
		#endregion
	}
}

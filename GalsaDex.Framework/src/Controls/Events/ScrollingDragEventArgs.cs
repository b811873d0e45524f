using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.Events
{
	/// <summary>
	/// A drag over a scrolled picture, with the point in the picture's own coordinates.
	/// </summary>
	public class ScrollingDragEventArgs
	{
		private Point _scrolledPoint;
		private DragEventArgs _dragEventArgs;

		public ScrollingDragEventArgs(Point scrolledPoint, DragEventArgs dragEventArgs)
		{
			_scrolledPoint = scrolledPoint;
			_dragEventArgs = dragEventArgs;
		}

		public Point ScrolledPoint
		{
			get { return _scrolledPoint; }
		}

		public DragEventArgs DragEventArgs
		{
			get { return _dragEventArgs; }
		}
	}

	/// <summary>
	/// Handler for a drag over a scrolled picture.
	/// </summary>
	public delegate void ScrollingDragEventHandler(object sender, ScrollingDragEventArgs e);
}

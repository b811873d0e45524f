using System.Collections.Generic;
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Controls
{
	/// <summary>
	/// A flow chart of items joined by lines, laid out on a grid.
	/// </summary>
	public interface IFlowChart
	{
		IFlowChartItemList Items { get; }
		IFlowChartLineList Lines { get; }
		/// <summary>
		/// The selected items, in the order of Items; a new list on each call.
		/// </summary>
		IList<IFlowChartItem> SelectedItems { get; }
		IFlowChartLine SelectedLine { get; set; }
		bool Enabled { get; set; }
		bool SnapToGrid { get; set; }
		Size GridSize { get; set; }
		/// <summary>
		/// The distance from the chart's top left corner to the first grid point.
		/// </summary>
		int GridMargin { get; set; }

		void Refresh();
		Point GetNearestGridPosition(Point point);
		/// <summary>
		/// Puts the item after the item the line leads to: that item's first linked line then
		/// leads to the new item, and the new item's free line to the item that followed.
		/// </summary>
		void InsertItemAfterLine(IFlowChartItem item, IFlowChartLine line);
	}
}

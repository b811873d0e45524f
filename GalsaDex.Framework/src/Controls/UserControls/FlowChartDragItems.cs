using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// The collection of FlowChartItems and FlowChartItemLines being dragged and dropped.
	/// </summary>
	public class FlowChartDragItems
	{
		#region Private Variables
		/// <summary>
		/// Both lists are created here and have no setters, so the properties never return null.
		/// Callers add to and clear the returned lists in place.
		/// </summary>
		private FlowChartItemList _items = new FlowChartItemList();
		private FlowChartLineList _lines = new FlowChartLineList();
		#endregion

		/// <summary>
		/// Empty constructor.
		/// </summary>
		public FlowChartDragItems()
		{
			// Not used.
		}

		/// <summary>
		/// The collection of FlowChartItems.
		/// </summary>
		public FlowChartItemList FlowChartItems
		{
			get
			{
				return this._items;
			}
		}

		/// <summary>
		/// The collection of FlowChartItemLines.
		/// </summary>
		public FlowChartLineList FlowChartLines
		{
			get
			{
				return this._lines;
			}
		}
	}
}

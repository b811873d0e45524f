namespace GalsaDex.Framework.Controls.Events
{
	/// <summary>
	/// Event data for an item that has been added to a flow chart.
	/// </summary>
	public class FlowChartItemAddedEventArgs : Interfaces.Controls.IFlowChartItemAddedEventArgs
	{
		/// <summary>
		/// Nothing checks the item for null, and Item returns exactly the reference passed to the
		/// constructor.
		/// </summary>
		private Interfaces.Controls.IFlowChartItem _item = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:GalsaDex.Framework.Controls.Events.FlowChartItemAddedEventArgs"/> class.
		/// </summary>
		/// <param name="item">Item that has been added.</param>
		public FlowChartItemAddedEventArgs( Interfaces.Controls.IFlowChartItem item )
		{
			_item = item;
		}

		/// <summary>
		/// Gets the FlowChart item.
		/// </summary>
		/// <value>The item.</value>
		public Interfaces.Controls.IFlowChartItem Item
		{
			get
			{
				return _item;
			}
		}
	}
}

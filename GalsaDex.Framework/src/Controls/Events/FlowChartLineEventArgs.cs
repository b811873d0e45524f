using System;

using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Framework.Controls.Events
{
	/// <summary>
	/// EventArgs if an Item changed event
	/// </summary>
	public class FlowChartLineItemChangedEventArgs : IFlowChartLineItemChangedEventArgs
	{
		/// <summary>
		/// The instance of a FlowChartLine
		/// </summary>
		private IFlowChartLine _line = null;

		/// <summary>
		/// The instance of the previous item
		/// </summary>
		private IFlowChartItem _oldItem = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="line">The instance of a FlowChartLine</param>
		/// <param name="oldItem">The instance of the previous item</param>
		public FlowChartLineItemChangedEventArgs(IFlowChartLine line, IFlowChartItem oldItem)
		{
			// Neither value is checked for null; the line and the previous item are passed back
			// unchanged to handlers.
			_line = line;
			_oldItem = oldItem;
		}

		/// <summary>
		/// Gets the instance of a FlowChartLine
		/// </summary>
		public IFlowChartLine Line
		{
			get { return _line; }
		}

		/// <summary>
		/// Gets the instance of the previous item
		/// </summary>
		public IFlowChartItem OldItem
		{
			// The item that was in place before the change; handlers read the current item from
			// Line.
			get { return _oldItem; }
		}
	}

	/// <summary>
	/// EventArgs if removed from line collection
	/// </summary>
	public class FlowChartLineEventArgs : IFlowChartLineEventArgs
	{
		/// <summary>
		/// The instance of a FlowChartLine
		/// </summary>
		private IFlowChartLine _line = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="line">The instance of a FlowChartLine</param>
		public FlowChartLineEventArgs(IFlowChartLine line)
		{
			// Stored without a null check; handlers receive the line that was removed from the
			// collection.
			_line = line;
		}

		/// <summary>
		/// Gets the instance of a FlowChartLine
		/// </summary>
		public IFlowChartLine Line
		{
			get { return _line; }
		}
	}
}

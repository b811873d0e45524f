using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Framework.Controls.Events
{
	/// <summary>
	/// Event data for an item whose width or height has changed; it holds the size before.
	/// </summary>
	public class FlowChartItemResizedEventArgs : IFlowChartItemResizedEventArgs
	{
		public FlowChartItemResizedEventArgs(IFlowChartItem item, int oldWidth, int oldHeight)
		{
			Item = item;
			OldWidth = oldWidth;
			OldHeight = oldHeight;
		}

		public IFlowChartItem Item { get; }
		public int OldWidth { get; }
		public int OldHeight { get; }
	}
}

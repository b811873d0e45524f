
namespace GalsaDex.Framework.Controls.Events
{
	/// <summary>
	/// Arguments sent when a line is added to a flow chart.
	/// </summary>
	public class FlowChartLineAddedEventArgs: Interfaces.Controls.IFlowChartLineAddedEventArgs
	{
		private Interfaces.Controls.IFlowChartLine _line = null;

		/// <summary>
		/// Creates a new instance of <see cref="FlowChartLineAddedEventArgs"/>.
		/// </summary>
		/// <param name="line">The line added.</param>
		public FlowChartLineAddedEventArgs( Interfaces.Controls.IFlowChartLine line )
		{
			// The line is stored as passed, and a null line is not rejected, so Line then returns
			// null.
			_line = line;
		}

		/// <summary>
		/// Gets the line added to the chart.
		/// </summary>
		/// <value>The line added to the chart.</value>
		public Interfaces.Controls.IFlowChartLine Line
		{
			get
			{
				return _line;
			}
		}
	}
}

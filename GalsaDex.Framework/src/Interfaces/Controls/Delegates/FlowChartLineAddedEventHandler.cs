namespace GalsaDex.Framework.Interfaces.Controls.Delegates
{
    /// <summary>
    /// Handler for a line added to a flowchart line list.
    /// </summary>
    public delegate void FlowChartLineAddedEventHandler(object sender, IFlowChartLineAddedEventArgs e);
}

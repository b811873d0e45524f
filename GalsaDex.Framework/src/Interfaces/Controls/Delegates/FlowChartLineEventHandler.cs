namespace GalsaDex.Framework.Interfaces.Controls.Delegates
{
    /// <summary>
    /// Handler for an event that carries a flowchart line.
    /// </summary>
    public delegate void FlowChartLineEventHandler(object sender, IFlowChartLineEventArgs e);
}

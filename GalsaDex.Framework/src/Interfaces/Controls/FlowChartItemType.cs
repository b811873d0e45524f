namespace GalsaDex.Framework.Interfaces.Controls
{
    /// <summary>
    /// The kind of shape a flow chart item is drawn as, and how it may be linked.
    /// </summary>
    public enum FlowChartItemType
    {
        Standard,
        Process,
        Operation,
        Analyzer,
        Terminator,
        ImageSource,
        OutputOperation,
        AutoEndProcessor,
        WorkFlowIsland,
        FromParent,
        ToChild
    }
}

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    /// <summary>
    /// Marks a step that stands alone in a pipeline, drawn as an island on the flow chart.
    /// </summary>
    public interface IWorkFlowIsland : IOperation
    {
    }
}

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    /// <summary>
    /// Marks the first step of a pipeline.
    /// </summary>
    public interface IStartOperation : IOperation
    {
    }
}

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    /// <summary>
    /// Marks a last step of a pipeline; every branch must end in one.
    /// </summary>
    public interface IEndOperation : IOperation
    {
    }
}

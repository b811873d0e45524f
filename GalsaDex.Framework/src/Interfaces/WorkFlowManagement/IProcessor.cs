namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    /// <summary>
    /// A step that changes something when it is applied, as opposed to an analyzer that answers.
    /// </summary>
    public interface IProcessor : IOperation
    {
    }
}

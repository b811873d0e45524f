/*
 * Carries the variable that was deleted.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IVariableDeletedArgs
    {
        IVariable Variable { get; set; }
    }
}

/*
 * Carries the variable whose value changed.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IVariableChangedArgs
    {
        IVariable Variable { get; set; }
    }
}

/*
 * Carries the variable that was added.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IVariableAddedArgs
    {
        IVariable Variable { get; set; }
    }
}

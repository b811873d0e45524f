/*
 * Marks whether a variable is a system variable or a user variable.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public enum VariableType
    {
        System,
        User
    }
}

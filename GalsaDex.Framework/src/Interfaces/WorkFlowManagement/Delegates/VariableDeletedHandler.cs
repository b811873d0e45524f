/*
 * Declares the signature for handlers told that a variable was deleted.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates
{
    public delegate void VariableDeletedHandler(object sender, IVariableDeletedArgs e);
}

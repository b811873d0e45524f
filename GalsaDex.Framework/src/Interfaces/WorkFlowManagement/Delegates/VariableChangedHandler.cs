/*
 * Declares the signature for handlers told that a variable's value changed.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates
{
    public delegate void VariableChangedHandler(object sender, IVariableChangedArgs e);
}

/*
 * Declares the signature for handlers told that a variable was added.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates
{
    public delegate void VariableAddedHandler(object sender, IVariableAddedArgs e);
}

/*
 * Declares the signature for handlers told that an operation is saving output.
 */
namespace GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates
{
    public delegate void SavingOutputEventHandler(object sender, ISavingOutputEventArgs e);
}

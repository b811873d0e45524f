/*
 * Declares the signature for handlers told that the wizard moved to another page.
 */
namespace GalsaDex.Framework.Interfaces.Controls.Delegates
{
    public delegate void WizardPageChangedEventHandler(object sender, IWizardPageChangedEventArgs e);
}

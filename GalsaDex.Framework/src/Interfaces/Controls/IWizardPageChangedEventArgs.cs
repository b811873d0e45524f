/*
 * Carries the page shown before the change and the page shown now.
 */
namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IWizardPageChangedEventArgs
    {
        IWizardPage PreviousPage { get; }
        IWizardPage CurrentPage { get; }
    }
}

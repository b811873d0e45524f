/*
 * Drives a wizard's page sequence. After Initialise receives the container, the wizard returns the
 * first page, chooses the page to show for Next or Back, handles Cancel, and reports which pages
 * are first and last.
 */
using System;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IWizard : IDisposable
    {
        string Name { get; }
        string Description { get; }
        void Initialise(IWizardContainer container);
        IWizardPage GetFirstPage();
        IWizardPage NextPressed(IWizardPage currentPage);
        IWizardPage BackPressed(IWizardPage currentPage);
        void CancelPressed(IWizardPage currentPage);
        bool IsFirstPage(IWizardPage page);
        bool IsLastPage(IWizardPage page);
    }
}

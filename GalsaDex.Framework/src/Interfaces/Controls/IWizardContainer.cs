/*
 * Hosts a wizard in a Windows Forms window. It exposes the current page, the enabled state of each
 * button and the title icon, moves between pages on request, and raises an event with the previous
 * and current page when the page changes.
 */
using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Controls.Delegates;
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IWizardContainer
    {
        IWizard Wizard { get; }
        IWizardPage CurrentPage { get; }
        bool NextButtonEnabled { get; set; }
        bool BackButtonEnabled { get; set; }
        bool CancelButtonEnabled { get; set; }
        Form WindowsForm { get; }
        Icon TitleBarIcon { get; set; }

        event WizardPageChangedEventHandler WizardPageChanged;

        void MoveNext();
        void MoveBack();
        void Cancel();
    }
}

/*
 * One wizard page: a title, instructions and a UserControl with its fields, able to update its
 * font and its interface text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface IWizardPage : IDisposable
    {
        string Title { get; }
        string Instructions { get; }
        UserControl PageControls { get; }

        void UpdateFont(Font font);
        void UpdateInterfaceText();
    }
}

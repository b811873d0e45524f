using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Controls.Forms;

namespace GalsaDex.Framework.Common.UserInterfaceHints
{
    /// <summary>
    /// Marks a setting as the name of a website gallery template; its editor is the template
    /// dialog, which lists the folders under Templates beside the program.
    /// </summary>
    public class WebsiteGalleryTemplateHint : IUserInterfaceHint
    {
        public WebsiteGalleryTemplateHint()
        {
        }

        public bool IsFTPRemotePath
        {
            get { return false; }
        }

        public bool IsFolderPath
        {
            get { return false; }
        }

        public bool IsFilePath
        {
            get { return false; }
        }

        public string FilePathDialogFilter
        {
            get { return null; }
        }

        public string FilePathDialogTitle
        {
            get { return null; }
        }

        public bool HasCustomEditor
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the template chosen with OK, or the current value when the dialog is cancelled.
        /// </summary>
        public object LaunchCustomEditor(object instance, object currentValue)
        {
            using (HTMLGalleryTemplateDialog dialog = new HTMLGalleryTemplateDialog())
            {
                dialog.Template = currentValue == null ? "" : currentValue.ToString();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.Template;
                }
            }
            return currentValue;
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsDropDownSelector
        {
            get { return false; }
        }

        public void PopulateCombo(ComboBox combobox, object value)
        {
        }
    }
}

/*
 * Tells a property editor to treat a value as an FTP remote path rather than a local file or
 * folder path. The value stays editable and offers a custom editor, but that editor hands back the
 * current value unchanged.
 */
using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Common.UserInterfaceHints
{
    public class FTPRemotePathHint : IUserInterfaceHint
    {
        public FTPRemotePathHint()
        {
        }

        public bool IsFTPRemotePath
        {
            get { return true; }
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
            // File dialog settings stay null because IsFilePath is false.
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

        public object LaunchCustomEditor(object instance, object currentValue)
        {
            // Returning currentValue unchanged means launching the editor never alters the
            // property.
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

        /// <summary>
        /// Left empty because IsDropDownSelector is false.
        /// </summary>
        public void PopulateCombo(ComboBox combobox, object value)
        {
        }
    }
}

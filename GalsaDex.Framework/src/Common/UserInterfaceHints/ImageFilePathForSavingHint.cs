/*
 * Describes how an editor should present an image file path used for saving. It reports a custom
 * editor and no file, folder, FTP or drop-down presentation. The custom editor hands the current
 * value back unchanged, and the combo population step leaves the box untouched.
 */
using System.Windows.Forms;

using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Common.UserInterfaceHints
{
	public class ImageFilePathForSavingHint : IUserInterfaceHint
	{
        #region Constructors

        public ImageFilePathForSavingHint()
        {
        }

        #endregion

        #region Properties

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

        #endregion

        #region Public Methods

        /// <summary>
        /// True sends editing through LaunchCustomEditor rather than the path or combo options,
        /// which all report false.
        /// </summary>
        public bool HasCustomEditor
        {
            get { return true; }
        }

        /// <summary>
        /// Returns currentValue as given, so invoking the editor leaves the property value as it
        /// was.
        /// </summary>
        public object LaunchCustomEditor(object instance, object currentValue)
        {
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

        #endregion
    }
}

/*
 * Describes a property edited as a local file path, with an "All Files" dialog filter and a
 * "Select a file" title. It is neither read-only nor a drop-down, so PopulateCombo fills nothing.
 */
using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Common.UserInterfaceHints
{
	public class FilePathHint : IUserInterfaceHint
	{
		#region .ctor

		public FilePathHint()
		{
		}

		#endregion

		#region IUserInterfaceHint Members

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
			get { return true; }
		}

		public string FilePathDialogFilter
		{
			get { return @"All Files (*.*)|*.*"; }
		}

		public string FilePathDialogTitle
		{
			get { return @"Select a file"; }
		}

		public bool HasCustomEditor
		{
			get { return true; }
		}

		/// <summary>
		/// A custom editor is reported, but it returns the current value unchanged, so invoking it
		/// changes nothing.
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

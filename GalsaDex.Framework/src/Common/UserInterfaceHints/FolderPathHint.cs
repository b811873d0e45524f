using System.Windows.Forms;

using GalsaDex.Framework.Interfaces.Common;

// user has requested to be provided folder path hint


namespace GalsaDex.Framework.Common.UserInterfaceHints
{
	/// <summary>
	/// implementation of the folder path hint
	/// </summary>
	public class FolderPathHint : IUserInterfaceHint 
	{
		
		// constructor
		public FolderPathHint() {}

		// hint requests property be drop down selector
		public bool IsDropDownSelector
		{
			get { return false; }
		}
		
		// hint requests property be ftp remote path
		public bool IsFTPRemotePath 
		{
			get { return false; }
		}
		
		// hint requests property be local path
		public bool IsFolderPath 
		{
			// This is the only path or selector flag set to true, so the property is handled as a
			// local folder rather than a file, FTP path or drop-down.
			get { return true; }
		}
		
		// hint requests property be file local path
		public bool IsFilePath 
		{
			get { return false; }
		}
		
		// dummy
		public string FilePathDialogFilter 
		{
			// Null because no file dialog, and so no filter or title, applies to a folder path.
			get { return null; }
		}
		
		// dummy
		public string FilePathDialogTitle 
		{
			get { return null; }
		}
		
		// hint provides a custom editor
		public bool HasCustomEditor 
		{
			get { return true; }
		}
		
		// launch custom editor
		public object LaunchCustomEditor( object instance, object currentValue ) 
		{
			// Hands back the current value unchanged, so the property keeps whatever it held.
			return currentValue;
		}
			
		// hint requests property be read only
		public bool IsReadOnly 
		{
			get { return false; }
		}
		
		// does nothing
		public void PopulateCombo(ComboBox combobox, object value)
		{}
	}
}

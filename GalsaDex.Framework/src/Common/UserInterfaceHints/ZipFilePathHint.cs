using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Common.UserInterfaceHints
{
	/// <summary>
	/// Marks a setting as the path of a zip archive, picked in a file dialog showing zip files.
	/// </summary>
	public class ZipFilePathHint : FilePathHint, IUserInterfaceHint
	{
		public new string FilePathDialogFilter
		{
			get { return @"Zip Files (*.zip)|*.zip|All Files (*.*)|*.*"; }
		}

		public new string FilePathDialogTitle
		{
			get { return @"Select a zip file"; }
		}
	}
}

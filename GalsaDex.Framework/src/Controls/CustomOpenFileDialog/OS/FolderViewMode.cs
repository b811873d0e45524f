namespace GalsaDex.Framework.Controls.CustomOpenFileDialog.OS
{
	/// <summary>
	/// How an open dialog lists the files of a folder.
	/// </summary>
	public enum FolderViewMode
	{
		Thumbnails
	}
}

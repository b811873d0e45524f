namespace GalsaDex.Framework.IO
{
	/// <summary>
	/// Handler for a file found in a monitored folder.
	/// </summary>
	public delegate void FolderMonitorEventHandler(object sender, FolderMonitorEventArgs e);
}

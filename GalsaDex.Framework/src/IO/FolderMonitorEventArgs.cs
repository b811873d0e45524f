namespace GalsaDex.Framework.IO
{
	/// <summary>
	/// An event object that can contain data
	/// about a specific file in a specific folder.
	/// </summary>
	public class FolderMonitorEventArgs
	{
		/// <summary>
		/// Set only by the constructor; no setter exists, so the path is fixed per event.
		/// </summary>
		private string _filePath = null;
		public FolderMonitorEventArgs(string filePath)
		{
			_filePath = filePath;
		}

		/// <summary>
		/// Returns the path exactly as passed in, including null.
		/// </summary>
		public string FilePath
		{
			get { return _filePath; }
		}
	}
}

using System;
using System.IO;

namespace GalsaDex.Framework.IO
{
	/// <summary>
	/// A uniquely named folder for working files, created on construction and deleted with its
	/// contents on Dispose. Dispose may be called more than once.
	/// </summary>
	public class TemporaryFolder : IDisposable
	{
		private string _fullPath;

		/// <summary>
		/// Creates the folder in the system's temporary folder.
		/// </summary>
		public TemporaryFolder() : this(Path.GetTempPath())
		{
		}

		/// <summary>
		/// Creates the folder inside the given folder.
		/// </summary>
		public TemporaryFolder(string parentFolderPath)
		{
			_fullPath = Path.Combine(parentFolderPath, Guid.NewGuid().ToString());
			Directory.CreateDirectory(_fullPath);
		}

		public string FullPath
		{
			get { return _fullPath; }
		}

		/// <summary>
		/// Creates a folder of that name inside this one (and this one again, if it was disposed)
		/// and returns its path.
		/// </summary>
		public string CreateSubFolder(string name)
		{
			return Directory.CreateDirectory(Path.Combine(_fullPath, name)).FullName;
		}

		public void Dispose()
		{
			if (Directory.Exists(_fullPath))
				Directory.Delete(_fullPath, true);
		}
	}
}

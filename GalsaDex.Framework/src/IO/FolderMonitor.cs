/*
 * Polls one folder for new files on a thread the constructor starts, and reports each new file
 * once through FileCreated. Every SearchInterval milliseconds the thread checks Enabled. Under the
 * cache lock, it then either fills the cache with the files already present, raising no events, or
 * compares a fresh listing with it. A name missing from the cache is added and reported only once
 * the file can be opened exclusively and its size holds steady over FileSizeCheckInterval;
 * otherwise it is tried again on the next pass. Failures reach subscribers through ExceptionThrown
 * and are not thrown to callers.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;

using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;

namespace GalsaDex.Framework.IO
{
	public class FolderMonitor : IDisposable
	{
		private string _folderPath;
		private string _searchFilter = "*.*";
		private Thread _thread = null;
		private bool _enabled = false;
		/// <summary>
		/// Maps a bare file name to its full path. Null means the next enabled pass fills it with
		/// no events, while an empty dictionary makes every current file count as new.
		/// </summary>
		private Dictionary<string,string> _cache = null;
		private readonly object _cacheLock = new object();
		private int _searchInterval = 1000;
		private int _fileSizeCheckInterval = 1000;
		
		/// <summary>
		/// The thread starts here and keeps polling whether or not Enabled is set; Dispose is what
		/// stops it.
		/// </summary>
		public FolderMonitor()
		{
			_thread = new Thread(new ThreadStart(this.ThreadMonitorFolder));
			_thread.Name = "Folder Monitoring Thread";
			_thread.Start();
		}

		#region Properties
		public string FolderPath
		{
			get { return _folderPath; }
			set
			{
				// Changing the folder drops the cache, so files already in the new folder are
				// treated as existing, not as created.
				if (!_enabled)
				{
					lock (_cacheLock)
					{
						if (_cache != null)
						{
							_cache.Clear();
							_cache = null;
						}

						_folderPath = value;
					}
				}
				else
				{
					OnExceptionThrown(new Exception("Can't change the path while the folder monitor is enabled. Disable the monitor first."));
				}
			}
		}

		public string SearchFilter
		{
			get { return _searchFilter; }
			set
			{
				if (!_enabled)
				{
					_searchFilter = value;
				}
				else
				{
					OnExceptionThrown(new Exception("Can't change the filter while the folder monitor is enabled. Disable the monitor first."));
				}
			}
		}

		public int FileSizeCheckInterval
		{
			get { return _fileSizeCheckInterval; }
			set { _fileSizeCheckInterval = value; }
		}

		public bool Enabled
		{
			get { return _enabled; }
			// Not locked; the polling thread reads it at the start of each pass.
			set { _enabled = value; }
		}

		public int SearchInterval
		{
			get { return _searchInterval; }
			set { _searchInterval = value; }
		}
		#endregion

		#region Events
		public event FolderMonitorEventHandler FileCreated;
		public event ExceptionThrownEventHandler ExceptionThrown;
		#endregion

		#region Private Methods
		private void ThreadMonitorFolder()
		{
			while (true)
			{
				if (this._enabled)
				{
					// A pass that fails, such as on a folder removed or denied meanwhile or a
					// FileCreated handler that throws, is reported and the next pass goes on.
					try
					{
						lock (_cacheLock)
						{
							if (Directory.Exists(this._folderPath))
							{
								if (this._cache == null)
								{
									PopulateCache();
								}

								CompareFolderContentsWithCache();
							}
							else
							{
								OnExceptionThrown(new Exception("Folder '" + this._folderPath + "' does not exist."));
							}
						}
					}
					catch (Exception ex) when (!(ex is ThreadAbortException))
					{
						OnExceptionThrown(ex);
					}
				}

				System.Threading.Thread.Sleep(this._searchInterval);

			}
		}

		/// <summary>
		/// Clears the dictionary but keeps it, so on the next pass every matching file that is not
		/// locked is reported again through FileCreated.
		/// </summary>
		public void ResetFileListCache()
		{
			lock (_cacheLock)
			{
				if (_cache != null)
				{
					_cache.Clear();
				}
			}
		}

		private void PopulateCache()
		{
			if (_cache != null)
			{
				_cache.Clear();
				_cache = null;
			}

			this._cache = new Dictionary<string, string>();

			string[] fileNames = Directory.GetFiles(this._folderPath, this._searchFilter);

			foreach (string path in fileNames)
			{
				// Keyed by name only, which matches the lookup in CompareFolderContentsWithCache.
				this._cache.Add(Path.GetFileName(path), path);
			}
		}

		private void CompareFolderContentsWithCache()
		{
			string[] fileNames = Directory.GetFiles(this._folderPath, this._searchFilter);

			foreach (string path in fileNames)
			{
				string fileName = Path.GetFileName(path);

				// Names stay cached after a file is deleted, so a later file with the same name is
				// not reported unless the cache is reset.
				if (this._cache.ContainsKey(fileName)) // file already in cache
				{
					continue;
				}
				else
				{
					// A file judged locked is neither cached nor reported, so the next pass checks
					// it again. Each candidate costs one FileSizeCheckInterval sleep while the
					// lock is held; for example, three new files at 1000 ms hold the lock for
					// about 3 s.
					if (!this.IsFileLocked(path))
					{
						this._cache.Add(fileName, path);
						OnFileCreated(path);
					}
				}
			}
		}
		#endregion

		#region Protected Methods
		protected virtual void OnFileCreated(string filePath)
		{
			if (this.FileCreated != null)
			{
				FileCreated(this, new FolderMonitorEventArgs(filePath));
			}
		}

		protected virtual void OnExceptionThrown(Exception ex)
		{
			if (this.ExceptionThrown != null)
			{
				ExceptionThrown(this, new GalsaDex.Framework.Interfaces.Common.ExceptionThrownEventArgs(ex));
			}
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// try to determine if the file is locked
		/// </summary>
		/// <returns></returns>
		private bool IsFileLocked(string filePath)
		{
			bool locked = false;

			try
			{
				// Opening with FileShare.None fails with IOException while any other handle to the
				// file is open.
				System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
				fs.Close();
			}
			catch(System.IO.IOException)
			{
				// the file is unavailable because it is:
				// still being written to
				// or being processed by another thread
				// or does not exist (has already been processed)
				locked = true;
			}

			if (!locked)
			{
				locked = this.IsFileSizeChanging(filePath);
			}

			return locked;
		}

		/// <summary>
		/// try to determine if the size of the file is changing
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		private bool IsFileSizeChanging(string filePath)
		{
			bool ret = false;

			try
			{
				FileInfo fi = new FileInfo(filePath);

				long startingSize = fi.Length;

				// Sleeps on the polling thread, so this delay adds to the length of the pass.
				Thread.Sleep(this._fileSizeCheckInterval); // pause for a bit

				FileInfo fi2 = new FileInfo(filePath);
				long finishingSize = fi2.Length;

				if (startingSize != finishingSize)
				{
					ret = true;
				}
			}
			catch (Exception)
			{
				// A file that vanishes or cannot be read between the two checks counts as
				// changing.
				ret = true;
			}


			return ret;
		}
		#endregion

		#region Dispose
		public void Dispose()
		{
			try
			{
				if (this._thread != null)
				{
					this._thread.Abort();
				}
			}
			catch (System.Threading.ThreadStateException)
			{
			}
		}
		#endregion
	}
}

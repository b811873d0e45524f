/*
 * Watches a folder for new files and runs them through a pipeline loaded from a file, in batches.
 * TurnOn loads the pipeline, starts a FolderMonitor and creates a one-shot timer. Each file the
 * monitor reports is queued and pushes the timer back; when it fires, ProcessNewFiles takes the
 * whole queue and gives it to a fresh ImageProcessingWorkFlowRunner. Status moves between Waiting,
 * Processing and Error. The runner's events are forwarded as the watcher's own. The timer fires on
 * thread-pool threads, so the queue and the runs are guarded by separate locks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates;
using GalsaDex.Framework.IO;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius
{
	/// <summary>
	/// A FolderMonitor reports each new file in the folder; once no new file has come for
	/// InactiveSecondsBeforeProcessingStarts, the files gathered are run through the loaded pipeline.
	/// </summary>
	public class FolderWatcher : IFolderWatcher
	{
		private IImageGeniusApplication _application;
		private FolderMonitor _monitor;
		private Timer _timer;
		/// <summary>
		/// Holds the files reported since the last batch, as ProcessingPath objects. The monitor's
		/// handler adds to it and ProcessFiles empties it, both under a lock on the list itself.
		/// </summary>
		private List<object> _newFiles = new List<object>();
		/// <summary>
		/// Held for a whole batch, so two timer callbacks never run ProcessFiles at the same time.
		/// </summary>
		private object _timerLock = new object();

		public event ImageFileEventHandler StartedProcessingImageFile;
		public event EventHandler FinishedProcessing;
		public event ExceptionThrownEventHandler ExceptionThrown;
		public event InformationMessageChangedHandler WorkFlowItemInformationMessageChanged;

		public FolderWatcher(IImageGeniusApplication application)
		{
			_application = application;
			Name = "";
			FolderPath = "";
			PipelineFilePath = "";
			FormatFliter = "*.*";
			LastErrorText = "";
		}

		public string Name { get; set; }
		public string FolderPath { get; set; }
		public string PipelineFilePath { get; set; }
		public int InactiveSecondsBeforeProcessingStarts { get; set; }
		public int PollingIntervalSeconds { get; set; } = 1;
		public int MinimumDiskSpaceMB { get; set; }
		public string FormatFliter { get; set; }
		public bool WriteLogFile { get; set; }
		public bool AnyFile { get; set; }
		public FolderWatcherState State { get; private set; }
		public FolderWatcherStatus Status { get; private set; }
		public string LastErrorText { get; private set; }
		public IPipeline LoadedPipeline { get; private set; }
		public int ImagesProcessed { get; private set; }

		/// <summary>
		/// Throws when the pipeline can't be read or the folder does not exist.
		/// </summary>
		public void TurnOn()
		{
			// The pipeline is loaded first, so a bad pipeline file throws before a monitor that is
			// already running gets stopped.
			ReloadPipeline();
			if (!Directory.Exists(FolderPath))
				throw new DirectoryNotFoundException(string.Format("The folder '{0}' does not exist.", FolderPath));
			// Stops and disposes any monitor and timer from an earlier TurnOn, so calling TurnOn
			// twice does not leave two monitors.
			TurnOff();
			_monitor = new FolderMonitor();
			_monitor.FolderPath = FolderPath;
			_monitor.SearchFilter = AnyFile ? "*.*" : FormatFliter;
			_monitor.SearchInterval = PollingIntervalSeconds * 1000;
			_monitor.FileCreated += new FolderMonitorEventHandler(_monitor_FileCreated);
			_monitor.ExceptionThrown += new ExceptionThrownEventHandler(_monitor_ExceptionThrown);
			// This constructor gives no due time, so the timer stays idle until
			// _monitor_FileCreated sets it.
			_timer = new Timer(new TimerCallback(ProcessNewFiles));
			_monitor.Enabled = true;
			State = FolderWatcherState.Running;
			Status = FolderWatcherStatus.Waiting;
		}

		public void TurnOff()
		{
			if (_monitor != null)
			{
				_monitor.Dispose();
				_monitor = null;
				_timer.Dispose();
			}
			State = FolderWatcherState.Disabled;
		}

		public void ReloadPipeline()
		{
			// The watcher's runs keep their variables apart from the main window's.
			IPipeline pipeline = Pipeline.Load(PipelineFilePath, new VariableCollection());
			pipeline.WorkFlowItemInformationMessageChanged += delegate(object sender, IInformationMessageChangedArgs e)
			{
				if (WorkFlowItemInformationMessageChanged != null)
					WorkFlowItemInformationMessageChanged(this, e);
			};
			LoadedPipeline = pipeline;
		}

		public void ResetFileListCache()
		{
			if (_monitor != null)
				_monitor.ResetFileListCache();
		}

		public void Dispose()
		{
			TurnOff();
		}

		private void _monitor_FileCreated(object sender, FolderMonitorEventArgs e)
		{
			lock (_newFiles)
			{
				_newFiles.Add(new ProcessingPath(e.FilePath));
				// Each file moves the single fire to InactiveSecondsBeforeProcessingStarts from
				// now. For example, with 10 seconds and files at 0, 4 and 7 s, the batch starts at
				// 17 s. Timeout.Infinite keeps the timer from repeating.
				_timer.Change(InactiveSecondsBeforeProcessingStarts * 1000, Timeout.Infinite);
			}
		}

		private void _monitor_ExceptionThrown(object sender, ExceptionThrownEventArgs e)
		{
			SetError(e.Exception);
		}

		private void SetError(Exception ex)
		{
			Status = FolderWatcherStatus.Error;
			LastErrorText = ex.Message;
			WriteLog("Error: " + ex.Message);
			if (ExceptionThrown != null)
				ExceptionThrown(this, new ExceptionThrownEventArgs(ex));
		}

		private void ProcessNewFiles(object state)
		{
			// One run at a time: files that come during a run wait for the next.
			lock (_timerLock)
			{
				ProcessFiles();
			}
		}

		private void ProcessFiles()
		{
			List<object> files;
			lock (_newFiles)
			{
				// The queue is copied and cleared under the lock, so the monitor can keep adding
				// files while the batch runs outside it.
				files = new List<object>(_newFiles);
				_newFiles.Clear();
			}
			// A fire with nothing queued ends here without raising FinishedProcessing.
			if (files.Count == 0)
				return;
			try
			{
				// Free space on the root of the watched folder's drive, in whole megabytes by
				// integer division: 1,610,612,736 bytes gives 1536.
				long freeMB = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(FolderPath))).AvailableFreeSpace / (1024 * 1024);
				if (freeMB < MinimumDiskSpaceMB)
					throw new IOException(string.Format("Less than {0} MB of disk space is free.", MinimumDiskSpaceMB));
				Status = FolderWatcherStatus.Processing;
				ImageProcessingWorkFlowRunner runner = new ImageProcessingWorkFlowRunner((IImageProcessingWorkFlow)LoadedPipeline.WorkFlow, ImageProcessingErrorMode.ContinueProcessing, _application.RunningMode);
				runner.StartedProcessingImageFile += delegate(object sender, IImageFileEventArgs e)
				{
					if (StartedProcessingImageFile != null)
						StartedProcessingImageFile(this, e);
				};
				runner.FinishedProcessingImageFile += delegate(object sender, IImageFileEventArgs e)
				{
					ImagesProcessed++;
					WriteLog("Processed " + e.FilePath);
				};
				runner.ProcessingImageFileFailed += delegate(object sender, IImageFileEventArgs e) { WriteLog("Failed " + e.FilePath); };
				// Blocks this timer thread until the batch ends, with _timerLock held throughout.
				runner.Run(files);
				Status = FolderWatcherStatus.Waiting;
			}
			catch (Exception ex)
			{
				SetError(ex);
			}
			// Raised after success or error alike.
			if (FinishedProcessing != null)
				FinishedProcessing(this, EventArgs.Empty);
		}

		/// <summary>
		/// The log is kept beside the watched folder, as "folder name.log", so that it is not
		/// itself watched.
		/// </summary>
		private void WriteLog(string line)
		{
			// TrimEnd drops a trailing separator, so a folder path ending in one still gives a
			// sibling file and not a file inside the folder. Each line begins with the local time
			// in sortable "s" format, then the watcher's name.
			if (WriteLogFile)
				File.AppendAllText(Path.GetFullPath(FolderPath).TrimEnd(Path.DirectorySeparatorChar) + ".log", DateTime.Now.ToString("s") + " " + Name + ": " + line + Environment.NewLine);
		}
	}
}

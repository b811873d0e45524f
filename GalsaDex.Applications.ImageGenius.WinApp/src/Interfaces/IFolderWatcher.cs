using System;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates;

namespace GalsaDex.Applications.ImageGenius.Interfaces
{
	/// <summary>
	/// Watches a folder and runs a saved pipeline over the images that appear in it.
	/// </summary>
	public interface IFolderWatcher : IDisposable
	{
		event ImageFileEventHandler StartedProcessingImageFile;
		event EventHandler FinishedProcessing;
		event ExceptionThrownEventHandler ExceptionThrown;
		event InformationMessageChangedHandler WorkFlowItemInformationMessageChanged;

		string Name { get; set; }
		string FolderPath { get; set; }
		string PipelineFilePath { get; set; }
		int InactiveSecondsBeforeProcessingStarts { get; set; }
		int PollingIntervalSeconds { get; set; }
		int MinimumDiskSpaceMB { get; set; }
		/// <summary>
		/// The file pattern watched, such as "*.jpg"; AnyFile watches every file instead.
		/// </summary>
		string FormatFliter { get; set; }
		bool WriteLogFile { get; set; }
		bool AnyFile { get; set; }
		FolderWatcherState State { get; }
		FolderWatcherStatus Status { get; }
		string LastErrorText { get; }
		IPipeline LoadedPipeline { get; }
		int ImagesProcessed { get; }

		void TurnOn();
		void TurnOff();
		void ReloadPipeline();
		void ResetFileListCache();
	}
}

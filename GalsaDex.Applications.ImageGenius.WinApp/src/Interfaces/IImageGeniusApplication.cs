/*
 * Declares the application-wide contract that the user interface works through. Startup and
 * CloseDown take the settings, processing-path and folder-watcher XML file paths. Plugins are
 * loaded from a folder, and pipelines are loaded, saved, checked and run over the objects queued
 * for processing. Progress, failures, loading and file counting are reported back only through the
 * events. Licence and trial state sit beside these and are exposed as read-only values.
 */
using System;
using System.Collections.Generic;
using GalsaDex.Framework.Common.Licencing;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;
using GalsaDex.Applications.ImageGenius.Interfaces.Delegates;

namespace GalsaDex.Applications.ImageGenius.Interfaces
{
	/// <summary>
	/// The program's state: settings, licence, loaded operations and wizards, open pipelines,
	/// the images to process and the folder watchers.
	/// </summary>
	public interface IImageGeniusApplication
	{
		event LicenceFileLoadedEventHandler LicenceFileLoaded;
		event WorkFlowItemChangedEventHandler CurrentWorkFlowItemChanged;
		event ImageFileEventHandler StartedProcessingImageFile;
		event ImageFileEventHandler FinishedProcessingImageFile;
		event ImageFileEventHandler ProcessingImageFileFailed;
		event ImageChangedHandler ImageChanged;
		event PipelineEventHandler FinishedProcessing;
		event ExceptionEventHandler WorkFlowRunnerExceptionThrown;
		event OperationLoadedEventHandler OperationLoaded;
		event ImageSourceLoadedEventHandler ImageSourceLoaded;
		event EventHandler ImageSourcesCleared;
		event EventHandler FinishedLoadingFolderWatchersList;
		event EventHandler CountingFilesStarted;
		event EventHandler CountingFilesFinished;
		event ImageSourceErrorEventHandler ImageSourceError;

		IImageGeniusSettings Settings { get; }
		Edition Edition { get; set; }
		RunningMode RunningMode { get; set; }
		string PublicKey { get; }
		int TrialPeriodDays { get; }
		int TotalInstalledDays { get; }
		LicenceInformation LicenceInformation { get; }
		/// <summary>
		/// SelectedPipeline is settable, while PipelineBeingProcessed is read-only.
		/// ProcessingPipeline reports whether a run is active.
		/// </summary>
		IPipeline SelectedPipeline { get; set; }
		IPipeline PipelineBeingProcessed { get; }
		bool ProcessingPipeline { get; }
		IList<IPipeline> OpenPipelines { get; }
		IList<IPipelineWizard> PipelineWizards { get; }
		IList<IOperation> Operations { get; }
		/// <summary>
		/// Typed as List&lt;object&gt; because both processing paths and image sources are queued
		/// through the Add methods below.
		/// </summary>
		List<object> ObjectsToProcess { get; }
		IList<IFolderWatcher> FolderWatchers { get; }
		IVariableCollection VariableStore { get; }

		/// <summary>
		/// CloseDown takes the same three paths in the same order: settings, processing paths, then
		/// folder watchers.
		/// </summary>
		void Startup(string settingsXmlFilePath, string processingPathsXmlFilePath, string folderWatchersXmlFilePath);
		void CloseDown(string settingsXmlFilePath, string processingPathsXmlFilePath, string folderWatchersXmlFilePath);
		void LoadPlugins(string pluginsFolderPath);
		void ReloadSystemVariableDescriptions();

		bool LoadLicenceFile(string licenceFilePath);
		int CheckTrialStatus();

		IPipeline LoadPipeline(string filePath);
		void SavePipeline(IPipeline pipeline, string filePath);
		void FastReadNameAndDescriptionFromPipeline(string filePath, out string name, out string description);
		void AddPipelineCheckingEvents(IPipeline pipeline);

		void RunPipeline(IPipeline pipeline);
		/// <summary>
		/// This overload takes the objects to run over explicitly. The other overload has no such
		/// argument.
		/// </summary>
		void RunPipeline(IPipeline pipeline, List<object> objectsToProcess);
		void StopProcessingPipeline(IPipeline pipeline);
		TimeSpan GetProcessingDurationForPipeline(IPipeline pipeline);
		IFlowChartItem FindFlowChartItemFromWorkFlowItem(IPipeline pipeline, IWorkFlowItem workFlowItem);

		/// <summary>
		/// Two overloads: one takes a prepared IProcessingPath, the other builds from a path and a
		/// recursive flag.
		/// </summary>
		void AddImagePathToProcess(IProcessingPath processingPath);
		void AddImagePathToProcess(string path, bool recursive);
		void AddImageSourceToProcess(IImageSource imageSource);
		void RemoveObjectToProcess(object objectToProcess);
		void MoveObjectsToProcess(object[] objectsToMove, MoveDirection direction);
		void UpdateObjectsToProcess(object[] objectsToProcess);
		void ImportImagePathsToProcess(string filePath);
		void ExportImagePathsToProcess(string filePath);
	}
}

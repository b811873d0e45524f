/*
 * Holds the program's shared state and the work on it: the settings, the list of paths and image
 * sources to process, open pipelines, loaded operations and wizards, folder watchers and the
 * variable store. Startup reads the settings, loads plugin assemblies and restores the processing
 * list and folder watchers from XML. CloseDown writes those files back and stops the watchers.
 * RunPipeline runs each pipeline through an ImageProcessingWorkFlowRunner on a background thread
 * and re-raises the runner's events as this class's own, so their handlers run on that thread.
 * Licence and trial checks set RunningMode, which each new runner is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.Licencing;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.ImageProcessing.Events;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Applications.ImageGenius.Interfaces.Delegates;

namespace GalsaDex.Applications.ImageGenius
{
	public class ImageGeniusApplication : IImageGeniusApplication
	{
		private ImageGeniusSettings _settings = new ImageGeniusSettings();
		/// <summary>
		/// Holds the latest runner for each pipeline. Entries are kept after a run ends, so
		/// StopProcessingPipeline and GetProcessingDurationForPipeline can still reach them. A new
		/// run of the same pipeline replaces its entry.
		/// </summary>
		private Dictionary<IPipeline, ImageProcessingWorkFlowRunner> _runners = new Dictionary<IPipeline, ImageProcessingWorkFlowRunner>();
		private List<IPipeline> _openPipelines = new List<IPipeline>();
		private List<IPipelineWizard> _pipelineWizards = new List<IPipelineWizard>();
		private List<IOperation> _operations = new List<IOperation>();
		/// <summary>
		/// Mixes processing paths and image sources in the user's order. CloseDown and
		/// ExportImagePathsToProcess tell them apart by type.
		/// </summary>
		private List<object> _objectsToProcess = new List<object>();
		private List<IFolderWatcher> _folderWatchers = new List<IFolderWatcher>();
		/// <summary>
		/// Shared by the pipelines loaded through LoadPipeline; folder watchers load theirs with a
		/// collection of their own.
		/// </summary>
		private IVariableCollection _variableStore = new VariableCollection();

		public event LicenceFileLoadedEventHandler LicenceFileLoaded;
		public event WorkFlowItemChangedEventHandler CurrentWorkFlowItemChanged;
		public event ImageFileEventHandler StartedProcessingImageFile;
		public event ImageFileEventHandler FinishedProcessingImageFile;
		public event ImageFileEventHandler ProcessingImageFileFailed;
		public event ImageChangedHandler ImageChanged;
		public event PipelineEventHandler FinishedProcessing;
		public event ExceptionEventHandler WorkFlowRunnerExceptionThrown;
		public event OperationLoadedEventHandler OperationLoaded;
		public event ImageSourceLoadedEventHandler ImageSourceLoaded;
		public event EventHandler ImageSourcesCleared;
		public event EventHandler FinishedLoadingFolderWatchersList;
		public event EventHandler CountingFilesStarted;
		public event EventHandler CountingFilesFinished;
		public event ImageSourceErrorEventHandler ImageSourceError;

		public IImageGeniusSettings Settings { get { return _settings; } }
		public Edition Edition { get; set; } = new Edition();
		/// <summary>
		/// Stays Full until CheckTrialStatus or LoadLicenceFile sets it.
		/// </summary>
		public RunningMode RunningMode { get; set; } = RunningMode.Full;
		/// <summary>
		/// The RSA public key (XML) that licence files are verified with. The program's key is not
		/// part of the source, so until it is set no licence file verifies and the program runs in
		/// trial mode.
		/// </summary>
		public string PublicKey { get; } = "";
		/// <summary>
		/// CheckTrialStatus expires the trial once the day count reaches this value.
		/// </summary>
		public int TrialPeriodDays { get { return 30; } }
		public int TotalInstalledDays { get; private set; }
		public LicenceInformation LicenceInformation { get; private set; }
		public IPipeline SelectedPipeline { get; set; }
		public IPipeline PipelineBeingProcessed { get; private set; }
		/// <summary>
		/// The pipeline thread clears this field when its run ends, so this can turn false with no
		/// call from the caller's thread.
		/// </summary>
		public bool ProcessingPipeline { get { return PipelineBeingProcessed != null; } }
		public IList<IPipeline> OpenPipelines { get { return _openPipelines; } }
		public IList<IPipelineWizard> PipelineWizards { get { return _pipelineWizards; } }
		public IList<IOperation> Operations { get { return _operations; } }
		public List<object> ObjectsToProcess { get { return _objectsToProcess; } }
		public IList<IFolderWatcher> FolderWatchers { get { return _folderWatchers; } }
		public IVariableCollection VariableStore { get { return _variableStore; } }

		#region Start-up and close-down

		/// <summary>
		/// Files that do not exist yet (the first run) leave the defaults and empty lists.
		/// </summary>
		public void Startup(string settingsXmlFilePath, string processingPathsXmlFilePath, string folderWatchersXmlFilePath)
		{
			if (File.Exists(settingsXmlFilePath))
				_settings.Load(settingsXmlFilePath);
			// Plugins load after the settings, because the settings give the plugins folder.
			LoadPlugins(Settings.PluginsFolderPath);
			ReloadSystemVariableDescriptions();
			if (File.Exists(processingPathsXmlFilePath))
				foreach (XmlElement element in LoadXml(processingPathsXmlFilePath).SelectNodes("*"))
				{
					// Elements named ProcessingPath are rebuilt directly. Any other element is
					// taken as an image source, whose assembly-qualified type CloseDown wrote in
					// its Type attribute.
					if (element.Name == "ProcessingPath")
					{
						ProcessingPath path = new ProcessingPath();
						path.Deserialize(element.OuterXml);
						_objectsToProcess.Add(path);
					}
					else
					{
						// With throwOnError true, a type that can't be found ends Startup with an
						// exception, for example a source from a plugin that has been removed.
						IImageSource source = (IImageSource)Activator.CreateInstance(Type.GetType(element.GetAttribute("Type"), true));
						// InnerXml matches CloseDown, which writes the source's own XML inside an
						// ImageSource wrapper element.
						source.Deserialize(element.InnerXml);
						_objectsToProcess.Add(source);
					}
				}
			if (File.Exists(folderWatchersXmlFilePath))
				foreach (XmlElement element in LoadXml(folderWatchersXmlFilePath).SelectNodes("FolderWatcher"))
				{
					FolderWatcher watcher = new FolderWatcher(this);
					watcher.Name = element.GetAttribute("Name");
					watcher.FolderPath = element.GetAttribute("FolderPath");
					watcher.PipelineFilePath = element.GetAttribute("PipelineFilePath");
					// int.Parse and bool.Parse throw on a missing or malformed attribute, which
					// ends Startup with only the watchers read so far in the list.
					watcher.InactiveSecondsBeforeProcessingStarts = int.Parse(element.GetAttribute("InactiveSecondsBeforeProcessingStarts"));
					watcher.PollingIntervalSeconds = int.Parse(element.GetAttribute("PollingIntervalSeconds"));
					watcher.FormatFliter = element.GetAttribute("FormatFliter");
					watcher.WriteLogFile = bool.Parse(element.GetAttribute("WriteLogFile"));
					watcher.AnyFile = bool.Parse(element.GetAttribute("AnyFile"));
					// Minimum disk space is not stored per watcher; each watcher takes the current
					// global setting.
					watcher.MinimumDiskSpaceMB = Settings.FolderWatcherMinimumDiskSpaceMB;
					// Compared with the enum name that CloseDown writes, "Running".
					if (element.GetAttribute("State") == FolderWatcherState.Running.ToString())
					{
						try
						{
							watcher.TurnOn();
						}
						catch (Exception)
						{
							// A watcher whose folder or pipeline has gone stays off; the user can
							// see it in the list and turn it on again.
						}
					}
					_folderWatchers.Add(watcher);
				}
			// Raised even when there is no watchers file, so listeners can show an empty list.
			if (FinishedLoadingFolderWatchersList != null)
				FinishedLoadingFolderWatchersList(this, EventArgs.Empty);
		}

		private static XmlElement LoadXml(string filePath)
		{
			XmlDocument document = new XmlDocument();
			// With no resolver, external DTDs and entities named in the file are not fetched.
			document.XmlResolver = null;
			document.Load(filePath);
			return document.DocumentElement;
		}

		/// <summary>
		/// Saves the settings, the images to process and the folder watchers, and stops the watchers.
		/// </summary>
		public void CloseDown(string settingsXmlFilePath, string processingPathsXmlFilePath, string folderWatchersXmlFilePath)
		{
			Settings.Save(settingsXmlFilePath);

			// The root element is named ObjectsToProcess; Startup reads every child of the root
			// whatever the root's name.
			XmlTextWriter writer = new XmlTextWriter(processingPathsXmlFilePath, System.Text.Encoding.UTF8);
			writer.WriteStartElement("ObjectsToProcess");
			foreach (object o in _objectsToProcess)
			{
				// A processing path writes its own element, which Startup expects to be named
				// ProcessingPath. Every other object is treated as an image source and wrapped in
				// an ImageSource element that carries its type name.
				if (o is IProcessingPath)
					((IProcessingPath)o).Serialize(writer);
				else
				{
					writer.WriteStartElement("ImageSource");
					// The assembly-qualified name includes the assembly, so at the next start
					// Type.GetType can reach plugin types through FindLoadedAssembly.
					writer.WriteAttributeString("Type", o.GetType().AssemblyQualifiedName);
					((IImageSource)o).Serialize(writer);
					writer.WriteEndElement();
				}
			}
			writer.WriteEndElement();
			writer.Close();

			writer = new XmlTextWriter(folderWatchersXmlFilePath, System.Text.Encoding.UTF8);
			writer.WriteStartElement("FolderWatchers");
			foreach (IFolderWatcher watcher in _folderWatchers)
			{
				writer.WriteStartElement("FolderWatcher");
				writer.WriteAttributeString("Name", watcher.Name);
				writer.WriteAttributeString("FolderPath", watcher.FolderPath);
				writer.WriteAttributeString("PipelineFilePath", watcher.PipelineFilePath);
				writer.WriteAttributeString("InactiveSecondsBeforeProcessingStarts", watcher.InactiveSecondsBeforeProcessingStarts.ToString());
				writer.WriteAttributeString("PollingIntervalSeconds", watcher.PollingIntervalSeconds.ToString());
				writer.WriteAttributeString("FormatFliter", watcher.FormatFliter);
				writer.WriteAttributeString("WriteLogFile", watcher.WriteLogFile.ToString());
				writer.WriteAttributeString("AnyFile", watcher.AnyFile.ToString());
				// State is written before Dispose turns the watcher off, so a watcher running at
				// exit is turned on again by the next Startup.
				writer.WriteAttributeString("State", watcher.State.ToString());
				writer.WriteEndElement();
				watcher.Dispose();
			}
			writer.WriteEndElement();
			writer.Close();

			// Only files directly in the cache folder are deleted; sub-folders and the folder
			// itself remain.
			if (Settings.ClearImageCacheOnExit && Directory.Exists(Settings.ImagesToProcessThumbnailCacheFolderPath))
				foreach (string file in Directory.GetFiles(Settings.ImagesToProcessThumbnailCacheFolderPath))
					File.Delete(file);
		}

		/// <summary>
		/// Loads the framework's operations and image sources and this program's wizards, then
		/// those in the assemblies in the plugins folder.
		/// </summary>
		public void LoadPlugins(string pluginsFolderPath)
		{
			// Clearing first lets LoadPlugins run again without duplicates. This class keeps no
			// list of image sources, so ImageSourcesCleared tells listeners to drop the ones they
			// were given.
			_operations.Clear();
			_pipelineWizards.Clear();
			if (ImageSourcesCleared != null)
				ImageSourcesCleared(this, EventArgs.Empty);
			List<Assembly> assemblies = new List<Assembly>();
			// The framework's assembly and this program's own are always scanned, before any
			// plugin.
			assemblies.Add(typeof(ImageProcessingWorkFlow).Assembly);
			assemblies.Add(typeof(ImageGeniusApplication).Assembly);
			if (Directory.Exists(pluginsFolderPath))
				foreach (string file in Directory.GetFiles(pluginsFolderPath, "*.dll"))
					assemblies.Add(Assembly.LoadFrom(file));
			// Pipelines name their operations' types with the assembly's name, which the runtime
			// does not look up among assemblies loaded from a path.
			AppDomain.CurrentDomain.AssemblyResolve -= FindLoadedAssembly;
			// Removing before adding leaves a single subscription however many times this runs.
			AppDomain.CurrentDomain.AssemblyResolve += FindLoadedAssembly;
			foreach (Assembly assembly in assemblies)
				foreach (Type type in assembly.GetExportedTypes())
				{
					// Skips abstract types, interfaces and types with no public parameterless
					// constructor, which Activator.CreateInstance below could not build.
					if (type.IsAbstract || type.IsInterface || type.GetConstructor(Type.EmptyTypes) == null)
						continue;
					// The tests run in order, so a type that is both an operation and a wizard is
					// loaded only as an operation.
					if (typeof(IOperation).IsAssignableFrom(type))
					{
						IOperation operation = (IOperation)Activator.CreateInstance(type);
						_operations.Add(operation);
						if (OperationLoaded != null)
							OperationLoaded(this, new OperationLoadedEventArgs(operation));
					}
					else if (typeof(IPipelineWizard).IsAssignableFrom(type))
					{
						IPipelineWizard wizard = (IPipelineWizard)Activator.CreateInstance(type);
						// Each wizard is given this application before it is listed, so the wizard
						// can reach the shared state.
						wizard.ImageGeniusApplication = this;
						_pipelineWizards.Add(wizard);
					}
					else if (typeof(IImageSource).IsAssignableFrom(type) && ImageSourceLoaded != null)
						ImageSourceLoaded(this, new ImageSourceLoadedEventArgs((IImageSource)Activator.CreateInstance(type)));
				}
		}

		private static Assembly FindLoadedAssembly(object sender, ResolveEventArgs e)
		{
			// Matches the full display name exactly; any other request returns null, and the
			// runtime's load fails as it would without this handler.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				if (assembly.FullName == e.Name)
					return assembly;
			return null;
		}

		/// <summary>
		/// Sets the descriptions of the variables the runner sets for each image, in the interface
		/// language.
		/// </summary>
		public void ReloadSystemVariableDescriptions()
		{
			GlobalizationUtils gu = new GlobalizationUtils();
			// Name and English description alternate: even indexes hold names, and odd ones hold
			// the text passed to GetText.
			string[] variables = {
				"ImageNumber", "The number of the image being processed, counting from 1.",
				"ImageNumberInFolder", "The number of the image within its folder.",
				"ImageNumberPadded", "The image number padded to 5 digits with zeros.",
				"ImageNumberInFolderPadded", "The image number within its folder padded to 5 digits with zeros.",
				"TotalImages", "The number of images being processed.",
				"StartedProcessingFile", "When processing of the image started.",
				"OriginalFullPath", "The full path of the original image.",
				"OriginalFileName", "The file name of the original image.",
				"OriginalFolderName", "The name of the folder the original image is in.",
				"OriginalFolderPath", "The path of the folder the original image is in.",
				"OriginalFilenameNoExt", "The file name of the original image without its extension.",
				"OriginalFileExt", "The extension of the original image.",
				"OriginalSizeBytes", "The size of the original image in bytes.",
				"OriginalSize", "The size of the original image.",
				"OriginalSubFolderPath", "The path of the image's folder below the folder being processed.",
				"LastModifiedDate", "When the original image was last changed.",
				"CreatedDate", "When the original image was created.",
				"Now", "The date and time now.",
				"Today", "Today's date.",
				"ImageKey", "The key of the image given by its image source." };
			for (int i = 0; i < variables.Length; i += 2)
			{
				// The variable is created with an empty value only when absent, so a value already
				// in the store survives a reload.
				if (_variableStore.FindByName(variables[i]) == null)
					_variableStore.Set(variables[i], "");
				IVariable variable = _variableStore.FindByName(variables[i]);
				variable.VariableType = VariableType.System;
				variable.Description = gu.GetText(variables[i + 1]);
			}
		}

		#endregion

		#region Licence and trial

		public bool LoadLicenceFile(string licenceFilePath)
		{
			// A null result is taken as failure, and nothing below runs: mode, licence and events
			// stay as they were.
			LicenceInformation licence = LicencingUtils.ReadLicenceFile(licenceFilePath, PublicKey);
			if (licence == null)
				return false;
			LicenceInformation = licence;
			// A licence that loads switches to Full at once, whatever CheckTrialStatus had set.
			RunningMode = RunningMode.Full;
			if (LicenceFileLoaded != null)
				LicenceFileLoaded(this, new LicenceFileLoadedEventArgs(licence));
			return true;
		}

		/// <summary>
		/// Counts the days since the first run, kept in Trial.xml beside the program (written on the
		/// first check), and sets the running mode to Trial or, from TrialPeriodDays on,
		/// LicenceExpired. A record that can't be read, or dates from the future, gives -1 and
		/// LicenceExpired.
		/// </summary>
		public int CheckTrialStatus()
		{
			// The record lives in the program's start-up folder, so one installation folder shares
			// one record.
			string recordPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Trial.xml");
			int daysUsed = -1;
			try
			{
				if (!File.Exists(recordPath))
					new XmlDocument { InnerXml = "<Trial FirstRun=\"" + XmlConvert.ToString(DateTime.Today, XmlDateTimeSerializationMode.Unspecified) + "\"/>" }.Save(recordPath);
				DateTime firstRun = XmlConvert.ToDateTime(LoadXml(recordPath).GetAttribute("FirstRun"), XmlDateTimeSerializationMode.Unspecified);
				// Counts whole calendar days. A record made 29 days ago gives 29, which is still
				// Trial; at 30 the count equals TrialPeriodDays and the mode becomes
				// LicenceExpired.
				daysUsed = (DateTime.Today - firstRun.Date).Days;
			}
			catch (Exception)
			{
				daysUsed = -1;
			}
			TotalInstalledDays = daysUsed;
			RunningMode = (daysUsed < 0 || daysUsed >= TrialPeriodDays) ? RunningMode.LicenceExpired : RunningMode.Trial;
			return daysUsed;
		}

		#endregion

		#region Pipelines

		/// <summary>
		/// Returns null when the file can't be read as a pipeline.
		/// </summary>
		public IPipeline LoadPipeline(string filePath)
		{
			try
			{
				// Loaded against the shared variable store, so it sees the same variables as the
				// other pipelines loaded here.
				IPipeline pipeline = Pipeline.Load(filePath, _variableStore);
				// The recent-file list changes only after a successful load.
				Settings.AddToRecentFileList(filePath);
				return pipeline;
			}
			catch (Exception)
			{
				// Every exception, including a missing file, becomes null, and the cause is not
				// passed on.
				return null;
			}
		}

		/// <summary>
		/// Throws when the file can't be written.
		/// </summary>
		public void SavePipeline(IPipeline pipeline, string filePath)
		{
			((Pipeline)pipeline).Save(filePath);
			// FilePath and the unsaved flag change only after Save returns, so a failed write
			// leaves the pipeline at its old path, still marked unsaved.
			pipeline.FilePath = filePath;
			pipeline.HasUnsavedChanges = false;
			Settings.AddToRecentFileList(filePath);
		}

		public void FastReadNameAndDescriptionFromPipeline(string filePath, out string name, out string description)
		{
			Pipeline.ReadNameAndDescription(filePath, out name, out description);
		}

		/// <summary>
		/// Marks the pipeline unsaved when an item or line is added to its chart or an item to or
		/// from its workflow.
		/// </summary>
		public void AddPipelineCheckingEvents(IPipeline pipeline)
		{
			// The handlers are anonymous and are never removed; calling this twice on one pipeline
			// only sets the same flag twice.
			pipeline.FlowChart.Items.FlowChartItemAdded += delegate { pipeline.HasUnsavedChanges = true; };
			pipeline.FlowChart.Items.FlowChartItemRemoved += delegate { pipeline.HasUnsavedChanges = true; };
			pipeline.FlowChart.Lines.FlowChartLineAdded += delegate { pipeline.HasUnsavedChanges = true; };
			pipeline.WorkFlow.WorkFlowItemAdded += delegate { pipeline.HasUnsavedChanges = true; };
			pipeline.WorkFlow.WorkFlowItemRemoved += delegate { pipeline.HasUnsavedChanges = true; };
		}

		public IFlowChartItem FindFlowChartItemFromWorkFlowItem(IPipeline pipeline, IWorkFlowItem workFlowItem)
		{
			// Compares Tag by reference and returns the first chart item tagged with this workflow
			// item, or null.
			foreach (IFlowChartItem item in pipeline.FlowChart.Items)
				if (item.Tag == workFlowItem)
					return item;
			return null;
		}

		#endregion

		#region Running

		public void RunPipeline(IPipeline pipeline)
		{
			// Runs over the shared processing list; the overload copies it, so later edits to the
			// list do not reach this run.
			RunPipeline(pipeline, _objectsToProcess);
		}

		/// <summary>
		/// Runs the pipeline over the paths and image sources on a thread of its own; the events
		/// come from that thread. FinishedProcessing is raised however the run ends, and an
		/// exception from the runner afterwards as WorkFlowRunnerExceptionThrown.
		/// </summary>
		public void RunPipeline(IPipeline pipeline, List<object> objectsToProcess)
		{
			ImageProcessingWorkFlowRunner runner = new ImageProcessingWorkFlowRunner((IImageProcessingWorkFlow)pipeline.WorkFlow, ImageProcessingErrorMode.ContinueProcessing, RunningMode);
			// Each forwarding handler checks the application's event when the runner raises it, so
			// subscribers added after the run starts are still called.
			runner.CurrentWorkFlowItemChanged += delegate(object sender, IWorkFlowItemChangedEventArgs e) { if (CurrentWorkFlowItemChanged != null) CurrentWorkFlowItemChanged(this, e); };
			runner.StartedProcessingImageFile += delegate(object sender, IImageFileEventArgs e) { if (StartedProcessingImageFile != null) StartedProcessingImageFile(this, e); };
			runner.FinishedProcessingImageFile += delegate(object sender, IImageFileEventArgs e) { if (FinishedProcessingImageFile != null) FinishedProcessingImageFile(this, e); };
			runner.ProcessingImageFileFailed += delegate(object sender, IImageFileEventArgs e) { if (ProcessingImageFileFailed != null) ProcessingImageFileFailed(this, e); };
			runner.ImageChanged += delegate(object sender, ImageChangedArgs e) { if (ImageChanged != null) ImageChanged(this, e); };
			runner.CountingFilesStarted += delegate { if (CountingFilesStarted != null) CountingFilesStarted(this, EventArgs.Empty); };
			runner.CountingFilesFinished += delegate { if (CountingFilesFinished != null) CountingFilesFinished(this, EventArgs.Empty); };
			runner.ImageSourceError += delegate(object sender, IImageSourceErrorEventArgs e) { if (ImageSourceError != null) ImageSourceError(this, e); };
			runner.Finished += delegate(object sender, FinishedProcessingEventArgs e) { if (FinishedProcessing != null) FinishedProcessing(this, new PipelineEventArgs(pipeline, e)); };
			// Replaces any earlier runner for this pipeline.
			_runners[pipeline] = runner;
			// Set on the caller's thread before the thread starts, so ProcessingPipeline is
			// already true when RunPipeline returns.
			PipelineBeingProcessed = pipeline;
			// A copy, so the run can't be disturbed by changes to the caller's list while it works
			// on its own thread.
			List<object> objects = new List<object>(objectsToProcess);
			Thread thread = new Thread(delegate()
			{
				try
				{
					runner.Run(objects);
				}
				catch (Exception ex)
				{
					if (WorkFlowRunnerExceptionThrown != null)
						WorkFlowRunnerExceptionThrown(this, new ExceptionEventArgs(ex));
				}
				finally
				{
					// Cleared on the run's thread however the run ends.
					PipelineBeingProcessed = null;
				}
			});
			// A background thread does not keep the process alive, so closing the program ends any
			// run still in progress.
			thread.IsBackground = true;
			thread.Name = "Pipeline " + pipeline.Name;
			thread.Start();
		}

		public void StopProcessingPipeline(IPipeline pipeline)
		{
			// A null pipeline, or one that was never run here, is ignored.
			if (pipeline != null && _runners.ContainsKey(pipeline))
				_runners[pipeline].Stop();
		}

		public TimeSpan GetProcessingDurationForPipeline(IPipeline pipeline)
		{
			// Gives TimeSpan.Zero for a pipeline never run here; otherwise the stored runner is
			// asked, even after its run has ended.
			return _runners.ContainsKey(pipeline) ? _runners[pipeline].CurrentProcessingDuration : TimeSpan.Zero;
		}

		#endregion

		#region Images to process

		public void AddImagePathToProcess(IProcessingPath processingPath)
		{
			_objectsToProcess.Add(processingPath);
		}

		public void AddImagePathToProcess(string path, bool recursive)
		{
			_objectsToProcess.Add(new ProcessingPath(path, recursive));
		}

		public void AddImageSourceToProcess(IImageSource imageSource)
		{
			_objectsToProcess.Add(imageSource);
		}

		public void RemoveObjectToProcess(object objectToProcess)
		{
			// Removes the first equal entry; an object not in the list is ignored.
			_objectsToProcess.Remove(objectToProcess);
		}

		/// <summary>
		/// Moves each object one place; one already at the end it moves towards stays.
		/// </summary>
		public void MoveObjectsToProcess(object[] objectsToMove, MoveDirection direction)
		{
			// When moving down, the objects are handled from the last one, so adjacent objects
			// both move. For example, with [A, B, C] and A and B moved down, B goes first to give
			// [A, C, B], then A gives [C, A, B]. The caller's array is reversed in place.
			if (direction == MoveDirection.Down)
				Array.Reverse(objectsToMove);
			foreach (object o in objectsToMove)
			{
				int index = _objectsToProcess.IndexOf(o);
				int newIndex = direction == MoveDirection.Up ? index - 1 : index + 1;
				// An index of -1 means an object not in the list, which is skipped; so is any move
				// past either end.
				if (index >= 0 && newIndex >= 0 && newIndex < _objectsToProcess.Count)
				{
					_objectsToProcess.RemoveAt(index);
					_objectsToProcess.Insert(newIndex, o);
				}
			}
		}

		/// <summary>
		/// Replaces the list with the objects given, in their order.
		/// </summary>
		public void UpdateObjectsToProcess(object[] objectsToProcess)
		{
			// The list object itself is kept, so references obtained through ObjectsToProcess stay
			// valid.
			_objectsToProcess.Clear();
			_objectsToProcess.AddRange(objectsToProcess);
		}

		/// <summary>
		/// Adds each line of the text file as a path; folders are processed with their sub-folders,
		/// as dropped ones are.
		/// </summary>
		public void ImportImagePathsToProcess(string filePath)
		{
			// Each line is trimmed, and blank lines are skipped.
			foreach (string line in File.ReadAllLines(filePath))
				if (line.Trim().Length > 0)
					AddImagePathToProcess(line.Trim(), true);
		}

		/// <summary>
		/// Writes the path of each processing path in the list, one a line; image sources have no
		/// single path and are left out.
		/// </summary>
		public void ExportImagePathsToProcess(string filePath)
		{
			List<string> lines = new List<string>();
			foreach (object o in _objectsToProcess)
				if (o is IProcessingPath)
					lines.Add(((IProcessingPath)o).Path);
			// WriteAllLines replaces any existing file.
			File.WriteAllLines(filePath, lines.ToArray());
		}

		#endregion
	}
}

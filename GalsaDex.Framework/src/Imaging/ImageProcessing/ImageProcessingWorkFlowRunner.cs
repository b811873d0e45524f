using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Drawing;

using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Imaging.ImageProcessing.Events;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.Execeptions;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;
using GalsaDex.Framework.WorkFlowManagement.Events;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.IO;
using GalsaDex.Framework.Common.Performance;

namespace GalsaDex.Framework.Imaging.ImageProcessing
{
	/// <summary>
	/// Drives one workflow over a batch of image files and folders. Run resets per-run state, then
	/// walks the workflow in Init, Validation and PreProcessing modes, runs Processing once per
	/// file, and ends with PostProcessing.
	/// </summary>
	public class ImageProcessingWorkFlowRunner
	{


		private IImageProcessingWorkFlow _workFlow = null;
		private ImageProcessingErrorMode _errorMode = ImageProcessingErrorMode.ContinueProcessing;
		private SupportedFormats _supportedFormats = new SupportedFormats();
		/// <summary>
		/// Set by Stop and cleared only at the start of Run. It is checked between files, between
		/// folders and before following links, so an operation already running finishes unless it
		/// responds to its own Stop.
		/// </summary>
		private bool _stopping = false;
		/// <summary>
		/// Holds the operation being walked so that Stop can forward the request to it. It is
		/// cleared after each item's links have been walked.
		/// </summary>
		private IOperation _currentOperation = null;
		private RunningMode _runningMode = RunningMode.Full;
		/// <summary>
		/// Zero or below means no cap. Above zero, the file numbered limit + 1 throws
		/// ImageProcessingLimitReachedException before it is processed.
		/// </summary>
		private int _totalImagesProcessedLimit = 0;
		private StopWatch _processingStopWatch = null;

		#region Events

		#region ImageChanged

		[field:NonSerialized]
		private event ImageChangedHandler ImageChangedEvent;

		/// <summary>
		/// Event that fires off when an image has been changed by a link operation
		/// usually so that it can be displayed in the GUI preview picture box.
		/// </summary>
		public event ImageChangedHandler ImageChanged
		{
			// Synchronized accessors lock on this instance, so subscribing and unsubscribing from
			// other threads do not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ImageChangedEvent += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ImageChangedEvent -= value;
			}
		}

		protected void OnImageChanged(Bitmap bitmap)
		{
			if (ImageChangedEvent != null)
			{
				ImageChangedArgs args = new ImageChangedArgs(bitmap);
				ImageChangedEvent(this, args);
			}
		}

		#endregion
		
		#region CurrentWorkFlowItemChanged

		[field:NonSerialized]
		private event WorkFlowItemChangedEventHandler CurrentWorkFlowItemChangedEvent;

		/// <summary>
		/// Event that fires off when a new workflow item or link operation 
		/// is being executed.
		/// </summary>
		public event WorkFlowItemChangedEventHandler CurrentWorkFlowItemChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				CurrentWorkFlowItemChangedEvent += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				CurrentWorkFlowItemChangedEvent -= value;
			}
		}

		protected void OnCurrentWorkFlowItemChanged(IWorkFlowItem item, WalkThroughMode mode)
		{
			if (CurrentWorkFlowItemChangedEvent != null)
			{
				WorkFlowItemChangedEventArgs args = new WorkFlowItemChangedEventArgs(item, mode);
				CurrentWorkFlowItemChangedEvent(this, args);
			}
		}

		#endregion

		#region StartingImageFile

		[field:NonSerialized]
		private event ImageFileEventHandler StartedProcessingImageFileEvent;

		/// <summary>
		/// Event that fires off when workflow run has started processing an image file.
		/// </summary>
		public event ImageFileEventHandler StartedProcessingImageFile
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				StartedProcessingImageFileEvent += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				StartedProcessingImageFileEvent -= value;
			}
		}

		protected void OnStartedProcessingImageFile(string filePath, int currentImageNumber, int totalImages, IProcessingPath processingPath)
		{
			if (StartedProcessingImageFileEvent != null)
			{
				StartedProcessingImageFileEvent(this, new ImageFileEventArgs(filePath, currentImageNumber, totalImages, processingPath));
			}
		}
	
		#endregion
		
		#region FinishedProcessingImageFile

		[field:NonSerialized]
		private event ImageFileEventHandler FinishedProcessingImageFileEvent;

		/// <summary>
		/// Event that fires off when a workflow run has finished processing an image file.
		/// </summary>
		public event ImageFileEventHandler FinishedProcessingImageFile
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				FinishedProcessingImageFileEvent += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				FinishedProcessingImageFileEvent -= value;
			}
		}

		protected void OnFinishedProcessingImageFile(string filePath, int currentImageNumber, int totalImages, IProcessingPath processingPath)
		{
			if (FinishedProcessingImageFileEvent != null)
			{
				FinishedProcessingImageFileEvent(this, new ImageFileEventArgs(filePath, currentImageNumber, totalImages, processingPath));
			}
		}

		#endregion

		#region ProcessingImageFileFailed

		[field:NonSerialized]
		private event ImageFileEventHandler ProcessingImageFileFailedEvent;

		/// <summary>
		/// Event that fires off when a workflow run has failed processing an image file.
		/// </summary>
		public event ImageFileEventHandler ProcessingImageFileFailed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ProcessingImageFileFailedEvent += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ProcessingImageFileFailedEvent -= value;
			}
		}

		protected void OnProcessingImageFileFailed(string filePath, int currentImageNumber, int totalImages, IProcessingPath processingPath, string errorMessage)
		{
			if (ProcessingImageFileFailedEvent != null)
			{
				ProcessingImageFileFailedEvent(this, new ImageFileEventArgs(filePath, currentImageNumber, totalImages, processingPath, errorMessage));
			}
		}
		
		#endregion

		#region Finished
		[field:NonSerialized]
		private event FinishedProcessingEventHandler FinishedEvent;

		/// <summary>
		/// Occurs when all image files and folders have been processed.
		/// </summary>
		public event FinishedProcessingEventHandler Finished
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				FinishedEvent += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				FinishedEvent -= value;
			}
		}
		
		protected void OnFinished(TimeSpan duration, int totalImages, int totalErrors, int lastImageNumber)
		{
			if (FinishedEvent != null)
			{
				FinishedProcessingEventArgs args = new FinishedProcessingEventArgs(duration, totalImages, totalErrors, lastImageNumber);
				FinishedEvent(this, args);
			}
		}
		#endregion
		
		#region CountingImagesStarted

		[field:NonSerialized]
		private event EventHandler CountingFilesStartedEvent;

		/// <summary>
		/// Occurs when the runner begins to count the number of images to be processed.
		/// </summary>
		public event EventHandler CountingFilesStarted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				CountingFilesStartedEvent += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				CountingFilesStartedEvent -= value;
			}
		}

		protected void OnCountingFilesStarted()
		{
			if (CountingFilesStartedEvent != null)
			{
				CountingFilesStartedEvent(this, new EventArgs());
			}
		}

		#endregion
	
		#region CountingImagesFinished

		[field:NonSerialized]
		private event EventHandler CountingFilesFinishedEvent;

		/// <summary>
		/// Occurs when the runner has finished to counting the number of images to be processed.
		/// </summary>
		public event EventHandler CountingFilesFinished
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				CountingFilesFinishedEvent += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				CountingFilesFinishedEvent -= value;
			}
		}

		protected void OnCountingFilesFinished()
		{
			if (CountingFilesFinishedEvent != null)
			{
				CountingFilesFinishedEvent(this, new EventArgs());
			}
		}

		#endregion
	
		#region ImageSourceError

		[field:NonSerialized]
		private event ImageSourceErrorEventHandler ImageSourceErrorEvent;

		/// <summary>
		/// Occurs when an image source fails to supply its processing paths.
		/// </summary>
		public event ImageSourceErrorEventHandler ImageSourceError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ImageSourceErrorEvent += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ImageSourceErrorEvent -= value;
			}
		}

		protected void OnImageSourceError(IImageSource imageSource, Exception ex)
		{
			if (ImageSourceErrorEvent != null)
			{
				ImageSourceErrorEvent(this, new ImageSourceErrorEventArgs(imageSource, ex));
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Checked against the running image number across all paths, not per folder.
		/// </summary>
		public int TotalImagesProcessedLimit
		{
			get { return this._totalImagesProcessedLimit; }
			set { this._totalImagesProcessedLimit = value; }
		}

		/// <summary>
		/// Returns zero before the first Run. After a run it keeps reading the stopwatch created by
		/// that run.
		/// </summary>
		public TimeSpan CurrentProcessingDuration
		{
			get 
			{
				if (_processingStopWatch != null)
				{
					return _processingStopWatch.GetTotalDurationSoFar();
				} else
				{
					return TimeSpan.Zero;
				}
			
			}
		}


		#region Constructors

		/// <summary>
		/// 
		/// </summary>
		/// <param name="workFlow"></param>
		/// <param name="errorMode"></param>
		/// <param name="runningMode"></param>
		public ImageProcessingWorkFlowRunner(
			IImageProcessingWorkFlow workFlow,
			ImageProcessingErrorMode errorMode,
			RunningMode runningMode
			)
		{

			_workFlow = workFlow;
			_errorMode = errorMode;
			_runningMode = runningMode;

		}



		#endregion



		#region Methods

		/// <summary>
		/// Runs all the images in the specified paths and image sources through the work flow.
		/// </summary>
		/// <param name="objectsToProcess">The processing paths and image sources to process the images in.</param>
		public void Run(List<object> objectsToProcess)
		{

			// start counting duration
			this._processingStopWatch = new StopWatch();
			this._processingStopWatch.Start();
	
			// These are declared outside the try so the finally block can report whatever totals
			// had been reached when an exception was thrown.
			int totalImages = 0;
			int totalErrors = 0;
			int currentImageNumber = 0;

			try
			{
				
				// Every walk starts from FirstItem, so a workflow without one is rejected before
				// any event fires.
				if (_workFlow.FirstItem == null) throw new MissingFirstItemException();

				this._stopping = false;

				// The per-mode state flags stop an item from being walked twice in the same mode.
				// They must be cleared here, or a second Run would skip Init, Validation,
				// PreProcessing and PostProcessing entirely.
				ResetItemStateFlag();

				// Init runs before Validation, so operations are initialised before IsValid is
				// called on them.
				WalkThourghWorkFlow(_workFlow.FirstItem, WalkThroughMode.Init);
				WalkThourghWorkFlow(_workFlow.FirstItem, WalkThroughMode.Validation);

				OnCountingFilesStarted();
				List<IProcessingPath> paths = new List<IProcessingPath>();
				// Objects that are neither a processing path nor an image source are ignored
				// without any error.
				foreach (object o in objectsToProcess)
				{
					if (ReflectionUtils.ImplementsInterface(o, typeof(IProcessingPath)))
					{
						paths.Add((IProcessingPath)o);
					}
					else if (ReflectionUtils.ImplementsInterface(o, typeof(IImageSource)))
					{
						// A failing image source is reported through ImageSourceError and left
						// out. The other sources and paths are still processed.
						try
						{
							IImageSource imageSource = (IImageSource)o;
							List<IProcessingPath> tmpPaths = imageSource.GetProcessingPaths();
							if (tmpPaths != null)
							{
								foreach (IProcessingPath p in tmpPaths)
								{
									IProcessingPath pp = p;
									// Each supplied path takes the source's Recursive setting, and
									// the source is stored in Tag so handlers can trace the path
									// back to it.
									pp.Recursive = imageSource.Recursive;
									pp.Tag = imageSource;

								}
								paths.AddRange(tmpPaths);
							}
						} catch (Exception ex)
						{
							OnImageSourceError((IImageSource)o, ex);
						}
					}
				}
				
				// The total comes from a separate pass over the folders. Files added or removed
				// before processing reaches them make the progress numbers differ from this count.
				totalImages = CountTotalFiles(paths);
				OnCountingFilesFinished();

				WalkThourghWorkFlow(_workFlow.FirstItem, WalkThroughMode.PreProcessing);

				foreach (IProcessingPath item in paths)
				{
					IProcessingPath path = item;
					if (_stopping) break;
					try
					{
						if (path.IsFolder)
						{
							ProcessFolder(path.Path, ref currentImageNumber, totalImages, path.Recursive, path);
						}
						else if (path.IsFile)
						{
							ProcessFile(path.Path, ref currentImageNumber, 1, totalImages, path);
						}
						else
						{
							// Other item type? Skip it
						}
					}
					catch (Exception ex)
					{
						totalErrors++;
						// Under ContinueProcessing, a failure is reported for the path and
						// counted, and the next path is tried. The rest of that path's files are
						// still abandoned. Reaching the image limit always ends the run.
						if (_errorMode == ImageProcessingErrorMode.ContinueProcessing && !(ex is ImageProcessingLimitReachedException))
						{
							OnProcessingImageFileFailed(path.Path, currentImageNumber, totalImages, path, ex.Message);
						}
						else
						{
							throw ex;
						}
					}
				}

				WalkThourghWorkFlow(_workFlow.FirstItem, WalkThroughMode.PostProcessing);
				
			} 
			catch (Exception ex)
			{
				
				throw ex;

			} finally
			{
				// The Finished event fires on success, on failure and after Stop. The last image
				// number counts the file that went over the limit.
				TimeSpan duration = this._processingStopWatch.Stop();
				OnFinished(duration, totalImages, totalErrors, currentImageNumber);
			}

		}

		/// <summary>
		/// Stops the workflow runner processing.
		/// </summary>
		public void Stop()
		{
			_stopping = true;
			if (_currentOperation != null)
			{
				_currentOperation.Stop();
			}

		}

		/// <summary>
		/// Numbering within a folder starts again at 1 for each folder, including subfolders
		/// visited by recursion. The overall number continues through the ref parameter.
		/// </summary>
		private void ProcessFolder(string folderPath, ref int currentImageNumber, int totalImages, bool recursive, IProcessingPath processingPath)
		{

			int currentImageNumberForFolder = 0;

			// Child folders are listed before the files are processed, so a folder that the run
			// saves into is not processed as well.
			string[] folders = Directory.GetDirectories(folderPath);

			// Process files
			string[] files = Directory.GetFiles(folderPath);
			foreach (string file in files)
			{
				if (_stopping) break;
				currentImageNumberForFolder++;
				ProcessFile(file, ref currentImageNumber, currentImageNumberForFolder, totalImages, processingPath);
			}

			// Look in child folders if recursive is true
			if (recursive)
			{
				foreach (string folder in folders)
				{
					if (_stopping) break;
					ProcessFolder(folder, ref currentImageNumber, totalImages, recursive, processingPath);
				}
			}
		}

		/// <summary>
		/// Processes an individual image file.
		/// </summary>
		/// <param name="filePath">The file to process.</param>
		private void ProcessFile(string filePath, ref int currentImageNumber, int currentImageNumberForFolder, int totalImages, IProcessingPath processingPath)
		{
			// Every file is delayed by 100 ms. For example, 1,000 files add at least 100 seconds
			// to the run.
			Thread.Sleep(100);

			// The number is incremented before the limit check. With a limit of 10, the 11th file
			// gets number 11 and then throws.
			currentImageNumber++;

			// Set the workflow variables
			SetVariableValues(filePath, currentImageNumber, currentImageNumberForFolder, totalImages, processingPath);

			// Reset link execution counts
			ResetItemHitCounts();

			if (_totalImagesProcessedLimit > 0)
			{
				if (currentImageNumber > _totalImagesProcessedLimit)
				{
					throw new ImageProcessingLimitReachedException("The number of images that can be processed has reached it limit.");
				}
			}

			OnStartedProcessingImageFile(filePath, currentImageNumber, totalImages, processingPath);

			WalkThourghWorkFlow(_workFlow.FirstItem, WalkThroughMode.Processing);

			OnFinishedProcessingImageFile(filePath, currentImageNumber, totalImages, processingPath);

		}

		#region Private Methods

		private int CountTotalFiles(List<IProcessingPath> paths)
		{

			int totalImages = 0;

			// Count the total files
			foreach (IProcessingPath path in paths)
			{
				// A stop during counting ends the count early, but Run still goes on to walk
				// PreProcessing.
				if (_stopping) break;
				if (path.IsFolder)
				{
					totalImages += CountImageFiles(path.Path, path.Recursive);
				} 
				else if (path.IsFile)
				{
					totalImages++;
				}
				else
				{
					// Other item type? Skip
				}
			}
			return totalImages;
		}

		/// <summary>
		/// Counts the total number of images in the specified folder
		/// </summary>
		/// <param name="folderPath"></param>
		/// <param name="recursive"></param>
		/// <returns></returns>
		private int CountImageFiles(string folderPath, bool recursive)
		{
			// Every file in the folder is counted, not only image formats, so the total matches
			// what ProcessFolder will attempt.
			int totalFiles = 0;

			// Process files
			string[] files = Directory.GetFiles(folderPath);
			foreach (string file in files)
			{
				totalFiles++;
			}

			// Look in child folders if recursive is true
			if (recursive)
			{
				string[] folders = Directory.GetDirectories(folderPath);
				foreach (string folder in folders)
				{
					totalFiles = totalFiles + CountImageFiles(folder, recursive);
				}
			}

			return totalFiles;
		}

		private void ResetItemHitCounts()
		{

			foreach (IWorkFlowItem item in _workFlow.Items)
			{
				item.HitCount = 0;
			}

		}

		private void ResetItemStateFlag()
		{
			foreach (IWorkFlowItem item in _workFlow.Items)
			{
				item.WalkThroughState.Reset();
			}
		}

		private void SetVariableValues(string filePath, long currentImageNumber, long currentImageNumberForFolder, long totalImages, IProcessingPath processingPath)
		{


			FileInfo fi = new FileInfo(filePath);
			// Throws if the file has no parent directory. Exceptions here happen before the
			// started event and go to Run's per-path handler.
			DirectoryInfo di = new DirectoryInfo(fi.Directory.FullName);

			string safePath = FileUtils.SafePath(di.FullName);

			string subFolderPath = "";
			// The subfolder part is the file's folder with the root folder's path length cut off
			// the front. For example, root C:\A (4 characters) and folder C:\A\B\C give \B\C. A
			// path that is only a file gives an empty string.
			if (processingPath.ParentProcessingPath != null && processingPath.ParentProcessingPath.IsFolder)
			{
				subFolderPath = safePath.Remove(0, processingPath.ParentProcessingPath.Path.Length);
			}
			else
			{
				if (processingPath.IsFolder)
				{
					subFolderPath = safePath.Remove(0, processingPath.Path.Length);
				} 
				
			}
			
			_workFlow.VariableStore.Set("ImageNumber", currentImageNumber);
			_workFlow.VariableStore.Set("ImageNumberInFolder", currentImageNumberForFolder);
			// Zero-padded to 5 digits, so 42 becomes 00042. Numbers of 100000 or more are not
			// truncated.
			_workFlow.VariableStore.Set("ImageNumberPadded", currentImageNumber.ToString().PadLeft(5, '0'));
			_workFlow.VariableStore.Set("ImageNumberInFolderPadded", currentImageNumberForFolder.ToString().PadLeft(5, '0'));
			_workFlow.VariableStore.Set("TotalImages", totalImages);
			_workFlow.VariableStore.Set("StartedProcessingFile", DateTime.Now);
			_workFlow.VariableStore.Set("OriginalFullPath", filePath);
			_workFlow.VariableStore.Set("OriginalFileName", fi.Name);
			_workFlow.VariableStore.Set("OriginalFolderName", di.Name);
			_workFlow.VariableStore.Set("OriginalFolderPath", safePath);
			_workFlow.VariableStore.Set("OriginalFilenameNoExt", Path.GetFileNameWithoutExtension(filePath));
			_workFlow.VariableStore.Set("OriginalFileExt", fi.Extension);
			_workFlow.VariableStore.Set("OriginalSizeBytes", fi.Length);
			_workFlow.VariableStore.Set("OriginalSize", FileUtils.MakeFileSizeText(fi.Length, 2));
			_workFlow.VariableStore.Set("OriginalSubFolderPath", subFolderPath);
			_workFlow.VariableStore.Set("LastModifiedDate", fi.LastWriteTime);
			_workFlow.VariableStore.Set("CreatedDate", fi.CreationTime);
			_workFlow.VariableStore.Set("Now", DateTime.Now);
			_workFlow.VariableStore.Set("Today", DateTime.Today.ToShortDateString());
			_workFlow.VariableStore.Set("ImageKey", processingPath.Key);

		}

		/// <summary>
		/// Walks through the linked items in the work flow passing the image to each one in turn.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="mode"></param>
		private void WalkThourghWorkFlow(IWorkFlowItem item, WalkThroughMode mode)
		{
			WalkThourghWorkFlow(item, mode, null);
		}

		/// <summary>
		/// Walks through the linked items in the work flow passing the image to each one in turn.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="mode"></param>
		/// <param name="currentImage"></param>
		private void WalkThourghWorkFlow(IWorkFlowItem item, WalkThroughMode mode, Bitmap currentImage)
		{


			// If the item has been run another time in this session stop now.
			if (mode != WalkThroughMode.Processing)
			{
				bool hasRun = item.WalkThroughState.GetStateFlag(mode);
				if (hasRun)
				{
					return;
				}	
				else
				{
					item.WalkThroughState.SetStateFlag(mode, true);
				}
			}


			// Get the operation of the item
			IOperation op = item.Operation;

			// The mode is pushed to the operation on every walk, including for disabled items.
			op.RunningMode = _runningMode;

			// Set up the default link action rule the points to 
			// the link chosen in the image link.
			Bitmap bitmapToPass = null;
			Enum selectedLinkOption = null;
			_currentOperation = op;

			OnCurrentWorkFlowItemChanged(item, mode);

			// A disabled item does nothing itself. It passes a copy of the image to every link,
			// because selectedLinkOption stays null.
			if (!item.Disabled)
			{
				switch (mode)
				{
					case WalkThroughMode.Init:
						op.Initialise();
						break;
					case WalkThroughMode.Validation:
						op.IsValid();
						break;
					case WalkThroughMode.PreProcessing:
						op.PreProcessing();
						break;
					case WalkThroughMode.Processing:

						item.HitCount++;

						// Hit counts are reset per file, so a cycle is caught when one item runs
						// more than the limit times for one image.
						if (item.HitCount > _workFlow.InfinateLoopProtectionHitCountLimit)
						{
							throw new InfinateLoopException("The item '" + item.Operation.Name + "' has been hit too many times in this workflow and has broken the infinate loop protection limit of " + _workFlow.InfinateLoopProtectionHitCountLimit.ToString() + " hits.", item, _workFlow.InfinateLoopProtectionHitCountLimit);
						}

						if (ReflectionUtils.ImplementsInterface(op, typeof(IImageProcessor)))
						{
							// The processor's output goes to the linked items and is disposed once
							// they return. Each branch receives the same bitmap instance.
							bitmapToPass = ((IImageProcessor)op).Apply(currentImage);
								OnImageChanged(bitmapToPass);

						} 
						else if (ReflectionUtils.ImplementsInterface(op, typeof(IWorkFlowProcessor)))
						{
								((IWorkFlowProcessor)op).Apply();
							if (currentImage != null)
							{
								// A copy is passed rather than the input, because every item
								// disposes whatever it passed on. Passing the caller's bitmap
								// would dispose it while the caller still owns it.
								bitmapToPass = (Bitmap)currentImage.Clone();
							}

						} 
						else if (ReflectionUtils.ImplementsInterface(op, typeof(IImageAnalyzer)))
						{

							selectedLinkOption = ((IImageAnalyzer)op).Analyze(currentImage);
							
							if (currentImage != null)
							{
								bitmapToPass = (Bitmap)currentImage.Clone();
							}
						}
						else if (ReflectionUtils.ImplementsInterface(op, typeof(IWorkFlowAnalyzer)))
						{
							
							selectedLinkOption = ((IWorkFlowAnalyzer)op).Analyze();
						
							if (currentImage != null)
							{
								bitmapToPass = (Bitmap)currentImage.Clone();
							}
						} else 
						{
							throw new Exception("Unable to process this operation because it does not implement a supported interface.");
						}
						break;
					case WalkThroughMode.PostProcessing:
						op.PostProcessing();
						break;

					case WalkThroughMode.Dispose:
						op.Dispose();
						break;

				}

			}
			else
			{
				if (currentImage != null)
				{
					bitmapToPass = (Bitmap)currentImage.Clone();
				}
			}

			if (!_stopping)
			{

				if (selectedLinkOption == null)
				{
					// Walk onto the items linked to this item without using link options
					
					// If in validation mode check that the last item is an END operation
					// to prevent work flows being incorrectly terminated.
					if (mode == WalkThroughMode.Validation)
					{
						// During Validation, an item with no links must be an end operation. An
						// analyzer must have exactly one link per possible answer.
						if (item.ItemsLinkedTo.Count == 0)
						{
							if (!ReflectionUtils.ImplementsInterface(item.Operation, typeof(IEndOperation)))
							{
								throw new NonTerminatedWorkFlowException("Work flows must finish with an End terminator operation.");
							}

						}

						// Now check that all link options are linked
						if (ReflectionUtils.ImplementsInterface(item.Operation, typeof(IAnalyzer)))
						{
							IAnalyzer analyzer = (IAnalyzer)item.Operation;
							int availableLinkOptionCount = analyzer.PossibleAnswers.Length;

							if (item.ItemsLinkedTo.Count != availableLinkOptionCount)
							{
								throw new NonTerminatedWorkFlowException("Work flows must finish with an End terminator operation.");
							}
						}


					}

					foreach (object o in item.ItemsLinkedTo)
					{
						
						IWorkFlowItem linkedItem = (IWorkFlowItem)o;

						WalkThourghWorkFlow(linkedItem, mode, bitmapToPass);
					}
				}
				else
				{

					// Wallk a linked option link path determined by the selected link option
					ImageProcessingLinkRule linkToMatch = new ImageProcessingLinkRule(selectedLinkOption);
					IWorkFlowItem[] linkedToItem = item.ItemsLinkedTo.FindByLinkRule(linkToMatch);


					foreach (IWorkFlowItem itemLinkedTo in linkedToItem)
					{
						WalkThourghWorkFlow(itemLinkedTo, mode, bitmapToPass);
					}


				}
			}

			// Clearing this after the walk means that, for a nested item, Stop has no operation to
			// forward to once the inner walk returns.
			_currentOperation = null;

			// The bitmap is disposed once all downstream items have returned. It is disposed even
			// if a link failed partway through, because the exception propagates before this line.
			if (bitmapToPass != null)
			{
				bitmapToPass.Dispose();
				bitmapToPass = null;
				// A full collection runs after each item that handled a bitmap, to release memory
				// from large images. This costs time on every item in Processing mode.
				System.GC.Collect();
			}
	}



		#endregion


		#endregion

	}
}

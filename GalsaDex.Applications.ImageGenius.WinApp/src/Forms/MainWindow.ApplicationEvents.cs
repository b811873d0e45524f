/*
 * Main-window handlers that turn application, pipeline, variable-store and folder-watcher events
 * into changes in the UI. Most handlers simply pass their arguments on to a matching Handle,
 * Refresh or list-update method. The private delegate types mirror the parameter lists of the
 * methods they are named after. Folder watchers are wired up only when their list has finished
 * loading, and from then on their errors and messages are written to the message list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;

using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates;
using GalsaDex.Framework.Imaging.ImageProcessing.Events;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.Network.HTTP;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

using GalsaDex.Framework.Controls.Forms;

using GalsaDex.Applications.ImageGenius;
using GalsaDex.Applications.ImageGenius.Interfaces;

using GalsaDex.Framework.Imaging.Execeptions;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
	public partial class MainWindow : Form
	{
		#region System.Windows.Forms.Form Overrides

		#region Application Events


		/// <summary>
		/// Each delegate's parameters match the Handle method of the same name, so that method can
		/// be wrapped as a delegate of this type.
		/// </summary>
		private delegate void HandleStartedProcessingImageFileDelegate(IImageFileEventArgs	e);
		private delegate void HandleFinishedProcessingImageFileDelegate(IImageFileEventArgs	e);
		private delegate void HandleProcessingImageFileFailedDelegate(IImageFileEventArgs	e);
		private delegate void HandleFinishedProcessingDelegate(IPipeline pipeline, FinishedProcessingEventArgs runnerEventArgs);
		private delegate void HandleImageSourceErrorDelegate(object sender, IImageSourceErrorEventArgs e);

		private void _application_ProcessingImageFileFailed(object sender, IImageFileEventArgs	e) 
		{ 
			HandleProcessingImageFileFailed(e);
		}


		/// <summary>
		/// Maps a workflow exception to a message box by testing its type in sequence. Only the
		/// first matching test applies, so a more specific exception type must be tested before any
		/// base type it derives from. Whichever branch runs, the flow chart, controls and status
		/// bar are then put back to their idle state.
		/// </summary>
		private void _application_WorkFlowRunnerExceptionThrown(object sender, GalsaDex.Applications.ImageGenius.Interfaces.IExceptionEventArgs e)
		{	
			Exception ex = e.Exception;

			if ( ex is ImageNotLoadedException )
				MessageBox.Show("An image must be loaded before this operation can be used: " + ex.Message, Text);
			else 
				if ( ex is MissingFirstItemException )
				MessageBox.Show("An operation must be set as the start item in the current pipeline.", Text);
			else 
				if ( ex is InvalidOperationSettingsException )
				MessageBox.Show("Invalid settings: " + ex.Message , ((InvalidOperationSettingsException) ex).Operation.Name);
			else 
				if ( ex is System.IO.FileNotFoundException )
				MessageBox.Show("Unable to open file: " + ex.Message , Text );
			else 
				if ( ex is ProcessingException )
				MessageBox.Show("Unable to process the image because of the following error: " + ex.Message, ((ProcessingException) ex).Operation.Name);
			else 
				if ( ex is AnalyzingException )
				MessageBox.Show("Unable to analyze the image because of the following error: " + ex.Message, ((AnalyzingException) ex).Operation.Name);
			else 
				if ( ex is InfinateLoopException )
				MessageBox.Show("Unable to continue processing because a possible infinate loop was detected. The operation '" + ((InfinateLoopException) ex).Item.Operation.Name + "' has been hit " + ((InfinateLoopException) ex).Item.HitCount.ToString() + " times which breaks the infinate loop protection limit of " + ((InfinateLoopException) ex).InfinateLoopProtectionHitCountLimit.ToString() + ".", Text);
			else 
				if (ex is NonTerminatedWorkFlowException )
				MessageBox.Show("Pipelines must finish with an 'End' operation.", Text);
			else 
				if ( ex is ImageProcessingLimitReachedException )
				{
					// The running pipeline is stopped before the modal message box, so the stop
					// request does not wait for the user to close the dialog.
					_application.StopProcessingPipeline(_application.PipelineBeingProcessed);
					MessageBox.Show("The number of images that can be processed in one session has reached it's limit for this edition. Either create a new list of images to process, or upgrade your edition.", Text);
				}
			else
			{
				// Any exception type not listed above goes to the error reporter dialog, which is
				// passed the exception and the tag string shown.
				ErrorReporterDialog ed = new ErrorReporterDialog(ex, "IGP");
				ed.ShowDialog();
			}

			// These steps run after every branch, including the reporter dialog, so the UI is
			// ready for the next run.
			ResetFlowChart();
			EnableControlsAfterProcessing( _application.PipelineBeingProcessed );
			this.SetStatusBarMessage("Ready");
		}
		
		
		private void _application_FinishedProcessing(object sender, IPipelineEventArgs e)
		{
			HandleFinishedProcessing(e.Pipeline, e.RunnerEventArgs);
		}


		private void _application_RecentFileListChanged(object sender, EventArgs e)
		{
			RefreshRecentFileList();
		}


		private void _application_ImageSourceError(object sender, IImageSourceErrorEventArgs e) 
		{	
			HandleImageSourceError(sender, e);
		}

		private void _application_FinishedLoadingFolderWatchersList(object sender, EventArgs e) 
		{
			// Each loaded watcher gets the minimum disk space from the current settings and has
			// its four events connected to this window's folder-watcher handlers.
			foreach ( IFolderWatcher watcher in _application.FolderWatchers )
			{
				// The value is copied when the list loads, so a later change to the settings does
				// not reach these watchers through this code.
				watcher.MinimumDiskSpaceMB = _application.Settings.FolderWatcherMinimumDiskSpaceMB;

				watcher.StartedProcessingImageFile        += new ImageFileEventHandler( folderWatcher_StartedProcessingImageFile );
				watcher.FinishedProcessing                += new EventHandler( folderWatcher_FinishedProcessing );
				watcher.ExceptionThrown                   += new ExceptionThrownEventHandler( folderWatcher_ExceptionThrown );
				watcher.WorkFlowItemInformationMessageChanged += new InformationMessageChangedHandler( folderWatcher_WorkFlowItemInformationMessageChanged );
			}
		}

		#region LicenceChange

		private delegate void VoidDelegate();


		/// <summary>
		/// The title bar is refreshed whenever a licence file is loaded, so it reflects the new
		/// licence state.
		/// </summary>
		private void _application_LicenceFileLoaded(object sender, ILicenceFileLoadedEventArgs e)
		{
			UpdateApplicationTitleBar();
		}
		#endregion

		#endregion Application Events

		#region Variable Events
		/// <summary>
		/// The variable-store handlers mirror additions, changes and deletions into the window's
		/// variable list, one update method for each.
		/// </summary>
		private void VariableStore_VariableAdded(object sender, IVariableAddedArgs e)
		{
			AddVariableToList(e.Variable);
		}


		private void VariableStore_VariableChanged(object sender, IVariableChangedArgs e)
		{
			UpdateVariableInList(e.Variable);
		}


		private void VariableStore_VariableDeleted(object sender, IVariableDeletedArgs e)
		{
			DeleteVariableFromList(e.Variable);
		}
		#endregion

		#region WorkFlowItemInformationMessage

		private delegate void SetStatusBarMessageDelegate(string message);
		private delegate void HandleWorkFlowItemInformationMessageChangedDelegate(object sender, IInformationMessageChangedArgs e);


		private void pipeline_WorkFlowItemInformationMessageChanged(object sender, IInformationMessageChangedArgs e)
		{
			HandleWorkFlowItemInformationMessageChanged(sender, e);
		}
		#endregion

		#region WorkFlowItemPercentProcessed

		private delegate void HandleWorkFlowItemPercentProcessedChangedDelegate (object sender, IPercentProcessedChangedArgs e);

		
		private void pipeline_WorkFlowItemPercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
		{
			HandleWorkFlowItemPercentProcessedChanged(sender, e);
		}
		#endregion

		#region PipelineChanged

		/// <summary>
		/// The sender is cast to IPipeline, so this handler must only be attached to pipelines; any
		/// other sender throws InvalidCastException.
		/// </summary>
		private void pipeline_PipelineChanged(object sender, EventArgs e)
		{	
			IPipeline pipeline = (IPipeline) sender;
			RefreshTabTitle(pipeline);
		}

		#endregion
		
		#region CurrentWorkFlowItemChanged

		private delegate void HandleCurrentWorkFlowItemChangedDelegate(IWorkFlowItemChangedEventArgs e);

		#endregion CurrentWorkFlowItemChanged

		#region FolderWatcherProcessing
		/// <summary>
		/// The watcher list is refreshed when a file starts and again when it finishes, so its
		/// display follows each watcher's progress.
		/// </summary>
		private void folderWatcher_StartedProcessingImageFile(object sender, IImageFileEventArgs e)
		{
			RefreshFolderWatchersList();
		}

		private void folderWatcher_FinishedProcessing(object sender, EventArgs e)
		{
			RefreshFolderWatchersList();
		}

		private void folderWatcher_ExceptionThrown(object sender, ExceptionThrownEventArgs e)
		{	
			// The cast requires the sender to be the concrete FolderWatcher type, not just any
			// object that implements the watcher interface.
			FolderWatcher folderWatcher = (FolderWatcher) sender;

			// Example entry: the long-format current time, then Folder Watcher 'name' Errored -
			// followed by the exception message. It is logged as an Error, and then the watcher
			// list is refreshed.
			AddMessageToList(System.DateTime.Now.ToLongTimeString() + ": Folder Watcher '" + folderWatcher.Name + "' Errored - " + e.Exception.Message, InformationMessageType.Error);


			RefreshFolderWatchersList();
		}
	

		private void folderWatcher_WorkFlowItemInformationMessageChanged(object sender, IInformationMessageChangedArgs e)
		{
			FolderWatcher folderWatcher = (FolderWatcher) sender;

			// Unlike the error handler, this one keeps the message type carried in the event
			// arguments.
			AddMessageToList(System.DateTime.Now.ToLongTimeString() + ": Folder Watcher '" + folderWatcher.Name + "': " + e.Message, e.Type);
		}
		
		#endregion FolderWatcherProcessing
	
		#region System Messages

		private delegate void AddMessageToListDelegate(string message, InformationMessageType type);
		private delegate void AddVariableToListDelegate(IVariable variable);
		private delegate void DeleteVariableFromListDelegate(IVariable variable);
		private delegate void UpdateVariableInListDelegate(IVariable variable);
		private delegate void EnableControlsAfterProcessingDelegate(IPipeline pipeline);

		#endregion System Messages
		#region Buttons
		#region Download Updates Link Button
		private void _downloadUpdatesStatusLink_Click(object sender, System.EventArgs e)
		{
			// Starts the update check when the status-bar link is clicked.
			CheckForUpdates(true);
		}



		#endregion Download Updates Link Button
		#region Purchase License Button
		private void _purchaseLicence_Click(object sender, System.EventArgs e)
		{
			// Passes a fixed redirect address to HTTPUtils.GoToUrl when the purchase button is
			// clicked.
			HTTPUtils.GoToUrl("http://www.imagetools.example/redirect.ashx?id=3");	
		}
		#endregion Purchase License Button

		#endregion Buttons


		#endregion System.Windows.Forms.Form Overrides

	}
}

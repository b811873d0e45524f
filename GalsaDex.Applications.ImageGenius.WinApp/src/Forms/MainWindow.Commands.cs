using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Controls;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using Crownwood.Magic.Docking;
using ICSharpCode.SharpZipLib.Zip;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        // -----------------------------------------------------------
        // Events
        // -----------------------------------------------------------

        /// <summary>
        /// Method used to handle current flow chart item 
        /// changed notifications.
        /// </summary>
        /// <param name="e">
        /// The current workflow item changed event arguments.
        /// </param>
        private void HandleCurrentWorkFlowItemChanged(IWorkFlowItemChangedEventArgs e)
        {
            // Workflow events can arrive on the processing thread, so the handler re-posts itself
            // to the UI thread. BeginInvoke does not wait, so the worker is not blocked while the
            // UI updates.
            if (InvokeRequired)
            {
                BeginInvoke(new HandleCurrentWorkFlowItemChangedDelegate(HandleCurrentWorkFlowItemChanged), e);
            }
            else
            {
                switch (e.Mode)
                {
                    case WalkThroughMode.Init:
                        _messageStatusLabel.Text = string.Format(_gu.GetText("Initialising {0}..."), e.Item.Operation.Name);
                        break;
                    case WalkThroughMode.Validation:
                        _messageStatusLabel.Text = string.Format(_gu.GetText("Validating {0}..."), e.Item.Operation.Name);
                        break;
                    case WalkThroughMode.PreProcessing:
                        _messageStatusLabel.Text = string.Format(_gu.GetText("Pre-Processing {0}..."), e.Item.Operation.Name);
                        break;
                    case WalkThroughMode.Processing:
                        // A disabled item still reaches the Process step. It is logged as skipped,
                        // but it still sets the processing-mode flag and is highlighted below like
                        // any other item.
                        if (e.Item.Disabled)
                        {
                            AddMessageToList(string.Format("Skipping {0} as it is currently disabled.", e.Item.Operation.Name), InformationMessageType.Warning);
                        }
                        // Set as soon as any item reaches Process.
                        // PreviewPipelineWithSelectedImages and StartProcessing clear it before
                        // each run.
                        _pipelineReachedProcessingMode = true;
                        // The flow chart item may not be found; then the highlight step is
                        // skipped.
                        IFlowChartItem item = _application.FindFlowChartItemFromWorkFlowItem(_application.PipelineBeingProcessed, e.Item);

                        if (item != null)
                        {
                            item.Highlighted = true;
                            RefreshFlowChart();
                        }
                        break;
                    case WalkThroughMode.PostProcessing:
                        _messageStatusLabel.Text = string.Format(_gu.GetText("Post processing {0}..."), e.Item.Operation.Name);

                        // Post processing highlights the same chart item again. The Process case
                        // has no status text, but this case does.
                        IFlowChartItem afterItem = _application.FindFlowChartItemFromWorkFlowItem(_application.PipelineBeingProcessed, e.Item);

                        if (afterItem != null)
                        {
                            afterItem.Highlighted = true;
                            RefreshFlowChart();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Method used to handle work flow item information message changed notifications.
        /// </summary>
        /// <param name="sender">
        /// The wotkflowitem that called this delegate .
        /// </param>
        /// <param name="e">
        /// The information message changed event arguments.
        /// </param>
        private void HandleWorkFlowItemInformationMessageChanged(object sender, IInformationMessageChangedArgs e)
        {
            // Messages come from the worker thread, so they are re-posted to the UI thread without
            // blocking it.
            if (InvokeRequired)
            {
                BeginInvoke(new HandleWorkFlowItemInformationMessageChangedDelegate(HandleWorkFlowItemInformationMessageChanged), sender, e);
            }
            else
            {
                // The sender must be an IWorkFlowItem, or this cast throws on the UI thread.
                IWorkFlowItem workflowItem = (IWorkFlowItem)sender;
                IOperation operation = workflowItem.Operation;

                // Each line looks like "14:02:11: Resize - message", using the long time format of
                // the current culture.
                AddMessageToList(DateTime.Now.ToLongTimeString() + ": " + operation.Name + " - " + e.Message, e.Type);
            }
        }

        /// <summary>
        /// Method used to handle work flow item percent processed changed notifications.
        /// </summary>
        /// <param name="sender">
        /// The workflowitem that raised this event
        /// </param>
        /// <param name="e">
        /// event args
        /// </param>
        private void HandleWorkFlowItemPercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
        {
            // Progress updates are posted to the UI thread and are not waited for.
            if (InvokeRequired)
            {
                BeginInvoke(new HandleWorkFlowItemPercentProcessedChangedDelegate(HandleWorkFlowItemPercentProcessedChanged), sender, e);
            }
            else
            {
                IWorkFlowItem workflowItem = (IWorkFlowItem)sender;

                // Updates that arrive after the pipeline is cleared are dropped.
                if (_application.PipelineBeingProcessed != null)
                {
                    // Every chart item must be a FlowChartItem, or this foreach cast throws. The
                    // match is found through the workflow item stored in the chart item's Tag.
                    foreach (FlowChartItem item in _application.PipelineBeingProcessed.FlowChart.Items)
                    {
                        if (workflowItem != null && workflowItem.Equals(item.Tag))
                        {
                            item.PercentageComplete = e.Percentage;
                            RefreshFlowChart();
                            // Only the first matching chart item is updated and redrawn.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called to add a new message into the message list on the 
        /// infomation messages panel.
        /// </summary>
        /// <param name="message">
        /// The message text.
        /// </param>
        /// <param name="type">
        /// The message type.
        /// </param>
        private void AddMessageToList(string message, InformationMessageType type)
        {
            // Can be called from any thread. Off the UI thread it only queues the add.
            if (InvokeRequired)
            {
                BeginInvoke(new AddMessageToListDelegate(AddMessageToList), message, type);
            }
            else
            {
                // Trims one oldest entry per add once the count is above 5000. The list settles at
                // 5001 entries and grows no further.
                if (_messages.Items.Count > 5000)
                {
                    _messages.Items.RemoveAt(0);
                }

                // The first column is left blank because it only carries the icon. The text goes
                // in the second column.
                var listItem = new ListViewItem("");
                listItem.SubItems.Add(message);

                if (type == InformationMessageType.Error)
                {
                    listItem.ForeColor = Color.Red;
                    // Image indexes refer to the messages list's image list. Errors, warnings and
                    // all other types each get their own icon.
                    listItem.ImageIndex = 3;
                }
                else if (type == InformationMessageType.Warning)
                {
                    listItem.ForeColor = Color.Black;
                    listItem.ImageIndex = 12;
                }
                else
                {
                    listItem.ForeColor = Color.Black;
                    listItem.ImageIndex = 2;
                }

                // Add the message to the list
                _messages.Items.Add(listItem);
                // Make sure we can always see the latest message.
                listItem.EnsureVisible();
                // Forces a repaint now, so messages show while processing keeps the UI busy.
                _messages.Refresh();
            }
        }

        /// <summary>
        /// Method used to handle image source error notifications.
        /// </summary>
        /// <param name="sender">
        /// Image source that had the error.
        /// </param>
        /// <param name="e">
        /// The image source error event arguments.
        /// </param>
        private void HandleImageSourceError(object sender, IImageSourceErrorEventArgs e)
        {
            // Image source errors are raised off the UI thread and are marshalled here.
            if (InvokeRequired)
            {
                BeginInvoke(new HandleImageSourceErrorDelegate(HandleImageSourceError), sender, e);
            }
            else
            {
                // Find the original image source this generic item points to.
                foreach (ListViewItem item in _filePathList.Items)
                {
                    // Reference comparison. Only the list item holding this exact source object is
                    // marked.
                    if (item.Tag == e.ImageSource)
                    {
                        // Index 1 in the file list's image list flags the failing entry.
                        // EnsureVisible scrolls it into view.
                        item.ImageIndex = 1;
                        item.EnsureVisible();
                        break;
                    }
                }

                AddMessageToList(DateTime.Now.ToLongTimeString() + ": " + e.ImageSource.Name + " - " + e.Exception.Message, InformationMessageType.Error);
            }
        }

        /// <summary>
        /// Method used to set the contents of the status bar.
        /// </summary>
        /// <param name="message">
        /// The message to display.
        /// </param>
        private void SetStatusBarMessage(string message)
        {
            // Safe to call from worker threads; the label is only touched on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new SetStatusBarMessageDelegate(SetStatusBarMessage), message);
            }
            else
            { 
                _messageStatusLabel.Text = message;
            }
        }

        /// <summary>
        /// Called when proessing IPipeline instance object is completed.
        /// </summary>
        /// <param name="pipeline">
        /// IPipeline instance object being processed that is now complete.
        /// </param>
        private void EnableControlsAfterProcessing(IPipeline pipeline)
        {
            // Posted to the UI thread, because the end of processing is reported from the worker.
            if (InvokeRequired)
            {
                BeginInvoke(new EnableControlsAfterProcessingDelegate(EnableControlsAfterProcessing), pipeline);
            }
            else
            {
                _settingsPanel.EnablePanel();
                _filePathList.Enabled = true;
                _pasteToolStripMenuItem.Enabled = true;
                _selectImagesToProcessToolStripMenuItem.Enabled = true;

                // The pipeline may be null. Only the controls are then re-enabled.
                if (pipeline != null)
                {
                    pipeline.FlowChart.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Can be called from a background check; it re-posts itself to the UI thread.
        /// </summary>
        private void ShowDownloadUpdatesLink()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new VoidDelegate(ShowDownloadUpdatesLink));
            }
            else
            {
                _downloadUpdatesStatusLink.Visible = true;

                _systemTrayIcon.BalloonTipIcon = ToolTipIcon.Info;
                _systemTrayIcon.BalloonTipTitle = "Image Genius Professional Updates";
                _systemTrayIcon.BalloonTipText = "There are updates available for Image Genius Professional. Click here to download and install them.";
                // Timeout is in milliseconds, so this is 3 seconds.
                _systemTrayIcon.ShowBalloonTip(3000);
            }
        }

        /// <summary>
        /// Called to repopulate the variables list with the latest version of each variable.
        /// </summary>
        private void RefreshVariablesList()
        {
            // Remove all the reference variables from the list.
            _variables.Items.Clear();

            // Create a variable for each of the operations and variables available.
            foreach (IVariable variable in _application.VariableStore)
            {
                // The list is rebuilt from scratch, so it mirrors the store's current contents and
                // order.
                AddVariableToList(variable);
            }
        }

        /// <summary>
        /// Called to create a new folder watcher.
        /// </summary>
        private void CreateNewFolderWatcher()
        {
            var folderWatcherDialog = new FolderWatcherDialog(_application);
            folderWatcherDialog.FolderWatcherName = "New Folder Watcher";

            // Nothing is created if the dialog is cancelled.
            if (folderWatcherDialog.ShowDialog() == DialogResult.OK)
            {
                IFolderWatcher folderWatcher = new FolderWatcher(_application);
                folderWatcher.Name = folderWatcherDialog.FolderWatcherName;
                folderWatcher.FolderPath = folderWatcherDialog.FolderPath;
                folderWatcher.PipelineFilePath = folderWatcherDialog.PipelineFilePath;
                folderWatcher.InactiveSecondsBeforeProcessingStarts = folderWatcherDialog.InactiveSecondsBeforeProcessingStarts;
                folderWatcher.PollingIntervalSeconds = folderWatcherDialog.PollingIntervalSeconds;
                // The minimum disk space comes from the application settings, not from the dialog.
                folderWatcher.MinimumDiskSpaceMB = _application.Settings.FolderWatcherMinimumDiskSpaceMB;

                // Handlers are attached before TurnOn, so events raised while starting are not
                // lost.
                folderWatcher.StartedProcessingImageFile += folderWatcher_StartedProcessingImageFile;
                folderWatcher.FinishedProcessing += folderWatcher_FinishedProcessing;
                folderWatcher.ExceptionThrown += folderWatcher_ExceptionThrown;
                folderWatcher.WorkFlowItemInformationMessageChanged += folderWatcher_WorkFlowItemInformationMessageChanged;
                
                folderWatcher.FormatFliter = folderWatcherDialog.FormatsToMonitor;
                folderWatcher.WriteLogFile = folderWatcherDialog.WriteLogFile;
                folderWatcher.AnyFile = folderWatcherDialog.AnyFile;

                // See if we can start the folder watcher.
                try
                {
                    // The watcher is added to the application only after TurnOn succeeds. A
                    // watcher that fails to start is disposed and never listed.
                    folderWatcher.TurnOn();

                    // Add the folder watcher to the application.
                    _application.FolderWatchers.Add(folderWatcher);

                    // Refresh the list.
                    RefreshFolderWatchersList();
                }
                catch (Exception e)
                {
                    MessageBox.Show(string.Format("Unable to turn on this folder watcher because: {0}", e.Message), this.Text);
                    folderWatcher.Dispose();
                }
            }
        }

        /// <summary>
        /// Called to edit the selected folder watcher settings.
        /// </summary>
        private void EditSelectedFolderWatcher()
        {
            // Only the first selected watcher is edited, even when several are selected.
            if (_folderWatchers.SelectedItems.Count > 0)
            {
                IFolderWatcher folderWatcher = (IFolderWatcher)_folderWatchers.SelectedItems[0].Tag;

                var folderWatcherDialog = new FolderWatcherDialog(_application);
                folderWatcherDialog.FolderWatcherName = folderWatcher.Name;
                folderWatcherDialog.FolderPath = folderWatcher.FolderPath;
                folderWatcherDialog.PipelineFilePath = folderWatcher.PipelineFilePath;
                folderWatcherDialog.InactiveSecondsBeforeProcessingStarts = folderWatcher.InactiveSecondsBeforeProcessingStarts;
                folderWatcherDialog.PollingIntervalSeconds = folderWatcher.PollingIntervalSeconds;
                folderWatcherDialog.FormatsToMonitor = folderWatcher.FormatFliter;
                folderWatcherDialog.WriteLogFile = folderWatcher.WriteLogFile;
                folderWatcherDialog.AnyFile = folderWatcher.AnyFile;


                if( folderWatcherDialog.ShowDialog() == DialogResult.OK)
                {
                    // The state is captured before TurnOff, because TurnOff changes it. It decides
                    // whether to restart below.
                    FolderWatcherState state = folderWatcher.State;

                    // Clear the folder watcher so we can update it.
                    folderWatcher.TurnOff();

                    folderWatcher.Name = folderWatcherDialog.FolderWatcherName;
                    folderWatcher.FolderPath = folderWatcherDialog.FolderPath;
                    folderWatcher.PipelineFilePath = folderWatcherDialog.PipelineFilePath;
                    folderWatcher.InactiveSecondsBeforeProcessingStarts = folderWatcherDialog.InactiveSecondsBeforeProcessingStarts;
                    folderWatcher.PollingIntervalSeconds = folderWatcherDialog.PollingIntervalSeconds;
                    folderWatcher.FormatFliter = folderWatcherDialog.FormatsToMonitor;
                    folderWatcher.WriteLogFile = folderWatcherDialog.WriteLogFile;
                    folderWatcher.AnyFile = folderWatcherDialog.AnyFile;

                    // Only a watcher that was on is restarted. A failed restart leaves it off but
                    // keeps the new settings.
                    if(state == FolderWatcherState.Running)
                    {
                        // See if we can start the folder watcher.
                        try
                        {
                            folderWatcher.TurnOn();
                        }
                        catch( Exception e )
                        {
                            MessageBox.Show(string.Format("Unable to turn on this folder watcher because: {0}", e.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // Since the watcher is off we still need to make sure that the correct pipeline gets loaded.
                        try
                        {
                            // An off watcher is not started, but its pipeline is reloaded so a
                            // changed pipeline path takes effect.
                            folderWatcher.ReloadPipeline();
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(string.Format("Unable to load pipeline file because: {0}", e.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    // Refresh the list.
                    RefreshFolderWatchersList();
                }
            }
        }

        /// <summary>
        /// Turns on the selected folder watcher.
        /// </summary>
        private void TurnOnSelectedFolderWatchers()
        {
            // Each watcher is tried on its own. One failure shows a message and the loop carries
            // on with the rest.
            foreach (ListViewItem item in _folderWatchers.SelectedItems)
            {
                var folderWatcher = (IFolderWatcher)item.Tag;

                try
                {
                    folderWatcher.TurnOn();
                }
                catch (Exception e)
                {
                    MessageBox.Show(string.Format("Unable to turn on folder watcher '{0}' because: {1}", folderWatcher.Name, e.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Refresh the list.
            RefreshFolderWatchersList();
        }

        /// <summary>
        /// Turns off the selected folder watcher.
        /// </summary>
        private void TurnOffSelectedFolderWatchers()
        {
            foreach (ListViewItem item in _folderWatchers.SelectedItems)
            {
                var folderWatcher = (IFolderWatcher)item.Tag;

                try
                {
                    folderWatcher.TurnOff();
                }
                catch (Exception e)
                {
                    MessageBox.Show(string.Format("Unable to turn off folder watcher '{0}' because: {1}", folderWatcher.Name, e.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Refresh the list.
            RefreshFolderWatchersList();
        }

        /// <summary>
        /// Removes the selected folder watcher.
        /// </summary>
        private void RemoveSelectedFolderWatchers()
        {
            // Each watcher is removed from the application before it is disposed, so the
            // application never holds a disposed watcher.
            foreach (ListViewItem item in _folderWatchers.SelectedItems)
            {
                var folderWatcher = (IFolderWatcher)item.Tag;
                _application.FolderWatchers.Remove(folderWatcher);
                folderWatcher.Dispose();
            }

            // Refresh the list.
            RefreshFolderWatchersList();
        }

        /// <summary>
        /// Resets the internal file list cache.
        /// </summary>
        private void ResetSelectedFolderWatchersInternalFileList()
        {
            foreach (ListViewItem item in _folderWatchers.SelectedItems)
            {
                var folderWatcher = (IFolderWatcher)item.Tag;
                // Clears the watcher's cache of files it has already seen.
                folderWatcher.ResetFileListCache();
            }
        }

        /// <summary>
        /// Called to configure the sort state based on the selected column, the display column number.
        /// </summary>
        /// <param name="listViewColumnSorter">
        /// The list view column sorter instance object holding the current settings.
        /// </param>
        /// <param name="column">
        /// The column number the user has just clicked on.
        /// </param>
        private void ConfigureSort(ListViewColumnSorter listViewColumnSorter, int column)
        {
            // Check to see if the user has clicked on the same column
            if (column == listViewColumnSorter.SortColumn)
            {
                // Toggle the sorting order for the selected column:
                if (listViewColumnSorter.Order == SortOrder.Ascending)
                {
                    listViewColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    listViewColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // If the user has just selected a new column to sort on then default to a 
                // forward order.
                listViewColumnSorter.SortColumn = column;
                listViewColumnSorter.Order = SortOrder.Ascending;
            }
        }

        /// <summary>
        /// Send the selected images in the processed list view through the selected pipeline.
        /// </summary>
        private void PreviewPipelineWithSelectedImages()
        {
            // Does nothing when no file is selected or no pipeline is selected. Controls are not
            // disabled and the log is not cleared, unlike StartProcessing.
            if (_filePathList.SelectedItems.Count > 0 && _application.SelectedPipeline != null)
            {
                // Make sure all the settings controls are valid
                _settingsPanel.ValidateControls();

                // Make sure we are not currently processing.
                if (!_application.ProcessingPipeline)
                {
                    // Setup the pipeline with the selected files
                    var list = new List<object>();

                    foreach (ListViewItem item in _filePathList.SelectedItems)
                    {
                        // Only processing paths are passed to the preview. Other tags, such as
                        // image sources, are left out.
                        if (ReflectionUtils.ImplementsInterface(item.Tag, typeof(IProcessingPath)))
                        {
                            list.Add(item.Tag);
                        }
                    }

                    // Turn off pipeline processing mode
                    _pipelineReachedProcessingMode = false;

                    // The list may be empty if no selected tag is a processing path.
                    _application.RunPipeline(_application.SelectedPipeline, list);
                }
            }
        }

        /// <summary>
        /// Export the images to process list to a file.
        /// </summary>
        private void ExportImagesToProcessList()
        {
            var fileDialog = new SaveFileDialog {Title="Select a location of the export file",
                                                 Filter = "Text Files (*.txt)|*.txt"};

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // The file is written with the application's list of paths to process, not with
                // the current selection.
                _application.ExportImagePathsToProcess(fileDialog.FileName);
            }
        }

        /// <summary>
        /// Import the images to process list to process from file.
        /// </summary>
        private void ImportImagesToProcessList()
        {
            var fileDialog = new OpenFileDialog {Title="Select a file to import",
                                                 Filter = "Text Files (*.txt)|*.txt"};

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // The list view is refreshed here because the import only changes the
                // application's data.
                _application.ImportImagePathsToProcess(fileDialog.FileName);
                RefreshObjectsToProcessList();
            }
        }
        #region Setup and interface language

        /// <summary>
        /// Sets the application runtime and ui up to run.
        /// </summary>
        private void Setup()
        {
            // Marks the form as loading until every setup step below has run.
            _loading = true;

            _settingsXmlPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Settings.xml");
            _dockingXmlPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Docking.xml");
            _processingPathsXmlFilePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "ProcessingPaths.xml");
            _folderWatcherXmlFilePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "FolderWatchers.xml");

            // Startup must run first. The language and font steps below read the settings it
            // loads.
            _application.Startup(_settingsXmlPath, _processingPathsXmlFilePath, _folderWatcherXmlFilePath);

            // An empty culture code is filled in and saved before it is applied, because
            // CultureInfo needs a real code.
            CheckInterfaceLanguage();
            ChangeInterfaceLanguage(_application.Settings.InterfaceCultureCode);

            // Docking is set up before fonts are refreshed, so the docking manager exists to get
            // its caption font.
            SetupDocking();

            RefreshInterfaceFonts();
            ReloadToolTips();

            _loading = false;
        }

        /// <summary>
        /// Makes sure the UI is up and running with a set language.
        /// </summary>
        private void CheckInterfaceLanguage()
        {
            // Only an empty code triggers detection. A code the user already has is never
            // overwritten here.
            if (_application.Settings.InterfaceCultureCode.Length == 0)
            {
                var supportedLanguages = new SupportedLanguages();

                // Search through the supported languages for the current culture code.
                foreach (SupportedLanguage language in supportedLanguages.Languages)
                {
                    // Case-insensitive match on the full culture name. A plain language name would
                    // not match a regional culture, which then falls back to the default.
                    if (Thread.CurrentThread.CurrentCulture.Name.ToLower() == language.LanguageCode.ToLower())
                    {
                        _application.Settings.InterfaceCultureCode = language.LanguageCode;
                        break;
                    }
                }

                // Check to see if if sill hasn't been set, if so then pick
                // the default language.
                if (_application.Settings.InterfaceCultureCode.Length == 0)
                {
                    _application.Settings.InterfaceCultureCode = supportedLanguages.DefaultLanguage.LanguageCode;
                }

                // Update the settings file.
                _application.Settings.Save(_settingsXmlPath);
            }
        }

        /// <summary>
        /// Changed the engine and state of the culture for the entire app.
        /// </summary>
        /// <param name="cultureCode">
        /// The culture code for the new interface.
        /// </param>
        private void ChangeInterfaceLanguage(string cultureCode)
        {
            // An unknown code makes CultureInfo throw. Both culture and UI culture are set on the
            // calling thread only.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureCode);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureCode);
        }

        /// <summary>
        /// Makes sure the UI is up and running with a set font.
        /// </summary>
        private void RefreshInterfaceFonts()
        {
            RefreshControlsFonts(this);

            // Change the dock captions.
            if (_dockingManager != null)
            {
                // A new bold font is built each time, at the interface font's size in points.
                _dockingManager.CaptionFont = new Font(_application.Settings.InterfaceFont.FontFamily, _application.Settings.InterfaceFont.SizeInPoints, FontStyle.Bold);
            }

            // Redraw the pipeline flow chart.
            if (_application.SelectedPipeline != null)
            {
                RefreshFlowChart();
            }
        }
        /// <summary>
        /// Called to update all the controls with the new font settings.
        /// </summary>
        /// <param name="control">
        /// The control to check against.
        /// </param>
        private void RefreshControlsFonts(Control control)
        {
            // Applied to the control and then to every nested child, recursively.
            control.Font = _application.Settings.InterfaceFont;

            foreach (Control childControl in control.Controls)
            {
                RefreshControlsFonts(childControl);
            }
        }

        /// <summary>
        /// Reloads all the language strings into the interface.
        /// </summary>
        private void ReloadInterfaceText()
        {
            ReloadMainWindow();
            ReloadOperationsList();
            ReloadPipelineText();
            ReloadVariablesList();
            ReloadDockingPanelTitles();
            ReloadSettingsPanel();
            ReloadListViewColumnHeaders();
            ReloadMainMenu();
            ReloadContextMenus();
            ReloadStatusBarText();
            ReloadToolTips();
            ReloadStartPage();
            ReloadWizards();
        }

        /// <summary>
        /// Starts processing the current pipeline.
        /// </summary>
        private void StartProcessing()
        {
            // Make sure all the settings controls are valid
            _settingsPanel.ValidateControls();

            // Make sure we aren't already processing and there is a selected pipeline.
            if (!_application.ProcessingPipeline && _application.SelectedPipeline != null)
            {
                // Clear out the log tab to give us a fresh list of messages.
                ClearAllMessagesInLogList();
                // Controls are disabled before the run starts, so the user cannot edit anything
                // during processing. EnableControlsAfterProcessing restores them.
                DisableControlsBeforeProcessing();

                // Turn off pipeline processig mode
                _pipelineReachedProcessingMode = false;

                // Without a list, RunPipeline is called on its own and is not given the selected
                // files.
                _application.RunPipeline(_application.SelectedPipeline);
            }
        }

        /// <summary>
        /// Disables all the unnecessary controls in the interface.
        /// </summary>
        private void DisableControlsBeforeProcessing()
        {
            _settingsPanel.DisablePanel();
            _filePathList.Enabled = false;
            _pasteToolStripMenuItem.Enabled = false;
            _selectImagesToProcessToolStripMenuItem.Enabled = false;
            // SelectedPipeline must not be null here. StartProcessing checks this before calling.
            _application.SelectedPipeline.FlowChart.Enabled = false;
        }

        /// <summary>
        /// Stop processing the current pipeline.
        /// </summary>
        private void StopProcessing()
        {
            // Stops the selected pipeline. If the selection changed during a run, this may not be
            // the pipeline being processed.
            _application.StopProcessingPipeline(_application.SelectedPipeline);
        }

        /// <summary>
        /// Removes all the selected images from the processed list.
        /// </summary>
        private void RemoveSelectedImages()
        {
            foreach (ListViewItem item in _filePathList.SelectedItems)
            {
                // The list view is only rebuilt after every item has been removed.
                _application.RemoveObjectToProcess(item.Tag);
            }

            // Refresh the list.
            RefreshObjectsToProcessList();
            RefreshImageViewer();
        }

        /// <summary>
        /// Selects all the images in the list.
        /// </summary>
        private void SelectAllImages()
        {
            // This stops the viewer from refreshing once per selected item. It is refreshed once
            // after the loop.
            _suppressImageViewer = true;
            foreach (ListViewItem item in _filePathList.Items)
            {
                item.Selected = true;
            }
            _suppressImageViewer = false;
            RefreshImageViewer();
        }

        /// <summary>
        /// Moves the selected images up one position in the list.
        /// </summary>
        private void MoveSelectedImagesUp()
        {
            MoveSelectedImages(MoveDirection.Up);
        }

        /// <summary>
        /// Moves the selected images down one position in the list.
        /// </summary>
        private void MoveSelectedImagesDown()
        {
            MoveSelectedImages(MoveDirection.Down);
        }
        
        /// <summary>
        /// Marks all the selected processing paths with the supplied recursive flag.
        /// </summary>
        /// <param name="recursive">
        /// The recursive state to assign to all the selected processing paths.
        /// </param>
        private void MarkSelectedProcessingPathRecursiveFlag(bool recursive)
        {
            foreach (ListViewItem item in _filePathList.SelectedItems)
            {
                if (ReflectionUtils.ImplementsInterface(item.Tag, typeof(IProcessingPath)))
                {
                    var path = (IProcessingPath)item.Tag;
                    // The recursive flag is only changed for folders. File paths are left as they
                    // are.
                    if (path.IsFolder)
                    {
                        path.Recursive = recursive;
                    }
                }
                else if (ReflectionUtils.ImplementsInterface(item.Tag, typeof(IImageSource)))
                {
                    var source = (IImageSource)item.Tag;
                    source.Recursive = recursive;
                }
            }

            // Refresh the list.
            RefreshObjectsToProcessList();
        }

        /// <summary>
        /// Moves all the selected images up or down a position in the list.
        /// </summary>
        /// <param name="direction">
        /// Direction the images will move.
        /// </param>
        private void MoveSelectedImages(MoveDirection direction)
        {
            var selectedObjects = new ArrayList();

            foreach (ListViewItem item in _filePathList.SelectedItems)
            {
                selectedObjects.Add(item.Tag);
            }

            // An empty selection is skipped, so nothing is moved or refreshed.
            if (selectedObjects.Count > 0)
            {
                _application.MoveObjectsToProcess(selectedObjects.ToArray(), direction);
                RefreshObjectsToProcessList();
            }
        }
        #endregion
    }
}

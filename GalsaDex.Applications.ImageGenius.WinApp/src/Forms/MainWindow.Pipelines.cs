/*
 * Keeps the main window's pipeline editing in step with the application object. The Reload methods
 * reset localized text on pipeline tabs, docking panels, list columns, menus, tool tips, wizards
 * and the status bar, passing fixed strings through _gu.GetText. RefreshObjectsToProcessList
 * rebuilds the file list from _application.ObjectsToProcess. The open and save methods resolve a
 * file path through dialogs before handing the pipeline to _application. The flow chart editing
 * methods change the selected pipeline's flow chart items and its WorkFlow together and then
 * resync the settings panel. Update checks and Cut complete the file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using Crownwood.Magic.Docking;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Framework.Common.Deployment;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.IO;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
    public partial class MainWindow : Form
    {
        #region Methods
        
        #region Reload Interface Text

        /// <summary>
        /// Walks every tab and skips any whose Tag holds no pipeline. For each pipeline, every
        /// item's text is reset to its operation's name. Each tagged line is relabelled with the
        /// answer it stands for, converted to a string by the source analyzer's AnswerConverter.
        /// </summary>
        private void ReloadPipelineText()
        {
            foreach (Crownwood.Magic.Controls.TabPage tabPage in _filler.TabPages)
            {
                IPipeline selectedPipeline = (IPipeline)tabPage.Tag;

                if (selectedPipeline != null)
                {
                    foreach (FlowChartItem flowChartItem in selectedPipeline.FlowChart.Items)
                    {
                        // Each flow chart item's Tag must hold an IWorkFlowItem with a non-null
                        // Operation, or this line throws.
                        IWorkFlowItem workFlowItem = (IWorkFlowItem)flowChartItem.Tag;
                        flowChartItem.Text = workFlowItem.Operation.Name;
                    }

                    foreach (IFlowChartLine flowChartLine in selectedPipeline.FlowChart.Lines)
                    {
                        if (flowChartLine.Tag != null)
                        {
                            // A line's Tag holds the enum answer that the line is taken on.
                            // Untagged lines keep whatever text they already have.
                            Enum comparisonEnum = (Enum)flowChartLine.Tag;

                            IFlowChartItem compareFromItem = flowChartLine.FromItem;

                            if (compareFromItem != null)
                            {
                                IWorkFlowItem compareFromWorkFlowItem = (IWorkFlowItem)compareFromItem.Tag;
                                IOperation compareOperation = compareFromWorkFlowItem.Operation;

                                // Only lines leaving an analyzer are relabelled. Lines from any
                                // other operation keep their text, because only an analyzer
                                // carries an answer converter.
                                if (ReflectionUtils.ImplementsInterface(compareOperation, typeof(IAnalyzer)))
                                {
                                    IAnalyzer analyzer = (IAnalyzer)compareOperation;

                                    // The conversion uses the current thread's culture with no
                                    // type descriptor context. An answer value is shown as the
                                    // analyzer's converter renders it for that culture.
                                    flowChartLine.Text = analyzer.AnswerConverter.ConvertTo(null, Thread.CurrentThread.CurrentCulture, comparisonEnum, typeof(string)).ToString();
                                }
                            }
                        }
                    }

                    // Repaints the chart once after all items and lines have new text, not once
                    // per change.
                    selectedPipeline.FlowChart.Refresh();
                }
            }
        }

        private void ReloadSettingsPanel()
        {
            if (_settingsPanel.SelectedObject != null)
            {            
                IOperation operation = (IOperation)_settingsPanel.SelectedObject;
            }

            // These messages replace the panel's content when the selected operation has no
            // properties or nothing is selected. The Refresh call redraws the panel with the new
            // text.
            _settingsPanel.NoPropertiesMessage = _gu.GetText("There are no properties for this operation");
            _settingsPanel.NoSelectedObjectMessage = _gu.GetText("No operation selected");
            this._settingsPanel.Refresh();
        }

        /// <summary>
        /// Title and FullTitle get the same text for each docking content.
        /// </summary>
        private void ReloadDockingPanelTitles()
        {
            _operationsListContent.Title = _gu.GetText("Operations");
            _operationsListContent.FullTitle = _gu.GetText("Operations");

            _filePathPanelContent.Title = _gu.GetText("Images To Process");
            _filePathPanelContent.FullTitle = _gu.GetText("Images To Process");

            _messagesPanelContent.Title = _gu.GetText("Messages");
            _messagesPanelContent.FullTitle = _gu.GetText("Messages");

            _variablesPanelContent.Title = _gu.GetText("Variables");
            _variablesPanelContent.FullTitle = _gu.GetText("Variables");

            // The folder watchers content may not exist, so it is retitled only when present. The
            // other contents are assumed to be created.
            if (_folderWatchersPanelContent != null)
            {
                _folderWatchersPanelContent.Title = _gu.GetText("Folder Watchers");
                _folderWatchersPanelContent.FullTitle = _gu.GetText("Folder Watchers");
            }

            _viewerContent.Title = _gu.GetText("Image Viewer");
            _viewerContent.FullTitle = _gu.GetText("Image Viewer");
        }

        private void ReloadListViewColumnHeaders()
        {
            // Column 0 is left alone because rows put only an icon and empty text there. The Count
            // check skips a list whose columns are not built yet. Once built, the fixed indexes
            // expect at least four columns here, two in _messages and five in _variables.
            if (_filePathList.Columns.Count > 0)
            {
                _filePathList.Columns[1].Text = _gu.GetText("Name");
                _filePathList.Columns[2].Text = _gu.GetText("Details");
                _filePathList.Columns[3].Text = _gu.GetText("Sub-Folders");
            }

            if (_messages.Columns.Count > 0)
            {
                _messages.Columns[1].Text = _gu.GetText("Message");
            }

            if (_variables.Columns.Count > 0)
            {
                _variables.Columns[1].Text = _gu.GetText("Variable Name");
                _variables.Columns[2].Text = _gu.GetText("Variable Value");
                _variables.Columns[3].Text = _gu.GetText("Data Type");
                _variables.Columns[4].Text = _gu.GetText("Variable Description");
            }
        }

        /// <summary>
        /// Retitles every main menu entry, grouped by top-level menu.
        /// </summary>
        private void ReloadMainMenu()
        {
            _fileToolStripMenuItem.Text = _gu.GetText("File");
            _newToolStripMenuItem.Text = _gu.GetText("New");
            _openToolStripMenuItem.Text = _gu.GetText("Open");
            _saveToolStripMenuItem.Text = _gu.GetText("Save");
            _saveAsToolStripMenuItem.Text = _gu.GetText("Save As...");
            _saveAllToolStripMenuItem.Text = _gu.GetText("Save All");
            _propertiesToolStripMenuItem.Text = _gu.GetText("Properties...");
            _exitToolStripMenuItem.Text = _gu.GetText("Exit");

            _editToolStripMenuItem.Text = _gu.GetText("Edit");
            _cutToolStripMenuItem.Text = _gu.GetText("Cut");
            _copyToolStripMenuItem.Text = _gu.GetText("Copy");
            _pasteToolStripMenuItem.Text = _gu.GetText("Paste");

            _imagesToolStripMenuItem.Text = _gu.GetText("Images");
            _selectImagesToProcessToolStripMenuItem.Text = _gu.GetText("Select Images To Process...");

            _pipelineToolStripMenuItem.Text = _gu.GetText("Pipeline");
            _startProcessingToolStripMenuItem.Text = _gu.GetText("Start Processing");
            _stopProcessingToolStripMenuItem.Text = _gu.GetText("Stop Processing");

            _toolsToolStripMenuItem.Text = _gu.GetText("Tools");
            _optionsToolStripMenuItem.Text = _gu.GetText("Options");
            _checkForUpdatesToolStripMenuItem.Text = _gu.GetText("Check For Updates...");

            _helpToolStripMenuItem.Text = _gu.GetText("Help");
            _gettingStartedToolStripMenuItem.Text = _gu.GetText("Contents...");
            _reportABugToolStripMenuItem.Text = _gu.GetText("Report A Bug...");
            _suggectANewFeatureToolStripMenuItem.Text = _gu.GetText("Suggest A New Feature...");
            _visitTheImageGeniusWebToolStripMenuItem.Text = _gu.GetText("Visit The Image Genius Website...");
            _aboutToolStripMenuItem.Text = _gu.GetText("About...");
        }

        /// <summary>
        /// Retitles the context menus of the flow chart, the file list and the messages list.
        /// </summary>
        private void ReloadContextMenus()
        {
            _previewPipelineContextToolStripMenuItem.Text = _gu.GetText("Preview Pipeline with Selected Images");

            _moveUpContextToolStripMenuItem.Text = _gu.GetText("Move Up");
            _moveDownContextToolStripMenuItem.Text = _gu.GetText("Move Down");
            _processSubFoldersContextToolStripMenuItem.Text = _gu.GetText("Process Sub-Folders");
            _doNotProcessSubFoldersContextToolStripMenuItem.Text = _gu.GetText("Do Not Process Sub-Folders");
            _removeSelectedContextToolStripMenuItem.Text = _gu.GetText("Remove Selected");
            _importImagePathsToProcessContextToolStripMenuItem.Text = _gu.GetText("Import Image Paths To Process...");
            _exportImagePathsToProcessContextToolStripMenuItem.Text = _gu.GetText("Export Image Paths To Process...");

            _setAsStartItemFlowChartToolStripMenuItem.Text = _gu.GetText("Set as Start Item");
            _removeItemFlowChartToolStripMenuItem.Text = _gu.GetText("Remove Item");
            _propertiesFlowChartToolStripMenuItem.Text = _gu.GetText("Properties...");

            _exportMessagesToFileToolStripMenuItem.Text = _gu.GetText("Export Messages To File...");
            _clearMessagesToolStripMenuItem.Text = _gu.GetText("Clear Messages");
        }

        private void ReloadToolTips()
        {
            _newToolBarButton.ToolTipText = _gu.GetText("Create a new pipeline");
            _openToolBarButton.ToolTipText = _gu.GetText("Open an existing pipeline from your computer");
            _saveToolBarButton.ToolTipText = _gu.GetText("Saves the currently active pipeline");
            _previewToolBarButton.ToolTipText = _gu.GetText("Preview the current pipeline by processing the selected images only");
            _startToolBarButton.ToolTipText = _gu.GetText("Start processing the active pipeline");
            _stopToolBarButton.ToolTipText = _gu.GetText("Stop processing the active pipeline");
        }

        /// <summary>
        /// The start page is assumed to be the first tab. Its own controls reload their text
        /// through ReloadInterfaceText.
        /// </summary>
        private void ReloadStartPage()
        {
            _filler.TabPages[0].Title = _gu.GetText("Start Here");
        
            _startPage.ReloadInterfaceText();
        }

        /// <summary>
        /// Wizard menu items show the wizard's own Name and do not go through _gu.GetText. Each
        /// menu item is mapped to its wizard through _pipelineWizardsMenuLookup.
        /// </summary>
        private void ReloadWizards()
        {
            foreach (ToolStripMenuItem item in _pipelineWizardsMenuLookup.Keys)
            {
                IPipelineWizard tempWizard = (IPipelineWizard)_pipelineWizardsMenuLookup[item];

                item.Text = tempWizard.Name;
            }            
        }

        private void ReloadStatusBarText()
        {
            _messageStatusLabel.Text = _gu.GetText("Ready");
            // The format string is looked up before the count is inserted, so a translation must
            // keep the {0} placeholder. With 12 operations the result reads "12 Operations
            // Loaded".
            _operationsLoadedStatusLabel.Text = string.Format(_gu.GetText("{0} Operations Loaded"), _application.Operations.Count);
        }
        #endregion

        /// <summary>
        /// Clears the list and adds one row per object to process. Each row has an icon, Name,
        /// Details and Sub-Folders. The image source check runs first, so an object implementing
        /// both interfaces is shown as an image source. Objects implementing neither interface get
        /// no row.
        /// </summary>
        private void RefreshObjectsToProcessList()
        {
            _filePathList.Items.Clear();

            foreach (object o in _application.ObjectsToProcess)
            {
                if (ReflectionUtils.ImplementsInterface(o, typeof(IImageSource)))
                {
                    IImageSource imageSource = (IImageSource)o;

                    // An image source's Tag must hold a boxed int icon index, or the unboxing cast
                    // throws.
                    int imageIndex = ((int)imageSource.Tag);

                    ListViewItem newItem = _filePathList.Items.Add("", imageIndex);

                    newItem.Tag = imageSource;
                    // Selection is copied from the object, so a rebuild keeps the user's
                    // selection.
                    newItem.Selected = imageSource.Selected;
                    newItem.SubItems.Add(imageSource.Name);
                    newItem.SubItems.Add(imageSource.Details);

                    // Sub-Folders shows Yes or No only when the source's paths could contain
                    // folders, otherwise a dash. These three strings are not passed through
                    // _gu.GetText.
                    if (imageSource.ProcessingPathsCouldContainFolders)
                    {
                        if (imageSource.Recursive)
                        {
                            newItem.SubItems.Add("Yes");
                        }
                        else
                        {
                            newItem.SubItems.Add("No");
                        }
                    }
                    else
                    {
                        newItem.SubItems.Add("-");
                    }
                }
                else if (ReflectionUtils.ImplementsInterface(o, typeof(IProcessingPath)))
                {
                    IProcessingPath path = (IProcessingPath)o;

                    // Icon 2 is used for files. Folders switch to icon 3 further down.
                    ListViewItem newItem = _filePathList.Items.Add("", 2);
                    newItem.Tag = path;
                    newItem.Selected = path.Selected;

                    // A file shows its file name. A folder shows its last segment through
                    // DirectoryInfo.Name, so "C:\Photos\Holiday" shows "Holiday". In both cases
                    // the full path goes into the Details column.
                    if (path.IsFile)
                    {
                        newItem.SubItems.Add(System.IO.Path.GetFileName(path.Path));
                    }
                    else
                    {
                        DirectoryInfo folder = new DirectoryInfo(path.Path);

                        newItem.SubItems.Add(folder.Name);
                    }
                    
                    newItem.SubItems.Add(path.Path);


                    if (path.IsFile)
                    {
                        newItem.SubItems.Add("-");
                    }
                    else
                    {
                        newItem.ImageIndex = 3;

                        if (path.Recursive)
                        {
                            newItem.SubItems.Add("Yes");
                        }
                        else
                        {
                            newItem.SubItems.Add("No");
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Does nothing when no pipeline is selected. Name and description are copied back and the
        /// tab retitled only when the dialog returns OK; Cancel leaves the pipeline unchanged.
        /// </summary>
        private void ShowSelectedPipelineProperties()
        {
            if (_application.SelectedPipeline != null)
            {
                PipelinePropertiesDialog dialog = new PipelinePropertiesDialog(_application.SelectedPipeline);

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _application.SelectedPipeline.Name = dialog.PipelineName;
                    _application.SelectedPipeline.Description = dialog.PipelineDescription;

                    RefreshTabTitle(_application.SelectedPipeline);
                }
            }
        }

        /// <summary>
        /// Lets the user pick one existing .igpf file, starting in the last opened folder. Loading
        /// is left to OpenPipelineFromFile, which runs only when the dialog returns OK.
        /// </summary>
        private void OpenPipeline()
        {
            OpenFileDialog openPipelineDialog = new OpenFileDialog();

            openPipelineDialog.Title = "Select the pipeline to open";
            openPipelineDialog.CheckFileExists = true;
            openPipelineDialog.Multiselect = false;
            openPipelineDialog.InitialDirectory = _application.Settings.LastOpenedFolderPath;
            openPipelineDialog.Filter = "Image Genius Pipelines (*.igpf)|*.igpf";

            if (openPipelineDialog.ShowDialog() == DialogResult.OK)
            {
                OpenPipelineFromFile(openPipelineDialog.FileName);
            }
        }

        /// <summary>
        /// Returns false without saving when no tab is selected or the selected tab holds no
        /// pipeline, such as the start page.
        /// </summary>
        private bool SaveSelectedPipeline(bool showSaveAsDialog)
        {
            Crownwood.Magic.Controls.TabPage selectedTab = _filler.SelectedTab;
            bool success = false;

            if (selectedTab != null)
            {
                IPipeline selectedPipeline = (IPipeline)selectedTab.Tag;

                if (selectedPipeline != null)
                {
                    success = SavePipeline(selectedPipeline, showSaveAsDialog);
                }
            }

            return success;
        }

        /// <summary>
        /// Resolves a target path, then saves through _application. A pipeline with a stored
        /// FilePath is saved in place unless showSaveAsDialog forces the dialog. An empty FilePath
        /// means the pipeline has never been saved, so the dialog is forced. Cancelling the dialog
        /// leaves filePath empty, so nothing is written and false is returned.
        /// </summary>
        private bool SavePipeline(IPipeline pipeline, bool showSaveAsDialog)
        {
            bool success = false;

            if (pipeline != null)
            {
                string filePath = "";

                if (!showSaveAsDialog)
                {
                    // FilePath must be non-null here; an empty string marks a pipeline that was
                    // never saved.
                    if (pipeline.FilePath.Length == 0)
                    {
                        showSaveAsDialog = true;
                    }
                    else
                    {
                        filePath = pipeline.FilePath;
                    }
                }

                if (showSaveAsDialog)
                {
                    SaveFileDialog savePipelineDialog = new SaveFileDialog();

                    savePipelineDialog.Title = "Select where the pipeline should be saved";
                    savePipelineDialog.AddExtension = true;
                    savePipelineDialog.DefaultExt = "igpf";
                    savePipelineDialog.OverwritePrompt = true;
                    savePipelineDialog.Filter = "Image Genius Pipelines (*.igpf)|*.igpf";

                    // A saved pipeline reopens the dialog at its current folder and file name. A
                    // new one starts in the configured save folder, named after the pipeline with
                    // characters that FileUtils rejects for file names replaced by '_'.
                    if (pipeline.FilePath.Length > 0)
                    {
                        savePipelineDialog.InitialDirectory = Path.GetDirectoryName(pipeline.FilePath);
                        savePipelineDialog.FileName = Path.GetFileName(pipeline.FilePath);
                    }
                    else
                    {
                        savePipelineDialog.InitialDirectory = _application.Settings.PipelineSaveFolderPath;
                        savePipelineDialog.FileName = FileUtils.ReplaceInvalidFilenameChars(pipeline.Name + ".igpf", '_');
                    }

                    if (savePipelineDialog.ShowDialog() == DialogResult.OK)
                    {
                        filePath = savePipelineDialog.FileName;
                    }
                }

                if (filePath.Length > 0)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // Validates the settings panel's controls before writing, so a value still
                    // being edited goes through the panel's validation first.
                    if (_settingsPanel != null)
                    {
                        _settingsPanel.ValidateControls();
                    }

                    // A failed save is reported in a message box and leaves success false. The
                    // exception is caught, so the cursor is still reset after the try block.
                    try
                    {
                        _application.SavePipeline(pipeline, filePath);
                        // Retitles the tab so the "*" marker matches the pipeline's
                        // HasUnsavedChanges after saving.
                        RefreshTabTitle(pipeline);
                        success = true;                     
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format("Unable to save the pipeline because: {0}", ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    Cursor.Current = Cursors.Default;
                }
            }

            return success;
        }
        
        /// <summary>
        /// Saves every pipeline tab without forcing the dialog, so only never-saved pipelines
        /// prompt for a path. A failed or cancelled save does not stop the loop; it only makes the
        /// result false. With no pipeline tabs the result is true.
        /// </summary>
        private bool SaveAllPipelines()
        {
            bool allSaved = true;

            foreach (Crownwood.Magic.Controls.TabPage tabPage in _filler.TabPages)
            {
                IPipeline pipeline = (IPipeline)tabPage.Tag;

                if (pipeline != null)
                {
                    bool fileSaved = SavePipeline(pipeline, false);

                    if (!fileSaved)
                    {
                        allSaved = false;
                    }
                }
            }

            return allSaved;
        }

        /// <summary>
        /// Finds the tab holding this exact pipeline object by reference and stops at the first
        /// match. Nothing changes if no tab holds it. A pipeline named "Resize" with unsaved
        /// changes gets the title "Resize*".
        /// </summary>
        private void RefreshTabTitle(IPipeline pipeline)
        {
            foreach (Crownwood.Magic.Controls.TabPage tabPage in _filler.TabPages)
            {
                if (tabPage.Tag == pipeline)
                {
                    tabPage.Title = pipeline.Name;

                    if (pipeline.HasUnsavedChanges)
                    {
                        tabPage.Title += "*";
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Runs the wizard modally in a WizardContainer using the configured interface font.
        /// Nothing happens unless it returns OK with a non-null Pipeline. That pipeline is marked
        /// unsaved, registered with the application and then set up in the window.
        /// </summary>
        private void StartPipelineWizard(IPipelineWizard wizard)
        {
            GalsaDex.Framework.Controls.Forms.WizardContainer wizardContainer = new GalsaDex.Framework.Controls.Forms.WizardContainer(wizard, _application.Settings.InterfaceFont);

            if (wizardContainer.ShowDialog() == DialogResult.OK)
            {
                IPipeline pipeline = wizard.Pipeline;

                if (pipeline != null)
                {
                    pipeline.HasUnsavedChanges = true;
                    _application.AddPipelineCheckingEvents(pipeline);
                    SetupPipeline(pipeline);
                }
            }
        }

        private void SetSelectedItemAsStartItem()
        {
            // Assumes a pipeline is selected. The chart is cast to the framework's concrete
            // FlowChart control.
            GalsaDex.Framework.Controls.UserControls.FlowChart flowChart = (GalsaDex.Framework.Controls.UserControls.FlowChart)_application.SelectedPipeline.FlowChart;

            // Works only with exactly one selected item. With none or several, nothing changes.
            if (flowChart.SelectedItems.Count == 1)
            {
                IFlowChartItem selectedFlowChartItem = flowChart.SelectedItems[0];
                IWorkFlowItem workFlowItem = (IWorkFlowItem)selectedFlowChartItem.Tag;

                //Get rid of current start item in flow chart
                foreach (IFlowChartItem tempItem in flowChart.Items)
                {
                    // Clearing every item first leaves exactly one flow chart item marked as start
                    // once the selected item is set below.
                    tempItem.StartItem = false;
                }

                //Set the new workflow start item
                _application.SelectedPipeline.WorkFlow.FirstItem = workFlowItem;

                //Set the new flowchart item
                selectedFlowChartItem.StartItem = true;

                RefreshFlowChart();
            }
        }

        private void SetSelectedItemsDisabledState(bool disabled)
        {
            // Assumes a pipeline is selected.
            IFlowChart flowChart = (GalsaDex.Framework.Controls.UserControls.FlowChart)_application.SelectedPipeline.FlowChart;

            foreach (IFlowChartItem item in flowChart.SelectedItems)
            {
                IWorkFlowItem workFlowItem = (IWorkFlowItem)item.Tag;

                // Only operation items change. The workflow item and the chart item get the same
                // flag so the two stay in step.
                if (item.ItemType == FlowChartItemType.Operation)
                {
                    workFlowItem.Disabled = disabled;
                    item.Disabled = disabled;
                }
            }

            RefreshFlowChart();
        }

        /// <summary>
        /// Deletes the selected items, except start operations, from both the workflow and the
        /// chart, then bridges the gap. Lines into a removed item are kept but left with a null
        /// ToItem. Lines out of it are deleted. The source of a line into the first selected item
        /// is then linked to the target of a line out of the last selected item. Removing B and C
        /// from A→B→C→D, selected in that order, ends with A→D.
        /// </summary>
        private void RemoveSelectedItems()
        {
            GalsaDex.Framework.Controls.UserControls.FlowChart flowChart = (GalsaDex.Framework.Controls.UserControls.FlowChart)_application.SelectedPipeline.FlowChart;

            List<IFlowChartItem> flowChartItemDeleteList = new List<IFlowChartItem>();

            IFlowChartItem linkNewFromItem = null;
            IFlowChartItem linkNewToItem = null;

            // Counts every selected item, start operations included, so "first" and "last" refer
            // to positions in the selection.
            int selectedItemCount = 0;
            foreach (IFlowChartItem item in flowChart.SelectedItems)
            {
                IWorkFlowItem workFlowItem = (IWorkFlowItem)item.Tag;
                IOperation operation = workFlowItem.Operation;

                // Start operations cannot be removed; they are skipped but still counted.
                if (!ReflectionUtils.ImplementsInterface(operation, typeof(IStartOperation)))
                {
                    flowChartItemDeleteList.Add(item);

                    _application.SelectedPipeline.WorkFlow.Remove(workFlowItem);

                    List<IFlowChartLine> flowChartLineDeleteList = new List<IFlowChartLine>();

                    foreach (IFlowChartLine flowChartLine in flowChart.Lines)
                    {
                        if (flowChartLine.ToItem != null && flowChartLine.ToItem.Equals(item))
                        {
                            flowChartLine.ToItem = null;

                            // Only the first selected item supplies the source for relinking. If
                            // several lines enter it, the last one found wins.
                            if (selectedItemCount == 0)
                            {
                                linkNewFromItem = flowChartLine.FromItem;
                            }
                        }

                        if (flowChartLine.FromItem != null && flowChartLine.FromItem.Equals(item))
                        {
                            flowChartLine.FromItem = null;

                            flowChartLineDeleteList.Add(flowChartLine);

                            // Only the last selected item supplies the target for relinking.
                            // ToItem is still intact here because only FromItem was cleared. If
                            // the last selected item is a start operation, no target is found and
                            // no link is made.
                            if (selectedItemCount == flowChart.SelectedItems.Count - 1)
                            {
                                linkNewToItem = flowChartLine.ToItem;
                            }
                        }
                    }

                    // Lines are collected and removed after the loop, because that loop is still
                    // enumerating flowChart.Lines.
                    foreach (IFlowChartLine flowChartLine in flowChartLineDeleteList)
                    {
                        flowChart.Lines.Remove(flowChartLine);
                    }
                }

                selectedItemCount++;
            }

            // Items are removed only after the walk over SelectedItems has finished. The settings
            // panel's cached entry for each removed operation is dropped too.
            foreach (IFlowChartItem flowChartItem in flowChartItemDeleteList)
            {
                flowChart.Items.Remove(flowChartItem);
                IWorkFlowItem workFlowItem = (IWorkFlowItem)flowChartItem.Tag;
                _settingsPanel.RemoveObjectFromCache(workFlowItem.Operation);
            }

            // Relinks only when both ends were found. The first line in Lines that starts at the
            // remembered source is pointed at the remembered target.
            if (linkNewFromItem != null && linkNewToItem != null)
            {
                foreach (IFlowChartLine flowChartLine in flowChart.Lines)
                {
                    if (flowChartLine.FromItem.Equals(linkNewFromItem))
                    {
                        flowChartLine.ToItem = linkNewToItem;
                        break;
                    }
                }
            }

            // The selection may now be gone, so the settings panel is resynced before the chart is
            // redrawn.
            RefreshSelectedWorkFlowItemSettings();
            RefreshFlowChart();
        }

        /// <summary>
        /// Shows the operation of the single selected flow chart item in the settings panel. In
        /// every other case the panel is cleared. That includes no selected pipeline, zero or
        /// several selected items, and an item without a workflow item. The "show me" link is
        /// enabled only when there is an operation to show.
        /// </summary>
        private void RefreshSelectedWorkFlowItemSettings()
        {
            if (_application.SelectedPipeline != null)
            {
                GalsaDex.Framework.Controls.UserControls.FlowChart flowChart = (GalsaDex.Framework.Controls.UserControls.FlowChart)_application.SelectedPipeline.FlowChart;

                if (flowChart.SelectedItems.Count == 1)
                {
                    IFlowChartItem selectedFlowChartItem = flowChart.SelectedItems[0];
                    IWorkFlowItem workFlowItem = (IWorkFlowItem)selectedFlowChartItem.Tag;

                    if (workFlowItem != null)
                    {
                        // When the panel already shows this operation, nothing is reassigned or
                        // refreshed. This check only runs when the panel has a selected object.
                        if (_settingsPanel.SelectedObject != null)
                        {
                            if (!_settingsPanel.SelectedObject.Equals(workFlowItem.Operation))
                            {
                                if (workFlowItem.Operation != null)
                                {
                                    _settingsPanel.EnableShowMeLink();
                                }
                                else
                                {
                                    _settingsPanel.DisableShowMeLink();
                                }

                                _settingsPanel.SelectedObject = workFlowItem.Operation;
                                _settingsPanel.Refresh();
                            }
                        }
                        else
                        {
                            if (workFlowItem.Operation != null)
                            {
                                _settingsPanel.EnableShowMeLink();
                            }
                            else
                            {
                                _settingsPanel.DisableShowMeLink();
                            }

                            _settingsPanel.SelectedObject = workFlowItem.Operation;
                            _settingsPanel.Refresh();
                        }
                    }
                    else
                    {
                        _settingsPanel.SelectedObject = null;
                        _settingsPanel.DisableShowMeLink();
                        _settingsPanel.Refresh();
                    }
                }
                else
                {
                    _settingsPanel.SelectedObject = null;
                    _settingsPanel.DisableShowMeLink();
                    _settingsPanel.Refresh();
                }
            }
            else
            {
                _settingsPanel.SelectedObject = null;
                _settingsPanel.DisableShowMeLink();
                _settingsPanel.Refresh();
            }
        }

        #region Check For Updates

        /// <summary>
        /// With UI, a non-empty returned file path is kept in _upgradeFilePathOnClose and the
        /// window is closed. An empty or null path leaves the window open. Without UI, no result is
        /// read here.
        /// </summary>
        private void CheckForUpdates(bool showCheckingUI)
        {
            if (showCheckingUI)
            {                
                string filePath = _updater.CheckForUpdatesWithUI();

                if (!string.IsNullOrEmpty(filePath))
                {
                    _upgradeFilePathOnClose = filePath;
                    Close();
                }
            }
            else
            {
                _updater.CheckForUpdatesNoUI();
            }
        }
        private void _updater_LatestVersionInfoReceived(object sender, LatestVersionInfoReceivedEventArgs e)
        {
            if (!(e.LatestVersionInfo == null || e.LatestVersionInfo.VersionNumber == Application.ProductVersion))
            {
                ShowDownloadUpdatesLink();
            }
        }

        #endregion

        /// <summary>
        /// Copies first, then removes what was copied. A text box loses its selected text, and a
        /// flow chart loses its selected items through RemoveSelectedItems. Any other active
        /// control is only copied.
        /// </summary>
        private void Cut()
        {
            Copy();

            Control activeControl = GetActiveControl(this);

            if (activeControl is TextBox)
            {
                TextBox textBox = (TextBox)activeControl;
                textBox.SelectedText = "";
            }
            else if (activeControl is IFlowChart)
            {
                RemoveSelectedItems();
            }
        }

        #endregion
    }

}

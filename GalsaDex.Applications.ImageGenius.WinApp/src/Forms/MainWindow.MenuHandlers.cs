/*
 * Connects the main window's menus, toolbar buttons, context menus and list views to the form's
 * own operations. Most handlers pass straight through to a shared helper, so a main-menu item, a
 * toolbar button and a context-menu item reach the same behaviour. A few handlers hold logic of
 * their own. Plugin installation checks every archive entry against the application folder before
 * anything is extracted, then reloads plugins, operations and wizards. The images menus and the
 * folder-watcher menu work out which items are enabled each time they open. Accepted options are
 * copied onto live folder watchers and open pipelines, and flow-chart line removal never takes
 * away an item's last outgoing line. The shared state is the form's _application object, its
 * selected pipeline, and the _filePathList, _messages and _folderWatchers list views.
 */
using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using Crownwood.Magic.Common;
using Crownwood.Magic.Docking;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.Network.HTTP;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Controls;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Controls.UserControls;


namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
    /// <summary>
    /// The main application form (main window).
    /// </summary>
    public partial class MainWindow : Form
    {
        #region Application Menu Item Handlers

        private void _newToolStripMenuItem_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// One handler serves every pipeline-wizard menu item; the clicked item itself is the key
        /// used to find its wizard in _pipelineWizardsMenuLookup.
        /// </summary>
        private void startPipelineWizardMenuItem_Click(object sender, System.EventArgs e)
        {
            // The sender must be a ToolStripMenuItem; any other sender makes this cast throw
            // InvalidCastException.
            ToolStripMenuItem startPipelineWizardMenuItem = (ToolStripMenuItem)sender;
            IPipelineWizard pipelineWizard = (IPipelineWizard)_pipelineWizardsMenuLookup[startPipelineWizardMenuItem];

            // A null result from the lookup means no wizard is started and the click does nothing.
            if (pipelineWizard != null)
            {
                StartPipelineWizard(pipelineWizard);
            }
        }

        private void _openToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            OpenPipeline();
        }

        private void _saveToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The Save and Save As handlers differ only in the flag they pass to
            // SaveSelectedPipeline.
            SaveSelectedPipeline(false);
        }

        private void _saveAsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SaveSelectedPipeline(true);
        }

        private void _saveAllToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SaveAllPipelines();
        }

        private void _installPluginToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The dialog takes exactly one existing .igpl file and opens in the folder last used
            // for opening files.
            OpenFileDialog oFileDlg = new OpenFileDialog();
            oFileDlg.Title = "Select the plugin to install";
            oFileDlg.CheckFileExists = true;
            oFileDlg.Multiselect = false;
            oFileDlg.InitialDirectory = _application.Settings.LastOpenedFolderPath;
            oFileDlg.Filter = "Image Genius Plugins (*.igpl)|*.igpl";

            if (oFileDlg.ShowDialog() == DialogResult.OK)
            {
                // Nothing is installed if the dialog is cancelled.
                InstallPlugin(oFileDlg.FileName);
            }
        }

        /// <summary>
        /// Installs a plugin archive in three steps: check every entry, unpack the archive into the
        /// application's startup folder, then reload plugins and the lists built from them. Any
        /// exception from any of these steps ends in the same warning box, so the message does not
        /// tell which step failed.
        /// </summary>
        private void InstallPlugin(string filePath)
        {
            try
            {
                 // The entry check runs before extraction so that an archive with even one entry
                 // outside the application folder throws before any file is written.
                 CheckPluginEntries(filePath, Application.StartupPath);

                 FastZip fz = new FastZip();  
                 fz.ExtractZip(filePath, Application.StartupPath, "");

                // Plugins are reloaded from the configured plugins folder only after extraction,
                // so the newly unpacked files are on disk when loading starts.
                _application.LoadPlugins(_application.Settings.PluginsFolderPath);
                // The operations and wizard lists are rebuilt after the reload so they show what
                // the newly loaded plugins contribute.
                ReloadOperationsList();
                ReloadPipelineWizardsList();
            }
            catch (Exception)
            {
                MessageBox.Show("Installing the plugin failed. This plugin may already be installed.",
                                   this.Text,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning);
            }


        }

        /// <summary>
        /// Resolves each entry name against the target folder and throws ZipException for the first
        /// entry whose full path is not inside it. For example, with target C:\App the base becomes
        /// C:\App\, and an entry named ..\x.dll resolves to C:\x.dll, which fails the prefix test.
        /// Only entry names are read here; the archive is not extracted.
        /// </summary>
        private static void CheckPluginEntries(string filePath, string targetFolder)
        {
            string basePath = System.IO.Path.GetFullPath(targetFolder);
            // The trailing separator matters: without it, base C:\App would also prefix-match a
            // sibling folder such as C:\AppData\x.dll.
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                basePath += System.IO.Path.DirectorySeparatorChar;
            }

            ZipFile zipFile = new ZipFile(filePath);
            try
            {
                foreach (ZipEntry entry in zipFile)
                {
                    // GetFullPath collapses any .. segments in the entry name, so the prefix test
                    // compares real locations rather than raw text.
                    string entryPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, entry.Name));
                    // The comparison ignores case, so an entry whose path differs from the base
                    // only in letter case still counts as inside it.
                    if (!entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new ZipException("Plugin archive entry lies outside the application folder: " + entry.Name);
                    }
                }
            }
            finally
            {
                // The archive is closed in finally, so it is also released when an entry is
                // rejected and the exception propagates.
                zipFile.Close();
            }
        }

        private void _propertiesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowSelectedPipelineProperties();
        }

        private void _minimizeToSystemTrayToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The form is only hidden, not closed; it keeps its state and can be shown again.
            this.Hide();
        }

        private void _exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Close raises the form's normal closing events, so any closing logic on the form runs
            // just as it does for the title-bar close button.
            Close();
        }

        private void _cutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Cut();
        }

        private void _copyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Copy();
        }

        private void _pasteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Paste();
        }

        private void _selectImagesToProcessToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        private void _selectAFolderToProcessToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        private void _imagesToolStripMenuItem_DropDownOpening(object sender, System.EventArgs e)
        {
            // The enabled states are worked out each time the menu drops down, so they always
            // match the current list and selection; the context menu reuses the same method with
            // its own items.
            UpdateImagesMenu(_moveUpToolStripMenuItem,
                             _moveDownToolStripMenuItem,
                             _removeSeleToolStripMenuItem,
                             _processSubFoldersToolStripMenuItem,
                             _doNotProcessSubFoldersToolStripMenuItem,
                             _previewPipelineWithSelectedImagesToolStripMenuItem,
                             _exportImagePathsToProcessToolStripMenuItem);
        }

        /// <summary>
        /// Update the images menu based on whats selected.
        /// </summary>
        private void UpdateImagesMenu(ToolStripMenuItem moveUpToolStripMenuItem,
                                      ToolStripMenuItem moveDownToolStripMenuItem,
                                      ToolStripMenuItem removeSeleToolStripMenuItem,
                                      ToolStripMenuItem processSubFoldersToolStripMenuItem,
                                      ToolStripMenuItem doNotProcessSubFoldersToolStripMenuItem,
                                      ToolStripMenuItem previewPipelineWithSelectedImagesToolStripMenuItem,
                                      ToolStripMenuItem exportImagePathsToProcessToolStripMenuItem)
        {
            // Every item starts disabled, so nothing stays enabled from an earlier opening when
            // the selection has changed since.
            moveUpToolStripMenuItem.Enabled = false;
            moveDownToolStripMenuItem.Enabled = false;
            removeSeleToolStripMenuItem.Enabled = false;
            processSubFoldersToolStripMenuItem.Enabled = false;
            doNotProcessSubFoldersToolStripMenuItem.Enabled = false;
            previewPipelineWithSelectedImagesToolStripMenuItem.Enabled = false;
            exportImagePathsToProcessToolStripMenuItem.Enabled = false;
            
            // Export only needs a non-empty list; it does not depend on the selection.
            if (_filePathList.Items.Count > 0)
            {
                exportImagePathsToProcessToolStripMenuItem.Enabled = true;
            }
            
            // Move up, move down and remove need at least one selected row.
            if (_filePathList.SelectedItems.Count > 0)
            {
                moveDownToolStripMenuItem.Enabled = true;
                moveUpToolStripMenuItem.Enabled = true;
                removeSeleToolStripMenuItem.Enabled = true;
                
                // Preview also needs a selected pipeline; with rows selected but no pipeline,
                // preview stays disabled.
                if (_application.SelectedPipeline != null)
                {
                    previewPipelineWithSelectedImagesToolStripMenuItem.Enabled = true;
                }
                
                // The two subfolder items are enabled only if at least one selected row is a
                // folder or may contain folders; the loop stops at the first such row.
                bool hasFolders = false;

                foreach (ListViewItem item in _filePathList.SelectedItems)
                {
                    // A row's Tag is either a processing path or an image source; a Tag matching
                    // neither interface adds nothing to the folder test.
                    if (ReflectionUtils.ImplementsInterface(item.Tag, typeof(IProcessingPath)))
                    {
                        IProcessingPath fsp = (IProcessingPath)item.Tag;

                        if (fsp.IsFolder)
                        {
                            hasFolders = true;
                            break;
                        }
                    }
                    else if (ReflectionUtils.ImplementsInterface(item.Tag, typeof(IImageSource)))
                    {
                        IImageSource fso = (IImageSource)item.Tag;
                        
                        // For an image source the test relies on its
                        // ProcessingPathsCouldContainFolders flag rather than on its individual
                        // paths.
                        if (fso.ProcessingPathsCouldContainFolders)
                        {
                            hasFolders = true;
                            break;
                        }
                    }
                }

                if (hasFolders)
                {
                    processSubFoldersToolStripMenuItem.Enabled = true;
                    doNotProcessSubFoldersToolStripMenuItem.Enabled = true;
                }
            }
        }

        private void _previewPipelineWithSelectedImagesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            PreviewPipelineWithSelectedImages();
        }

        private void _moveUpToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MoveSelectedImagesUp();
        }

        private void _moveDownToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MoveSelectedImagesDown();
        }

        private void _processSubFoldersToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MarkSelectedProcessingPathRecursiveFlag(true);
        }

        private void _doNotProcessSubFoldersToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MarkSelectedProcessingPathRecursiveFlag(false);
        }

        private void _selectAllToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SelectAllImages();
        }

        private void _removeSeleToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            RemoveSelectedImages();
        }

        private void _importImagePathsToProcessToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ImportImagesToProcessList();
        }

        private void _exportImagePathsToProcessToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ExportImagesToProcessList();
        }

        private void _startProcessingToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            StartProcessing();
        }

        private void _stopProcessingToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            StopProcessing();
        }

        private void _optionsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            string oldCultureCode = _application.Settings.InterfaceCultureCode;
            System.Drawing.Font oldFont = _application.Settings.InterfaceFont;

            // The dialog gets the application object; the settings read below are the values it
            // holds after the dialog closes.
            ApplicationOptionsDialog applicationOptionsDlg = new ApplicationOptionsDialog(_application);

            if (applicationOptionsDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Settings are written to _settingsXmlPath only when the dialog returns OK; on
                // cancel nothing is saved or applied.
                _application.Settings.Save(_settingsXmlPath);

                // Saved values are copied onto every existing folder watcher and open pipeline so
                // that objects already created take the new disk-space limit, grid options and
                // loop-protection limit.
                foreach(IFolderWatcher folderWatcher in _application.FolderWatchers)
                {
                    folderWatcher.MinimumDiskSpaceMB = _application.Settings.FolderWatcherMinimumDiskSpaceMB;
                }

                foreach(IPipeline pipeline in _application.OpenPipelines)
                {
                	pipeline.FlowChart.SnapToGrid = _application.Settings.PipelinesSnapToGrid;
                    pipeline.FlowChart.GridSize = _application.Settings.PipelinesGridSize;
                	pipeline.WorkFlow.InfinateLoopProtectionHitCountLimit = _application.Settings.PipelinesInfinateLoopProtectionLimit;
                }
            }
        }

        private void _checkForUpdatesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            CheckForUpdates(true);
        }

        private void _operationsListToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // After a panel is shown or hidden, SetWindowMenuCheckOptions is called so the Window
            // menu's check marks match the panels' new visibility; every Window-menu handler below
            // uses the same pair of calls.
            ShowOrHideDockingContent(_operationsListContent);
            SetWindowMenuCheckOptions();
        }

        private void _imageViewerToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowOrHideDockingContent(_viewerContent);
            SetWindowMenuCheckOptions();
        }

        private void _operationSettingsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowOrHideDockingContent(_settingsPanelContent);
            SetWindowMenuCheckOptions();
        }

        private void _imagesToProcessListToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowOrHideDockingContent(_filePathPanelContent);
            SetWindowMenuCheckOptions();
        }

        private void _variablesListToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowOrHideDockingContent(_variablesPanelContent);
            SetWindowMenuCheckOptions();
        }

        private void _messagesListToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowOrHideDockingContent(_messagesPanelContent);
            SetWindowMenuCheckOptions();
        }

        private void _folderWatchersListToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowOrHideDockingContent(_folderWatchersPanelContent);
            SetWindowMenuCheckOptions();
        }

        private void _contentsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        private void _tutorialMovies_Click(object sender, System.EventArgs e)
        {
            HTTPUtils.GoToUrl("http://www.imagetools.example/redirect.ashx?id=9");
        }

        private void _reportABugToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SubmitBugReportDialog submitBugReportDlg = new SubmitBugReportDialog();
            // The dialog is shown modally and its result is not used.
            submitBugReportDlg.ShowDialog();
        }

        private void _suggectANewFeatureToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SubmitFeatureRequestDialog submitFeatureRequestDlg = new SubmitFeatureRequestDialog();
            submitFeatureRequestDlg.ShowDialog();
        }

        private void _visitTheImageGeniusWebToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            HTTPUtils.GoToUrl("http://www.imagetools.example/redirect.ashx?id=0");
        }

        private void _submitASupportTicket_Click(object sender, System.EventArgs e)
        {
            HTTPUtils.GoToUrl("http://www.imagetools.example/redirect.ashx?id=6");
        }

        private void _aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            AboutDialog aboutDialog = new AboutDialog(_application);
            aboutDialog.ShowDialog();
        }

        private void _unlockTrialToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The unlock dialog is given both the application object and _licenceFilePath.
            UnlockTrialDialog unlockTrial = new UnlockTrialDialog(_application, _licenceFilePath);
            unlockTrial.ShowDialog();
        }

        #endregion

        #region Application Toolbar Button handlers

        /// <summary>
        /// The toolbar buttons call the same helpers as the matching menu items, so both paths
        /// behave the same.
        /// </summary>
        private void _openToolBarButton_Click(object sender, System.EventArgs e)
        {
            OpenPipeline();
        }

        private void _saveToolBarButton_Click(object sender, System.EventArgs e)
        {
            SaveSelectedPipeline(false);
        }

        private void _previewToolBarButton_Click(object sender, System.EventArgs e)
        {
            PreviewPipelineWithSelectedImages();
        }

        private void _startToolBarButton_Click(object sender, System.EventArgs e)
        {
            StartProcessing();
        }

        private void _stopToolBarButton_Click(object sender, System.EventArgs e)
        {
            StopProcessing();
        }

        #endregion

        #region Flow Chart Menu Item Event Handlers

        /// <summary>
        /// The flow-chart context items act on the flow chart of the currently selected pipeline.
        /// </summary>
        private void _setAsStartItemFlowChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetSelectedItemAsStartItem();
        }

        private void _removeItemFlowChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveSelectedItems();
        }

        private void _propertiesFlowChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSelectedPipelineProperties();
        }

        private void _addLineFlowChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddPipelineLine();
        }

        private void _removeLineFlowChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemovePipelineLine();
        }

        private void _disableFlowChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetSelectedItemsDisabledState(true);
        }


        private void _enableFlowChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetSelectedItemsDisabledState(false);
        }

        /// <summary>
        /// Adds a new line starting at the single selected flow-chart item. Nothing happens unless
        /// exactly one item is selected and that item is neither a FromParent nor a ToChild item.
        /// </summary>
        private void AddPipelineLine()
        {
            // This needs a selected pipeline whose FlowChart is the concrete FlowChart type;
            // otherwise the cast or the property access throws.
            FlowChart flowChart = (FlowChart)_application.SelectedPipeline.FlowChart;

            if (flowChart.SelectedItems.Count == 1)
            {
                IFlowChartItem item = flowChart.SelectedItems[0];

                if ((item.ItemType != FlowChartItemType.FromParent) && (item.ItemType != FlowChartItemType.ToChild))
                {
                    // The line starts with a null destination; it is locked at its source item and
                    // made the selected line before the chart is redrawn.
                    FlowChartLine newLine = new FlowChartLine("", item, null, flowChart);
                    newLine.FromItemLocked = true;
                    flowChart.Lines.Add(newLine);
                    flowChart.SelectedLine = newLine;
                    RefreshFlowChart();
                }
            }
        }


        /// <summary>
        /// Removes the selected line, but only when its source item has at least one other outgoing
        /// line. For example, with lines A to B and A to C, removing A to C is allowed (count 2);
        /// with only A to B the count is 1 and nothing happens. Lines leaving FromParent or ToChild
        /// items are never removed here.
        /// </summary>
        private void RemovePipelineLine()
        {
            FlowChart flowChart = (FlowChart)_application.SelectedPipeline.FlowChart;

            if (flowChart.SelectedLine != null)
            {
                IFlowChartItem fromItem = flowChart.SelectedLine.FromItem;
                IFlowChartItem toItem = flowChart.SelectedLine.ToItem;

                if ((fromItem.ItemType != FlowChartItemType.FromParent) && (fromItem.ItemType != FlowChartItemType.ToChild))
                {
                    // The loop counts how many lines start from the line's source item.
                    Guid fromItemUid = fromItem.Uid;
                    int linesFromItem = 0;

                    foreach (IFlowChartLine line in flowChart.Lines)
                    {
                        // Items are matched by Uid rather than by reference.
                        if (line.FromItem.Uid.Equals(fromItemUid))
                        {
                            linesFromItem++;
                        }
                    }

                    if (linesFromItem > 1)
                    {
                        // The selection is cleared together with the removal so that no removed
                        // line is left selected.
                        flowChart.Lines.Remove(flowChart.SelectedLine);
                        flowChart.SelectedLine = null;

                        // A line that still has no destination, such as one just added, has no
                        // workflow link to undo; otherwise the link between the two items'
                        // workflow objects is removed so that the workflow matches the chart.
                        if (toItem != null)
                        {
                            // Each flow-chart item's Tag is cast to the IWorkFlowItem it stands
                            // for.
                            _application.SelectedPipeline.WorkFlow.UnLink((IWorkFlowItem)fromItem.Tag, (IWorkFlowItem)toItem.Tag);
                        }

                        RefreshFlowChart();
                    }
                }
            }
        }

        #endregion

        #region Menu Item Event Handlers - Messages Panel

        private void _exportMessagesToFileToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The dialog opens in the folder last used for saving, suggests a default file name,
            // adds the .txt extension and asks before overwriting an existing file.
            SaveFileDialog oSaveFileDialog = new SaveFileDialog();
            oSaveFileDialog.Title = "Select where the file should be saved";
            oSaveFileDialog.AddExtension = true;
            oSaveFileDialog.DefaultExt = "txt";
            oSaveFileDialog.OverwritePrompt = true;
            oSaveFileDialog.Filter = "Text File (*.txt)|*.txt";
            oSaveFileDialog.InitialDirectory = _application.Settings.LastSavedFolderPath;
            oSaveFileDialog.FileName = "ImageGeniusMessages.txt";

            if (oSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string path = oSaveFileDialog.FileName;


                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // The file is opened with append set to false, so an existing file's contents are
                // replaced.
                System.IO.StreamWriter sWriter = new System.IO.StreamWriter(path, false);

                foreach (ListViewItem item in _messages.Items)
                {
                    // Only the second column of each message row is written, one row per line, in
                    // the list's current order.
                    sWriter.WriteLine(item.SubItems[1].Text);
                }

                sWriter.Close();
                // The wait cursor set before writing is put back once the file has been closed.
                Cursor.Current = System.Windows.Forms.Cursors.Default;;
            }
        }

        private void _clearMessagesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ClearAllMessagesInLogList();
        }

        private void ClearAllMessagesInLogList()
        {
            // Only the rows in the messages view are removed.
            _messages.Items.Clear();
        }

        #endregion

        #region Imaging to Process ContextMenu Event Handling
        /// <summary>
        /// Uses the same enabling rules as the main Images menu, applied to the context menu's own
        /// items.
        /// </summary>
        private void _imagesToProcessContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Images Menu			
            UpdateImagesMenu(_moveUpContextToolStripMenuItem,
                             _moveDownContextToolStripMenuItem,
                             _removeSelectedContextToolStripMenuItem,
                             _processSubFoldersContextToolStripMenuItem,
                             _doNotProcessSubFoldersContextToolStripMenuItem,
                             _previewPipelineContextToolStripMenuItem,
                             _exportImagePathsToProcessContextToolStripMenuItem);
        }

        private void _selectImagesToProcessContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        private void _selectAFolderToProcessContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        private void _previewPipelineContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            PreviewPipelineWithSelectedImages();
        }

        private void _moveUpContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MoveSelectedImagesUp();
        }

        private void _moveDownContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MoveSelectedImagesDown();
        }

        private void _processSubFoldersContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MarkSelectedProcessingPathRecursiveFlag(true);
        }

        private void _doNotProcessSubFoldersContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MarkSelectedProcessingPathRecursiveFlag(false);
        }

        private void _selectAllContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SelectAllImages();
        }

        private void _removeSelectedContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            RemoveSelectedImages();
        }

        private void _importImagePathsToProcessContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ImportImagesToProcessList();
        }

        private void _exportImagePathsToProcessContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ExportImagesToProcessList();
        }

        /// <summary>
        /// One handler serves every image-source menu item; the item's Tag holds a prototype
        /// source. A fresh instance of the prototype's type is created, so that type needs a public
        /// parameterless constructor, and the prototype itself is never changed by the dialog.
        /// </summary>
        private void imageSourceMenuItem_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem imageSourceMenu = (ToolStripMenuItem)sender;
            IImageSource fs = (IImageSource)imageSourceMenu.Tag;

            IImageSource newFs = (IImageSource)Activator.CreateInstance(fs.GetType());
            // Only the prototype's Tag is carried over to the new instance.
            newFs.Tag = fs.Tag;

            // A cancelled dialog adds nothing and leaves the list as it was.
            if (newFs.ShowDialog(this) == DialogResult.OK)
            {
                // When the source allows its paths to be read now, each path is added as its own
                // entry; otherwise the source itself is added and its paths are read later.
                if (newFs.SafeToGetProcessingPathsPriorToProcessing)
                {
                    IList<IProcessingPath> processingPaths = newFs.GetProcessingPaths();

                    foreach (IProcessingPath fsp in processingPaths)
                    {
                        _application.AddImagePathToProcess(fsp);
                    }
                }
                else
                {
                    _application.AddImageSourceToProcess(newFs);
                }

                // The list is refreshed after either branch so that it shows the new entries.
                RefreshObjectsToProcessList();
            }
        }

        #endregion
        
        #region Folder Watchers Context Menu Handling
        /// <summary>
        /// Works out the folder-watcher menu each time it opens, starting from all items disabled.
        /// Turn off is enabled if any selected watcher is running, and turn on if any is in another
        /// state; for example, one running and one stopped watcher enable both. The loop stops as
        /// soon as both are enabled.
        /// </summary>
        private void _folderWatcherContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            _turnOnContextToolStripMenuItem.Enabled = false;
            _turnOffContextToolStripMenuItem.Enabled = false;
            _editFolderWatcherContextToolStripMenuItem.Enabled = false;
            _removeSelectedFolderWatcherContextToolStripMenuItem.Enabled = false;
            _resetInternalFileListContextToolStripMenuItem.Enabled = false;

            foreach (ListViewItem item in _folderWatchers.SelectedItems)
            {
                // Every row's Tag must be an IFolderWatcher; any other Tag makes the cast throw.
                IFolderWatcher folderWatcher = (IFolderWatcher)item.Tag;

                if (folderWatcher.State == FolderWatcherState.Running)
                {
                    _turnOffContextToolStripMenuItem.Enabled = true;
                }
                else
                {
                    _turnOnContextToolStripMenuItem.Enabled = true;
                }

                if (_turnOnContextToolStripMenuItem.Enabled && _turnOffContextToolStripMenuItem.Enabled)
                {
                    break;
                }
            }

            // Edit, remove and reset need at least one selected watcher; they are enabled for a
            // selection of several as well.
            if (_folderWatchers.SelectedItems.Count > 0)
            {
                _editFolderWatcherContextToolStripMenuItem.Enabled = true;
                _removeSelectedFolderWatcherContextToolStripMenuItem.Enabled = true;
                _resetInternalFileListContextToolStripMenuItem.Enabled = true;
            }
        }

        private void _createANewFolderWatcherContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            CreateNewFolderWatcher();
        }

        private void _turnOnContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            TurnOnSelectedFolderWatchers();
        }

        private void _turnOffContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            TurnOffSelectedFolderWatchers();
        }

        private void _editFolderWatcherContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            EditSelectedFolderWatcher();
        }

        private void _removeSelectedFolderWatcherContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            RemoveSelectedFolderWatchers();
        }

        private void _resetInternalFileListContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ResetSelectedFolderWatchersInternalFileList();
        }
        #endregion

        #region FilePathList ListView Event Handling

        /// <summary>
        /// Acts only when exactly one row is selected. An image source has its own dialog opened
        /// again and the list refreshed, whatever the dialog returns. A processing path that is a
        /// file opens in an image viewer; folders are ignored.
        /// </summary>
        private void _filePathList_DoubleClick(object sender, System.EventArgs e)
        {
            if (_filePathList.SelectedItems.Count == 1)
            {
                ListViewItem item = _filePathList.SelectedItems[0];

                if (ReflectionUtils.ImplementsInterface(item.Tag, typeof(IImageSource)))
                {
                    IImageSource fs = (IImageSource)item.Tag;

                    fs.ShowDialog(this);
                    RefreshObjectsToProcessList();
                }
                else if (ReflectionUtils.ImplementsInterface(item.Tag, typeof(IProcessingPath)))
                {
                    IProcessingPath fsp = (IProcessingPath)item.Tag;

                    // Only file paths are opened; a path that is not a file falls through and
                    // nothing happens.
                    if (fsp.IsFile)
                    {
                        try
                        {
                            ImageViewerDialog imageViewerDlg = new ImageViewerDialog(fsp.Path);
                            imageViewerDlg.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            // Any failure while creating or showing the viewer is reported with
                            // its message rather than thrown.
                            MessageBox.Show(ex.Message, "Unable to load image", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        private void _filePathList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Both Delete and Backspace remove the selected rows.
            if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
            {
                RemoveSelectedImages();
            }
            else if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.A))
            {
                SelectAllImages();
            }
        }

        /// <summary>
        /// Sorts the list by the clicked column and then passes the new order back to the
        /// application. An empty list is left alone.
        /// </summary>
        private void _filePathList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            if (_filePathList.Items.Count > 0)
            {
                // An existing sorter is reused so that ConfigureSort can see its previous column;
                // any sorter already set must be a ListViewColumnSorter or this cast throws.
                ListViewColumnSorter sorter = (ListViewColumnSorter)_filePathList.ListViewItemSorter ?? new ListViewColumnSorter();
                ConfigureSort(sorter, e.Column);
                _filePathList.ListViewItemSorter = sorter;
                _filePathList.Sort();

                // The Tags are read back in their new display order and passed to
                // UpdateObjectsToProcess, so the application's processing order follows the sorted
                // view.
                ArrayList sortedItems = new ArrayList();

                for (int i = 0; i < _filePathList.Items.Count; i++)
                {
                    sortedItems.Add(_filePathList.Items[i].Tag);
                }

                _application.UpdateObjectsToProcess(sortedItems.ToArray());
            }
        }

        #endregion
    }
}

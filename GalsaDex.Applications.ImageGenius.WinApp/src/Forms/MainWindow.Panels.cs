/*
 * Builds the main window's docked panel layout and keeps the image viewer, start page and wizard
 * menus in step with application state. SetupDocking is the entry point. It creates the docking
 * manager, then the central tab control with the start page, then the operations list with the
 * viewer in the same left zone, then the settings panel on the right. Last come the bottom window
 * shared by the images-to-process, messages, variables and optional folder-watcher lists, after
 * which it restores any saved layout and syncs the Window menu check marks. RefreshImageViewer
 * shows a cached TIFF thumbnail of the single selected file and falls back to GenerateThumbnail,
 * which rebuilds the cache and removes the row if the image cannot be read. SetupPipeline turns a
 * loaded pipeline into a new tab and wires its flow chart events back to this window.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Crownwood.Magic.Common;
using Crownwood.Magic.Controls;
using Crownwood.Magic.Docking;
using ICSharpCode.SharpZipLib.Zip;
using GalsaDex.Applications.ImageGenius.WinApp;
using GalsaDex.Applications.ImageGenius.WinApp.Controls;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Applications.ImageGenius.WinApp.Forms;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Controls;
using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Controls.Delegates;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;


namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
        #region Image Viewer


        /// <summary>
        /// Does nothing at all while _suppressImageViewer is set. Otherwise a thumbnail is shown
        /// only when exactly one row is selected and thumbnails are enabled in settings.
        /// </summary>
        private void RefreshImageViewer()
        {
            if (!_suppressImageViewer)
            {
                // Zero or several selected rows, or thumbnails switched off, clear the viewer.
                if (_filePathList.SelectedItems.Count == 1 && _application.Settings.ShowImagesToProcessThumbnail)
                {
                    // Rows whose Tag is not an IProcessingPath clear the viewer.
                    if (ReflectionUtils.ImplementsInterface(_filePathList.SelectedItems[0].Tag, typeof(IProcessingPath)))
                    {
                        ListViewItem currentItem = _filePathList.SelectedItems[0];
                        IProcessingPath currentPath = (IProcessingPath)currentItem.Tag;

                        // Folder entries and files no longer on disk fall through without changing
                        // the viewer, so the previous picture stays.
                        if (currentPath.IsFile && File.Exists(currentPath.Path))
                        {
                            // The cache file is named from the entry's Uid rather than the image
                            // file name, so two entries for the same file get separate thumbnails.
                            // For example, a Uid whose string is "abc" maps to "abc.tif" in the
                            // cache folder.
                            string thumbnailPath = Path.Combine(_application.Settings.ImagesToProcessThumbnailCacheFolderPath, currentPath.Uid.ToString() + ".tif");

                            if (!File.Exists(thumbnailPath))
                            {
                                // With no cached file, GenerateThumbnail both sets the viewer
                                // picture and writes the cache.
                                GenerateThumbnail(currentPath, thumbnailPath);
                            }
                            else
                            {
                                ImageReader imageReader = new ImageReader();
                                try
                                {
                                    _viewer.Picture = imageReader.Read(thumbnailPath, true);
                                }
                                catch (Exception)
                                {
                                    // A cached file that fails to read is rebuilt from the source
                                    // image and overwritten at the same path.
                                    GenerateThumbnail(currentPath, thumbnailPath);
                                }
                                //free memory that was stored in the imageReader while loading the image
                                imageReader.Dispose();
                            }
                        }
                    }
                    else
                    {
                        _viewer.Picture = null;
                    }
                }
                else
                {
                    _viewer.Picture = null;
                }
            }
		}


		/// <summary>
		/// Only extensions that SupportedFormats accepts for opening are processed. Any other
		/// extension returns with no thumbnail written and the viewer unchanged.
		/// </summary>
		private void GenerateThumbnail(IProcessingPath path, string thumbnailPath)
		{
            SupportedFormats sf = new SupportedFormats();
            if (sf.IsSupportedForOpening(Path.GetExtension(path.Path)))
            {
                _messageStatusLabel.Text = "Generating Thumbnail...";

                try
                {
                    ImageReader reader = new ImageReader();
                    Bitmap tempImage = reader.Read(path.Path, true);
                    // The target width and height come from the thumbnail settings in pixels. For
                    // example, settings of 120 and 90 ask Resize for a 120 by 90 result with
                    // high-quality bicubic sampling.
                    Resize resize = new Resize(new ScreenMeasurement(_application.Settings.ImagesToProcessThumbnailWidth, ScreenUnits.Pixels), new ScreenMeasurement(_application.Settings.ImagesToProcessThumbnailHeight, ScreenUnits.Pixels), ResizeMode.Exact, ResizeMethod.HighQualityBicubic);
                    // AlwaysResize with Exact lets images smaller than the thumbnail
                    // size be scaled up as well as down.
                    resize.Options = ResizeOptions.AlwaysResize;
                    Bitmap thumb = resize.Apply(tempImage);

                    // The viewer gets the thumbnail before it is written to disk, so it is
                    // displayed even if the write that follows throws.
                    _viewer.Picture = thumb;

                    // The full-size source bitmap and the reader are released once the thumbnail
                    // exists. The thumbnail itself is kept because the viewer now displays it.
                    tempImage.Dispose();
                    reader.Dispose();

                    ImageWriter writer = new ImageWriter();
                    // Written to the same cache path that RefreshImageViewer checks first, so the
                    // next selection of this row reads the file instead of resizing again.
                    writer.WriteTiffImage(thumbnailPath, thumb, false);

                    _messageStatusLabel.Text = _gu.GetText("Ready");
                }
                catch (Exception)
                {
                    // While _loading is set, failures pass silently: the row stays in the list and
                    // the status label keeps its "Generating Thumbnail..." text.
                    if (!_loading)
                    {
                        _messageStatusLabel.Text = _gu.GetText("Failed to generate thumbnail");

                        MessageBox.Show("The image file '" + path.Path + "' is not valid and will be removed from the list.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // When reached from RefreshImageViewer, the selection is the single row
                        // whose image just failed, so only that row is removed.
                        RemoveSelectedImages();
                    }
                }
            }
		}
		#endregion
		

		/// <summary>
		/// Panels must be created after the docking manager because each Create method adds its
		/// content to it. The saved layout is applied only after every content exists, so it has
		/// something to act on. Menu check marks are synced last because the restored layout can
		/// change which panels are visible.
		/// </summary>
		private void SetupDocking()
		{
			// Double buffering with all painting in WM_PAINT reduces flicker while the docked
			// panels are laid out and redrawn.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			_dockingManager = new DockingManager(this, VisualStyle.IDE);
			_dockingManager.ActiveColor = ControlPaint.Light(SystemColors.ActiveCaption);
			_dockingManager.ActiveTextColor = Color.White;
			_dockingManager.BackColor = ControlPaint.LightLight(SystemColors.GradientInactiveCaption);
            _dockingManager.ResizeBarColor = ControlPaint.LightLight(SystemColors.GradientInactiveCaption);
			_dockingManager.ContentHidden += new DockingManager.ContentHandler(_dockingManager_ContentHidden);
			_dockingManager.ContentShown += new DockingManager.ContentHandler(_dockingManager_ContentShown);
            // The caption font is a bold copy of the configured interface font at the same point
            // size.
            _dockingManager.CaptionFont = new Font(_application.Settings.InterfaceFont.FontFamily, _application.Settings.InterfaceFont.SizeInPoints, FontStyle.Bold);

            // Marks the status strip as the control at the outer edge of the docking area.
            _dockingManager.OuterControl = _statusStrip;
            
			CreateMainContentTabs();
			CreateOperationsListPanel();
			CreateSettingsPanel();
			CreateFilePathsPanel();
            
            _filler.Visible = true;
			
			// With no saved layout file, the default positions chosen by the Create methods are
			// used.
			if (File.Exists(_dockingXmlPath))
			{
				_dockingManager.LoadConfigFromFile(_dockingXmlPath);
			}

			SetWindowMenuCheckOptions();

			// Processes pending window messages so the new layout is handled before setup
			// continues.
			Application.DoEvents();
		}


		/// <summary>
		/// Toggles a panel based on its current Visible flag, hiding a shown panel and showing a
		/// hidden one.
		/// </summary>
		private void ShowOrHideDockingContent(Content content)
		{
			if (content.Visible)
			{
				_dockingManager.HideContent(content);
			}
			else
			{
				_dockingManager.ShowContent(content);
			}
		}


		/// <summary>
		/// The menu items mirror each panel's visibility at the time of the call.
		/// </summary>
		private void SetWindowMenuCheckOptions()
		{
			SetWindowMenuCheckOptionsForContent(_operationsListToolStripMenuItem, _operationsListContent);
			SetWindowMenuCheckOptionsForContent(_imageViewerToolStripMenuItem, _viewerContent);
			SetWindowMenuCheckOptionsForContent(_operationSettingsToolStripMenuItem, _settingsPanelContent);
			SetWindowMenuCheckOptionsForContent(_imagesToProcessListToolStripMenuItem, _filePathPanelContent);
			SetWindowMenuCheckOptionsForContent(_variablesListToolStripMenuItem, _variablesPanelContent);
			SetWindowMenuCheckOptionsForContent(_messagesListToolStripMenuItem, _messagesPanelContent);
			SetWindowMenuCheckOptionsForContent(_folderWatchersListToolStripMenuItem, _folderWatchersPanelContent);

			// The folder watchers item is hidden outright when the edition lacks the feature,
			// because no panel content exists for it then.
			_folderWatchersListToolStripMenuItem.Visible = _application.Edition.FolderWatchersEnabled;
		}


		/// <summary>
		/// A null content leaves the menu item's check state untouched; this covers the folder
		/// watchers panel, which is only created for some editions.
		/// </summary>
		private void SetWindowMenuCheckOptionsForContent(ToolStripMenuItem menuItem, Content content)
		{
			if (content != null)
			{
				menuItem.Checked = content.Visible;
			}
		}


		/// <summary>
		/// The start page must exist before ReloadPipelineWizardsList and RefreshRecentFileList
		/// run, because both fill it. It becomes the first tab; SetupPipeline appends one tab per
		/// opened pipeline after it.
		/// </summary>
		private void CreateMainContentTabs()
		{
			_startPage = new Controls.StartPage();
            _startPage.OpenExistingLinkClicked += new System.EventHandler(startPage_OpenExistingLinkClicked);

			ReloadPipelineWizardsList();
			RefreshRecentFileList();

            _startPage.UpdateFont(_application.Settings.InterfaceFont);

            _filler.TabPages.Add(new Crownwood.Magic.Controls.TabPage(_gu.GetText(/* Label of the 1st tab of the main window workspace, via and after a fresh install of the application - showing where to start a new pipeline and access the most recently used pipeline files as well as other information, videos and tips */"Start Here"), _startPage));
            _filler.BackColor = ControlPaint.LightLight(SystemColors.GradientInactiveCaption);
			_filler.Appearance = Crownwood.Magic.Controls.TabControl.VisualAppearance.MultiDocument;
			_filler.Dock = DockStyle.Fill;
			_filler.Style = VisualStyle.IDE;
			_filler.IDEPixelBorder = true;
			_filler.AllowDrop = true;			
			_filler.ClosePressed += new System.EventHandler(_filler_ClosePressed);
			_filler.SelectionChanged += new System.EventHandler(_filler_SelectionChanged);

			// Makes the tab control the central area that the docked panels surround.
			_dockingManager.InnerControl = _filler;
		}


		/// <summary>
		/// Rebuilds the start page links, the New menu and the New toolbar dropdown from the
		/// current wizard list. Everything is cleared first, so repeated calls do not duplicate
		/// entries. Each wizard ends up with two lookup entries, one for its menu item and one for
		/// its toolbar item.
		/// </summary>
		private void ReloadPipelineWizardsList()
		{
			_startPage.ClearWizards();
			ClearWizardMenus(_newToolStripMenuItem);
			ClearWizardMenus(_newToolBarButton);

			foreach(IPipelineWizard wizard in _application.PipelineWizards)
			{
				StartPageLinkAndDescription pageLinkAndDescription = _startPage.AddCreateNewItem(wizard);
                pageLinkAndDescription.LinkClicked += new EventHandler(pipelineWizardLink_LinkClicked);

				AddWizardToMenu(wizard, _newToolStripMenuItem);
                AddWizardToMenu(wizard, _newToolBarButton);
			}
		}


		/// <summary>
		/// Clearing the shared lookup here wipes every entry, including those for the toolbar
		/// button. This works only because ReloadPipelineWizardsList calls both clear overloads
		/// before adding any wizard.
		/// </summary>
		private void ClearWizardMenus(ToolStripMenuItem menu)
		{
			_pipelineWizardsMenuLookup.Clear();
			menu.DropDownItems.Clear();
		}


        private void ClearWizardMenus(ToolStripSplitButton button)
        {
            _pipelineWizardsMenuLookup.Clear();
            button.DropDownItems.Clear();
        }


		/// <summary>
		/// Every item shares one click handler. The lookup, keyed by the new item object rather
		/// than the wizard name, is what ties each item to its wizard, so two wizards with the same
		/// name stay distinct.
		/// </summary>
		private void AddWizardToMenu(IPipelineWizard wizard, ToolStripMenuItem menu)
		{
            ToolStripMenuItem menuItem = new ToolStripMenuItem(wizard.Name);
			menuItem.Click += new EventHandler(startPipelineWizardMenuItem_Click);
			menu.DropDownItems.Add(menuItem);
			_pipelineWizardsMenuLookup.Add(menuItem, wizard);
		}


        /// <summary>
        /// Same as the menu overload, but the item goes into the toolbar split button's dropdown.
        /// </summary>
        private void AddWizardToMenu(IPipelineWizard wizard, ToolStripSplitButton button)
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(wizard.Name);
            menuItem.Click += new EventHandler(startPipelineWizardMenuItem_Click);
            button.DropDownItems.Add(menuItem);
            _pipelineWizardsMenuLookup.Add(menuItem, wizard);
        }


		/// <summary>
		/// Creates both the operations list and the image viewer. Both go into the same left-docked
		/// zone, with icons taken from _controlsImages at the given indexes.
		/// </summary>
		private void CreateOperationsListPanel()
		{			
			_operationsList = new GalsaDex.Applications.ImageGenius.WinApp.Controls.OperationsList(_application);
            _operationsList.UpdateFont(_application.Settings.InterfaceFont);
            _operationsList.BackColor = ControlPaint.LightLight(SystemColors.GradientInactiveCaption);
            // Fills the list before it is docked, so it shows the application's operations on
            // first display.
            ReloadOperationsList();
			
			_viewer = new ImageViewer();
			// The viewer has no scrollbars and centres its picture, which suits the small
			// thumbnails that RefreshImageViewer puts there.
			_viewer.ShowScrollbars = false;
			_viewer.CenterPicture = true;
			_viewer.CanvasBorderStyle = BorderStyle.None;

			_operationsListContent = _dockingManager.Contents.Add(_operationsList, _gu.GetText(/* Label of the window containing a list of image operations */"Operations"), _controlsImages, 0);
			_operationsListContent.DisplaySize = new System.Drawing.Size(150,200);
			_operationsListContent.FloatingSize = new System.Drawing.Size(150,500);
			_operationsListContent.AutoHideSize = new System.Drawing.Size(150,200);

			_viewerContent = _dockingManager.Contents.Add(_viewer, _gu.GetText(/* Label of an open window containing an image viewer */"Image Viewer"), _controlsImages, 11);
			_viewerContent.DisplaySize = new System.Drawing.Size(150,200);			
			_viewerContent.FloatingSize = new System.Drawing.Size(150,200);
			_viewerContent.AutoHideSize = new System.Drawing.Size(150,200);

			WindowContent wc = _dockingManager.AddContentWithState(_operationsListContent, State.DockLeft);
			
			// The zone created by docking the operations list is reused so the viewer shares the
			// left side with it.
			Zone z = wc.ParentZone;
			
			// Index 1 places the viewer after the operations list within that zone.
			_dockingManager.AddContentToZone(_viewerContent, z, 1);
		}


		/// <summary>
		/// Starts the settings panel in its empty state: no selected object and the Show Me link
		/// disabled, so NoSelectedObjectMessage applies until an operation is selected. It is
		/// docked on the right, 170 pixels wide.
		/// </summary>
		private void CreateSettingsPanel()
		{
			_settingsPanel = new PropertyPanelContainer();
            _settingsPanel.VariableStore = _application.VariableStore;
        
		    _settingsPanel.SplitterColour = ControlPaint.LightLight(SystemColors.GradientInactiveCaption);            
			_settingsPanel.Font = _application.Settings.InterfaceFont;
			_settingsPanel.NoPropertiesMessage = _gu.GetText(/* Message displayed when an image operation that does not have any configurable properties is selected */"There are no properties for this operation");
			_settingsPanel.NoSelectedObjectMessage = _gu.GetText(/* Message displayed in the operation settings panel when no image operation is selected and there are settings to configure */"No operation selected");
			_settingsPanel.PropertyChanged += new EventHandler(_settingsPanel_PropertyChanged);
			_settingsPanel.ShowMeClicked += new EventHandler(_settingsPanel_ShowMeClicked);
			_settingsPanel.ChangeShowMeImageClicked += new EventHandler(_settingsPanel_ChangeShowMeImageClicked);
			_settingsPanel.PathBuilderClicked += new PathBuilderClickedEventHandler(_settingsPanel_PathBuilderClicked);
			_settingsPanel.SelectedObject = null;
			_settingsPanel.DisableShowMeLink();
			_settingsPanel.Refresh();

			_settingsPanelContent = _dockingManager.Contents.Add(_settingsPanel, _gu.GetText("Settings"), _controlsImages, 10);			
			_settingsPanelContent.DisplaySize = new System.Drawing.Size(170,500);
			_settingsPanelContent.FloatingSize = new System.Drawing.Size(170,500);
			_settingsPanelContent.AutoHideSize = new System.Drawing.Size(170,500);

			_dockingManager.AddContentWithState(_settingsPanelContent, State.DockRight);
		}


		/// <summary>
		/// Builds the bottom window. The images-to-process list is docked first, and its window
		/// content, wcBottom, is then shared by the messages, variables and folder-watcher lists.
		/// </summary>
		private void CreateFilePathsPanel()
		{
			_filePathList = new ListView();
			_filePathList.AllowDrop = true;
			// SortOrder.None keeps insertion order; the column-click handler sets a
			// ListViewColumnSorter, as Mono re-sorts the rows on each Add while a sorter is set.
			_filePathList.Sorting = SortOrder.None;
			_filePathList.FullRowSelect = true;			
			_filePathList.View = View.Details;
			_filePathList.SmallImageList = _imageSourceImages;            
			_filePathList.Font = _application.Settings.InterfaceFont;
			_filePathList.FullRowSelect = true;
			_filePathList.MultiSelect = true;
			// Keeps the selected rows highlighted after the list loses focus, so the thumbnail
			// shown matches a visible selection.
			_filePathList.HideSelection = false;
			// The narrow first column has an empty header and only holds the row icon from
			// _imageSourceImages; the other lists use the same 24-pixel icon column.
			_filePathList.Columns.Add("", 24, HorizontalAlignment.Left);
            _filePathList.Columns.Add(_gu.GetText(/* Label of the column in the images to process list containing the file name of the image, or the name of the folder if a folder has been added */"Name"), 200, HorizontalAlignment.Left);
            _filePathList.Columns.Add(_gu.GetText(/* Label of the column in the images to process list containing a description of the image, such as the image dimensions and file date/time, or a description of the image input source */"Details"), 500, HorizontalAlignment.Left);
			_filePathList.Columns.Add(_gu.GetText(/* Label of the column in the images to process list describing whether images from sub-folders will be added during processing */"Sub-Folders"), 75, HorizontalAlignment.Left);
			_filePathList.ContextMenuStrip  = _imagesToProcessContextMenuStrip;
            
			_filePathList.DragEnter += new DragEventHandler(_filePathList_DragEnter);
			_filePathList.DragDrop += new DragEventHandler(_filePathList_DragDrop);
			_filePathList.Resize += new EventHandler(_filePathList_Resize);
			_filePathList.SelectedIndexChanged += new EventHandler(_filePathList_SelectedIndexChanged);
			_filePathList.ColumnClick += new ColumnClickEventHandler(_filePathList_ColumnClick);
			_filePathList.KeyDown += new KeyEventHandler(_filePathList_KeyDown);
			_filePathList.DoubleClick += new EventHandler(_filePathList_DoubleClick);

			// Fills the list from the current objects to process before the panel is docked.
			RefreshObjectsToProcessList();

			_filePathPanelContent = _dockingManager.Contents.Add(_filePathList, _gu.GetText(/* Label of the window containing a list of images to process */"Images To Process"), _controlsImages, 1);			
			_filePathPanelContent.DisplaySize = new System.Drawing.Size(250,200);
			_filePathPanelContent.FloatingSize = new System.Drawing.Size(250,200);
			_filePathPanelContent.AutoHideSize = new System.Drawing.Size(250,200);

			// The returned window content is kept so the lists below can be added to the same
			// bottom window rather than docked separately.
			WindowContent wcBottom = _dockingManager.AddContentWithState(_filePathPanelContent, State.DockBottom);

			_messages = new ListView();
			_messages.View = View.Details;
			_messages.Sorting = SortOrder.None;
			_messages.SmallImageList = _controlsImages;
            _messages.Font = _application.Settings.InterfaceFont;
			_messages.Columns.Add("", 24, HorizontalAlignment.Left);
            _messages.Columns.Add(_gu.GetText(/* Label of the column in the messages list containing the message text */"Message"), 500, HorizontalAlignment.Left);
			_messages.Resize += new EventHandler(_messages_Resize);
			_messages.FullRowSelect = true;
			_messages.ContextMenuStrip  = _messagesContextMenuStrip;            

			_messagesPanelContent = _dockingManager.Contents.Add(_messages, _gu.GetText(/* Label of the window containing a list of messages raised during a pipeline process */"Messages"), _controlsImages, 2);
			_messagesPanelContent.DisplaySize = new System.Drawing.Size(250,200);
			_messagesPanelContent.FloatingSize = new System.Drawing.Size(250,200);
			_messagesPanelContent.AutoHideSize = new System.Drawing.Size(250,200);

			_dockingManager.AddContentToWindowContent(_messagesPanelContent, wcBottom);

			// Unlike the other lists, _variables is not created here. It must already exist before
			// this method runs, or these calls throw.
			_variables.View = View.Details;
			_variables.Sorting = SortOrder.None;
			_variables.SmallImageList = _controlsImages;
            _variables.Font = _application.Settings.InterfaceFont;
			_variables.FullRowSelect = true;
			_variables.Columns.Add("", 24, HorizontalAlignment.Left);
            _variables.Columns.Add(_gu.GetText(/* Label of the column in the variables list containing the variable name */"Variable Name"), 180, HorizontalAlignment.Left);
			_variables.Columns.Add(_gu.GetText(/* Label of the column in the variables list containing the current variable value */"Variable Value"), 160, HorizontalAlignment.Left);
			_variables.Columns.Add(_gu.GetText(/* Label of the column in the variables list containing the variable data type */"Data Type"), 60, HorizontalAlignment.Left);
			_variables.Columns.Add(_gu.GetText(/* Label of the column in the variables list containing a description of what the variable can be used for */"Variable Description"), 400, HorizontalAlignment.Left);
			_variables.ItemDrag += new ItemDragEventHandler(_variables_ItemDrag);			
			_variables.Resize += new EventHandler(_variables_Resize);
			_variables.ColumnClick += new ColumnClickEventHandler(_variables_ColumnClick);
						
			_variablesPanelContent = _dockingManager.Contents.Add(_variables, _gu.GetText(/* Label of the window containing a list of variables created during a pipeline process */"Variables"), _controlsImages, 7);
			_variablesPanelContent.DisplaySize = new System.Drawing.Size(250,200);
			_variablesPanelContent.FloatingSize = new System.Drawing.Size(250,200);
			_variablesPanelContent.AutoHideSize = new System.Drawing.Size(250,200);

			_dockingManager.AddContentToWindowContent(_variablesPanelContent, wcBottom);

			// When the edition does not enable folder watchers, no list or content is created
			// here. The panel content stays as the field's existing value, which the null check in
			// SetWindowMenuCheckOptionsForContent covers when it is null.
			if (_application.Edition.FolderWatchersEnabled)
			{
				_folderWatchers = new ListView();
				_folderWatchers.View = View.Details;
				_folderWatchers.SmallImageList = _controlsImages;
				_folderWatchers.Font = _application.Settings.InterfaceFont;
				_folderWatchers.FullRowSelect = true;
				_folderWatchers.Columns.Add("", 24, HorizontalAlignment.Left);
                _folderWatchers.Columns.Add(_gu.GetText(/* Label of the column in the folder watchers list containing the folder watcher name */"Name"), 180, HorizontalAlignment.Left);
				_folderWatchers.Columns.Add(_gu.GetText(/* Label of the column in the folder watchers list containing the folder path */"Folder"), 180, HorizontalAlignment.Left);
				_folderWatchers.Columns.Add(_gu.GetText(/* Label of the column in the folder watchers list containing the pipeline name */"Pipeline"), 180, HorizontalAlignment.Left);
				_folderWatchers.Columns.Add(_gu.GetText(/* Label of the column in the folder watchers list containing the status of the folder watcher - i.e. Running or Stopped */"State"), 50, HorizontalAlignment.Left);
				_folderWatchers.Columns.Add(_gu.GetText(/* Label of the column in the folder watchers list containing the status of the folder watcher - i.e. Waiting, Processing or New Images Found */"Status"), 50, HorizontalAlignment.Left);
				_folderWatchers.Columns.Add(_gu.GetText(/* Label of the column in the folder watchers list containing the last time new images were processed */"Processed"), 70, HorizontalAlignment.Left);
				_folderWatchers.ContextMenuStrip  = _folderWatcherContextMenuStrip;
				_folderWatchers.DoubleClick += new EventHandler(_folderWatchers_DoubleClick);
				_folderWatchers.Resize += new EventHandler(_folderWatchers_Resize);

				RefreshFolderWatchersList();

				_folderWatchersPanelContent = _dockingManager.Contents.Add(_folderWatchers, _gu.GetText("Folder Watchers" /* Label of the window containing a list of folders that are currently being watched for new images */), _controlsImages, 6);
				_folderWatchersPanelContent.DisplaySize = new System.Drawing.Size(250,200);
				_folderWatchersPanelContent.FloatingSize = new System.Drawing.Size(250,200);
				_folderWatchersPanelContent.AutoHideSize = new System.Drawing.Size(250,200);

				_dockingManager.AddContentToWindowContent(_folderWatchersPanelContent, wcBottom);
			}
		}


		/// <summary>
		/// LoadPipeline returns null on failure. In both outcomes the cursor is reset first, so the
		/// error dialog does not appear under a wait cursor.
		/// </summary>
		private void OpenPipelineFromFile(string filePath)
		{
			Cursor.Current = Cursors.WaitCursor;

			IPipeline pipeline = _application.LoadPipeline(filePath);
			if (pipeline != null)
			{
				SetupPipeline(pipeline);
				Cursor.Current = Cursors.Default;
			}
			else
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to load pipeline. The file may be in an invalid format or contain operations that are not available in this edition of Image Genius.", "Opening Pipeline", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Ignores a null pipeline. The name is read with Length, so a null name would throw, while
		/// an empty one is replaced with a default. The pipeline is registered as open and selected
		/// before its tab exists. Grid and infinite-loop settings are copied from the application
		/// settings at this point, so later settings changes do not reach pipelines that are
		/// already open.
		/// </summary>
		private void SetupPipeline(IPipeline pipeline)
		{
			if (pipeline != null)
			{
				if (pipeline.Name.Length == 0)
				{
					pipeline.Name = "My Pipeline";
				}

				_application.OpenPipelines.Add(pipeline);
				_application.SelectedPipeline = pipeline;

				pipeline.FlowChart.SnapToGrid = _application.Settings.PipelinesSnapToGrid;
				pipeline.FlowChart.GridSize = _application.Settings.PipelinesGridSize;
				pipeline.WorkFlow.InfinateLoopProtectionHitCountLimit = _application.Settings.PipelinesInfinateLoopProtectionLimit;

				// The cast requires the pipeline's FlowChart to be the concrete FlowChart control.
				// Storing the pipeline in the tab's Tag keeps it reachable from its tab.
				Crownwood.Magic.Controls.TabPage tp = _filler.TabPages.Add(new Crownwood.Magic.Controls.TabPage(pipeline.Name, (FlowChart)pipeline.FlowChart));
				tp.Tag = pipeline;
				// Selecting the new tab makes the just-opened pipeline the active document.
				tp.Selected = true;                                

				// Progress and information messages from the pipeline's work-flow items are routed
				// to handlers on this window.
				pipeline.WorkFlowItemInformationMessageChanged += new GalsaDex.Framework.Interfaces.Common.Delegates.InformationMessageChangedHandler(pipeline_WorkFlowItemInformationMessageChanged);
                pipeline.WorkFlowItemPercentProcessedChanged += new GalsaDex.Framework.Interfaces.Common.Delegates.PercentProcessedChangedHandler(pipeline_WorkFlowItemPercentProcessedChanged);

				((FlowChart)pipeline.FlowChart).MouseDown += new MouseEventHandler(FlowChart_MouseDown);
                ((FlowChart)pipeline.FlowChart).KeyDown += new KeyEventHandler(MainWindow_KeyDown);
			 	((FlowChart)pipeline.FlowChart).FlowChartSelectedItemsChanged += new EventHandler(MainWindow_FlowChartSelectedItemsChanged);
			 	((FlowChart)pipeline.FlowChart).FlowChartLineToItemChanged += new FlowChartLineItemChangedEventHandler(MainWindow_FlowChartLineToItemChanged);
			 	((FlowChart)pipeline.FlowChart).FlowChartItemAdded += new FlowChartItemAddedEventHandler(MainWindow_FlowChartItemAdded);
			 	((FlowChart)pipeline.FlowChart).DuplicateFlowChartItemLink += new FlowChartLineEventHandler(MainWindow_DuplicateFlowChartItemLink);

				// Both refreshes run before PipelineChanged is hooked, so any change raised during
				// setup does not reach pipeline_PipelineChanged.
				RefreshTabTitle(pipeline);
				RefreshSelectedWorkFlowItemSettings();

				pipeline.PipelineChanged += new EventHandler(pipeline_PipelineChanged);
			}
		}


		/// <summary>
		/// Recent files that no longer exist are skipped on the start page but stay in the settings
		/// list. Names and descriptions are read without fully loading each pipeline.
		/// </summary>
		private void RefreshRecentFileList()
		{
			_startPage.ClearOpenExistingItems();

			foreach(string openFilePath in _application.Settings.RecentFileList)
			{
                if (File.Exists(openFilePath))
                {
                    string pipelineName = "";
                    string pipelineDescription = "";
                    _application.FastReadNameAndDescriptionFromPipeline(openFilePath, out pipelineName, out pipelineDescription);

                    StartPageLinkAndDescription pageLinkAndDescription = _startPage.AddOpenExistingItem(pipelineName, pipelineDescription, openFilePath);
                    pageLinkAndDescription.LinkClicked += new EventHandler(openPipelineLink_LinkClicked);
                    pageLinkAndDescription.CloseBoxClicked += new EventHandler(openPipelineLink_CloseBoxClicked);
                }
			}
		}


		private void ReloadMainWindow()
		{
			
		}


		/// <summary>
		/// Clears the list and re-adds every operation in the application's collection in order.
		/// </summary>
		private void ReloadOperationsList()
		{
			 _operationsList.Clear();

			foreach(IOperation operation in _application.Operations)
			{
				_operationsList.AddOperation(operation);
			}			
		}


		private void ReloadVariablesList()
		{
			// Descriptions are reloaded first so that the refreshed rows show the current text.
			_application.ReloadSystemVariableDescriptions();
			RefreshVariablesList();
		}
	}
}

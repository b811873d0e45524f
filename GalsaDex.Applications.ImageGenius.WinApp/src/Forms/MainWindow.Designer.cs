using System;
using System.Windows.Forms;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

// Utilities
using GalsaDex.Framework;
using System.ComponentModel;
using System.Drawing;

// User Define Operation Import

// User Defined Controls
using GalsaDex.Applications.ImageGenius.WinApp.Controls;

// User Defined Forms


namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region designer code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this._controlsImages = new System.Windows.Forms.ImageList(this.components);
            this._toolbarImages = new System.Windows.Forms.ImageList(this.components);
            this._menuImages = new System.Windows.Forms.ImageList(this.components);
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this._fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this._installPluginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._minimizeToSystemTrayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._imagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._selectImagesToProcessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this._previewPipelineWithSelectedImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this._moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this._processSubFoldersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._doNotProcessSubFoldersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this._selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this._removeSeleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this._importImagePathsToProcessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._exportImagePathsToProcessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pipelineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._startProcessingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._stopProcessingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._operationsListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._imageViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._operationSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._imagesToProcessListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._variablesListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._messagesListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._folderWatchersListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._gettingStartedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._tutorialMovies = new System.Windows.Forms.ToolStripMenuItem();
            this._submitASupportTicket = new System.Windows.Forms.ToolStripMenuItem();
            this._reportABugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._suggectANewFeatureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._visitTheImageGeniusWebToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._unlockTrialToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._purchaseLicence = new System.Windows.Forms.ToolStripMenuItem();
            this._unlockTrialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._newToolBarButton = new System.Windows.Forms.ToolStripSplitButton();
            this._openToolBarButton = new System.Windows.Forms.ToolStripButton();
            this._saveToolBarButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._selectImagesToolBarButton = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this._previewToolBarButton = new System.Windows.Forms.ToolStripButton();
            this._startToolBarButton = new System.Windows.Forms.ToolStripButton();
            this._stopToolBarButton = new System.Windows.Forms.ToolStripButton();
            this._statusStrip = new System.Windows.Forms.StatusStrip();
            this._messageStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._downloadUpdatesStatusLink = new System.Windows.Forms.ToolStripStatusLabel();
            this._percentStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._processingStateLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._progressStatusLabel = new System.Windows.Forms.ToolStripProgressBar();
            this._operationsLoadedStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._flowChartContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._setAsStartItemFlowChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._addLineFlowChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._removeLineFlowChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this._enableFlowChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._disableFlowChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._removeItemFlowChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this._propertiesFlowChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._messagesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._exportMessagesToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._clearMessagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._imagesToProcessContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._selectImagesToProcessParentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._previewPipelineContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this._moveUpContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._moveDownContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this._processSubFoldersContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._doNotProcessSubFoldersContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this._selectAllContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this._removeSelectedContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this._importImagePathsToProcessContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._exportImagePathsToProcessContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._folderWatcherContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._createANewFolderWatcherContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._editFolderWatcherContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._turnOnContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._turnOffContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this._removeSelectedFolderWatcherContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this._resetInternalFileListContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._imageSourceImages = new System.Windows.Forms.ImageList(this.components);
            this._filler = new Crownwood.Magic.Controls.TabControl();
            this._systemTrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this._systemTrayIconContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._openImageGeniusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._exitContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._timeRemainingLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._menuStrip.SuspendLayout();
            this._toolStrip.SuspendLayout();
            this._statusStrip.SuspendLayout();
            this._flowChartContextMenuStrip.SuspendLayout();
            this._messagesContextMenuStrip.SuspendLayout();
            this._imagesToProcessContextMenuStrip.SuspendLayout();
            this._folderWatcherContextMenuStrip.SuspendLayout();
            this._systemTrayIconContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _controlsImages
            // 
            this._controlsImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_controlsImages.ImageStream")));
            this._controlsImages.TransparentColor = System.Drawing.Color.Transparent;
            this._controlsImages.Images.SetKeyName(0, "");
            this._controlsImages.Images.SetKeyName(1, "");
            this._controlsImages.Images.SetKeyName(2, "");
            this._controlsImages.Images.SetKeyName(3, "");
            this._controlsImages.Images.SetKeyName(4, "Folder.gif");
            this._controlsImages.Images.SetKeyName(5, "FileBeingProcessed.gif");
            this._controlsImages.Images.SetKeyName(6, "FolderWatchers.gif");
            this._controlsImages.Images.SetKeyName(7, "");
            this._controlsImages.Images.SetKeyName(8, "");
            this._controlsImages.Images.SetKeyName(9, "FolderWatchers_Disabled.gif");
            this._controlsImages.Images.SetKeyName(10, "Settings2.gif");
            this._controlsImages.Images.SetKeyName(11, "ImageViewer.gif");
            this._controlsImages.Images.SetKeyName(12, "Warning.gif");
            // 
            // _toolbarImages
            // 
            this._toolbarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_toolbarImages.ImageStream")));
            this._toolbarImages.TransparentColor = System.Drawing.Color.Transparent;
            this._toolbarImages.Images.SetKeyName(0, "NewIcon16x16.gif");
            this._toolbarImages.Images.SetKeyName(1, "");
            this._toolbarImages.Images.SetKeyName(2, "");
            this._toolbarImages.Images.SetKeyName(3, "");
            this._toolbarImages.Images.SetKeyName(4, "");
            this._toolbarImages.Images.SetKeyName(5, "");
            // 
            // _menuImages
            // 
            this._menuImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_menuImages.ImageStream")));
            this._menuImages.TransparentColor = System.Drawing.Color.Transparent;
            this._menuImages.Images.SetKeyName(0, "");
            this._menuImages.Images.SetKeyName(1, "");
            this._menuImages.Images.SetKeyName(2, "");
            this._menuImages.Images.SetKeyName(3, "");
            this._menuImages.Images.SetKeyName(4, "");
            this._menuImages.Images.SetKeyName(5, "");
            this._menuImages.Images.SetKeyName(6, "");
            this._menuImages.Images.SetKeyName(7, "");
            this._menuImages.Images.SetKeyName(8, "");
            this._menuImages.Images.SetKeyName(9, "");
            this._menuImages.Images.SetKeyName(10, "");
            this._menuImages.Images.SetKeyName(11, "");
            this._menuImages.Images.SetKeyName(12, "");
            this._menuImages.Images.SetKeyName(13, "");
            this._menuImages.Images.SetKeyName(14, "");
            this._menuImages.Images.SetKeyName(15, "");
            this._menuImages.Images.SetKeyName(16, "");
            this._menuImages.Images.SetKeyName(17, "");
            this._menuImages.Images.SetKeyName(18, "");
            this._menuImages.Images.SetKeyName(19, "Unlock.gif");
            this._menuImages.Images.SetKeyName(20, "key.png");
            // 
            // _menuStrip
            // 
            this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileToolStripMenuItem,
            this._editToolStripMenuItem,
            this._imagesToolStripMenuItem,
            this._pipelineToolStripMenuItem,
            this._toolsToolStripMenuItem,
            this.windowToolStripMenuItem,
            this._helpToolStripMenuItem});
            this._menuStrip.Location = new System.Drawing.Point(0, 0);
            this._menuStrip.Name = "_menuStrip";
            this._menuStrip.Size = new System.Drawing.Size(880, 24);
            this._menuStrip.TabIndex = 2;
            this._menuStrip.Text = "menuStrip1";
            // 
            // _fileToolStripMenuItem
            // 
            this._fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._newToolStripMenuItem,
            this._openToolStripMenuItem,
            this._saveToolStripMenuItem,
            this._saveAsToolStripMenuItem,
            this._saveAllToolStripMenuItem,
            this.toolStripMenuItem10,
            this._installPluginToolStripMenuItem,
            this._toolStripSeparator1,
            this._propertiesToolStripMenuItem,
            this._toolStripSeparator2,
            this._minimizeToSystemTrayToolStripMenuItem,
            this._exitToolStripMenuItem});
            this._fileToolStripMenuItem.Name = "_fileToolStripMenuItem";
            this._fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this._fileToolStripMenuItem.Text = "&File";
            // 
            // _newToolStripMenuItem
            // 
            this._newToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_newToolStripMenuItem.Image")));
            this._newToolStripMenuItem.Name = "_newToolStripMenuItem";
            this._newToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this._newToolStripMenuItem.Text = "&New";
            this._newToolStripMenuItem.Click += new System.EventHandler(this._newToolStripMenuItem_Click);
            // 
            // _openToolStripMenuItem
            // 
            this._openToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_openToolStripMenuItem.Image")));
            this._openToolStripMenuItem.Name = "_openToolStripMenuItem";
            this._openToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this._openToolStripMenuItem.Text = "&Open...";
            this._openToolStripMenuItem.Click += new System.EventHandler(this._openToolStripMenuItem_Click);
            // 
            // _saveToolStripMenuItem
            // 
            this._saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_saveToolStripMenuItem.Image")));
            this._saveToolStripMenuItem.Name = "_saveToolStripMenuItem";
            this._saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this._saveToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this._saveToolStripMenuItem.Text = "&Save";
            this._saveToolStripMenuItem.Click += new System.EventHandler(this._saveToolStripMenuItem_Click);
            // 
            // _saveAsToolStripMenuItem
            // 
            this._saveAsToolStripMenuItem.Name = "_saveAsToolStripMenuItem";
            this._saveAsToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this._saveAsToolStripMenuItem.Text = "Save &As...";
            this._saveAsToolStripMenuItem.Click += new System.EventHandler(this._saveAsToolStripMenuItem_Click);
            // 
            // _saveAllToolStripMenuItem
            // 
            this._saveAllToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_saveAllToolStripMenuItem.Image")));
            this._saveAllToolStripMenuItem.Name = "_saveAllToolStripMenuItem";
            this._saveAllToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this._saveAllToolStripMenuItem.Text = "Sa&ve All";
            this._saveAllToolStripMenuItem.Click += new System.EventHandler(this._saveAllToolStripMenuItem_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(199, 6);
            // 
            // _installPluginToolStripMenuItem
            // 
            this._installPluginToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_installPluginToolStripMenuItem.Image")));
            this._installPluginToolStripMenuItem.Name = "_installPluginToolStripMenuItem";
            this._installPluginToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this._installPluginToolStripMenuItem.Text = "Install Plugin...";
            this._installPluginToolStripMenuItem.Click += new System.EventHandler(this._installPluginToolStripMenuItem_Click);
            // 
            // _toolStripSeparator1
            // 
            this._toolStripSeparator1.Name = "_toolStripSeparator1";
            this._toolStripSeparator1.Size = new System.Drawing.Size(199, 6);
            // 
            // _propertiesToolStripMenuItem
            // 
            this._propertiesToolStripMenuItem.Name = "_propertiesToolStripMenuItem";
            this._propertiesToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this._propertiesToolStripMenuItem.Text = "&Properties...";
            this._propertiesToolStripMenuItem.Click += new System.EventHandler(this._propertiesToolStripMenuItem_Click);
            // 
            // _toolStripSeparator2
            // 
            this._toolStripSeparator2.Name = "_toolStripSeparator2";
            this._toolStripSeparator2.Size = new System.Drawing.Size(199, 6);
            // 
            // _minimizeToSystemTrayToolStripMenuItem
            // 
            this._minimizeToSystemTrayToolStripMenuItem.Name = "_minimizeToSystemTrayToolStripMenuItem";
            this._minimizeToSystemTrayToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this._minimizeToSystemTrayToolStripMenuItem.Text = "&Minimize To System Tray";
            this._minimizeToSystemTrayToolStripMenuItem.Click += new System.EventHandler(this._minimizeToSystemTrayToolStripMenuItem_Click);
            // 
            // _exitToolStripMenuItem
            // 
            this._exitToolStripMenuItem.Name = "_exitToolStripMenuItem";
            this._exitToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this._exitToolStripMenuItem.Text = "E&xit";
            this._exitToolStripMenuItem.Click += new System.EventHandler(this._exitToolStripMenuItem_Click);
            // 
            // _editToolStripMenuItem
            // 
            this._editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._cutToolStripMenuItem,
            this._copyToolStripMenuItem,
            this._pasteToolStripMenuItem});
            this._editToolStripMenuItem.Name = "_editToolStripMenuItem";
            this._editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this._editToolStripMenuItem.Text = "&Edit";
            // 
            // _cutToolStripMenuItem
            // 
            this._cutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_cutToolStripMenuItem.Image")));
            this._cutToolStripMenuItem.Name = "_cutToolStripMenuItem";
            this._cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this._cutToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this._cutToolStripMenuItem.Text = "Cu&t";
            this._cutToolStripMenuItem.Click += new System.EventHandler(this._cutToolStripMenuItem_Click);
            // 
            // _copyToolStripMenuItem
            // 
            this._copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_copyToolStripMenuItem.Image")));
            this._copyToolStripMenuItem.Name = "_copyToolStripMenuItem";
            this._copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this._copyToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this._copyToolStripMenuItem.Text = "&Copy";
            this._copyToolStripMenuItem.Click += new System.EventHandler(this._copyToolStripMenuItem_Click);
            // 
            // _pasteToolStripMenuItem
            // 
            this._pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_pasteToolStripMenuItem.Image")));
            this._pasteToolStripMenuItem.Name = "_pasteToolStripMenuItem";
            this._pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this._pasteToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this._pasteToolStripMenuItem.Text = "&Paste";
            this._pasteToolStripMenuItem.Click += new System.EventHandler(this._pasteToolStripMenuItem_Click);
            // 
            // _imagesToolStripMenuItem
            // 
            this._imagesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._selectImagesToProcessToolStripMenuItem,
            this.toolStripMenuItem2,
            this._previewPipelineWithSelectedImagesToolStripMenuItem,
            this.toolStripSeparator11,
            this._moveUpToolStripMenuItem,
            this._moveDownToolStripMenuItem,
            this.toolStripMenuItem3,
            this._processSubFoldersToolStripMenuItem,
            this._doNotProcessSubFoldersToolStripMenuItem,
            this.toolStripMenuItem9,
            this._selectAllToolStripMenuItem,
            this.toolStripMenuItem4,
            this._removeSeleToolStripMenuItem,
            this.toolStripMenuItem5,
            this._importImagePathsToProcessToolStripMenuItem,
            this._exportImagePathsToProcessToolStripMenuItem});
            this._imagesToolStripMenuItem.Name = "_imagesToolStripMenuItem";
            this._imagesToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this._imagesToolStripMenuItem.Text = "&Images";
            this._imagesToolStripMenuItem.DropDownOpening += new System.EventHandler(this._imagesToolStripMenuItem_DropDownOpening);
            // 
            // _selectImagesToProcessToolStripMenuItem
            // 
            this._selectImagesToProcessToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_selectImagesToProcessToolStripMenuItem.Image")));
            this._selectImagesToProcessToolStripMenuItem.Name = "_selectImagesToProcessToolStripMenuItem";
            this._selectImagesToProcessToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._selectImagesToProcessToolStripMenuItem.Text = "&Select Images To Process";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(266, 6);
            // 
            // _previewPipelineWithSelectedImagesToolStripMenuItem
            // 
            this._previewPipelineWithSelectedImagesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_previewPipelineWithSelectedImagesToolStripMenuItem.Image")));
            this._previewPipelineWithSelectedImagesToolStripMenuItem.Name = "_previewPipelineWithSelectedImagesToolStripMenuItem";
            this._previewPipelineWithSelectedImagesToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._previewPipelineWithSelectedImagesToolStripMenuItem.Text = "&Preview Pipeline With Selected Images";
            this._previewPipelineWithSelectedImagesToolStripMenuItem.Click += new System.EventHandler(this._previewPipelineWithSelectedImagesToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(266, 6);
            // 
            // _moveUpToolStripMenuItem
            // 
            this._moveUpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_moveUpToolStripMenuItem.Image")));
            this._moveUpToolStripMenuItem.Name = "_moveUpToolStripMenuItem";
            this._moveUpToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._moveUpToolStripMenuItem.Text = "Move &Up";
            this._moveUpToolStripMenuItem.Click += new System.EventHandler(this._moveUpToolStripMenuItem_Click);
            // 
            // _moveDownToolStripMenuItem
            // 
            this._moveDownToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_moveDownToolStripMenuItem.Image")));
            this._moveDownToolStripMenuItem.Name = "_moveDownToolStripMenuItem";
            this._moveDownToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._moveDownToolStripMenuItem.Text = "Move &Down";
            this._moveDownToolStripMenuItem.Click += new System.EventHandler(this._moveDownToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(266, 6);
            // 
            // _processSubFoldersToolStripMenuItem
            // 
            this._processSubFoldersToolStripMenuItem.Name = "_processSubFoldersToolStripMenuItem";
            this._processSubFoldersToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._processSubFoldersToolStripMenuItem.Text = "Process &Sub-Folders";
            this._processSubFoldersToolStripMenuItem.Click += new System.EventHandler(this._processSubFoldersToolStripMenuItem_Click);
            // 
            // _doNotProcessSubFoldersToolStripMenuItem
            // 
            this._doNotProcessSubFoldersToolStripMenuItem.Name = "_doNotProcessSubFoldersToolStripMenuItem";
            this._doNotProcessSubFoldersToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._doNotProcessSubFoldersToolStripMenuItem.Text = "Do &Not Process Sub Folders";
            this._doNotProcessSubFoldersToolStripMenuItem.Click += new System.EventHandler(this._doNotProcessSubFoldersToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(266, 6);
            // 
            // _selectAllToolStripMenuItem
            // 
            this._selectAllToolStripMenuItem.Name = "_selectAllToolStripMenuItem";
            this._selectAllToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._selectAllToolStripMenuItem.Text = "Select &All";
            this._selectAllToolStripMenuItem.Click += new System.EventHandler(this._selectAllToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(266, 6);
            // 
            // _removeSeleToolStripMenuItem
            // 
            this._removeSeleToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_removeSeleToolStripMenuItem.Image")));
            this._removeSeleToolStripMenuItem.Name = "_removeSeleToolStripMenuItem";
            this._removeSeleToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._removeSeleToolStripMenuItem.Text = "&Remove Selected";
            this._removeSeleToolStripMenuItem.Click += new System.EventHandler(this._removeSeleToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(266, 6);
            // 
            // _importImagePathsToProcessToolStripMenuItem
            // 
            this._importImagePathsToProcessToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_importImagePathsToProcessToolStripMenuItem.Image")));
            this._importImagePathsToProcessToolStripMenuItem.Name = "_importImagePathsToProcessToolStripMenuItem";
            this._importImagePathsToProcessToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._importImagePathsToProcessToolStripMenuItem.Text = "&Import Image Paths To Process";
            this._importImagePathsToProcessToolStripMenuItem.Click += new System.EventHandler(this._importImagePathsToProcessToolStripMenuItem_Click);
            // 
            // _exportImagePathsToProcessToolStripMenuItem
            // 
            this._exportImagePathsToProcessToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_exportImagePathsToProcessToolStripMenuItem.Image")));
            this._exportImagePathsToProcessToolStripMenuItem.Name = "_exportImagePathsToProcessToolStripMenuItem";
            this._exportImagePathsToProcessToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._exportImagePathsToProcessToolStripMenuItem.Text = "&Export Image Paths To Process";
            this._exportImagePathsToProcessToolStripMenuItem.Click += new System.EventHandler(this._exportImagePathsToProcessToolStripMenuItem_Click);
            // 
            // _pipelineToolStripMenuItem
            // 
            this._pipelineToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._startProcessingToolStripMenuItem,
            this._stopProcessingToolStripMenuItem});
            this._pipelineToolStripMenuItem.Name = "_pipelineToolStripMenuItem";
            this._pipelineToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this._pipelineToolStripMenuItem.Text = "&Pipeline";
            // 
            // _startProcessingToolStripMenuItem
            // 
            this._startProcessingToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_startProcessingToolStripMenuItem.Image")));
            this._startProcessingToolStripMenuItem.Name = "_startProcessingToolStripMenuItem";
            this._startProcessingToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this._startProcessingToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this._startProcessingToolStripMenuItem.Text = "Star&t Processing";
            this._startProcessingToolStripMenuItem.Click += new System.EventHandler(this._startProcessingToolStripMenuItem_Click);
            // 
            // _stopProcessingToolStripMenuItem
            // 
            this._stopProcessingToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_stopProcessingToolStripMenuItem.Image")));
            this._stopProcessingToolStripMenuItem.Name = "_stopProcessingToolStripMenuItem";
            this._stopProcessingToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this._stopProcessingToolStripMenuItem.Text = "Sto&p Processing";
            this._stopProcessingToolStripMenuItem.Click += new System.EventHandler(this._stopProcessingToolStripMenuItem_Click);
            // 
            // _toolsToolStripMenuItem
            // 
            this._toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._optionsToolStripMenuItem,
            this._toolStripSeparator3,
            this._checkForUpdatesToolStripMenuItem});
            this._toolsToolStripMenuItem.Name = "_toolsToolStripMenuItem";
            this._toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this._toolsToolStripMenuItem.Text = "&Tools";
            // 
            // _optionsToolStripMenuItem
            // 
            this._optionsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_optionsToolStripMenuItem.Image")));
            this._optionsToolStripMenuItem.Name = "_optionsToolStripMenuItem";
            this._optionsToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this._optionsToolStripMenuItem.Text = "&Options";
            this._optionsToolStripMenuItem.Click += new System.EventHandler(this._optionsToolStripMenuItem_Click);
            // 
            // _toolStripSeparator3
            // 
            this._toolStripSeparator3.Name = "_toolStripSeparator3";
            this._toolStripSeparator3.Size = new System.Drawing.Size(185, 6);
            // 
            // _checkForUpdatesToolStripMenuItem
            // 
            this._checkForUpdatesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_checkForUpdatesToolStripMenuItem.Image")));
            this._checkForUpdatesToolStripMenuItem.Name = "_checkForUpdatesToolStripMenuItem";
            this._checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this._checkForUpdatesToolStripMenuItem.Text = "&Check For Updates...";
            this._checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this._checkForUpdatesToolStripMenuItem_Click);
            // 
            // windowToolStripMenuItem
            // 
            this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._operationsListToolStripMenuItem,
            this._imageViewerToolStripMenuItem,
            this._operationSettingsToolStripMenuItem,
            this._imagesToProcessListToolStripMenuItem,
            this._variablesListToolStripMenuItem,
            this._messagesListToolStripMenuItem,
            this._folderWatchersListToolStripMenuItem});
            this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
            this.windowToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.windowToolStripMenuItem.Text = "&Window";
            // 
            // _operationsListToolStripMenuItem
            // 
            this._operationsListToolStripMenuItem.Name = "_operationsListToolStripMenuItem";
            this._operationsListToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this._operationsListToolStripMenuItem.Text = "&Operations List";
            this._operationsListToolStripMenuItem.Click += new System.EventHandler(this._operationsListToolStripMenuItem_Click);
            // 
            // _imageViewerToolStripMenuItem
            // 
            this._imageViewerToolStripMenuItem.Name = "_imageViewerToolStripMenuItem";
            this._imageViewerToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this._imageViewerToolStripMenuItem.Text = "&Image Viewer";
            this._imageViewerToolStripMenuItem.Click += new System.EventHandler(this._imageViewerToolStripMenuItem_Click);
            // 
            // _operationSettingsToolStripMenuItem
            // 
            this._operationSettingsToolStripMenuItem.Name = "_operationSettingsToolStripMenuItem";
            this._operationSettingsToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this._operationSettingsToolStripMenuItem.Text = "&Settings Panel";
            this._operationSettingsToolStripMenuItem.Click += new System.EventHandler(this._operationSettingsToolStripMenuItem_Click);
            // 
            // _imagesToProcessListToolStripMenuItem
            // 
            this._imagesToProcessListToolStripMenuItem.Name = "_imagesToProcessListToolStripMenuItem";
            this._imagesToProcessListToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this._imagesToProcessListToolStripMenuItem.Text = "Images To &Process List";
            this._imagesToProcessListToolStripMenuItem.Click += new System.EventHandler(this._imagesToProcessListToolStripMenuItem_Click);
            // 
            // _variablesListToolStripMenuItem
            // 
            this._variablesListToolStripMenuItem.Name = "_variablesListToolStripMenuItem";
            this._variablesListToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this._variablesListToolStripMenuItem.Text = "&Variables List";
            this._variablesListToolStripMenuItem.Click += new System.EventHandler(this._variablesListToolStripMenuItem_Click);
            // 
            // _messagesListToolStripMenuItem
            // 
            this._messagesListToolStripMenuItem.Name = "_messagesListToolStripMenuItem";
            this._messagesListToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this._messagesListToolStripMenuItem.Text = "&Log Viewer";
            this._messagesListToolStripMenuItem.Click += new System.EventHandler(this._messagesListToolStripMenuItem_Click);
            // 
            // _folderWatchersListToolStripMenuItem
            // 
            this._folderWatchersListToolStripMenuItem.Name = "_folderWatchersListToolStripMenuItem";
            this._folderWatchersListToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this._folderWatchersListToolStripMenuItem.Text = "&Folder Watchers List";
            this._folderWatchersListToolStripMenuItem.Click += new System.EventHandler(this._folderWatchersListToolStripMenuItem_Click);
            // 
            // _helpToolStripMenuItem
            // 
            this._helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._gettingStartedToolStripMenuItem,
            this._tutorialMovies,
            this._submitASupportTicket,
            this._reportABugToolStripMenuItem,
            this._suggectANewFeatureToolStripMenuItem,
            this._visitTheImageGeniusWebToolStripMenuItem,
            this._toolStripSeparator4,
            this._aboutToolStripMenuItem,
            this._unlockTrialToolStripSeparator,
            this._purchaseLicence,
            this._unlockTrialToolStripMenuItem});
            this._helpToolStripMenuItem.Name = "_helpToolStripMenuItem";
            this._helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this._helpToolStripMenuItem.Text = "&Help";
            // 
            // _gettingStartedToolStripMenuItem
            // 
            this._gettingStartedToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_gettingStartedToolStripMenuItem.Image")));
            this._gettingStartedToolStripMenuItem.Name = "_gettingStartedToolStripMenuItem";
            this._gettingStartedToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this._gettingStartedToolStripMenuItem.Text = "&Getting Started...";
            this._gettingStartedToolStripMenuItem.Click += new System.EventHandler(this._contentsToolStripMenuItem_Click);
            // 
            // _tutorialMovies
            // 
            this._tutorialMovies.Name = "_tutorialMovies";
            this._tutorialMovies.Size = new System.Drawing.Size(235, 22);
            this._tutorialMovies.Text = "Tutorials...";
            this._tutorialMovies.Click += new System.EventHandler(this._tutorialMovies_Click);
            // 
            // _submitASupportTicket
            // 
            this._submitASupportTicket.Name = "_submitASupportTicket";
            this._submitASupportTicket.Size = new System.Drawing.Size(235, 22);
            this._submitASupportTicket.Text = "Submit A Support Ticket...";
            this._submitASupportTicket.Click += new System.EventHandler(this._submitASupportTicket_Click);
            // 
            // _reportABugToolStripMenuItem
            // 
            this._reportABugToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_reportABugToolStripMenuItem.Image")));
            this._reportABugToolStripMenuItem.Name = "_reportABugToolStripMenuItem";
            this._reportABugToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this._reportABugToolStripMenuItem.Text = "&Report A Bug...";
            this._reportABugToolStripMenuItem.Visible = false;
            this._reportABugToolStripMenuItem.Click += new System.EventHandler(this._reportABugToolStripMenuItem_Click);
            // 
            // _suggectANewFeatureToolStripMenuItem
            // 
            this._suggectANewFeatureToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_suggectANewFeatureToolStripMenuItem.Image")));
            this._suggectANewFeatureToolStripMenuItem.Name = "_suggectANewFeatureToolStripMenuItem";
            this._suggectANewFeatureToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this._suggectANewFeatureToolStripMenuItem.Text = "&Suggect A New Feature...";
            this._suggectANewFeatureToolStripMenuItem.Visible = false;
            this._suggectANewFeatureToolStripMenuItem.Click += new System.EventHandler(this._suggectANewFeatureToolStripMenuItem_Click);
            // 
            // _visitTheImageGeniusWebToolStripMenuItem
            // 
            this._visitTheImageGeniusWebToolStripMenuItem.Name = "_visitTheImageGeniusWebToolStripMenuItem";
            this._visitTheImageGeniusWebToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this._visitTheImageGeniusWebToolStripMenuItem.Text = "&Visit The GalsaDex Website";
            this._visitTheImageGeniusWebToolStripMenuItem.Click += new System.EventHandler(this._visitTheImageGeniusWebToolStripMenuItem_Click);
            // 
            // _toolStripSeparator4
            // 
            this._toolStripSeparator4.Name = "_toolStripSeparator4";
            this._toolStripSeparator4.Size = new System.Drawing.Size(232, 6);
            // 
            // _aboutToolStripMenuItem
            // 
            this._aboutToolStripMenuItem.Name = "_aboutToolStripMenuItem";
            this._aboutToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this._aboutToolStripMenuItem.Text = "&About";
            this._aboutToolStripMenuItem.Click += new System.EventHandler(this._aboutToolStripMenuItem_Click);
            // 
            // _unlockTrialToolStripSeparator
            // 
            this._unlockTrialToolStripSeparator.Name = "_unlockTrialToolStripSeparator";
            this._unlockTrialToolStripSeparator.Size = new System.Drawing.Size(232, 6);
            // 
            // _purchaseLicence
            // 
            this._purchaseLicence.Image = ((System.Drawing.Image)(resources.GetObject("_purchaseLicence.Image")));
            this._purchaseLicence.Name = "_purchaseLicence";
            this._purchaseLicence.Size = new System.Drawing.Size(235, 22);
            this._purchaseLicence.Text = "Purchase Licence...";
            this._purchaseLicence.Click += new System.EventHandler(this._purchaseLicence_Click);
            // 
            // _unlockTrialToolStripMenuItem
            // 
            this._unlockTrialToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_unlockTrialToolStripMenuItem.Image")));
            this._unlockTrialToolStripMenuItem.Name = "_unlockTrialToolStripMenuItem";
            this._unlockTrialToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this._unlockTrialToolStripMenuItem.Text = "&Install Licence...";
            this._unlockTrialToolStripMenuItem.Click += new System.EventHandler(this._unlockTrialToolStripMenuItem_Click);
            // 
            // _toolStrip
            // 
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._newToolBarButton,
            this._openToolBarButton,
            this._saveToolBarButton,
            this.toolStripSeparator1,
            this._selectImagesToolBarButton,
            this.toolStripSeparator12,
            this._previewToolBarButton,
            this._startToolBarButton,
            this._stopToolBarButton});
            this._toolStrip.Location = new System.Drawing.Point(0, 24);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Size = new System.Drawing.Size(880, 25);
            this._toolStrip.TabIndex = 3;
            this._toolStrip.Text = "_toolStrip";
            // 
            // _newToolBarButton
            // 
            this._newToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._newToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("_newToolBarButton.Image")));
            this._newToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._newToolBarButton.Name = "_newToolBarButton";
            this._newToolBarButton.Size = new System.Drawing.Size(32, 22);
            this._newToolBarButton.Text = "toolStripSplitButton1";
            // 
            // _openToolBarButton
            // 
            this._openToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._openToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("_openToolBarButton.Image")));
            this._openToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._openToolBarButton.Name = "_openToolBarButton";
            this._openToolBarButton.Size = new System.Drawing.Size(23, 22);
            this._openToolBarButton.Text = "toolStripButton2";
            this._openToolBarButton.Click += new System.EventHandler(this._openToolBarButton_Click);
            // 
            // _saveToolBarButton
            // 
            this._saveToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._saveToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("_saveToolBarButton.Image")));
            this._saveToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._saveToolBarButton.Name = "_saveToolBarButton";
            this._saveToolBarButton.Size = new System.Drawing.Size(23, 22);
            this._saveToolBarButton.Text = "toolStripButton1";
            this._saveToolBarButton.Click += new System.EventHandler(this._saveToolBarButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _selectImagesToolBarButton
            // 
            this._selectImagesToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._selectImagesToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("_selectImagesToolBarButton.Image")));
            this._selectImagesToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._selectImagesToolBarButton.Name = "_selectImagesToolBarButton";
            this._selectImagesToolBarButton.Size = new System.Drawing.Size(32, 22);
            this._selectImagesToolBarButton.Text = "toolStripSplitButton1";
            this._selectImagesToolBarButton.ToolTipText = "Select the images to process";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
            // 
            // _previewToolBarButton
            // 
            this._previewToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._previewToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("_previewToolBarButton.Image")));
            this._previewToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._previewToolBarButton.Name = "_previewToolBarButton";
            this._previewToolBarButton.Size = new System.Drawing.Size(23, 22);
            this._previewToolBarButton.Text = "toolStripButton3";
            this._previewToolBarButton.Click += new System.EventHandler(this._previewToolBarButton_Click);
            // 
            // _startToolBarButton
            // 
            this._startToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._startToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("_startToolBarButton.Image")));
            this._startToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._startToolBarButton.Name = "_startToolBarButton";
            this._startToolBarButton.Size = new System.Drawing.Size(23, 22);
            this._startToolBarButton.Text = "toolStripButton4";
            this._startToolBarButton.Click += new System.EventHandler(this._startToolBarButton_Click);
            // 
            // _stopToolBarButton
            // 
            this._stopToolBarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._stopToolBarButton.Image = ((System.Drawing.Image)(resources.GetObject("_stopToolBarButton.Image")));
            this._stopToolBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._stopToolBarButton.Name = "_stopToolBarButton";
            this._stopToolBarButton.Size = new System.Drawing.Size(23, 22);
            this._stopToolBarButton.Text = "toolStripButton5";
            this._stopToolBarButton.Click += new System.EventHandler(this._stopToolBarButton_Click);
            // 
            // _statusStrip
            // 
            this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._messageStatusLabel,
            this._downloadUpdatesStatusLink,
            this._percentStatusLabel,
            this._processingStateLabel,
            this._timeRemainingLabel,
            this._progressStatusLabel,
            this._operationsLoadedStatusLabel});
            this._statusStrip.Location = new System.Drawing.Point(0, 648);
            this._statusStrip.Name = "_statusStrip";
            this._statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this._statusStrip.Size = new System.Drawing.Size(880, 22);
            this._statusStrip.TabIndex = 4;
            this._statusStrip.Text = "statusStrip1";
            // 
            // _messageStatusLabel
            // 
            this._messageStatusLabel.BackColor = System.Drawing.SystemColors.Control;
            this._messageStatusLabel.Name = "_messageStatusLabel";
            this._messageStatusLabel.Size = new System.Drawing.Size(504, 17);
            this._messageStatusLabel.Spring = true;
            this._messageStatusLabel.Text = "Ready";
            this._messageStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _downloadUpdatesStatusLink
            // 
            this._downloadUpdatesStatusLink.Image = ((System.Drawing.Image)(resources.GetObject("_downloadUpdatesStatusLink.Image")));
            this._downloadUpdatesStatusLink.IsLink = true;
            this._downloadUpdatesStatusLink.Name = "_downloadUpdatesStatusLink";
            this._downloadUpdatesStatusLink.Size = new System.Drawing.Size(113, 17);
            this._downloadUpdatesStatusLink.Text = "Download Updates";
            this._downloadUpdatesStatusLink.ToolTipText = "Updates are available to download";
            this._downloadUpdatesStatusLink.Visible = false;
            this._downloadUpdatesStatusLink.Click += new System.EventHandler(this._downloadUpdatesStatusLink_Click);
            // 
            // _percentStatusLabel
            // 
            this._percentStatusLabel.Name = "_percentStatusLabel";
            this._percentStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // _processingStateLabel
            // 
            this._processingStateLabel.Name = "_processingStateLabel";
            this._processingStateLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // _progressStatusLabel
            // 
            this._progressStatusLabel.Name = "_progressStatusLabel";
            this._progressStatusLabel.Size = new System.Drawing.Size(100, 16);
            // 
            // _operationsLoadedStatusLabel
            // 
            this._operationsLoadedStatusLabel.BackColor = System.Drawing.SystemColors.Control;
            this._operationsLoadedStatusLabel.Name = "_operationsLoadedStatusLabel";
            this._operationsLoadedStatusLabel.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._operationsLoadedStatusLabel.Size = new System.Drawing.Size(115, 17);
            this._operationsLoadedStatusLabel.Text = "0 Operations Loaded";
            // 
            // _flowChartContextMenuStrip
            // 
            this._flowChartContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._setAsStartItemFlowChartToolStripMenuItem,
            this._addLineFlowChartToolStripMenuItem,
            this._removeLineFlowChartToolStripMenuItem,
            this.toolStripMenuItem7,
            this._enableFlowChartToolStripMenuItem,
            this._disableFlowChartToolStripMenuItem,
            this.toolStripSeparator3,
            this._removeItemFlowChartToolStripMenuItem,
            this.toolStripMenuItem1,
            this._propertiesFlowChartToolStripMenuItem});
            this._flowChartContextMenuStrip.Name = "_flowChartContextMenuStrip";
            this._flowChartContextMenuStrip.Size = new System.Drawing.Size(199, 176);
            // 
            // _setAsStartItemFlowChartToolStripMenuItem
            // 
            this._setAsStartItemFlowChartToolStripMenuItem.Name = "_setAsStartItemFlowChartToolStripMenuItem";
            this._setAsStartItemFlowChartToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this._setAsStartItemFlowChartToolStripMenuItem.Text = "Set as Start Item";
            this._setAsStartItemFlowChartToolStripMenuItem.Visible = false;
            this._setAsStartItemFlowChartToolStripMenuItem.Click += new System.EventHandler(this._setAsStartItemFlowChartToolStripMenuItem_Click);
            // 
            // _addLineFlowChartToolStripMenuItem
            // 
            this._addLineFlowChartToolStripMenuItem.Name = "_addLineFlowChartToolStripMenuItem";
            this._addLineFlowChartToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this._addLineFlowChartToolStripMenuItem.Text = "Add Line";
            this._addLineFlowChartToolStripMenuItem.Click += new System.EventHandler(this._addLineFlowChartToolStripMenuItem_Click);
            // 
            // _removeLineFlowChartToolStripMenuItem
            // 
            this._removeLineFlowChartToolStripMenuItem.Name = "_removeLineFlowChartToolStripMenuItem";
            this._removeLineFlowChartToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this._removeLineFlowChartToolStripMenuItem.Text = "Remove Line";
            this._removeLineFlowChartToolStripMenuItem.Click += new System.EventHandler(this._removeLineFlowChartToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(195, 6);
            // 
            // _enableFlowChartToolStripMenuItem
            // 
            this._enableFlowChartToolStripMenuItem.Name = "_enableFlowChartToolStripMenuItem";
            this._enableFlowChartToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this._enableFlowChartToolStripMenuItem.Text = "Enable Selected Items";
            this._enableFlowChartToolStripMenuItem.Click += new System.EventHandler(this._enableFlowChartToolStripMenuItem_Click);
            // 
            // _disableFlowChartToolStripMenuItem
            // 
            this._disableFlowChartToolStripMenuItem.Name = "_disableFlowChartToolStripMenuItem";
            this._disableFlowChartToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this._disableFlowChartToolStripMenuItem.Text = "Disable Selected Items";
            this._disableFlowChartToolStripMenuItem.Click += new System.EventHandler(this._disableFlowChartToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(195, 6);
            // 
            // _removeItemFlowChartToolStripMenuItem
            // 
            this._removeItemFlowChartToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_removeItemFlowChartToolStripMenuItem.Image")));
            this._removeItemFlowChartToolStripMenuItem.Name = "_removeItemFlowChartToolStripMenuItem";
            this._removeItemFlowChartToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this._removeItemFlowChartToolStripMenuItem.Text = "Remove Selected Items";
            this._removeItemFlowChartToolStripMenuItem.Click += new System.EventHandler(this._removeItemFlowChartToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(195, 6);
            // 
            // _propertiesFlowChartToolStripMenuItem
            // 
            this._propertiesFlowChartToolStripMenuItem.Name = "_propertiesFlowChartToolStripMenuItem";
            this._propertiesFlowChartToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this._propertiesFlowChartToolStripMenuItem.Text = "Pipeline Properties...";
            this._propertiesFlowChartToolStripMenuItem.Click += new System.EventHandler(this._propertiesFlowChartToolStripMenuItem_Click);
            // 
            // _messagesContextMenuStrip
            // 
            this._messagesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._exportMessagesToFileToolStripMenuItem,
            this.toolStripSeparator4,
            this._clearMessagesToolStripMenuItem});
            this._messagesContextMenuStrip.Name = "_messagesContextMenuStrip";
            this._messagesContextMenuStrip.Size = new System.Drawing.Size(214, 54);
            // 
            // _exportMessagesToFileToolStripMenuItem
            // 
            this._exportMessagesToFileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_exportMessagesToFileToolStripMenuItem.Image")));
            this._exportMessagesToFileToolStripMenuItem.Name = "_exportMessagesToFileToolStripMenuItem";
            this._exportMessagesToFileToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this._exportMessagesToFileToolStripMenuItem.Text = "Export Messages To File...";
            this._exportMessagesToFileToolStripMenuItem.Click += new System.EventHandler(this._exportMessagesToFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(210, 6);
            // 
            // _clearMessagesToolStripMenuItem
            // 
            this._clearMessagesToolStripMenuItem.Name = "_clearMessagesToolStripMenuItem";
            this._clearMessagesToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this._clearMessagesToolStripMenuItem.Text = "Clear Messages";
            this._clearMessagesToolStripMenuItem.Click += new System.EventHandler(this._clearMessagesToolStripMenuItem_Click);
            // 
            // _imagesToProcessContextMenuStrip
            // 
            this._imagesToProcessContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._selectImagesToProcessParentToolStripMenuItem,
            this.toolStripSeparator5,
            this._previewPipelineContextToolStripMenuItem,
            this.toolStripSeparator6,
            this._moveUpContextToolStripMenuItem,
            this._moveDownContextToolStripMenuItem,
            this.toolStripSeparator7,
            this._processSubFoldersContextToolStripMenuItem,
            this._doNotProcessSubFoldersContextToolStripMenuItem,
            this.toolStripMenuItem8,
            this._selectAllContextToolStripMenuItem,
            this.toolStripSeparator8,
            this._removeSelectedContextToolStripMenuItem,
            this.toolStripSeparator9,
            this._importImagePathsToProcessContextToolStripMenuItem,
            this._exportImagePathsToProcessContextToolStripMenuItem});
            this._imagesToProcessContextMenuStrip.Name = "_imagesToProcessContextMenuStrip";
            this._imagesToProcessContextMenuStrip.Size = new System.Drawing.Size(270, 260);
            this._imagesToProcessContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._imagesToProcessContextMenuStrip_Opening);
            // 
            // _selectImagesToProcessParentToolStripMenuItem
            // 
            this._selectImagesToProcessParentToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_selectImagesToProcessParentToolStripMenuItem.Image")));
            this._selectImagesToProcessParentToolStripMenuItem.Name = "_selectImagesToProcessParentToolStripMenuItem";
            this._selectImagesToProcessParentToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._selectImagesToProcessParentToolStripMenuItem.Text = "Select Images To Process";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(266, 6);
            // 
            // _previewPipelineContextToolStripMenuItem
            // 
            this._previewPipelineContextToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_previewPipelineContextToolStripMenuItem.Image")));
            this._previewPipelineContextToolStripMenuItem.Name = "_previewPipelineContextToolStripMenuItem";
            this._previewPipelineContextToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._previewPipelineContextToolStripMenuItem.Text = "Preview Pipeline With Selected Images";
            this._previewPipelineContextToolStripMenuItem.Click += new System.EventHandler(this._previewPipelineContextToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(266, 6);
            // 
            // _moveUpContextToolStripMenuItem
            // 
            this._moveUpContextToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_moveUpContextToolStripMenuItem.Image")));
            this._moveUpContextToolStripMenuItem.Name = "_moveUpContextToolStripMenuItem";
            this._moveUpContextToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._moveUpContextToolStripMenuItem.Text = "Move Up";
            this._moveUpContextToolStripMenuItem.Click += new System.EventHandler(this._moveUpContextToolStripMenuItem_Click);
            // 
            // _moveDownContextToolStripMenuItem
            // 
            this._moveDownContextToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_moveDownContextToolStripMenuItem.Image")));
            this._moveDownContextToolStripMenuItem.Name = "_moveDownContextToolStripMenuItem";
            this._moveDownContextToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._moveDownContextToolStripMenuItem.Text = "Move Down";
            this._moveDownContextToolStripMenuItem.Click += new System.EventHandler(this._moveDownContextToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(266, 6);
            // 
            // _processSubFoldersContextToolStripMenuItem
            // 
            this._processSubFoldersContextToolStripMenuItem.Name = "_processSubFoldersContextToolStripMenuItem";
            this._processSubFoldersContextToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._processSubFoldersContextToolStripMenuItem.Text = "Process Sub-Folders";
            this._processSubFoldersContextToolStripMenuItem.Click += new System.EventHandler(this._processSubFoldersContextToolStripMenuItem_Click);
            // 
            // _doNotProcessSubFoldersContextToolStripMenuItem
            // 
            this._doNotProcessSubFoldersContextToolStripMenuItem.Name = "_doNotProcessSubFoldersContextToolStripMenuItem";
            this._doNotProcessSubFoldersContextToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._doNotProcessSubFoldersContextToolStripMenuItem.Text = "Do Not Process Sub Folders";
            this._doNotProcessSubFoldersContextToolStripMenuItem.Click += new System.EventHandler(this._doNotProcessSubFoldersContextToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(266, 6);
            // 
            // _selectAllContextToolStripMenuItem
            // 
            this._selectAllContextToolStripMenuItem.Name = "_selectAllContextToolStripMenuItem";
            this._selectAllContextToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._selectAllContextToolStripMenuItem.Text = "Select All";
            this._selectAllContextToolStripMenuItem.Click += new System.EventHandler(this._selectAllContextToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(266, 6);
            // 
            // _removeSelectedContextToolStripMenuItem
            // 
            this._removeSelectedContextToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_removeSelectedContextToolStripMenuItem.Image")));
            this._removeSelectedContextToolStripMenuItem.Name = "_removeSelectedContextToolStripMenuItem";
            this._removeSelectedContextToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._removeSelectedContextToolStripMenuItem.Text = "Remove Selected";
            this._removeSelectedContextToolStripMenuItem.Click += new System.EventHandler(this._removeSelectedContextToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(266, 6);
            // 
            // _importImagePathsToProcessContextToolStripMenuItem
            // 
            this._importImagePathsToProcessContextToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_importImagePathsToProcessContextToolStripMenuItem.Image")));
            this._importImagePathsToProcessContextToolStripMenuItem.Name = "_importImagePathsToProcessContextToolStripMenuItem";
            this._importImagePathsToProcessContextToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._importImagePathsToProcessContextToolStripMenuItem.Text = "Import Image Paths To Process";
            this._importImagePathsToProcessContextToolStripMenuItem.Click += new System.EventHandler(this._importImagePathsToProcessContextToolStripMenuItem_Click);
            // 
            // _exportImagePathsToProcessContextToolStripMenuItem
            // 
            this._exportImagePathsToProcessContextToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_exportImagePathsToProcessContextToolStripMenuItem.Image")));
            this._exportImagePathsToProcessContextToolStripMenuItem.Name = "_exportImagePathsToProcessContextToolStripMenuItem";
            this._exportImagePathsToProcessContextToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this._exportImagePathsToProcessContextToolStripMenuItem.Text = "Export Image Paths To Process";
            this._exportImagePathsToProcessContextToolStripMenuItem.Click += new System.EventHandler(this._exportImagePathsToProcessContextToolStripMenuItem_Click);
            // 
            // _folderWatcherContextMenuStrip
            // 
            this._folderWatcherContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._createANewFolderWatcherContextToolStripMenuItem,
            this.toolStripSeparator2,
            this._editFolderWatcherContextToolStripMenuItem,
            this._turnOnContextToolStripMenuItem,
            this._turnOffContextToolStripMenuItem,
            this.toolStripSeparator10,
            this._removeSelectedFolderWatcherContextToolStripMenuItem,
            this.toolStripMenuItem6,
            this._resetInternalFileListContextToolStripMenuItem});
            this._folderWatcherContextMenuStrip.Name = "_folderWatcherContextMenuStrip";
            this._folderWatcherContextMenuStrip.Size = new System.Drawing.Size(240, 154);
            this._folderWatcherContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._folderWatcherContextMenuStrip_Opening);
            // 
            // _createANewFolderWatcherContextToolStripMenuItem
            // 
            this._createANewFolderWatcherContextToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_createANewFolderWatcherContextToolStripMenuItem.Image")));
            this._createANewFolderWatcherContextToolStripMenuItem.Name = "_createANewFolderWatcherContextToolStripMenuItem";
            this._createANewFolderWatcherContextToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this._createANewFolderWatcherContextToolStripMenuItem.Text = "Create a new Folder Watcher...";
            this._createANewFolderWatcherContextToolStripMenuItem.Click += new System.EventHandler(this._createANewFolderWatcherContextToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(236, 6);
            // 
            // _editFolderWatcherContextToolStripMenuItem
            // 
            this._editFolderWatcherContextToolStripMenuItem.Name = "_editFolderWatcherContextToolStripMenuItem";
            this._editFolderWatcherContextToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this._editFolderWatcherContextToolStripMenuItem.Text = "Edit Folder Watcher...";
            this._editFolderWatcherContextToolStripMenuItem.Click += new System.EventHandler(this._editFolderWatcherContextToolStripMenuItem_Click);
            // 
            // _turnOnContextToolStripMenuItem
            // 
            this._turnOnContextToolStripMenuItem.Name = "_turnOnContextToolStripMenuItem";
            this._turnOnContextToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this._turnOnContextToolStripMenuItem.Text = "Turn On";
            this._turnOnContextToolStripMenuItem.Click += new System.EventHandler(this._turnOnContextToolStripMenuItem_Click);
            // 
            // _turnOffContextToolStripMenuItem
            // 
            this._turnOffContextToolStripMenuItem.Name = "_turnOffContextToolStripMenuItem";
            this._turnOffContextToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this._turnOffContextToolStripMenuItem.Text = "Turn Off";
            this._turnOffContextToolStripMenuItem.Click += new System.EventHandler(this._turnOffContextToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(236, 6);
            // 
            // _removeSelectedFolderWatcherContextToolStripMenuItem
            // 
            this._removeSelectedFolderWatcherContextToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_removeSelectedFolderWatcherContextToolStripMenuItem.Image")));
            this._removeSelectedFolderWatcherContextToolStripMenuItem.Name = "_removeSelectedFolderWatcherContextToolStripMenuItem";
            this._removeSelectedFolderWatcherContextToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this._removeSelectedFolderWatcherContextToolStripMenuItem.Text = "Remove Selected";
            this._removeSelectedFolderWatcherContextToolStripMenuItem.Click += new System.EventHandler(this._removeSelectedFolderWatcherContextToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(236, 6);
            // 
            // _resetInternalFileListContextToolStripMenuItem
            // 
            this._resetInternalFileListContextToolStripMenuItem.Name = "_resetInternalFileListContextToolStripMenuItem";
            this._resetInternalFileListContextToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this._resetInternalFileListContextToolStripMenuItem.Text = "Reset Internal File List";
            this._resetInternalFileListContextToolStripMenuItem.Click += new System.EventHandler(this._resetInternalFileListContextToolStripMenuItem_Click);
            // 
            // _imageSourceImages
            // 
            this._imageSourceImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageSourceImages.ImageStream")));
            this._imageSourceImages.TransparentColor = System.Drawing.Color.Transparent;
            this._imageSourceImages.Images.SetKeyName(0, "FileBeingProcessed.gif");
            this._imageSourceImages.Images.SetKeyName(1, "Error.GIF");
            // 
            // _filler
            // 
            this._filler.IDEPixelArea = true;
            this._filler.Location = new System.Drawing.Point(384, 256);
            this._filler.Name = "_filler";
            this._filler.Size = new System.Drawing.Size(64, 56);
            this._filler.TabIndex = 0;
            this._filler.Visible = false;
            // 
            // _systemTrayIcon
            // 
            this._systemTrayIcon.ContextMenuStrip = this._systemTrayIconContextMenu;
            this._systemTrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("_systemTrayIcon.Icon")));
            this._systemTrayIcon.Text = "Image Genius 3.0";
            this._systemTrayIcon.Visible = true;
            this._systemTrayIcon.Click += new System.EventHandler(this._systemTrayIcon_Click);
            this._systemTrayIcon.BalloonTipClicked += new System.EventHandler(this._systemTrayIcon_BalloonTipClicked);
            this._systemTrayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._systemTrayIcon_MouseDoubleClick);
            // 
            // _systemTrayIconContextMenu
            // 
            this._systemTrayIconContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._openImageGeniusToolStripMenuItem,
            this._exitContextToolStripMenuItem});
            this._systemTrayIconContextMenu.Name = "_systemTrayIconContextMenu";
            this._systemTrayIconContextMenu.Size = new System.Drawing.Size(196, 48);
            // 
            // _openImageGeniusToolStripMenuItem
            // 
            this._openImageGeniusToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._openImageGeniusToolStripMenuItem.Name = "_openImageGeniusToolStripMenuItem";
            this._openImageGeniusToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this._openImageGeniusToolStripMenuItem.Text = "Open Image Genius";
            this._openImageGeniusToolStripMenuItem.Click += new System.EventHandler(this.openImageGeniusToolStripMenuItem_Click);
            // 
            // _exitContextToolStripMenuItem
            // 
            this._exitContextToolStripMenuItem.Name = "_exitContextToolStripMenuItem";
            this._exitContextToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this._exitContextToolStripMenuItem.Text = "Exit";
            this._exitContextToolStripMenuItem.Click += new System.EventHandler(this._exitContextToolStripMenuItem_Click);
            // 
            // _timeRemainingLabel
            // 
            this._timeRemainingLabel.Name = "_timeRemainingLabel";
            this._timeRemainingLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // MainWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(880, 670);
            this.Controls.Add(this._filler);
            this.Controls.Add(this._statusStrip);
            this.Controls.Add(this._toolStrip);
            this.Controls.Add(this._menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this._menuStrip;
            this.Name = "MainWindow";
            this.Text = "Image Genius";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainWindow_FormClosed);
            this.Closed += new System.EventHandler(this.MainWindow_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindow_Closing);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this._menuStrip.ResumeLayout(false);
            this._menuStrip.PerformLayout();
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this._statusStrip.ResumeLayout(false);
            this._statusStrip.PerformLayout();
            this._flowChartContextMenuStrip.ResumeLayout(false);
            this._messagesContextMenuStrip.ResumeLayout(false);
            this._imagesToProcessContextMenuStrip.ResumeLayout(false);
            this._folderWatcherContextMenuStrip.ResumeLayout(false);
            this._systemTrayIconContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

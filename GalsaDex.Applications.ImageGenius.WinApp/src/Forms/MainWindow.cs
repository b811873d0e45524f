/*
 * The partial MainWindow form holds the menus, toolbars, status strip and docked list panels, plus
 * helpers that copy application state into those controls. Each helper checks InvokeRequired and,
 * when called off the UI thread, posts itself back with BeginInvoke, so every control change
 * happens on the UI thread and the caller returns at once. Processing events flow through the
 * handlers: a file start marks its row in the file path list, a file finish or failure changes row
 * icons and progress and resets the flow chart, and the final finished event clears progress and
 * calls EnableControlsAfterProcessing. Variables and folder watchers are shown in ListViews whose
 * row Tag holds the underlying object, and that Tag is how rows are found again later.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Crownwood.Magic.Docking;
using ICSharpCode.SharpZipLib.Zip;

using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.Deployment;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.Performance;
using GalsaDex.Framework.Common.Reflection;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.ImageProcessing.Events;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

using GalsaDex.Applications.ImageGenius;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Applications.ImageGenius.WinApp.Controls;
using GalsaDex.Applications.ImageGenius.WinApp.Forms;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
  public partial class MainWindow : System.Windows.Forms.Form
  {
    private string _upgradeFilePathOnClose;
    private AutoUpdater _updater = null;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ImageList _toolbarImages;
    private System.Windows.Forms.ImageList _menuImages;
    private System.Windows.Forms.ImageList _controlsImages;
    private System.Windows.Forms.MenuStrip _menuStrip;
    private System.Windows.Forms.ToolStripMenuItem _fileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _editToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _imagesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _pipelineToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _toolsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _helpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _newToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _openToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _saveToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _saveAsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _saveAllToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _propertiesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _exitToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator _toolStripSeparator1;
    private System.Windows.Forms.ToolStripSeparator _toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem _startProcessingToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _stopProcessingToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _optionsToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator _toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem _checkForUpdatesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _gettingStartedToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _reportABugToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _suggectANewFeatureToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _visitTheImageGeniusWebToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator _toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem _aboutToolStripMenuItem;
    private System.Windows.Forms.ToolStrip _toolStrip;
    private System.Windows.Forms.ToolStripSplitButton _newToolBarButton;
    private System.Windows.Forms.ToolStripButton _openToolBarButton;
    private System.Windows.Forms.ToolStripButton _saveToolBarButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton _previewToolBarButton;
    private System.Windows.Forms.ToolStripButton _startToolBarButton;
    private System.Windows.Forms.ToolStripButton _stopToolBarButton;
    private System.Windows.Forms.StatusStrip _statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel _messageStatusLabel;
    private System.Windows.Forms.ToolStripStatusLabel _operationsLoadedStatusLabel;
    private System.Windows.Forms.ToolStripProgressBar _progressStatusLabel;
    private System.Windows.Forms.ContextMenuStrip _flowChartContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem _setAsStartItemFlowChartToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _removeItemFlowChartToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem _propertiesFlowChartToolStripMenuItem;
    private System.Windows.Forms.ContextMenuStrip _messagesContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem _exportMessagesToFileToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem _clearMessagesToolStripMenuItem;
    private System.Windows.Forms.ContextMenuStrip _imagesToProcessContextMenuStrip;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripMenuItem _previewPipelineContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
    private System.Windows.Forms.ToolStripMenuItem _moveUpContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _moveDownContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
    private System.Windows.Forms.ToolStripMenuItem _processSubFoldersContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _doNotProcessSubFoldersContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
    private System.Windows.Forms.ToolStripMenuItem _removeSelectedContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
    private System.Windows.Forms.ToolStripMenuItem _importImagePathsToProcessContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _exportImagePathsToProcessContextToolStripMenuItem;
    private System.Windows.Forms.ContextMenuStrip _folderWatcherContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem _createANewFolderWatcherContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem _turnOnContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _turnOffContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _editFolderWatcherContextToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
    private System.Windows.Forms.ToolStripMenuItem _removeSelectedFolderWatcherContextToolStripMenuItem;

    /// <summary>
    /// Created at field initialization, so it exists before the constructor runs
    /// InitializeComponent. Every helper reads pipelines, folder watchers and processing durations
    /// from this one instance.
    /// </summary>
    private IImageGeniusApplication _application = new ImageGeniusApplication();
    /// <summary>
    /// Supplies translated display text through GetText; used for status label text and for the
    /// type column that AddVariableToList writes.
    /// </summary>
    private GlobalizationUtils _gu = new GlobalizationUtils();

    private string _settingsXmlPath = "";
    private string _dockingXmlPath = "";
    private string _processingPathsXmlFilePath = "";
    private string _folderWatcherXmlFilePath = "";

    // Lookup table for the pipeline wizards.
    private Hashtable _pipelineWizardsMenuLookup = new Hashtable();

    #region Controls
    private ToolStripMenuItem windowToolStripMenuItem;
    private ToolStripMenuItem _operationsListToolStripMenuItem;
    private ToolStripMenuItem _imageViewerToolStripMenuItem;
    private ToolStripMenuItem _operationSettingsToolStripMenuItem;
    private ToolStripMenuItem _imagesToProcessListToolStripMenuItem;
    private ToolStripMenuItem _variablesListToolStripMenuItem;
    private ToolStripMenuItem _messagesListToolStripMenuItem;
    private ToolStripMenuItem _folderWatchersListToolStripMenuItem;
    private ToolStripMenuItem _cutToolStripMenuItem;
    private ToolStripMenuItem _copyToolStripMenuItem;
    private ToolStripMenuItem _pasteToolStripMenuItem;
    private ToolStripMenuItem _addLineFlowChartToolStripMenuItem;
    private ToolStripMenuItem _removeLineFlowChartToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem1;

    /// <summary>
    /// HandleFinishedProcessing shows its completion message box only while this is true.
    /// </summary>
    private bool _pipelineReachedProcessingMode = false;
    private System.Windows.Forms.ToolStripMenuItem _selectImagesToProcessParentToolStripMenuItem;
    private System.Windows.Forms.ImageList _imageSourceImages;
    private ToolStripMenuItem _selectImagesToProcessToolStripMenuItem;
    private ToolStripSeparator _unlockTrialToolStripSeparator;
    private ToolStripMenuItem _unlockTrialToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem2;
    private ToolStripMenuItem _previewPipelineWithSelectedImagesToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator11;
    private ToolStripMenuItem _moveUpToolStripMenuItem;
    private ToolStripMenuItem _moveDownToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripMenuItem _processSubFoldersToolStripMenuItem;
    private ToolStripMenuItem _doNotProcessSubFoldersToolStripMenuItem;
    private ToolStripMenuItem _removeSeleToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem4;
    private ToolStripSeparator toolStripMenuItem5;
    private ToolStripMenuItem _importImagePathsToProcessToolStripMenuItem;
    private ToolStripMenuItem _exportImagePathsToProcessToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem6;
    private ToolStripMenuItem _resetInternalFileListContextToolStripMenuItem;
    private ToolStripStatusLabel _downloadUpdatesStatusLink;
    private ToolStripMenuItem _disableFlowChartToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem7;
    private ToolStripMenuItem _enableFlowChartToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem8;
    private ToolStripMenuItem _selectAllContextToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem9;
    private ToolStripMenuItem _selectAllToolStripMenuItem;
    private ToolStripStatusLabel _percentStatusLabel;
    private NotifyIcon _systemTrayIcon;
    private ToolStripMenuItem _minimizeToSystemTrayToolStripMenuItem;
    private ContextMenuStrip _systemTrayIconContextMenu;
    private ToolStripMenuItem _openImageGeniusToolStripMenuItem;
    private ToolStripMenuItem _exitContextToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem10;
    private ToolStripMenuItem _installPluginToolStripMenuItem;
    private ToolStripMenuItem _purchaseLicence;
    private ToolStripMenuItem _submitASupportTicket;
    private ToolStripStatusLabel _processingStateLabel;
    private ToolStripMenuItem _tutorialMovies;
    private ToolStripSplitButton _selectImagesToolBarButton;
    private ToolStripSeparator toolStripSeparator12;
    private ToolStripStatusLabel _timeRemainingLabel;
    private Content _operationsListContent = null;
    private Content _filePathPanelContent = null;
    private Content _messagesPanelContent = null;
    private Content _variablesPanelContent = null;
    private Content _folderWatchersPanelContent = null;
    private Content _settingsPanelContent = null;
    private Content _viewerContent = null;
    private OperationsList _operationsList = null;
    private ListView _filePathList = null;
    private ListView _messages = null;
    /// <summary>
    /// Unlike the other panel lists, which start null, this ListView exists from construction; the
    /// variable helpers still check it for null before touching it.
    /// </summary>
    private ListView _variables = new ListView();
    private ListView _folderWatchers = null;
    private ImageViewer _viewer = null;
    private PropertyPanelContainer _settingsPanel = null;
    protected DockingManager _dockingManager = null;
    private Crownwood.Magic.Controls.TabControl _filler = null;
    private StartPage _startPage = null;
    private SplashScreenDialog _splashScreen = null;
    /// <summary>
    /// Set once by the constructor and kept for use once the form is loading.
    /// </summary>
    private string _openFilePathOnLoad = "";
    private string _licenceFilePath = "";
    private bool _suppressImageViewer = false;
    private bool _loading = false;
    #endregion

    /// <summary>
    /// InitializeComponent must run first so the designer fields exist; only then is the startup
    /// file path stored.
    /// </summary>
    public MainWindow(string openFilePathOnLoad)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      _openFilePathOnLoad = openFilePathOnLoad;
    }

    #region Helper Methods
    /// <summary>
    /// Clears the highlight and percentage of every item in one pipeline's flow chart, then
    /// repaints it. If neither a selected pipeline nor a pipeline being processed exists, nothing
    /// happens.
    /// </summary>
    private void ResetFlowChart()
    {
      if (this.InvokeRequired)
      {
        // BeginInvoke queues the call and returns immediately, so the reset happens later on the
        // UI thread, not before this method returns.
        this.BeginInvoke(new VoidDelegate(this.ResetFlowChart));
      }
      else
      {
        // The selected pipeline wins over the one being processed: while one pipeline runs and the
        // user has another selected, it is the selected pipeline's chart that gets cleared.
        IPipeline pipeline = _application.PipelineBeingProcessed;
        if (_application.SelectedPipeline != null)
        {
          pipeline = _application.SelectedPipeline;
        }

        if (pipeline != null)
        {
          foreach (IFlowChartItem item in pipeline.FlowChart.Items)
          {
            item.Highlighted = false;
            item.PercentageComplete = 0;
          }
          // Already on the UI thread here, so RefreshFlowChart runs its work directly instead of
          // posting again.
          this.RefreshFlowChart();
        }
      }
    }

    /// <summary>
    /// Repaints the flow chart, using the same order as ResetFlowChart: the selected pipeline
    /// first, otherwise the pipeline being processed, otherwise nothing.
    /// </summary>
    private void RefreshFlowChart()
    {
      if (this.InvokeRequired)
      {
        this.BeginInvoke(new VoidDelegate(this.RefreshFlowChart));
      }
      else
      {
        if (_application.SelectedPipeline != null)
        {
          _application.SelectedPipeline.FlowChart.Refresh();
        }
        else if (_application.PipelineBeingProcessed != null)
        {
          _application.PipelineBeingProcessed.FlowChart.Refresh();
        }
      }
    }
    #endregion

    #region Folder Watcher Methods
    /// <summary>
    /// Rebuilds the whole folder watcher list from the application's collection each time, rather
    /// than patching single rows, so any selection in the list is lost.
    /// </summary>
    private void RefreshFolderWatchersList()
    {
      if (this.InvokeRequired)
      {
        this.BeginInvoke(new VoidDelegate(this.RefreshFolderWatchersList));
      }
      else
      {
        // Clearing first keeps watchers from appearing twice when the list is refreshed
        // repeatedly.
        _folderWatchers.Items.Clear();

        foreach (IFolderWatcher folderWatcher in _application.FolderWatchers)
        {
          // Enabled watchers get image index 6 and black text; a Disabled watcher switches to
          // image index 9 and silver text.
          int imageIndex = 6;
          Color color = Color.Black;
          if (folderWatcher.State == FolderWatcherState.Disabled)
          {
            imageIndex = 9;
            color = Color.Silver;
          }

          // The first column carries only the icon. Sub-items follow in a fixed order: name,
          // folder path, pipeline name, state, status, images processed.
          ListViewItem item = _folderWatchers.Items.Add("", imageIndex);
          item.ForeColor = color;
          item.SubItems.Add(folderWatcher.Name);
          item.SubItems.Add(folderWatcher.FolderPath);
          // A watcher with no loaded pipeline shows "-" so the pipeline column is never left out
          // and the later columns stay aligned.
          if (folderWatcher.LoadedPipeline != null)
          {
            item.SubItems.Add(folderWatcher.LoadedPipeline.Name);
          }
          else
          {
            item.SubItems.Add("-");
          }
          item.SubItems.Add(folderWatcher.State.ToString());
          string statusText = folderWatcher.Status.ToString();
          // Only the Error status gets the last error text appended, giving "Error - " followed by
          // that text; other statuses show their enum name alone.
          if (folderWatcher.Status == FolderWatcherStatus.Error)
          {
            statusText += " - " + folderWatcher.LastErrorText;
          }
          item.SubItems.Add(statusText);
          item.SubItems.Add(folderWatcher.ImagesProcessed.ToString());
          // The row Tag keeps the watcher object so a selected row can be mapped back to its
          // watcher.
          item.Tag = folderWatcher;
        }
      }
    }
    #endregion

    #region Variable List/Context Menu Methods
    /// <summary>
    /// Appends one row per variable. The sub-item positions matter: index 1 is the bracketed name,
    /// 2 the value, 3 the type and 4 the description, and UpdateVariableInList writes to those same
    /// indexes.
    /// </summary>
    private void AddVariableToList(IVariable variable)
    {
      if (this.InvokeRequired)
      {
        // The variable is passed in an object array so the queued delegate receives it when it
        // runs on the UI thread.
        AddVariableToListDelegate addVariableToListDelegate = new AddVariableToListDelegate(this.AddVariableToList);
        this.BeginInvoke(addVariableToListDelegate, new object[] { variable });
      }
      else
      {
        if (_variables != null)
        {
          ListViewItem item = _variables.Items.Add("", 7);
          // The name is shown in square brackets, so a variable named Count appears as [Count].
          item.SubItems.Add("[" + variable.Name + "]");
          item.Tag = variable;

          // Text values are wrapped in double quotes so they stand apart from numbers: a Text
          // value abc shows as "abc", a Number 42 shows as 42.
          if (variable.ValueType == VariableValueType.Text)
          {
            item.SubItems.Add("\"" + variable.Value + "\"");
          }
          else
          {
            item.SubItems.Add(Convert.ToString(variable.Value));
          }

          // The type column is written through _gu.GetText, so it shows the translated type name.
          switch (variable.ValueType)
          {
            case VariableValueType.Text:
              item.SubItems.Add(_gu.GetText("Text"));
              break;
            case VariableValueType.Decimal:
              item.SubItems.Add(_gu.GetText("Decimal"));
              break;
            case VariableValueType.Number:
              item.SubItems.Add(_gu.GetText("Number"));
              break;
            case VariableValueType.DateTime:
              item.SubItems.Add(_gu.GetText("Date & Time"));
              break;
          }

          item.SubItems.Add(variable.Description);
        }
      }
    }

    /// <summary>
    /// Finds the row by comparing Tag with Equals and rewrites the value, type and description
    /// columns. An unmatched variable is ignored.
    /// </summary>
    private void UpdateVariableInList(IVariable variable)
    {
      if (this.InvokeRequired)
      {
        UpdateVariableInListDelegate updateVariableInListDelegate = new UpdateVariableInListDelegate(this.UpdateVariableInList);
        this.BeginInvoke(updateVariableInListDelegate, new object[] { variable });
      }
      else
      {
        if (_variables != null)
        {
          ListViewItem foundItem = null;
          // Rows are matched with Equals on the Tag and the scan stops at the first hit, so if
          // duplicates exist only the first row is changed.
          foreach (ListViewItem item in _variables.Items)
          {
            if (item.Tag != null && item.Tag.Equals(variable))
            {
              foundItem = item;
              break;
            }
          }

          if (foundItem != null)
          {
            // Values are quoted the same way as in AddVariableToList, so an updated row looks the
            // same as a freshly added one.
            if (variable.ValueType == VariableValueType.Text)
            {
              foundItem.SubItems[2].Text = "\"" + variable.Value + "\"";
            }
            else
            {
              foundItem.SubItems[2].Text = Convert.ToString(variable.Value);
            }
            switch (variable.ValueType)
            {
              case VariableValueType.Text:
                foundItem.SubItems[3].Text = "Text";
                break;
              case VariableValueType.Decimal:
                foundItem.SubItems[3].Text = "Decimal";
                break;
              case VariableValueType.Number:
                foundItem.SubItems[3].Text = "Number";
                break;
              case VariableValueType.DateTime:
                foundItem.SubItems[3].Text = "Date & Time";
                break;
            }
            // Index 4 is the description column set by AddVariableToList.
            foundItem.SubItems[4].Text = variable.Description;
          }
        }
      }
    }

    /// <summary>
    /// Removes the row whose Tag Equals the variable, using the same first-match scan as
    /// UpdateVariableInList; a variable with no row is ignored.
    /// </summary>
    private void DeleteVariableFromList(IVariable variable)
    {
      if (this.InvokeRequired)
      {
        DeleteVariableFromListDelegate deleteVariableFromListDelegate = new DeleteVariableFromListDelegate(this.DeleteVariableFromList);
        this.BeginInvoke(deleteVariableFromListDelegate, new object[] { variable });
      }
      else
      {
        if (_variables != null)
        {
          ListViewItem foundItem = null;
          foreach (ListViewItem item in _variables.Items)
          {
            if (item.Tag != null && item.Tag.Equals(variable))
            {
              foundItem = item;
              break;
            }
          }

          if (foundItem != null)
          {
            // Removal happens after the loop ends, so the Items collection is not changed while it
            // is being enumerated.
            _variables.Items.Remove(foundItem);
          }
        }
      }
    }

    #endregion

    #region Image Processing Event Handlers
    /// <summary>
    /// Runs when one image starts: sets the status label, logs an "image n of m" message, and marks
    /// and scrolls to the matching row in the file path list.
    /// </summary>
    private void HandleStartedProcessingImageFile(IImageFileEventArgs e)
    {
      if (this.InvokeRequired)
      {
        HandleStartedProcessingImageFileDelegate handleStartedProcessingImageFileDelegate = new HandleStartedProcessingImageFileDelegate(this.HandleStartedProcessingImageFile);
        this.BeginInvoke(handleStartedProcessingImageFileDelegate, new object[] { e });
      }
      else
      {
        // Invalidate and then Refresh force the status strip to repaint at once instead of waiting
        // for the next paint message.
        _messageStatusLabel.Text = string.Format(_gu.GetText("Processing {0}..."), e.FilePath);
        _messageStatusLabel.Invalidate();
        _statusStrip.Refresh();

        AddMessageToList(string.Format("Started processing image {0} of {1}...", e.CurrentImageNumber, e.TotalImages), InformationMessageType.Information);

        // Only the first matching row is changed, because of the break.
        foreach (ListViewItem item in _filePathList.Items)
        {
          // A row matches in three ways: its Tag is the processing path itself, is the path's own
          // Tag, or is the parent path when the file came from inside a folder row. Tag is typed
          // object, so == compares references, not Equals.
          if (item.Tag == e.ProcessingPath || item.Tag == e.ProcessingPath.Tag ||
            (e.ProcessingPath.ParentProcessingPath != null && item.Tag == e.ProcessingPath.ParentProcessingPath))
          {
            // Image index 0 is set on the row for the image now being processed.
            item.ImageIndex = 0;
            item.EnsureVisible();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Runs when one image finishes: sets the row icon, updates progress, percentage, time
    /// remaining and title bar, then resets the flow chart and pumps messages.
    /// </summary>
    private void HandleFinishedProcessingImageFile(IImageFileEventArgs e)
    {
      if (this.InvokeRequired)
      {
        HandleFinishedProcessingImageFileDelegate handleFinishedProcessingImageFileDelegate = new HandleFinishedProcessingImageFileDelegate(this.HandleFinishedProcessingImageFile);
        this.BeginInvoke(handleFinishedProcessingImageFileDelegate, new object[] { e });
      }
      else
      {
        foreach (ListViewItem item in _filePathList.Items)
        {
          // A row for the path or its parent gets image index 3 when the path or its parent is a
          // folder, and 2 otherwise.
          if (item.Tag == e.ProcessingPath || (e.ProcessingPath.ParentProcessingPath != null && item.Tag == e.ProcessingPath.ParentProcessingPath))
          {
            if (e.ProcessingPath.IsFolder || (e.ProcessingPath.ParentProcessingPath != null && e.ProcessingPath.ParentProcessingPath.IsFolder))
            {
              item.ImageIndex = 3;
            }
            else
            {
              item.ImageIndex = 2;
            }
            item.EnsureVisible();
            break;
          }
          else if (item.Tag == e.ProcessingPath.Tag)
          {
            IImageSource imageSource = (IImageSource)item.Tag;
            item.ImageIndex = (int)imageSource.Tag;
            item.EnsureVisible();
            break;
          }
        }

        // Percent is current over total, times 100, rounded: 3 of 8 gives 37.5, which Math.Round's
        // default to-even rounding makes 38.
        int percentComplete = (int)(Math.Round(((float)e.CurrentImageNumber / (float)e.TotalImages) * 100));
        // Values over 100 skip all progress, label and title bar updates, so the progress bar is
        // never given a value above 100.
        if (percentComplete <= 100)
        {
          _progressStatusLabel.Value = percentComplete;
          _processingStateLabel.Text = string.Format(_gu.GetText("Processed {0} of {1} Files ({2}%)"), 
            e.CurrentImageNumber, e.TotalImages, percentComplete);
          if (_application.PipelineBeingProcessed != null)
          {
            // The time spent so far on this pipeline, which CalculateTimeRemaining scales up to an
            // estimate.
            TimeSpan duration = _application.GetProcessingDurationForPipeline(_application.PipelineBeingProcessed);
            TimeSpan timeRemaining = CalculateTimeRemaining(percentComplete, duration);
            _timeRemainingLabel.Text = StopWatch.ConvertTimeToString(timeRemaining) + " Remaining";
            _timeRemainingLabel.Invalidate();
          }

          _progressStatusLabel.Invalidate();
          _processingStateLabel.Invalidate();
          // Passes the same percentage shown in the status strip; HandleFinishedProcessing later
          // passes -1 instead.
          this.UpdateApplicationTitleBar(percentComplete);
        }

        // Clears flow chart highlights and percentages after each image so the next image starts
        // from a clean chart.
        this.ResetFlowChart();
        _statusStrip.Refresh();
        // DoEvents processes queued window messages now, so the status updates show during a long
        // run; any other pending BeginInvoke calls can also run inside this handler at this point.
        System.Windows.Forms.Application.DoEvents();
      }
    }

    /// <summary>
    /// Estimates time left by linear extrapolation: elapsed seconds divided by percent done, times
    /// the percent still to go. A percent of zero or less returns zero rather than dividing by
    /// zero.
    /// </summary>
    private TimeSpan CalculateTimeRemaining(int percent, TimeSpan duration)
    {
      TimeSpan result = new TimeSpan(0);
      if (percent <= 0)
      {
        return result;
      }
      // The duration is cut to whole seconds before dividing, so fractions of a second are dropped
      // from the estimate.
      int durationSeconds = (int)duration.TotalSeconds;
      float secondsPerPercent = (float)durationSeconds / (float)percent;
      // Worked example: 50 seconds at 25 percent gives 2 seconds per percent, times 75 remaining,
      // for 150 seconds. At 100 percent the result is zero.
      float secondsRemaining = secondsPerPercent * (100 - percent);
      // The seconds are rounded to a whole number and turned into ticks; TicksPerSecond is a long,
      // so the product does not overflow int.
      result = new TimeSpan(TimeSpan.TicksPerSecond * (int)Math.Round(secondsRemaining));
      return result;
    }

    /// <summary>
    /// Marks a failed image's row with image index 1 and logs a timestamped error; the error
    /// message is added only when a matching row is found.
    /// </summary>
    private void HandleProcessingImageFileFailed(IImageFileEventArgs e)
    {
      if (this.InvokeRequired)
      {
        HandleProcessingImageFileFailedDelegate handleProcessingImageFileFailedDelegate = new HandleProcessingImageFileFailedDelegate(this.HandleProcessingImageFileFailed);
        this.BeginInvoke(handleProcessingImageFileFailedDelegate, new object[] { e });
      }
      else
      {
        foreach (ListViewItem item in _filePathList.Items)
        {
          // Matches on the path, the path's Tag or the parent path, like the start handler, but
          // compares the parent without first checking it for null.
          if (item.Tag == e.ProcessingPath || item.Tag == e.ProcessingPath.Tag || item.Tag == e.ProcessingPath.ParentProcessingPath)
          {
            item.ImageIndex = 1;
            item.EnsureVisible();

            this.AddMessageToList(System.DateTime.Now.ToLongTimeString() + ": " + e.ErrorMessage, InformationMessageType.Error);

            break;
          }
        }

        // Resets the flow chart even when no row matched.
        this.ResetFlowChart();
      }
    }

    /// <summary>
    /// Final handler for a run. Order matters: the chart is reset and the status text set first,
    /// because the tooltip and the closing message box both reuse that status text.
    /// </summary>
    private void HandleFinishedProcessing(IPipeline pipeline, FinishedProcessingEventArgs runnerEventArgs)
    {
      if (this.InvokeRequired)
      {
        HandleFinishedProcessingDelegate handleFinishedProcessingDelegate = new HandleFinishedProcessingDelegate(this.HandleFinishedProcessing);
        this.BeginInvoke(handleFinishedProcessingDelegate, new object[] { pipeline, runnerEventArgs });
      }
      else
      {
        // Clears any highlight left from the last image before the completion text is shown.
        this.ResetFlowChart();

        _messageStatusLabel.Text = string.Format(
          _gu.GetText("The pipeline '{0}' has finished processing your images."), 
          pipeline.Name);

        // The summary message reports LastImageNumber as the count of images processed, alongside
        // the total images and total errors from the event arguments.
        string durationText = StopWatch.ConvertTimeToString(runnerEventArgs.Duration);

        string messageTextDetail = string.Format("{0}: Processing complete. Duration: {1}. Total Images: {2}. Images Processed: {3}. Total Errors: {4}.", 
          System.DateTime.Now.ToLongTimeString(), durationText, 
          runnerEventArgs.TotalImages, 
          runnerEventArgs.LastImageNumber, 
          runnerEventArgs.TotalErrors);
        this.AddMessageToList(messageTextDetail, InformationMessageType.Information);
        
        // Progress, state and time remaining labels are cleared so the next run starts from empty.
        _progressStatusLabel.Value = 0;
        // The tooltip keeps the completion text so it can still be read after the status label
        // changes.
        _progressStatusLabel.ToolTipText = _messageStatusLabel.Text;
        _processingStateLabel.Text = "";
        _timeRemainingLabel.Text = "";

        // Passes -1 rather than a percentage, unlike the per-file handler.
        this.UpdateApplicationTitleBar(-1);
        // Called before the message box so the controls are handed back before the modal dialog
        // blocks the UI thread.
        this.EnableControlsAfterProcessing(pipeline);

        if (_pipelineReachedProcessingMode)
        {
          // Shown only when the run reached processing mode; MessageBox.Show is modal and does not
          // return until the user closes it.
          MessageBox.Show(_messageStatusLabel.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }
    #endregion
  }
}

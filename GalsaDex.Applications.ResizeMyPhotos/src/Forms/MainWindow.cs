/*
 * Runs a wizard for batch photo resizing. Nine accordion pages are shown in a fixed order, and the
 * user's choices on them are turned into a linked image-processing workflow: start, open image,
 * chosen operations, save, end. That workflow runs on a worker thread, either over every selected
 * photo or over one photo for a preview. Progress and results are passed back to the UI thread
 * through BeginInvoke. Saved settings are serialized workflows in a WorkFlows folder, read back
 * into the page controls by one of two readers chosen by the save operation's type. Load reads
 * Settings.xml, checks for updates and sets the licence mode; closing writes the settings, removes
 * Temp and may start a downloaded updater.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GalsaDex.Applications.ResizeMyPhotos.Controls;
using GalsaDex.Framework.Common.Deployment;
using GalsaDex.Framework.Common.Licencing;
using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Controls.UserControls;
using GalsaDex.Framework.Controls.UserControls.AccordionPages;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.IO;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Applications.ResizeMyPhotos;
using GalsaDex.Applications.ResizeMyPhotos.Pages;
using System.Xml;

namespace GalsaDex.Applications.ResizeMyPhotos.Forms
{
    public class MainWindow : Form
    {
        /// <summary>
        /// Created in InitializeComponent, so it must exist before the constructor adds pages to
        /// it; its SelectedPageChanged event drives the wizard, including starting the full
        /// processing run.
        /// </summary>
        private Accordion _accordion;
        /// <summary>
        /// Folder of the last file written by a full run, recorded in saveOperation_SavingOutput;
        /// the finished page's open-folder button opens it and does nothing while it is null or
        /// empty.
        /// </summary>
        private string _lastSaveFolderPath;
        /// <summary>
        /// Temp-folder path that a preview's output was redirected to, handed to the confirmation
        /// page together with _lastPreviewOriginalPath once the preview thread ends.
        /// </summary>
        private string _lastPreviewSavePath;
        private string _lastPreviewOriginalPath;
        /// <summary>
        /// Set only when the interactive update check returns a downloaded updater path;
        /// MainWindow_FormClosed launches it if the close reason is UserClosing.
        /// </summary>
        private string _upgradeFilePathOnClose;
        /// <summary>
        /// Created in MainWindow_Load with its LatestVersionInfoReceived handler attached before
        /// any check is started.
        /// </summary>
        private AutoUpdater _updater;

        private IContainer components = null;

        /// <summary>
        /// Copy of the last actual process workflow used
        /// </summary>
        private IImageProcessingWorkFlow _lastProcessedWorkflow = null;

        /// <summary>
        /// The image to preview or null if a full process run
        /// </summary>
        private IProcessingPath _pathToPreview = null;

        /// <summary>
        /// Running mode of the application
        /// </summary>
        private RunningMode _runningMode = RunningMode.Trial;

        /// <summary>
        /// Keeps track of error messages
        /// </summary>
        private StringBuilder _errors = null;

        /// <summary>
        /// Number of error messages
        /// </summary>
        private int _errorCount = 0;

        /// <summary>
        /// Last used folder path
        /// </summary>
        private string _lastFolderPath;

        /// <summary>
        /// Current processing workflow runner
        /// </summary>
        private ImageProcessingWorkFlowRunner _currentRunner = null;

        /// <summary>
        /// Key text passed unchanged to LicencingUtils.ReadLicenceFile and to TrialDialog in
        /// MainWindow_Load; the running mode chosen there depends on these calls.
        /// </summary>
        private string _publicKey =
@"<RSAKeyValue>
                                        <Modulus>wQQm++vp6hvWX7g177ulcRAyLVBTFTCxr+0fa5uSh70joEp8QTBMZvsjflkUcDXuleKfsxk8B3QpJXU1Wdg8QnEsb4rkyMOlM5Zx5JfqTdWMvqfL6YzL+6SrZkg3xzhMMq1xvo3mGNZyue4SG4gc8ufS8iXmaxaSIch1TcMkfy8=</Modulus>
                                        <Exponent>AQAB</Exponent>
                                     </RSAKeyValue>";

        /// <summary>
        /// Page instances are created in the constructor and kept for the form's lifetime; other
        /// methods read their properties directly when building or restoring a workflow.
        /// </summary>
        private SelectImagesPage _selectPhotosPage = null;
        private SelectOperationsPage _selectOperationsPage = null;
        private SelectFolderPathPage _selectFolderPathPage = null;
        private SelectFileNamePage _selectFileNamePage = null;
        private SelectImageFormatPage _selectImageFormatPage = null;
        private ConfirmationPreviewPage _confirmationPreviewPage = null;
        private ProcessingPage _processingPage = null;
        private FinishPage _finishedPage = null;
        private WelcomePage _welcomePage = null;

        /// <summary>
        /// Signatures used with BeginInvoke so the UI-update methods below can queue themselves on
        /// the UI thread when called from a worker thread.
        /// </summary>
        private delegate void StringParameterDelegate(string value);
        private delegate void IntParameterDelegate(int value);
        private delegate void VoidDelegate();

        /// <summary>
        /// InitializeComponent must run first because it creates _accordion, which the page
        /// registration further down uses.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Step numbers in the titles follow the Pages.Add order below, not the order of the
            // field declarations, so format comes before operations.
            _welcomePage = new WelcomePage("Welcome");
            _selectPhotosPage = new SelectImagesPage("Step 1: Select photos to process");
            _selectFolderPathPage = new SelectFolderPathPage("Step 2: Select output folder");
            _selectFileNamePage = new SelectFileNamePage("Step 3: Select output file names");
            _selectImageFormatPage = new SelectImageFormatPage("Step 4: Select output format");
            _selectOperationsPage = new SelectOperationsPage("Step 5: Select tasks to perform on each photo");
            _confirmationPreviewPage = new ConfirmationPreviewPage("Step 6: Confirm and preview results");
            _processingPage = new ProcessingPage("Step 7: Processing...");
            _finishedPage = new FinishPage("Finished");

            // Events from the welcome, finished, processing and preview pages route to the
            // handlers in the UI events section.
            _welcomePage.DownloadUpdatesClicked += new EventHandler(_welcomePage_DownloadUpdatesClicked);
            _finishedPage.SaveClicked += new EventHandler(_finishedPage_SaveClicked);
            _finishedPage.StartAgainClicked += new EventHandler(_finishedPage_StartAgainClicked);
            _finishedPage.OpenFolderClicked += new EventHandler(_finishedPage_OpenFolderClicked);
            _finishedPage.CloseClicked += new EventHandler(_finishedPage_CloseClicked);
            _finishedPage.ShowErrorLogClicked += new EventHandler(_finishedPage_ShowErrorLogClicked);
            _processingPage.StopClicked += new EventHandler(_processingPage_StopClicked);
            _confirmationPreviewPage.PreviewClicked += new PreviewClickedEventHandler(_confirmationPreviewPage_PreviewClicked);
            _confirmationPreviewPage.BackToPhotoSelectionClicked += new EventHandler(_confirmationPreviewPage_BackToPhotoSelectionClicked);

            // Help points are wired for the six step pages that select or confirm settings; the
            // welcome, processing and finished pages have no handler.
            _selectPhotosPage.HelpPointClicked += new HelpPointClickedEventHandler(Page_HelpPointClicked);
            _selectOperationsPage.HelpPointClicked += new HelpPointClickedEventHandler(Page_HelpPointClicked);
            _selectFolderPathPage.HelpPointClicked += new HelpPointClickedEventHandler(Page_HelpPointClicked);
            _selectFileNamePage.HelpPointClicked += new HelpPointClickedEventHandler(Page_HelpPointClicked);
            _selectImageFormatPage.HelpPointClicked += new HelpPointClickedEventHandler(Page_HelpPointClicked);
            _confirmationPreviewPage.HelpPointClicked += new HelpPointClickedEventHandler(Page_HelpPointClicked);

            // All nine pages report a changed folder here, so Page_LastFolderPathChanged can copy
            // the value to every other page and keep one shared last-used folder.
            _welcomePage.LastFolderPathChanged += new EventHandler(Page_LastFolderPathChanged);
            _selectPhotosPage.LastFolderPathChanged += new EventHandler(Page_LastFolderPathChanged);
            _selectOperationsPage.LastFolderPathChanged += new EventHandler(Page_LastFolderPathChanged);
            _selectFolderPathPage.LastFolderPathChanged += new EventHandler(Page_LastFolderPathChanged);
            _selectFileNamePage.LastFolderPathChanged += new EventHandler(Page_LastFolderPathChanged);
            _selectImageFormatPage.LastFolderPathChanged += new EventHandler(Page_LastFolderPathChanged);
            _processingPage.LastFolderPathChanged += new EventHandler(Page_LastFolderPathChanged);
            _finishedPage.LastFolderPathChanged += new EventHandler(Page_LastFolderPathChanged);
            _confirmationPreviewPage.LastFolderPathChanged += new EventHandler(Page_LastFolderPathChanged);

            // Add pages
            _accordion.Pages.Add(_welcomePage);
            // Wizard order; moving a page changes the step sequence the user walks through, and
            // _accordion_SelectedPageChanged starts processing whenever the processing page
            // becomes selected.
            _accordion.Pages.Add(_selectPhotosPage);
            _accordion.Pages.Add(_selectFolderPathPage);
            _accordion.Pages.Add(_selectFileNamePage);
            _accordion.Pages.Add(_selectImageFormatPage);
            _accordion.Pages.Add(_selectOperationsPage);
            _accordion.Pages.Add(_confirmationPreviewPage);
            _accordion.Pages.Add(_processingPage);
            _accordion.Pages.Add(_finishedPage);

            // Disabled title clicks
            _accordion.EnableTitleClicks = false;

            // Populate settings
            RefreshSettingsList();
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then defers to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the docked accordion, subscribes its page-changed event and hooks Load and
        /// FormClosed. Layout is suspended while properties are set and resumed without forcing an
        /// immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainWindow));
            _accordion = new Accordion();
            SuspendLayout();

            // _accordion
            _accordion.BackColor = SystemColors.Control;
            _accordion.Dock = DockStyle.Fill;
            _accordion.Location = new Point(5, 5);
            _accordion.Name = "_accordion";
            _accordion.SeparationHeight = 1;
            _accordion.Size = new Size(782, 556);
            _accordion.TabIndex = 0;
            _accordion.TitleHeight = 25;
            _accordion.SelectedPageChanged += new EventHandler(_accordion_SelectedPageChanged);

            // MainWindow
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            ClientSize = new Size(792, 566);
            Controls.Add(_accordion);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "MainWindow";
            Padding = new Padding(5);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Just Resize My Photos";
            FormClosed += new FormClosedEventHandler(MainWindow_FormClosed);
            Load += new EventHandler(MainWindow_Load);
            ResumeLayout(false);
        }

        /// <summary>
        /// Checks for application updates
        /// </summary>
        /// <param name="showCheckingUI"></param>
        private void CheckForUpdates(bool showCheckingUI)
        {
            // The interactive check returns the path of a downloaded updater or an empty value.
            // The silent check returns nothing here; its result arrives later through
            // LatestVersionInfoReceived.
            if (showCheckingUI)
            {
                string updaterFilePath = _updater.CheckForUpdatesWithUI();
                if (!string.IsNullOrEmpty(updaterFilePath))
                {
                    _upgradeFilePathOnClose = updaterFilePath;
                    // Closing the form raises FormClosed, which starts the stored updater path if
                    // the close reason is UserClosing.
                    Close();
                }
            }
            else
            {
                // Silent check; if a different version is reported,
                // _updater_LatestVersionInfoReceived shows the download link on the welcome page.
                _updater.CheckForUpdatesNoUI();
            }
        }

        /// <summary>
        /// Re-populates the saved settings list
        /// </summary>
        private void RefreshSettingsList()
        {
            // Clearing first keeps repeated calls, made after a save or delete, from stacking
            // duplicate boxes or labels.
            _welcomePage.SettingsList.Controls.Clear();

            // Get all file names
            string folder = Path.Combine(Application.StartupPath, "WorkFlows");
            // A failed folder creation is ignored; the Exists test on the next line then yields an
            // empty list, and the no-settings label is shown instead.
            if (!Directory.Exists(folder)) { try { Directory.CreateDirectory(folder); } catch (Exception) { } }
            string[] filePaths = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml") : new string[0];
            if (filePaths.Length > 0)
            {
                // Boxes stack down the list with a 5-pixel gap: with a box height of 40, the first
                // sits at Y=5, the second at 50 and the third at 95.
                int padding = 5;
                Point nextLocation = new Point(padding, padding);

                foreach (string filePath in filePaths)
                {
                    FileInfo info = new FileInfo(filePath);

                    SaveSettingsBox box = new SaveSettingsBox();
                    box.Location = nextLocation;
                    // Leaves a 5-pixel margin on each side; the left-right anchor keeps that
                    // margin when the list is resized.
                    box.Width = _welcomePage.SettingsList.Width - padding * 2;
                    box.SaveName = Path.GetFileNameWithoutExtension(filePath);
                    box.Date = info.LastWriteTime.ToShortDateString();
                    // The full file path is kept in Tag; LoadWorkFlow and box_DeleteClicked read
                    // it back to find the file.
                    box.Tag = filePath;
                    // Dropping files onto a saved setting replaces the photo list and jumps
                    // straight to confirmation (see box_DragDrop).
                    box.AllowDrop = true;
                    box.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                    box.DeleteClicked += new EventHandler(box_DeleteClicked);
                    box.DragDrop += new DragEventHandler(box_DragDrop);
                    box.DragEnter += new DragEventHandler(box_DragEnter);
                    box.Click += new EventHandler(box_Click);

                    _welcomePage.SettingsList.Controls.Add(box);

                    nextLocation.Y += box.Height + padding;
                }
            }
            else
            {
                // Centred in the list: with a list width of 400 and a label width of 190, X = (400
                // - 190) / 2 = 105.
                Label lbl = new Label();
                lbl.Text = "There are no saved settings available";
                lbl.Width = 190;
                lbl.Location = new Point(
                    (_welcomePage.SettingsList.Width - lbl.Width) / 2,
                    (_welcomePage.SettingsList.Height - lbl.Height) / 2);
                _welcomePage.SettingsList.Controls.Add(lbl);
            }
        }

        /// <summary>
        /// Populates controls based on saved settings
        /// </summary>
        /// <param name="workflow"></param>
        private void PopulateControlsFromWorkflow(IImageProcessingWorkFlow workflow)
        {
            // Picks the reader from the first save operation found in item order: SaveImage
            // selects the older-format reader and SaveImageSimple the newer one. If neither is
            // present, no settings change but the icons below are still set; the operations page
            // tick is set inside each reader.
            foreach (IWorkFlowItem item in workflow.Items)
            {
                if (item.Operation.GetType() == typeof(SaveImage))
                {
                    PopulateControlsFromWorkflowV1_0_x(workflow);
                    break;
                }
                else if (item.Operation.GetType() == typeof(SaveImageSimple))
                {
                    PopulateControlsFromWorkflowV1_1_x(workflow);
                    break;
                }
            }
            _selectFolderPathPage.ChangeIcon(PageIcon.Tick);
            _selectFileNamePage.ChangeIcon(PageIcon.Tick);
            _selectImageFormatPage.ChangeIcon(PageIcon.Tick);
            _processingPage.ChangeIcon(PageIcon.Clear);
        }

        /// <summary>
        /// Populates controls based on saved settings
        /// </summary>
        /// <param name="workflow"></param>
        private void PopulateControlsFromWorkflowV1_1_x(IImageProcessingWorkFlow workflow)
        {
            // Every operation other than start, end, open and the save step is collected in
            // workflow item order and becomes the task list on the operations page.
            List<IOperation> ops = new List<IOperation>();

            foreach (IWorkFlowItem item in workflow.Items)
            {
                if (item.Operation.GetType() == typeof(StartOperation) ||
                    item.Operation.GetType() == typeof(EndOperation) ||
                    item.Operation.GetType() == typeof(OpenCurrentImage))
                {
                    continue;
                }
                else if (item.Operation.GetType() == typeof(SaveImageSimple))
                {
                    // Hard code locations
                    SaveImageSimple saveOp = (SaveImageSimple)item.Operation;

                    // Reverses the encoding GenerateWorkflow uses for an output subfolder of the
                    // original folder. For example, CustomFolderPath "[OriginalFolderPath]Resized"
                    // gives OriginalSubFolder "Resized".
                    if (!saveOp.OriginalFolder && !saveOp.MaintainFolderStructure && saveOp.CustomFolderPath.StartsWith("[OriginalFolderPath]"))
                    {
                        _selectFolderPathPage.IsOriginalSubFolder = true;
                        _selectFolderPathPage.OriginalSubFolder = saveOp.CustomFolderPath.Replace("[OriginalFolderPath]", "");
                    }
                    else
                    {
                        // Any other combination is read as a plain custom folder or as the
                        // original folder, depending on OriginalFolder.
                        _selectFolderPathPage.IsCustomFolderPath = !saveOp.OriginalFolder;
                        _selectFolderPathPage.CustomFolderPath = saveOp.CustomFolderPath;
                        _selectFolderPathPage.MaintainFolderStructure = saveOp.MaintainFolderStructure;
                    }

                    // Output format page
                    _selectImageFormatPage.CustomFormat = saveOp.CustomFormat;
                    _selectImageFormatPage.GifInterlace = saveOp.CustomFormatGifInterlace;
                    _selectImageFormatPage.GifPalette = saveOp.CustomFormatGifPaletteType;
                    _selectImageFormatPage.TiffCompression = saveOp.CustomFormatTiffCompression;
                    _selectImageFormatPage.JpegQuality = saveOp.CustomFormatJpgQuality;
                    _selectImageFormatPage.JpegMaxSizeKB = saveOp.CustomFormatJpgMaxSizeKB;
                    _selectImageFormatPage.JpegAutoQualityFromSize = saveOp.CustomFormatJpgAutoQualityFromMaxSize;
                    _selectImageFormatPage.StripExif = saveOp.StripExif;

                    // File names page
                    if (saveOp.OriginalFileName)
                    {
                        // Keep original
                        _selectFileNamePage.UseSimpleSettings = true;
                        // Original name kept: matches what GenerateWorkflow writes when neither
                        // simple rename mode is chosen.
                        _selectFileNamePage.SimpleKeepOriginalFilename = true;
                    }
                    else if (saveOp.CustomFileNamePrefix.Length == 0 &&
                        saveOp.CustomFileNameMidText.Length == 0 &&
                        saveOp.CustomFileNameSuffix.Length > 0 &&
                        saveOp.CustomFileNameIncludeOriginal &&
                        !saveOp.CustomFileNameIncludeNumber)
                    {
                        // Rename with suffix
                        _selectFileNamePage.UseSimpleSettings = true;
                        // Recognised only in the exact shape GenerateWorkflow writes for suffix
                        // renaming: empty prefix and mid text, a non-empty suffix, the original
                        // name included and no number.
                        _selectFileNamePage.RenameImagesWithSuffix = true;
                        _selectFileNamePage.SimpleSuffix = saveOp.CustomFileNameSuffix;
                    }
                    else if (saveOp.CustomFileNamePrefix.Length > 0 &&
                        saveOp.CustomFileNameMidText.Length == 0 &&
                        saveOp.CustomFileNameSuffix.Length == 0 &&
                        !saveOp.CustomFileNameIncludeOriginal &&
                        saveOp.CustomFileNameIncludeNumber &&
                        saveOp.CustomFileNameStartingNumber == 1 &&
                        saveOp.CustomFileNameNumberPaddingDigits == 5)
                    {
                        // Rename with prefix and number
                        _selectFileNamePage.UseSimpleSettings = true;
                        // Recognised only when the number starts at 1 with 5-digit padding, the
                        // values GenerateWorkflow hard-codes for this mode; a saved prefix
                        // "Holiday" with start 2 would fall through to the custom branch.
                        _selectFileNamePage.RenameImagesWithNumber = true;
                        _selectFileNamePage.SimpleFileName = saveOp.CustomFileNamePrefix;
                    }
                    else
                    {
                        // Custom
                        _selectFileNamePage.UseSimpleSettings = false;
                        // Anything not matching a simple shape is shown on the custom file-name
                        // settings with every field copied across.
                        _selectFileNamePage.KeepOriginalFilename = saveOp.OriginalFileName;
                        _selectFileNamePage.Prefix = saveOp.CustomFileNamePrefix;
                        _selectFileNamePage.MidText = saveOp.CustomFileNameMidText;
                        _selectFileNamePage.Suffix = saveOp.CustomFileNameSuffix;
                        _selectFileNamePage.IncludeOriginalFilename = saveOp.CustomFileNameIncludeOriginal;
                        _selectFileNamePage.IncludeNumber = saveOp.CustomFileNameIncludeNumber;
                        _selectFileNamePage.StartingNumber = saveOp.CustomFileNameStartingNumber;
                        _selectFileNamePage.PaddingToNumberOfDigits = saveOp.CustomFileNameNumberPaddingDigits;
                    }
                }
                else
                {
                    // Any other operation (for example a resize) becomes a task, in the order it
                    // appears in the workflow.
                    ops.Add(item.Operation);
                }
            }

            // Runs after the loop so the page receives the complete ordered list in one call.
            _selectOperationsPage.PopulateTasks(ops);
            _selectOperationsPage.ChangeIcon(PageIcon.Tick);
        }

        /// <summary>
        /// Populates controls based on saved settings
        /// </summary>
        /// <param name="workflow"></param>
        private void PopulateControlsFromWorkflowV1_0_x(IImageProcessingWorkFlow workflow)
        {
            // Only Resize operations become tasks here; a StripEXIFProperties item only sets the
            // strip flag, which is reset first so that a workflow without one clears any earlier
            // setting.
            List<IOperation> ops = new List<IOperation>();
            _selectImageFormatPage.StripExif = false;

            foreach (IWorkFlowItem item in workflow.Items)
            {
                if (item.Operation.GetType() == typeof(Resize))
                {
                    ops.Add(item.Operation);
                }
                else if (item.Operation.GetType() == typeof(StripEXIFProperties))
                {
                    _selectImageFormatPage.StripExif = true;
                }
                else if (item.Operation.GetType() == typeof(SaveImage))
                {
                    SaveImage saveOp = (SaveImage)item.Operation;

                    // The older save operation supplies only the format fields read below, so JPEG
                    // auto-quality is forced off.
                    _selectFileNamePage.UseSimpleSettings = true;
                    _selectImageFormatPage.JpegAutoQualityFromSize = false;
                    _selectImageFormatPage.GifInterlace = saveOp.GifInterlace;
                    _selectImageFormatPage.GifPalette = saveOp.GifPaletteType;
                    _selectImageFormatPage.TiffCompression = saveOp.TiffCompression;
                    _selectImageFormatPage.JpegQuality = saveOp.JpegQuality;
                    _selectImageFormatPage.CustomFormat = saveOp.CustomFormat;

                    // Path to save image
                    string path;
                    // The older save operation keeps folder and name as one token string; the
                    // folder part is either the original-folder token or a custom path, optionally
                    // carrying the original sub-folder token.
                    if (saveOp.FilePath.StartsWith("[OriginalFolderPath]"))
                    {
                        _selectFolderPathPage.IsCustomFolderPath = false;
                        // "[OriginalFolderPath]" is 20 characters, so this keeps everything after
                        // it: "[OriginalFolderPath]pic[ImageNumberPadded][OriginalFileExt]" leaves
                        // "pic[ImageNumberPadded][OriginalFileExt]".
                        path = saveOp.FilePath.Substring(20);
                    }
                    else
                    {
                        _selectFolderPathPage.IsCustomFolderPath = true;
                        _selectFolderPathPage.MaintainFolderStructure = false;
                        path = saveOp.FilePath;

                        // Check if we are using maintain folder structure
                        if (path.IndexOf("[OriginalSubFolderPath]") > 0)
                        {
                            _selectFolderPathPage.MaintainFolderStructure = true;
                            path = path.Replace("[OriginalSubFolderPath]", "");
                        }

                        // Folder is the text before the last backslash and the name the text after
                        // it: "C:\Out\pic[ImageNumberPadded][OriginalFileExt]" gives folder
                        // "C:\Out" and name "pic[ImageNumberPadded][OriginalFileExt]".
                        _selectFolderPathPage.CustomFolderPath = path.Substring(0, path.LastIndexOf("\\"));
                        path = path.Substring(path.LastIndexOf("\\") + 1);
                    }

                    // Drops the final 17 characters, the length of "[OriginalFileExt]", so the
                    // example name becomes "pic[ImageNumberPadded]".
                    path = path.Substring(0, path.Length - "[OriginalFileExt]".Length);
                    _selectFileNamePage.UseSimpleSettings = true;
                    // The three simple naming modes are matched by token position; a name matching
                    // none of them leaves simple settings on with no mode flag changed.
                    if (path == "[OriginalFilenameNoExt]")
                    {
                        // Keep original
                        _selectFileNamePage.SimpleKeepOriginalFilename = true;
                    }
                    else if (path.EndsWith("[ImageNumberPadded]") &&
                        path.IndexOf("[OriginalFilenameNoExt]") < 0)
                    {
                        // Rename with prefix and number
                        _selectFileNamePage.RenameImagesWithNumber = true;
                        // Prefix is the text before the number token: "pic[ImageNumberPadded]"
                        // gives "pic".
                        _selectFileNamePage.SimpleFileName = path.Substring(0, path.IndexOf("[ImageNumberPadded]"));
                    }
                    else if (path.StartsWith("[OriginalFilenameNoExt]") &&
                        path.IndexOf("[ImageNumberPadded]") < 0)
                    {
                        // Rename with suffix
                        _selectFileNamePage.RenameImagesWithSuffix = true;
                        // 23 is the length of "[OriginalFilenameNoExt]", so
                        // "[OriginalFilenameNoExt]_small" gives suffix "_small".
                        _selectFileNamePage.SimpleSuffix = path.Substring(path.IndexOf("[OriginalFilenameNoExt]") + 23);
                    }
                }
            }

            _selectOperationsPage.PopulateTasks(ops);
            _selectOperationsPage.ChangeIcon(PageIcon.Tick);
        }

        /// <summary>
        /// Generates the workflow based on user settings
        /// </summary>
        /// <returns></returns>
        private IImageProcessingWorkFlow GenerateWorkflow()
        {
            // The graph is always start, open, the user's operations in order, save, end; only the
            // middle section varies.
            IImageProcessingWorkFlow workflow = new ImageProcessingWorkFlow(new VariableCollection());
            IWorkFlowItem startNode = new WorkFlowItem(new StartOperation());
            IWorkFlowItem endNode = new WorkFlowItem(new EndOperation());

            OpenCurrentImage opOpen = new OpenCurrentImage();
            IWorkFlowItem openNode = new WorkFlowItem(opOpen);
            // Opening also copies EXIF data into the workflow's variables.
            opOpen.LoadExifInToVariables = true;

            SaveImageSimple opSave = new SaveImageSimple();
            // The save step raises SavingOutput for each output file, letting
            // saveOperation_SavingOutput redirect preview output or record the folder of a full
            // run.
            opSave.SavingOutput += new GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates.SavingOutputEventHandler(saveOperation_SavingOutput);
            IWorkFlowItem saveNode = new WorkFlowItem(opSave);

            // An original-folder subfolder is stored as a custom path prefixed with the
            // "[OriginalFolderPath]" token; PopulateControlsFromWorkflowV1_1_x recognises exactly
            // this combination when reloading.
            if (_selectFolderPathPage.IsOriginalSubFolder)
            {
                opSave.OriginalFolder = false;
                opSave.CustomFolderPath = "[OriginalFolderPath]" + _selectFolderPathPage.OriginalSubFolder;
                opSave.MaintainFolderStructure = false;
            }
            else
            {
                opSave.OriginalFolder = !_selectFolderPathPage.IsCustomFolderPath;
                opSave.CustomFolderPath = _selectFolderPathPage.CustomFolderPath;
                opSave.MaintainFolderStructure = _selectFolderPathPage.MaintainFolderStructure;
            }
            // The original format is never kept; output always uses the format chosen on the
            // format page.
            opSave.OriginalFormat = false;
            opSave.CustomFormat = _selectImageFormatPage.CustomFormat;
            opSave.CustomFormatGifInterlace = _selectImageFormatPage.GifInterlace;
            opSave.CustomFormatGifPaletteType = _selectImageFormatPage.GifPalette;
            opSave.CustomFormatTiffCompression = _selectImageFormatPage.TiffCompression;
            opSave.CustomFormatJpgQuality = _selectImageFormatPage.JpegQuality;
            opSave.CustomFormatJpgMaxSizeKB = _selectImageFormatPage.JpegMaxSizeKB;
            opSave.CustomFormatJpgAutoQualityFromMaxSize = _selectImageFormatPage.JpegAutoQualityFromSize;
            opSave.Background = Color.White;
            opSave.StripExif = _selectImageFormatPage.StripExif;
            // Suffix renaming is checked before number renaming; with neither selected the
            // original name is kept and the custom name fields are left as the new operation has
            // them.
            if (_selectFileNamePage.UseSimpleSettings)
            {
                if (_selectFileNamePage.RenameImagesWithSuffix)
                {
                    opSave.OriginalFileName = false;
                    opSave.CustomFileNamePrefix = "";
                    opSave.CustomFileNameMidText = "";
                    opSave.CustomFileNameSuffix = _selectFileNamePage.SimpleSuffix;
                    opSave.CustomFileNameIncludeOriginal = true;
                    opSave.CustomFileNameIncludeNumber = false;
                }
                else if (_selectFileNamePage.RenameImagesWithNumber)
                {
                    opSave.OriginalFileName = false;
                    opSave.CustomFileNamePrefix = _selectFileNamePage.SimpleFileName;
                    opSave.CustomFileNameMidText = "";
                    opSave.CustomFileNameSuffix = "";
                    opSave.CustomFileNameIncludeOriginal = false;
                    opSave.CustomFileNameIncludeNumber = true;
                    // Start number 1 and 5-digit padding are the exact values the V1_1_x reader
                    // requires to show this mode again, so changing either here also changes how
                    // saved settings reload.
                    opSave.CustomFileNameStartingNumber = 1;
                    opSave.CustomFileNameNumberPaddingDigits = 5;
                }
                else
                {
                    opSave.OriginalFileName = true;
                }
            }
            else
            {
                opSave.OriginalFileName = _selectFileNamePage.KeepOriginalFilename;
                opSave.CustomFileNamePrefix = _selectFileNamePage.Prefix;
                opSave.CustomFileNameMidText = _selectFileNamePage.MidText;
                opSave.CustomFileNameSuffix = _selectFileNamePage.Suffix;
                opSave.CustomFileNameIncludeOriginal = _selectFileNamePage.IncludeOriginalFilename;
                opSave.CustomFileNameIncludeNumber = _selectFileNamePage.IncludeNumber;
                opSave.CustomFileNameStartingNumber = _selectFileNamePage.StartingNumber;
                opSave.CustomFileNameNumberPaddingDigits = _selectFileNamePage.PaddingToNumberOfDigits;
            }

            // Add nodes
            workflow.Add(startNode);
            // All nodes are added before linking; the user's operations are added and linked in
            // the loop below.
            workflow.Add(openNode);
            workflow.Add(saveNode);
            workflow.Add(endNode);

            // Set the first item in the chain
            workflow.FirstItem = startNode;

            // Link the nodes
            workflow.Link(startNode, openNode);

            // Chains the operations: with A, B and C the links are open to A, A to B, B to C and C
            // to save. A single operation gets open to A and A to save in the same pass.
            IWorkFlowItem previousNode = null;
            // The order here is the processing order of each image.
            List<IOperation> opOrder = _selectOperationsPage.OperationsToPerformInOrder;
            for (int i = 0; i < opOrder.Count; i++)
            {
                IOperation thisOp = opOrder[i];

                IWorkFlowItem thisNode = new WorkFlowItem(thisOp);
                workflow.Add(thisNode);

                if (i == 0)
                {
                    workflow.Link(openNode, thisNode);
                }
                else
                {
                    workflow.Link(previousNode, thisNode);
                }

                if (i == opOrder.Count - 1)
                {
                    workflow.Link(thisNode, saveNode);
                }

                previousNode = thisNode;
            }
            // With no operations, open links straight to save, so images are only re-saved with
            // the new format and name.
            if (opOrder.Count == 0) { workflow.Link(openNode, saveNode); }
            // Save always links to the end node, whichever branch ran above.
            workflow.Link(saveNode, endNode);

            return workflow;
        }

        /// <summary>
        /// Loads application settings
        /// </summary>
        private void LoadSettings()
        {
            // Any failure, such as malformed XML or a value bool.Parse rejects, is swallowed, and
            // the settings not yet read keep their current values.
            try
            {
                string fileSettings = Path.Combine(Application.StartupPath, "Settings.xml");
                if (File.Exists(fileSettings))
                {
                    XmlDocument xmlSettings = new XmlDocument();
                    // With no resolver, external resources referenced by the file are not fetched
                    // during Load.
                    xmlSettings.XmlResolver = null;
                    xmlSettings.Load(fileSettings);

                    XmlNode xmlCheckForUpdates = xmlSettings.DocumentElement.SelectSingleNode("CheckForUpdates");
                    if (xmlCheckForUpdates != null)
                    {
                        // bool.Parse accepts "True" and "False" without regard to case, which
                        // matches what SaveSettings writes.
                        _welcomePage.CheckForUpdates = bool.Parse(xmlCheckForUpdates.InnerText);
                    }

                    XmlNode xmlLastLocation = xmlSettings.DocumentElement.SelectSingleNode("LastFolderPath");
                    if (xmlLastLocation != null)
                    {
                        _lastFolderPath = xmlLastLocation.InnerText;
                    }
                    // Falls back to the My Pictures folder when the file has no usable entry; this
                    // happens only when Settings.xml exists.
                    if (string.IsNullOrEmpty(_lastFolderPath))
                    {
                        _lastFolderPath = FileUtils.SafePath(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
                    }

                    // When loaded apply to all pages
                    foreach (AccordionPage page in _accordion.Pages)
                    {
                        // Every page receives the same folder, the same as
                        // Page_LastFolderPathChanged does for later changes.
                        page.LastFolderPath = _lastFolderPath;
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Saves application settings
        /// </summary>
        private void SaveSettings()
        {
            // Rewrites the whole file on each call; the boolean is formatted as "True" or "False"
            // and the folder path is escaped with SecurityElement.Escape so characters such as &
            // and < stay valid XML.
            string fileSettings = Path.Combine(Application.StartupPath, "Settings.xml");
            string content = string.Format("<?xml version=\"1.0\"?><Settings><CheckForUpdates>{0}</CheckForUpdates><LastFolderPath>{1}</LastFolderPath></Settings>",
                _welcomePage.CheckForUpdates, System.Security.SecurityElement.Escape(_lastFolderPath));
            StreamWriter writer = new StreamWriter(fileSettings);
            writer.Write(content);
            writer.Close();
        }

        /// <summary>
        /// Runs the workflow
        /// </summary>
        /// <param name="workflow"></param>
        private void ThreadRunWorkflow(IImageProcessingWorkFlow workflow)
        {
            // ContinueProcessing makes a failed image raise ProcessingImageFileFailed and the run
            // go on with the next file. The runner is stored in a field so the Stop button on the
            // UI thread can reach it.
            _currentRunner = new ImageProcessingWorkFlowRunner(workflow, ImageProcessingErrorMode.ContinueProcessing, _runningMode);
            _currentRunner.StartedProcessingImageFile += new GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates.ImageFileEventHandler(runner_StartedProcessingImageFile);
            _currentRunner.FinishedProcessingImageFile += new GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates.ImageFileEventHandler(_currentRunner_FinishedProcessingImageFile);
            _currentRunner.ProcessingImageFileFailed += new GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates.ImageFileEventHandler(runner_ProcessingImageFileFailed);
            try
            {
                // Runs on the worker thread, so the reset to 0 is queued to the UI thread.
                SetProcessingPercent(0);
                // The file list is the select-photos page's cached list, copied into a list of
                // objects for the runner.
                _currentRunner.Run(new List<object>(_selectPhotosPage.GetCachedListOfAllFiles().ToArray()));
                // Holds the worker for one second before the finished page is queued, so the final
                // progress stays visible at least that long.
                Thread.Sleep(1000);
                ShowFinishedPage();
            }
            catch (Exception err)
            {
                // An exception escaping Run counts as one error, with its message logged, and the
                // finished page is still shown.
                _errorCount++;
                _errors.AppendLine(string.Format("Processing stopped because: {0}\r\n", err.Message));
                ShowFinishedPage();
            }
            finally
            {
                // Cleared whether the run ended normally or not, so a later Stop click does
                // nothing.
                _currentRunner = null;
            }
        }

        /// <summary>
        /// Previews the workflow
        /// </summary>
        /// <param name="workflow"></param>
        private void ThreadPreviewWorkflow(IImageProcessingWorkFlow workflow)
        {
            // Runs the same workflow over the one path in _pathToPreview. Its failures go to the
            // preview error handler and exceptions are swallowed, so the confirmation page is
            // always told the preview finished.
            ImageProcessingWorkFlowRunner runner = new ImageProcessingWorkFlowRunner(workflow, ImageProcessingErrorMode.ContinueProcessing, _runningMode);
            runner.ProcessingImageFileFailed += new GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates.ImageFileEventHandler(previewRunner_ProcessingImageFileFailed);
            try
            {
                List<object> files = new List<object>();
                files.Add(_pathToPreview);
                runner.Run(files);
            }
            catch (Exception)
            {
            }
            finally
            {
                runner = null;
                // Cleared only after the run: while it is set, saveOperation_SavingOutput
                // redirects output to Temp. Clearing it lets later saves count as a full run.
                _pathToPreview = null;
                ShowPreview();
            }
        }

        /// <summary>
        /// Show preview if main thread requirea a call to invoke
        /// </summary>
        private void ShowPreview()
        {
            // Invoke if needed
            if (InvokeRequired)
            {
                // BeginInvoke queues the call without making the worker thread wait for the UI.
                BeginInvoke(new VoidDelegate(ShowPreview));
                return;
            }

            // Hands over the redirected output path, the source path and the error count and log
            // collected during this preview.
            _confirmationPreviewPage.PreviewCompleted(_lastPreviewSavePath, _lastPreviewOriginalPath, _errorCount, _errors.ToString());
        }

        /// <summary>
        /// Set the processing mesage on the main processing page
        /// </summary>
        /// <param name="message"></param>
        private void SetProcessingMessage(string message)
        {
            // Invoke if needed
            if (InvokeRequired)
            {
                // Queued rather than run directly because runner events arrive on the worker
                // thread.
                BeginInvoke(new StringParameterDelegate(SetProcessingMessage), new object[] { message });
                return;
            }

            _processingPage.Message = message;
        }

        /// <summary>
        /// Sets the processing percentage on the main processing page
        /// </summary>
        /// <param name="percent"></param>
        private void SetProcessingPercent(int percent)
        {
            // Invoke if needed
            if (InvokeRequired)
            {
                // Same queuing as SetProcessingMessage, used for progress values from the worker
                // thread.
                BeginInvoke(new IntParameterDelegate(SetProcessingPercent), new object[] { percent });
                return;
            }

            _processingPage.Percentage = percent;
        }

        /// <summary>
        /// Shows the finished page on the main page
        /// </summary>
        private void ShowFinishedPage()
        {
            // Invoke if needed
            if (InvokeRequired)
            {
                // Queued from the worker thread; the tick and page change run later on the UI
                // thread.
                BeginInvoke(new VoidDelegate(ShowFinishedPage));
                return;
            }

            // Marks processing done before switching; selecting the finished page then sets the
            // error-log button through _accordion_SelectedPageChanged.
            _processingPage.ChangeIcon(PageIcon.Tick);

            // Select the next page
            _accordion.ShowPage(_finishedPage);
        }

        /// <summary>
        /// Shows the update download link
        /// </summary>
        private void ShowUpdateLink()
        {
            // Invoke if needed; asked of the page, as Mono's form answers false on a worker thread
            // while it is loading (the update check may answer then), and true only once it is shown
            if (_welcomePage.InvokeRequired)
            {
                BeginInvoke(new VoidDelegate(ShowUpdateLink));
                return;
            }

            _welcomePage.UpdateLinkVisible = true;
        }

        //
        // UI events
        //

        private void _confirmationPreviewPage_BackToPhotoSelectionClicked(object sender, EventArgs e)
        {
            _accordion.ShowPage(_selectPhotosPage);
        }

        /// <summary>
        /// The workflow is built from the current page settings. _pathToPreview is set before the
        /// thread starts so the save handler redirects the preview output, and the error log is
        /// reset so only this preview's errors are reported.
        /// </summary>
        private void _confirmationPreviewPage_PreviewClicked(object sender, PreviewClickedEventArgs e)
        {
            // Generate a workflow
            IImageProcessingWorkFlow workflow = GenerateWorkflow();
            _pathToPreview = e.Path;

            _errors = new StringBuilder();
            _errorCount = 0;
            (new Thread(new ThreadStart(delegate { ThreadPreviewWorkflow(workflow); }))).Start();
        }

        /// <summary>
        /// _currentRunner is set and cleared on the worker thread, so it is non-null only while a
        /// full run is in progress.
        /// </summary>
        private void _processingPage_StopClicked(object sender, EventArgs e)
        {
            if (_currentRunner != null)
            {
                _currentRunner.Stop();
            }
        }

        /// <summary>
        /// The sender must be an AccordionPage; its folder becomes the shared value pushed to every
        /// page, including the sender.
        /// </summary>
        private void Page_LastFolderPathChanged(object sender, EventArgs e)
        {
            AccordionPage page = (AccordionPage)sender;
            _lastFolderPath = page.LastFolderPath;
            foreach (AccordionPage p in _accordion.Pages)
            {
                p.LastFolderPath = _lastFolderPath;
            }
        }

        private void Page_HelpPointClicked(object sender, HelpPointClickedEventArgs e)
        {
            string path = Path.Combine(Application.StartupPath, "Help", e.HelpPointId + ".htm");

            HelpDialog dlg = new HelpDialog("file://" + path);
            dlg.Text = "Just Resize My Photos - Help";
            dlg.Show();
        }

        private void box_Click(object sender, EventArgs e)
        {
            // Clicking a saved setting restores it and continues from photo selection.
            LoadWorkFlow((SaveSettingsBox)sender, _selectPhotosPage);
        }

        private void box_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, shown as a copy; anything else is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void box_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Dropped paths are sorted with the default string comparison before being added,
                // so the photo list order follows file path order.
                ArrayList files = new ArrayList((string[])e.Data.GetData(DataFormats.FileDrop));
                files.Sort();

                // Rendering stays off during the bulk add and is turned back on when the finished
                // page is shown.
                _selectPhotosPage.EnableImageRendering = false;
                _selectPhotosPage.ClearImages();

                foreach (string path in files)
                {
                    _selectPhotosPage.AddPathToImageList(path);
                }

                _selectPhotosPage.RefreshImageList();

                _selectPhotosPage.ChangeIcon(PageIcon.Tick);

                // Photos are already chosen, so the saved setting is loaded and the wizard skips
                // straight to confirmation.
                LoadWorkFlow((SaveSettingsBox)sender, _confirmationPreviewPage);
            }
        }

        /// <summary>
        /// Reads the file whose path is in the box's Tag into a new workflow, restores the page
        /// controls from it, then shows the given page. Errors while reading or deserializing are
        /// not caught here.
        /// </summary>
        private void LoadWorkFlow(SaveSettingsBox box, AccordionPage page)
        {
            // Load workflow
            IImageProcessingWorkFlow workflow = new ImageProcessingWorkFlow(new VariableCollection());
            string path = box.Tag.ToString();
            StreamReader reader = new StreamReader(path);
            string content = reader.ReadToEnd();
            reader.Close();
            workflow.Deserialize(content);

            // Populate controls from workflow
            PopulateControlsFromWorkflow(workflow);

            _accordion.ShowPage(page);
        }

        private void _accordion_SelectedPageChanged(object sender, EventArgs e)
        {
            // Returning to the welcome page clears the step icons so the wizard starts fresh.
            if (_accordion.SelectedPage == _welcomePage)
            {
                _selectPhotosPage.ChangeIcon(PageIcon.Clear);
                _selectOperationsPage.ChangeIcon(PageIcon.Clear);
                _selectFolderPathPage.ChangeIcon(PageIcon.Clear);
                _selectFileNamePage.ChangeIcon(PageIcon.Clear);
                _selectImageFormatPage.ChangeIcon(PageIcon.Clear);
                _confirmationPreviewPage.ChangeIcon(PageIcon.Clear);
                _processingPage.ChangeIcon(PageIcon.Clear);
            }
            else if (_accordion.SelectedPage == _selectImageFormatPage)
            {
                // Uses the keep-original-name setting of whichever file-name mode is active.
                bool keepNames = _selectFileNamePage.UseSimpleSettings ? _selectFileNamePage.SimpleKeepOriginalFilename : _selectFileNamePage.KeepOriginalFilename;
                // Neither a custom folder nor a subfolder means output goes to the original
                // folder; combined with original names, that overwrites the source photos.
                // Answering No sends the user back to the folder page.
                if (!_selectFolderPathPage.IsCustomFolderPath && !_selectFolderPathPage.IsOriginalSubFolder && keepNames)
                {
                    if (MessageBox.Show("The settings you have selected will overwrite your original files. Are you sure this is what you want to do?",
                        Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        _accordion.ShowPage(_selectFolderPathPage);
                    }
                }
            }
            else if (_accordion.SelectedPage == _finishedPage)
            {
                // The error-log button appears only if the run recorded at least one error.
                _finishedPage.ErrorLogVisible = (_errorCount > 0);
                _selectPhotosPage.EnableImageRendering = true;
            }
            else if (_accordion.SelectedPage == _confirmationPreviewPage)
            {
                // Populate preview page
                _confirmationPreviewPage.SelectedImageFiles = _selectPhotosPage.GetCachedListOfAllFiles();
            }
            else if (_accordion.SelectedPage == _processingPage)
            {
                // Generate a workflow
                _lastProcessedWorkflow = GenerateWorkflow();

                // Errors are reset before the worker starts, since the failure handler appends to
                // them during the run.
                _errors = new StringBuilder();
                _errorCount = 0;

                // Run workflow on another thread
                (new Thread(new ThreadStart(delegate { ThreadRunWorkflow(_lastProcessedWorkflow); }))).Start();
            }
        }

        /// <summary>
        /// Called on the worker thread for each output file. During a preview the output is
        /// diverted into Temp and both paths are recorded; during a full run only the output folder
        /// is kept.
        /// </summary>
        private void saveOperation_SavingOutput(object sender, GalsaDex.Framework.Interfaces.WorkFlowManagement.ISavingOutputEventArgs e)
        {
            if (_pathToPreview != null)
            {
                _lastPreviewOriginalPath = e.FilePath;
                // A new GUID name keeps preview files apart and the source extension is kept: a
                // source "C:\p\a.jpg" gives "Temp\<guid>.jpg" under the startup folder. Temp is
                // deleted when the form closes.
                _lastPreviewSavePath = Path.Combine(Application.StartupPath, "Temp", Guid.NewGuid().ToString() + Path.GetExtension(_lastPreviewOriginalPath));
                e.OverridePath = true;
                e.FilePath = _lastPreviewSavePath;
            }
            else
            {
                _lastSaveFolderPath = Path.GetDirectoryName(e.FilePath);
            }
        }

        private void _welcomePage_DownloadUpdatesClicked(object sender, EventArgs e)
        {
            CheckForUpdates(true);
        }

        /// <summary>
        /// Saves the workflow of the last full run, not the current page settings, as
        /// "&lt;name&gt;.xml" with invalid file-name characters replaced by '_'. A name already in
        /// use overwrites that file; nothing is saved before a run.
        /// </summary>
        private void _finishedPage_SaveClicked(object sender, EventArgs e)
        {
            if (_lastProcessedWorkflow != null)
            {
                string folder = Path.Combine(Application.StartupPath, "WorkFlows");
                if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }
                string content = _lastProcessedWorkflow.Serialize();
                string filePath = Path.Combine(folder, FileUtils.ReplaceInvalidFilenameChars(_finishedPage.SaveName, '_') + ".xml");
                StreamWriter writer = new StreamWriter(filePath);
                writer.Write(content);
                writer.Close();

                // Refresh saved settings
                RefreshSettingsList();

                // Say saved successfully
                MessageBox.Show("Your settings have been saved successfully.", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void _finishedPage_ShowErrorLogClicked(object sender, EventArgs e)
        {
            ErrorLogViewer viewer = new ErrorLogViewer();
            // Shows the log of the most recent run or preview as a modal dialog.
            viewer.Errors = _errors.ToString();
            viewer.ShowDialog();
        }

        /// <summary>
        /// A failed delete is ignored; the list is refreshed only when the delete succeeds.
        /// </summary>
        private void box_DeleteClicked(object sender, EventArgs e)
        {
            SaveSettingsBox box = (SaveSettingsBox)sender;
            string path = box.Tag.ToString();

            try
            {
                File.Delete(path);
                RefreshSettingsList();
            }
            catch
            {
            }
        }

        private void _finishedPage_CloseClicked(object sender, EventArgs e)
        {
            Close();
        }

        private void _finishedPage_OpenFolderClicked(object sender, EventArgs e)
        {
            // Nothing happens until a full run has saved at least one file.
            if (!string.IsNullOrEmpty(_lastSaveFolderPath))
            {
                if (Directory.Exists(_lastSaveFolderPath))
                {
                    try
                    {
                        // Passing a folder path to Process.Start asks the shell to open it.
                        System.Diagnostics.Process.Start(_lastSaveFolderPath);
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(string.Format("Unable to open folder '{0}' because:\r\n{1}", _lastSaveFolderPath, err.Message),
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Unable to find folder '{0}'.", _lastSaveFolderPath), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void _finishedPage_StartAgainClicked(object sender, EventArgs e)
        {
            // Restart
            _accordion.ShowPage(_welcomePage);
        }

        private void runner_StartedProcessingImageFile(object sender, GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.IImageFileEventArgs e)
        {
            // Raised on the worker thread; SetProcessingMessage queues the text to the UI thread.
            SetProcessingMessage(string.Format("Processing image {0} of {1} ({2})...", e.CurrentImageNumber, e.TotalImages, Path.GetFileName(e.FilePath)));
        }

        private void _currentRunner_FinishedProcessingImageFile(object sender, GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.IImageFileEventArgs e)
        {
            // Percent of images done, rounded with Math.Round's default to-even rule: 1 of 8 is
            // 12.5, shown as 12, and 3 of 8 is 37.5, shown as 38.
            SetProcessingPercent((int)Math.Round(((float)e.CurrentImageNumber / (float)e.TotalImages) * 100f));
        }

        private void runner_ProcessingImageFileFailed(object sender, GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.IImageFileEventArgs e)
        {
            // Not thread safe so call via invoke
            SetProcessingMessage(string.Format("Processing image {0} of {1} ({2})...", e.CurrentImageNumber, e.TotalImages, Path.GetFileName(e.FilePath)));
            // A failed image still advances the message and progress so the bar reaches 100.
            SetProcessingPercent((int)Math.Round(((float)e.CurrentImageNumber / (float)e.TotalImages) * 100f));
            // The count and log are updated directly on the worker thread.
            _errorCount++;
            _errors.AppendLine(string.Format("Image '{0}' failed to process because: {1}\r\n", e.FilePath, e.ErrorMessage));
        }

        private void previewRunner_ProcessingImageFileFailed(object sender, GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.IImageFileEventArgs e)
        {
            _errorCount++;
            // Preview failures log only the raw message, which the confirmation page receives
            // through ShowPreview.
            _errors.AppendLine(e.ErrorMessage);
        }

        private void _updater_LatestVersionInfoReceived(object sender, LatestVersionInfoReceivedEventArgs e)
        {
            // Any version string different from the running one, newer or older, shows the link; a
            // missing version info is ignored.
            if (e.LatestVersionInfo != null && e.LatestVersionInfo.VersionNumber != Application.ProductVersion)
            {
                // Show link on UI
                ShowUpdateLink();
            }
        }

        /// <summary>
        /// The updater is created before LoadSettings because the saved CheckForUpdates flag
        /// decides whether a silent check starts. A readable licence file gives Registered mode;
        /// otherwise the trial dialog can still register. The mode then goes to every runner this
        /// form creates.
        /// </summary>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            // Setup updater
            _updater = new AutoUpdater("JRP");
            _updater.LatestVersionInfoReceived += new LatestVersionInfoReceivedEventHandler(_updater_LatestVersionInfoReceived);

            // Load settings
            LoadSettings();

            // Run updater if needed
            if (_welcomePage.CheckForUpdates)
            {
                CheckForUpdates(false);
            }

            // Determine running mode
            string licenceFile = Path.Combine(Application.StartupPath, "Licence.pdlf");
            LicenceInformation info = LicencingUtils.ReadLicenceFile(licenceFile, _publicKey);
            if (info != null)
            {
                _runningMode = RunningMode.Registered;
            }
            else
            {
                // Show trial dialog
                TrialDialog dlg = new TrialDialog(_publicKey);

                // Only an OK result that carries licence information switches to Registered; any
                // other outcome keeps Trial.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    if (dlg.LicenceInfo != null)
                    {
                        _runningMode = RunningMode.Registered;
                    }
                }
            }

            if (_runningMode == RunningMode.Trial)
            {
                // The Trial suffix also appears in message box captions, which use Text.
                Text += " Trial";
            }
        }

        /// <summary>
        /// Runs on every close: settings are written, the Temp folder of preview outputs is deleted
        /// recursively (failures such as a missing folder are ignored), and a downloaded updater is
        /// launched.
        /// </summary>
        private void MainWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Save settings
            SaveSettings();

            // Delete temp folder
            try
            {
                Directory.Delete(Path.Combine(Application.StartupPath, "Temp"), true);
            }
            catch (Exception)
            {
            }

            // Run the application updater if one was downloaded
            if (e.CloseReason == CloseReason.UserClosing && !string.IsNullOrEmpty(_upgradeFilePathOnClose))
            {
                // Starts only when the close reason is UserClosing and the interactive update
                // check stored an updater path.
                DeploymentUtils.RunApplicationUpdater(_upgradeFilePathOnClose);
            }
        }
    }
}

/*
 * Turns the values gathered on wizard pages into an image-processing pipeline. Each Create method
 * builds one operation from page values, wraps it in a WorkFlowItem, adds it to the pipeline's
 * WorkFlow and returns it. The caller collects those items in execution order and passes the list
 * to BuildLinearPipeline, which links them into a chain between a start and an end operation and
 * draws a matching vertical flow chart. MakeSavePath builds a save-path template of bracketed
 * placeholders from the same folder, file and format pages that configure the save operation. The
 * application passed to the constructor supplies the layout settings and the variable store.
 */
namespace GalsaDex.Applications.ImageGenius.Wizards
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using GalsaDex.Applications.ImageGenius.Interfaces;
    using GalsaDex.Applications.ImageGenius.Wizards.Pages;
    using GalsaDex.Framework.Controls.UserControls;
    using GalsaDex.Framework.Imaging.ImageProcessing;
    using GalsaDex.Framework.Imaging.Processors;
    using GalsaDex.Framework.Interfaces.Controls;
    using GalsaDex.Framework.Interfaces.WorkFlowManagement;
    using GalsaDex.Framework.IO;
    using GalsaDex.Framework.WorkFlowManagement;
    using GalsaDex.Framework.WorkFlowManagement.Processors;
    using GalsaDex.Framework.Imaging;
    using GalsaDex.Framework.Interfaces.Common;

    /// <summary>
    /// Holds no state besides the application, so one instance can build several pipelines,
    /// provided each gets its own list of items.
    /// </summary>
    public class WizardHelper
    {
        #region private fields
        /// <summary>
        /// Source of the flow-chart layout settings and the variable store. It stays null when the
        /// parameterless constructor is used, so BuildLinearPipeline and CreatePipeline then have
        /// nothing to read from.
        /// </summary>
        private IImageGeniusApplication _application = null;
        #endregion

        #region constructor
        /// <summary>
        /// Suits only the methods that never touch _application, such as the Create methods and
        /// MakeSavePath.
        /// </summary>
        public WizardHelper() { }

        public WizardHelper(IImageGeniusApplication application) { _application = application; }
        #endregion

        #region public methods
        /// <summary>
        /// Changes the caller's list: a start item is inserted at index 0 and an end item is
        /// appended, so the list grows by two. The items must already be in execution order and
        /// contain no nulls. An empty list still yields a start linked directly to an end.
        /// </summary>
        public void BuildLinearPipeline(IPipeline pipeline, List<IWorkFlowItem> workFlowItems)
        {
            // add start and end operations
            workFlowItems.Insert(0, new WorkFlowItem(new StartOperation()));
            workFlowItems.Add(new WorkFlowItem(new EndOperation()));

            IWorkFlowItem previousOperation = null;
            IFlowChartItem previousFlowChartItem = null;
            // Must be set before the first position is computed, because that position reads
            // GridSize.Width.
            pipeline.FlowChart.GridSize = _application.Settings.PipelinesGridSize;
            // The first box sits one grid cell right of the margin. With GridMargin 10 and a grid
            // width of 20 it starts at (30, 10).
            Point itemPosition = new Point(pipeline.FlowChart.GridMargin + pipeline.FlowChart.GridSize.Width, pipeline.FlowChart.GridMargin);
            for (int i = 0; i < workFlowItems.Count; i++)
            {
                IWorkFlowItem currentOperation = workFlowItems[i];
                int distanceBetweenItems = _application.Settings.DistanceBetweenItems;
                IFlowChartItem flowChartItem;
                // Index 0 is always the inserted start operation. It gets a terminator shape, is
                // flagged as the chart's start item and becomes the workflow's FirstItem. It has
                // no predecessor, so no link or line is made for it.
                if (i == 0)
                {
                    flowChartItem = new FlowChartItem(currentOperation.Operation.Name, itemPosition, _application.Settings.FlowChartItemWidth, _application.Settings.FlowChartItemHeight, FlowChartItemType.Terminator);
                    flowChartItem.Tag = currentOperation;
                    flowChartItem.StartItem = true;
                    pipeline.WorkFlow.FirstItem = currentOperation;
                    pipeline.FlowChart.Items.Add(flowChartItem);

                    previousOperation = currentOperation;
                    previousFlowChartItem = flowChartItem;
                }
                else
                {
                    FlowChartItemType type = FlowChartItemType.Operation;
                    // The last index is always the appended end operation, so it is drawn as a
                    // terminator. Every item between start and end uses the Operation shape.
                    if (i == workFlowItems.Count - 1)
                    {
                        type = FlowChartItemType.Terminator;
                    }

                    // Each item is linked only to the one before it, which makes the workflow a
                    // single straight chain in list order.
                    pipeline.WorkFlow.Link(previousOperation, currentOperation);
                    // Boxes stack downward at a fixed X. With a first Y of 10, an item height of
                    // 40 and a distance of 20, the next boxes land at Y 70, 130 and so on.
                    flowChartItem = new FlowChartItem(currentOperation.Operation.Name, new Point(previousFlowChartItem.Location.X, previousFlowChartItem.Location.Y + _application.Settings.FlowChartItemHeight + distanceBetweenItems), _application.Settings.FlowChartItemWidth, _application.Settings.FlowChartItemHeight, type);
                    flowChartItem.Tag = currentOperation;
                    pipeline.FlowChart.Items.Add(flowChartItem);
                    // The connector has an empty label and joins the previous box to this one, so
                    // the drawn arrows follow the same order as the workflow links.
                    IFlowChartLine flowChartLine = new FlowChartLine("", previousFlowChartItem, flowChartItem, pipeline.FlowChart);
                    flowChartLine.FromItemLocked = true;
                    pipeline.FlowChart.Lines.Add(flowChartLine);

                    // Moving both references forward is what lets the next pass link to and
                    // position below this item.
                    previousOperation = currentOperation;
                    previousFlowChartItem = flowChartItem;
                }
            }
        }

        /// <summary>
        /// Gives the pipeline an empty flow chart. BuildLinearPipeline fills it later, and the
        /// workflow is built over the application's VariableStore.
        /// </summary>
        public IPipeline CreatePipeline(EnterNameAndDescriptionPage page)
        {
            return new Pipeline(page.PipelineName, page.PipelineDescription, new FlowChart(), new ImageProcessingWorkFlow(_application.VariableStore));
        }

        /// <summary>
        /// Like every Create method, this only adds the item to the workflow. The item stays
        /// unlinked until it passes through BuildLinearPipeline.
        /// </summary>
        public IWorkFlowItem CreateOpenWorkFlowItem(IPipeline pipeline)
        {
            IWorkFlowItem result = new WorkFlowItem(new OpenCurrentImage());
            pipeline.WorkFlow.Add(result);
            return result;
        }

        /// <summary>
        /// Returns null when the page does not include a number. Callers must leave that null out
        /// of the list given to BuildLinearPipeline, which reads each item's Operation.
        /// </summary>
        public IWorkFlowItem CreateSetFileNameNumberWorkFlowItem(IPipeline pipeline, EnterSaveFileSettingsPage filenamePage)
        {
            IWorkFlowItem result = null;
            if (filenamePage.IncludeNumber == true)
            {
                // The variable name must match the "[ImageNumberPadded]" placeholder that
                // MakeFilename emits. With StartingNumber 5 and padding 3 the expression is
                // "([ImageNumber] - 1 + 5).ToString().PadLeft(3, '0')", which gives "005" when
                // [ImageNumber] is 1 and "006" when it is 2.
                SetVariable imageNumberVariable = new SetVariable("ImageNumberPadded", "([ImageNumber] - 1 + " + filenamePage.StartingNumber.ToString() + ").ToString().PadLeft(" + filenamePage.PaddingToNumberOfDigits.ToString() + ", '0')");
                result = new WorkFlowItem(imageNumberVariable);
                pipeline.WorkFlow.Add(result);
            }
            return result;
        }

        /// <summary>
        /// Copies the album name and credentials from the page onto the upload operation unchanged.
        /// </summary>
        public IWorkFlowItem CreateFirst4FotosWorkFlowItem(IPipeline pipeline, EnterFirst4FotosDetailsPage page)
        {
            UploadToFirst4Fotos first4FotosUploadOperation = new UploadToFirst4Fotos();
            first4FotosUploadOperation.AlbumName = page.AlbumName;
            first4FotosUploadOperation.UserName = page.UserName;
            first4FotosUploadOperation.Password = page.Password;
            WorkFlowItem result = new WorkFlowItem(first4FotosUploadOperation);
            pipeline.WorkFlow.Add(result);
            return result;
        }

        /// <summary>
        /// Reads the same three pages that MakeSavePath uses, so the operation's settings and the
        /// path template agree. Each "Original" flag is the inverse of the page's matching
        /// "IsCustom" choice.
        /// </summary>
        public IWorkFlowItem CreateSaveWorkFlowItem(IPipeline pipeline, EnterSaveFolderSettingsPage folderPage, EnterSaveFileSettingsPage filenamePage, EnterSaveFormatSettingsPage formatPage)
        {
            SaveImageSimple saveOperation = new SaveImageSimple();
            saveOperation.StripExif = formatPage.StripExif;
            saveOperation.Background = formatPage.Matte;
            saveOperation.OriginalFolder = !folderPage.IsCustomFolderPath;
            saveOperation.CustomFolderPath = folderPage.CustomFolderPath;
            saveOperation.MaintainFolderStructure = folderPage.MaintainFolderStructure;
            saveOperation.OriginalFileName = !filenamePage.IsCustomFilename;
            saveOperation.CustomFileNamePrefix = filenamePage.Prefix;
            saveOperation.CustomFileNameMidText = filenamePage.MidText;
            saveOperation.CustomFileNameSuffix = filenamePage.Suffix;
            saveOperation.CustomFileNameIncludeOriginal = filenamePage.IncludeOriginalFilename;
            saveOperation.CustomFileNameIncludeNumber = filenamePage.IncludeNumber;
            saveOperation.CustomFileNameStartingNumber = filenamePage.StartingNumber;
            saveOperation.CustomFileNameNumberPaddingDigits = filenamePage.PaddingToNumberOfDigits;
            saveOperation.OriginalFormat = !formatPage.IsCustomFormat;
            saveOperation.CustomFormat = formatPage.CustomFormat;
            saveOperation.CustomFormatGifInterlace = formatPage.GifInterlace;
            saveOperation.CustomFormatGifPaletteType = formatPage.GifPalette;
            saveOperation.CustomFormatTiffCompression = formatPage.TiffCompression;
            saveOperation.CustomFormatJpgAutoQualityFromMaxSize = formatPage.CalculateJpgQuality;
            saveOperation.CustomFormatJpgQuality = formatPage.JpegQuality;
            saveOperation.CustomFormatJpgMaxSizeKB = formatPage.JpegMaxFileSize;
            WorkFlowItem result = new WorkFlowItem(saveOperation);
            pipeline.WorkFlow.Add(result);
            return result;
        }

        /// <summary>
        /// Copies every resize field from the page whatever mode is chosen. The fields for modes
        /// not in use are still set.
        /// </summary>
        public IWorkFlowItem CreateResizeWorkFlowItem(IPipeline pipeline, EnterResizeSettingsPage page)
        {
            Resize resizeOperation = new Resize();
            resizeOperation.Method = page.ResizeMethod;
            resizeOperation.Mode = page.ResizeMode;
            resizeOperation.BackgroundColour = page.BackgroundColour;
            resizeOperation.ScreenWidth = page.ResizeScreenWidth;
            resizeOperation.ScreenHeight = page.ResizeScreenHeight;
            resizeOperation.Type = page.ResizeType;
            resizeOperation.PrintWidth = page.ResizePrintWidth;
            resizeOperation.PrintHeight = page.ResizePrintHeight;
            resizeOperation.ResolutionDpi = page.PrintResoultionDpi;
            // Checked in order, so if both boxes are set, OnlyResizeIfTooBig wins. If neither is set,
            // Options keeps its default from Resize.
            if (page.OnlyResizeIfTooBig == true)
            {
                resizeOperation.Options = ResizeOptions.OnlyResizeIfTooBig;
            }
            else if (page.OnlyResizeIfTooSmall == true)
            {
                resizeOperation.Options = ResizeOptions.OnlyResizeIfTooSmall;
            }
            WorkFlowItem result = new WorkFlowItem(resizeOperation);
            pipeline.WorkFlow.Add(result);
            return result;
        }

        /// <summary>
        /// Builds a rotate operation in automatic mode and sets no other field.
        /// </summary>
        public IWorkFlowItem CreateAutoRotateFlowChartItem(IPipeline pipeline)
        {
            Rotate autoRotateOperation = new Rotate();
            autoRotateOperation.Mode = RotateMode.Auto;
            WorkFlowItem result = new WorkFlowItem(autoRotateOperation);
            pipeline.WorkFlow.Add(result);
            return result;
        }

        public IWorkFlowItem CreateDropShadowFlowChartItem(IPipeline pipeline, Color backgroundColour)
        {
            DropShadow dropShadowOperation = new DropShadow();
            dropShadowOperation.Background = backgroundColour;
            // The blur level is fixed here and is not taken from any page. Only the background
            // colour comes from the caller.
            dropShadowOperation.BlurLevel = 4;
            WorkFlowItem result = new WorkFlowItem(dropShadowOperation);
            pipeline.WorkFlow.Add(result);
            return result;
        }

        public IWorkFlowItem CreateAutoContrastFlowChartItem(IPipeline pipeline)
        {
            AutoContrast operation = new AutoContrast();
            WorkFlowItem result = new WorkFlowItem(operation);
            pipeline.WorkFlow.Add(result);
            return result;
        }

        /// <summary>
        /// Sets one property tag to the given text on a new SetEXIFProperty operation.
        /// </summary>
        public IWorkFlowItem CreateSetExitPropertyFlowChartItem(IPipeline pipeline, SetEXIFPropertyTag tag, string text)
        {
            SetEXIFProperty operation = new SetEXIFProperty();
            operation.Tag = tag;
            operation.Text = text;
            WorkFlowItem result = new WorkFlowItem(operation);
            pipeline.WorkFlow.Add(result);
            return result;
        }

        public IWorkFlowItem CreateWebsiteGalleryFlowChartItem(IPipeline pipeline, EnterWebsiteGallerySettingsPage settingsPage, EnterWebsiteGalleryLocationSettingsPage locationPage, EnterWebsiteGalleryExtraSettingsPage extraPage)
        {
            WebsiteGallery operation = new WebsiteGallery();
            operation.GalleryTitle = settingsPage.GalleryTitle;
            operation.GalleryDescription = settingsPage.GalleryDescription;
            operation.ThumbnailWidth = settingsPage.ThumbnailWidth;
            operation.ThumbnailHeight = settingsPage.ThumbnailHeight;
            operation.Quality = settingsPage.ImageQuality;
            operation.GalleryTemplate = settingsPage.TemplateName;
            operation.HomepageUrl = settingsPage.HomepageUrl;
            operation.TitleTextColour = settingsPage.TitleColour;
            operation.DescriptionTextColour = settingsPage.DescriptionColour;
            operation.GalleryTextColour = settingsPage.TextColour;
            operation.BackgroundColour = settingsPage.BackgroundColour;
            operation.ExistingMode = extraPage.IfExistingMode;
            operation.ImageWidth = settingsPage.ImageWidth;
            operation.ImageHeight = settingsPage.ImageHeight;
            // Only the chosen destination's fields are set. A local folder leaves the remote
            // server, credentials and connection mode at their defaults, and a remote target
            // leaves LocalFolderPath untouched.
            if (locationPage.IsDestinationLocalFolder == true)
            {
                operation.Location = WebsiteGalleryLocation.LocalFolder;
                operation.LocalFolderPath = locationPage.LocalFolderPath;
            }
            else
            {
                operation.Location = WebsiteGalleryLocation.RemoteFTPFolder;
                operation.RemoteServer = locationPage.FTPServer;
                operation.UserName = locationPage.UserName;
                operation.Password = locationPage.Password;
                operation.RemoteFolderPath = locationPage.RemoteFolderPath;
                // The page's passive checkbox maps to Passive when ticked and to Active otherwise.
                if (locationPage.PassiveMode == true) operation.ConnectionMode = FtpConnectionMode.Passive; else operation.ConnectionMode = FtpConnectionMode.Active;
            }
            
            WorkFlowItem result = new WorkFlowItem(operation);
            pipeline.WorkFlow.Add(result);
            return result;
        }

        public IWorkFlowItem CreateFlickrWorkFlowItem(IPipeline pipeline, EnterFlickrSettingsPage _enterFlickrSettingsPage)
        {
            UploadToFlickr flickrUploadOperation = new UploadToFlickr();
            flickrUploadOperation.EmailAddress = _enterFlickrSettingsPage.LoginID;
            flickrUploadOperation.Password = _enterFlickrSettingsPage.Password;
            flickrUploadOperation.ImageTitle = _enterFlickrSettingsPage.ImageTitle;
            flickrUploadOperation.ImageDescription = _enterFlickrSettingsPage.ImageDescription;
            flickrUploadOperation.VisibleToFamily = _enterFlickrSettingsPage.VisibleToFamily;
            flickrUploadOperation.VisibleToFriends = _enterFlickrSettingsPage.VisibleToFriends;
            flickrUploadOperation.VisibleToPublic = _enterFlickrSettingsPage.VisibleToPublic;
            // The quality of 80 and the white matte are fixed and do not come from the settings
            // page.
            flickrUploadOperation.JpegQuality = 80;
            flickrUploadOperation.Matte = Color.White;
            flickrUploadOperation.Tags = _enterFlickrSettingsPage.Tags;
            // Uses the same bracketed placeholder style as the save-path templates.
            flickrUploadOperation.UploadAsFileName = "[OriginalFileName]";
            WorkFlowItem result = new WorkFlowItem(flickrUploadOperation);
            pipeline.WorkFlow.Add(result);
            return result;
        }

        /// <summary>
        /// The result is a plain concatenation of folder, file name and extension. With no custom
        /// options on any page it is
        /// "[OriginalFolderPath][OriginalFilenameNoExt][OriginalFileExt]".
        /// </summary>
        public string MakeSavePath(EnterSaveFolderSettingsPage folderPage, EnterSaveFileSettingsPage filenamePage, EnterSaveFormatSettingsPage formatPage)
        {
            return MakeFolderPath(folderPage) + MakeFilename(filenamePage) + MakeFileExtension(formatPage);
        }
        #endregion

        #region private methods
        private string MakeFolderPath(EnterSaveFolderSettingsPage folderPage)
        {
            if (folderPage.IsCustomFolderPath == true)
            {
                // Only the user-typed folder goes through SafePath. The placeholder is appended
                // afterwards and so is left unchanged.
                string result = FileUtils.SafePath(folderPage.CustomFolderPath);
                if (folderPage.MaintainFolderStructure == true)
                {
                    result += "[OriginalSubFolderPath]";
                }
                return result;
            }
            else
            {
                return "[OriginalFolderPath]";
            }
        }

        /// <summary>
        /// Parts are joined in the fixed order Prefix, original name, MidText, number, Suffix.
        /// Prefix "img_" with the number on, empty MidText and Suffix "_web" gives
        /// "img_[ImageNumberPadded]_web".
        /// </summary>
        private string MakeFilename(EnterSaveFileSettingsPage filenamePage)
        {
            if (filenamePage.IsCustomFilename == true)
            {
                string result = filenamePage.Prefix;
                if (filenamePage.IncludeOriginalFilename == true)
                {
                    result += "[OriginalFilenameNoExt]";
                }
                result += filenamePage.MidText;
                if (filenamePage.IncludeNumber == true)
                {
                    // This placeholder relies on the variable from
                    // CreateSetFileNameNumberWorkFlowItem. Both are gated by the same
                    // IncludeNumber flag, so they appear together.
                    result += "[ImageNumberPadded]";
                }
                result += filenamePage.Suffix;
                return result;
            }
            else
            {
                return "[OriginalFilenameNoExt]";
            }
        }

        private string MakeFileExtension(EnterSaveFormatSettingsPage formatPage)
        {
            if (formatPage.IsCustomFormat == true)
            {
                // Uses only the first extension listed for the custom format, so that format must
                // list at least one extension.
                return formatPage.CustomFormat.Extensions[0];
            }
            else
            {
                return "[OriginalFileExt]";
            }
        }
        #endregion
    }
}

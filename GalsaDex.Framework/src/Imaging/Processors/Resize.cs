/*
 * Resizes a bitmap to a target box given either in screen units (pixels or a percentage of the
 * source) or in print units converted through a dpi resolution. Apply first works out the box,
 * then derives the final width and height from the resize mode, raising either one to at least 1.
 * It then applies the resize options to decide whether any resizing happens at all. Lanczos,
 * Hermite and Mitchell are handed to ResamplingService, which reports its progress through an
 * event handler, while the other methods draw with GDI+. Crop-fit and pad modes then centre the
 * scaled image on a canvas of the exact box size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.Resampling;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
    [Serializable]
    public class Resize : ImageProcessor, IImageProcessor, IProcessor, IOperation, IDisposable
    {
        #region Local Variables

        /// <summary>
        /// The defaults keep the image at 100 percent of its source size when resizing by screen
        /// units.
        /// </summary>
        private ScreenMeasurement _screenWidth = new ScreenMeasurement(100, ScreenUnits.Percent);
        private ScreenMeasurement _screenHeight = new ScreenMeasurement(100, ScreenUnits.Percent);
        /// <summary>
        /// Print sizes are only used when Type is Print; they are converted to inches and
        /// multiplied by _resolutionDpi.
        /// </summary>
        private PrintMeasurement _printWidth = new PrintMeasurement(10.0f, PrintUnits.Inches);
        private PrintMeasurement _printHeight = new PrintMeasurement(10.0f, PrintUnits.Inches);
        /// <summary>
        /// The setter keeps this value between 1 and 9999.
        /// </summary>
        private int _resolutionDpi = 72;
        private ResizeMode _mode = ResizeMode.BestFit;
        private ResizeMethod _method = ResizeMethod.HighQualityBicubic;
        private ResizeOptions _options = ResizeOptions.AlwaysResize;
        private ResizeType _type = ResizeType.Screen;
        /// <summary>
        /// Fills the part of the canvas that the image does not cover in BestFitAndPad mode; in
        /// CropFit mode the image may not cover the canvas either, and the gap gets this colour
        /// too.
        /// </summary>
        private Color _background = Color.White;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Resize"/> class.
        /// </summary>
        public Resize()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Resize"/> class.
        /// </summary>
        /// <param name="screenWidth">Width of the screen.</param>
        /// <param name="screenHeight">Height of the screen.</param>
        /// <param name="mode">The mode.</param>
        /// <param name="method">The method.</param>
        public Resize(ScreenMeasurement screenWidth, ScreenMeasurement screenHeight, ResizeMode mode, ResizeMethod method)
        {
            // Screen-unit constructor; the caller chooses the fitting mode.
            this.ScreenWidth = screenWidth;
            this.ScreenHeight = screenHeight;
            this.Mode = mode;
            this.Method = method;
            this.Type = ResizeType.Screen;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Resize"/> class.
        /// </summary>
        /// <param name="width">The width, in pixels, of the desired image.</param>
        /// <param name="height">The height, in pixels, of the desired image.</param>
        /// <param name="method">The method used to resize the image.</param>
        public Resize(int width, int height, ResizeMethod method)
        {
            // Pixel constructor: Exact mode makes the output exactly width by height, with no
            // aspect-ratio preservation.
            this.ScreenWidth = new ScreenMeasurement(width, ScreenUnits.Pixels);
            this.ScreenHeight = new ScreenMeasurement(height, ScreenUnits.Pixels);
            this.Mode = ResizeMode.Exact;
            this.Method = method;
            this.Type = ResizeType.Screen;
        }
        #endregion

        #region Properties

        #region IImageProcessor Members

        /// <summary>
        /// Gets the name of the image processor.
        /// </summary>
        /// <returns></returns>
		[PropertyInfo( "Name", "The name of this image procesing action.", "Standard", null )]
		public string Name
		{
			get
			{
				return "Resize";
			}
		}

        /// <summary>
        /// Gets a description of what the image processor does.
        /// </summary>
        /// <returns></returns>
		[PropertyInfo( "Description", "A description of what this image procesing action will do.", "Standard", null )]
		public string Description
		{
			get
			{
				return "This action will adjust the size of the image by either enlarging or reducing it.";
			}
		}

        /// <summary>
        /// Gets a proposed category path of this image processor
        /// </summary>
        /// <returns></returns>
		[PropertyInfo( "Category Path", "A suggested category of this image processing action.", "Standard", null )]
		public string CategoryPath
		{
			get
			{
				return "Size";
			}
		}
        #endregion

        #region Standard

        /// <summary>
        /// Selects which pair of settings Apply reads: the ScreenWidth and ScreenHeight pair, or
        /// the PrintWidth and PrintHeight pair at ResolutionDpi.
        /// </summary>
        [PropertyInfo( typeof(Resize), "Resize Type", "Should the image be resized using screen or print size settings?", "Basic Settings", typeof( ResizeTypeConverter), typeof( ResizeTypeDependency) , 1)]
        public ResizeType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Hermite, Lanczos and Mitchell go through ResamplingService; every other value is drawn
        /// by GDI+ with the matching interpolation mode.
        /// </summary>
        [PropertyInfo( typeof(Resize), "Resize Method", "Determines the method that is used to resize the image. This settings affects the quality of the resized image.", "Basic Settings", typeof( ResizeMethodConverter), 2)]
        public ResizeMethod Method
        {
            get
            {
                return _method;
            }
            set
            {
                _method = value;
            }
        }

        /// <summary>
        /// Setting the mode involves no validation; Apply treats any value it does not list as
        /// leaving the size at 0 by 0, which then becomes 1 by 1.
        /// </summary>
        [PropertyInfo( typeof(Resize), "Resize Mode", "Determines how the image should be resized, either best fit, crop fit, exact, fixed width or fixed height.", "Basic Settings", typeof( ResizeModeConverter), typeof( ResizeModeDependency) , 3)]
        public ResizeMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
            }
        }

        /// <summary>
        /// Values other than the two Only options resize unconditionally.
        /// </summary>
        [PropertyInfo( typeof(Resize), "Resize Options", "When should the image be resized? Should the image be resized no matter how big it currently is, or only if it is too big or too small.", "Basic Settings", typeof( ResizeOptionsConverter), 4)]
        public ResizeOptions Options
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }

        [PropertyInfo( typeof(Resize), "Background Colour", "The colour of the newly exposed canvas when using Best Fit with Padding.", "Basic Settings", null, 5)]
        public Color BackgroundColour
        {
            get
            {
                return _background;
            }
            set
            {
                _background = value;
            }
        }

        #endregion

        #region Screen

        /// <summary>
        /// ScreenWidth and ScreenHeight are stored without any range check.
        /// </summary>
        [PropertyInfo( typeof(Resize), "Screen Width", "The width of the new image if resizing by screen type. The width must be between 1 and 30000.", "Screen Resize Settings", null, 6, 1, 30000, 1.0)]
        public ScreenMeasurement ScreenWidth
        {
            get
            {
                return _screenWidth;
            }
            set
            {
                _screenWidth = value;
            }
        }

        [PropertyInfo( typeof(Resize), "Screen Height", "The height of the new image if resizing by screen type. The height must be between 1 and 30000.", "Screen Resize Settings", null, 7, 1, 30000, 1.0)]
        public ScreenMeasurement ScreenHeight
        {
            get
            {
                return _screenHeight;
            }
            set
            {
                _screenHeight = value;
            }
        }
        #endregion

        #region Print

        [PropertyInfo( typeof(Resize), "Print Width", "The width of the new image if resizing by Print type. The width must be between 1 and 30000.", "Print Resize Settings", null, 8, 1, 30000, 0.5)]
        public PrintMeasurement PrintWidth
        {
            get
            {
                return _printWidth;
            }
            set
            {
                _printWidth = value;
            }
        }

        [PropertyInfo( typeof(Resize), "Print Height", "The height of the new image if resizing by Print type. The height must be between 1 and 30000.", "Print Resize Settings", null, 9, 1, 30000, 0.5)]
        public PrintMeasurement PrintHeight
        {
            get
            {
                return _printHeight;
            }
            set
            {
                _printHeight = value;
            }
        }

        [PropertyInfo( typeof(Resize), "Resolution", "When resizing using print settings, this is the dpi resolution to use between 1 and 9999.", "Print Resize Settings", null, 10, 1, 9999, 1.0, "dpi" )]
        public int ResolutionDpi
        {
            get
            {
                return _resolutionDpi;
            }
            set
            {
                // Both bounds are inclusive; the value 0 would make every print size 0 pixels.
                if ( value < 1 || value > 9999)
                {
                    throw new InvalidPropertyValueException( "The resolution value '" + value.ToString() + "' is invalid, it must be a number between 1 and 9999.", this );
                }
                _resolutionDpi = value;
            }
        }
        #endregion
        #endregion

        #region Methods

        #region IImageProcessor
        public void PreProcessing()
        {
        }

        /// <summary>
        /// Resizes the specified bitmap.
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        /// <param name="region">The region.</param>
        /// <returns></returns>
        public override Bitmap Apply( Bitmap bitmap, Region region )
        {
            // Resets any previous stop request; the resize itself is not interrupted by the flag.
            _stopping = false;
            this.PercentageChanged(0);
            this.MessageChanged("Preparing image...");

            int newWidth = 0;
            int newHeight = 0;

            int bW = bitmap.Width;
            int bH = bitmap.Height;

            int width = 0;
            int height = 0;

            // Percent example: a source width of 800 at 50 percent gives 800 / 100 × 50 = 400.
            // Pixel units use Value directly. For a type that is neither Screen nor Print, the box
            // stays 0 by 0.
            if(_type == ResizeType.Screen)
            {
                width = this._screenWidth.Value;
                height = this._screenHeight.Value;

                if(_screenWidth.Unit == ScreenUnits.Percent)
                    width = (int)Math.Round((float)bW/100*(float)_screenWidth.Value);
                if(_screenHeight.Unit == ScreenUnits.Percent)
                    height = (int)Math.Round((float)bH/100*(float)_screenHeight.Value);
            }

            else if(_type == ResizeType.Print)
            {
                // Print example: 4 inches at 300 dpi gives a box dimension of 1200 pixels.
                float widthInInches = PrintMeasurement.ConvertPrintMeasuementToInches(this._printWidth);
                float heightInInches = PrintMeasurement.ConvertPrintMeasuementToInches(this._printHeight);

                width = (int)Math.Round(widthInInches * _resolutionDpi);
                height = (int)Math.Round(heightInInches * _resolutionDpi);
            }

            //ResizeMode.BestFit is default

            if(_mode == ResizeMode.Exact)
            {
                // Exact mode may stretch the image, because the source aspect ratio is ignored.
                newWidth = width;
                newHeight = height;
            }

            else if(_mode == ResizeMode.FixedWidth)
            {
                // For a source of 800 by 600 and a width of 400, the scale is 50 percent and the
                // height becomes 300; the box height is ignored.
                float percent = (float)width/(float)bW*100.0f;
                newWidth = width;
                newHeight = (int)Math.Round(bH/100.0f*percent);
            }

            else if(_mode == ResizeMode.FixedHeight)
            {
                // The mirror of FixedWidth: the box width is ignored and the width follows the
                // source aspect ratio.
                float percent = (float)height/(float)bH*100.0f;
                newHeight = height;
                newWidth = (int)Math.Round(bW/100.0f*percent);
            }

            else if(_mode == ResizeMode.BestFit || _mode == ResizeMode.BestFitAndPad)
            {
                // Fits the whole image inside the box. For a source of 800 by 600, a 400 by 400
                // box gives 400 by 300, while a 400 by 200 box overflows in height (300 > 200) and
                // so gives 267 by 200.
                newHeight = FitWidth(bW, bH, width);
                if(newHeight > height)
                {
                    newWidth = FitHeight(bW, bH, height);
                    newHeight = height;
                }
                else
                    newWidth = width;
            }

            else if(_mode == ResizeMode.CropFit)
            {
                // Covers the whole box instead: an 800 by 600 source in a 400 by 400 box becomes
                // 533 by 400, which is later cropped to the box.
                newHeight = FitWidth(bW, bH, width);
                if(newHeight < height)
                {
                    newWidth = FitHeight(bW, bH, height);
                    newHeight = height;
                }
                else
                    newWidth = width;
            }

            // Guarantees a valid bitmap size even when the box is 0 or rounding reaches 0.
            if(newWidth < 1)
                newWidth = 1;
            if(newHeight < 1)
                newHeight = 1;

            bool resize = false;
            // Both dimensions must be smaller than the target to count as too small; an image only
            // narrower than the target is left alone.
            if(_options == ResizeOptions.OnlyResizeIfTooSmall)
            {
                if(bW < newWidth && bH < newHeight)
                    resize = true;
            }
            else if(_options == ResizeOptions.OnlyResizeIfTooBig)
            {
                // Likewise, both dimensions must exceed the target before an image counts as too
                // big.
                if(bW > newWidth && bH > newHeight)
                    resize = true;                    
            }
            else
                resize = true;

            // An image already at the target size is never resized; in crop-fit and pad modes this
            // also skips the canvas step.
            if(bW == newWidth && bH == newHeight)
                resize = false;

            Bitmap resizedBitmap = null;

            if(resize)
            {
                this.MessageChanged("Resizing image...");
                if(_method == ResizeMethod.Hermite || _method == ResizeMethod.Lanczos || _method == ResizeMethod.Mitchell)
                {
                    // The byte selects ResamplingService's filter: 2 for Hermite, 6 for Mitchell,
                    // and 12 for the remaining choice, Lanczos.
                    byte resizeType = 12;
                    if(_method == ResizeMethod.Hermite)
                        resizeType = 2;
                    if(_method == ResizeMethod.Mitchell)
                        resizeType = 6;

                    ResamplingService r = new ResamplingService(bitmap, resizeType);
                    // Forwards the resampler's progress as this processor's percentage.
                    r.PercentProcessedChanged += resampling_PercentProcessedChanged;

                    r.Resample(newWidth, newHeight);
                    resizedBitmap = r.Output;
                    ExifProperties.CopyImageProperties(bitmap, resizedBitmap);

                }
                else
                {

                    // GDI+ cannot create a Graphics on an indexed pixel format, so indexed sources
                    // are drawn onto 32-bit ARGB; other formats are kept.
                    resizedBitmap = new Bitmap(newWidth, newHeight, ((bitmap.PixelFormat & PixelFormat.Indexed) != 0) ? PixelFormat.Format32bppArgb : bitmap.PixelFormat);
                    ExifProperties.CopyImageProperties(bitmap, resizedBitmap);
                    Graphics g = Graphics.FromImage(resizedBitmap);
                    // Clears the new bitmap to transparent so that pixels not touched by the draw
                    // stay transparent.
                    g.Clear(Color.Transparent);
                    // Methods that are not listed keep the Graphics defaults.
                    switch(_method)
                    {
                        case ResizeMethod.HighQualityBicubic:
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            break;
                        case ResizeMethod.HighQualityBilinear:
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            break;
                        case ResizeMethod.NearestNeighbour:
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                            break;
                        case ResizeMethod.NormalBicubic:
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;
                            break;
                        case ResizeMethod.NormalBilinear:
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                            break;
                    }

                    ImageAttributes ia = new ImageAttributes();
                    // TileFlipXY mirrors the source beyond its edges, so interpolation near the
                    // borders samples real pixels and does not produce a faint light or
                    // transparent edge.
                    ia.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    g.DrawImage(bitmap, new Rectangle(0, 0, newWidth, newHeight), 0, 0, bW, bH, GraphicsUnit.Pixel, ia);
                    ia.Dispose();

                    g.Dispose();
                }

                // Centres the scaled image on a canvas of exactly width by height. A negative
                // offset crops: a 533-pixel-wide image on a 400-pixel canvas gives x =
                // Math.Round(-66.5) = -66.
                if(_mode == ResizeMode.CropFit || _mode == ResizeMode.BestFitAndPad)
                {

                    ImageAttributes ia = new ImageAttributes();
                    ia.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    int x = (int)Math.Round( (float)(width - newWidth)  / 2.0f );
                    int y = (int)Math.Round( (float)(height - newHeight) / 2.0f );

                    // The intermediate bitmap is drawn onto this canvas and then disposed, and the
                    // canvas takes its place as the result.
                    Bitmap b = new Bitmap(width, height, ((bitmap.PixelFormat & PixelFormat.Indexed) != 0) ? PixelFormat.Format32bppArgb : bitmap.PixelFormat);
                    ExifProperties.CopyImageProperties(bitmap, b);
                    Graphics g = Graphics.FromImage(b);
                    // In pad mode the margins get the background colour; for the example 400 by
                    // 300 in a 400 by 400 box, y is 50.
                    g.Clear( _background );
                    g.DrawImage(resizedBitmap, new Rectangle(x, y, newWidth, newHeight), 0, 0, newWidth, newHeight, GraphicsUnit.Pixel, ia);
                    ia.Dispose();
                    g.Dispose();
                    resizedBitmap.Dispose();
                    resizedBitmap = b;
                }
            }

            else
            {
                // When no resize happens, a formatted copy is returned in place of the caller's
                // bitmap.
                resizedBitmap = this.CopyAndFormatBitmap(bitmap);
                MessageChanged("Resizing skipped");
            }

            MessageChanged("Resize complete");
            this.PercentageChanged(100);

            return resizedBitmap;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Relays the resampler's percentage into the processor's progress reporting.
        /// </summary>
        void resampling_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
        {
            PercentageChanged( e.Percentage );
        }

        /// <summary>
        /// Fits the width.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="boxWidth">Width of the box.</param>
        /// <returns></returns>
        private int FitWidth(int width, int height, int boxWidth)
        {
            // Returns the height that keeps the aspect ratio at the box width: FitWidth(800, 600,
            // 400) gives 600 / 100 × 50 = 300.
            float percent = ((float)boxWidth / (float)width) * 100.0f;
            return (int)Math.Round((height / 100.0f) * percent);
        }

        /// <summary>
        /// Fits the height.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="boxHeight">Height of the box.</param>
        /// <returns></returns>
        private int FitHeight(int width, int height, int boxHeight)
        {
            // Returns the width that keeps the aspect ratio at the box height: FitHeight(800, 600,
            // 200) gives 8 × 33.33 = 266.67, rounded to 267.
            float percent = ((float)boxHeight / (float)height) * 100.0f;
            return (int)Math.Round(( width / 100.0f ) * percent);
        }

        #endregion

        #endregion
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
        #region IProcessor Members

        public void PostProcessing()
        {
        }

        public bool IsValid()
        {
            // No validation is performed here; only ResolutionDpi is checked, in its setter.
            return true;
        }

        public void Initialise()
        {
        }

        #endregion

        /// <summary>
        /// Adds some additional image pprocessor specific variables to the current list.
        /// </summary>
        public void AddCustomVariables()
        {
            // Adds no variables, so the shared variable list is left as it is.
            if(_variables != null)
            {
            }
        }
    }
}

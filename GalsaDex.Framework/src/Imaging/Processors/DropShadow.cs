/*
 * Adds a drop shadow to a bitmap by enlarging the canvas, painting a shadow shape on a background
 * fill, optionally blurring it, and drawing the source image on top. Apply first sizes the new
 * canvas from Position, the two offsets and BlurLevel, then chooses the shadow origin (sd) and the
 * image origin (dst) and gathers the strips around the image into maskRegion. Depending on Mode,
 * the shadow is either a solid rectangle the size of the image or the output of a
 * TransparencyMask. The two progress handlers merge the mask and blur steps into a single 0–100
 * range.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Converters;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Imaging.Converters;

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// All range checks live in the property setters, so any value that reaches Apply has already
    /// been validated.
    /// </summary>
    [Serializable]
    public class DropShadow : ImageProcessor, IImageProcessor
    {
        #region Fields

        /// <summary>
        /// By default the shadow is black, 10 pixels right and 10 pixels down, on a transparent
        /// background, with no blur.
        /// </summary>
        private Color _shadow = Color.Black;
        private Color _background = Color.Transparent;
        private int _horizontalOffSet = 10;
        private int _verticalOffSet = 10;
        private ContentAlignment _position = ContentAlignment.BottomRight;
        private int _blurLevel = 0;
        private DropShadowMode _mode = DropShadowMode.UseImageBounds;

        #endregion Fields

        #region Constructors

        public DropShadow()
        {

        }

        /// <summary>
        /// Assigns through the properties, not the fields, so a negative offset or a blur level
        /// outside 0 to 5 throws InvalidPropertyValueException here as well.
        /// </summary>
        public DropShadow(Color shadow,Color background,int horizontalOffSet,int verticalOffSet,ContentAlignment position,int blurLevel, DropShadowMode mode)
        {
            Shadow = shadow;
            Background = background;
            HorizontalOffSet = horizontalOffSet;
            VerticalOffSet = verticalOffSet;
            Position = position;
            BlurLevel = blurLevel;
            Mode = mode;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Name, Description and CategoryPath return fixed strings; only the settings below change
        /// the output.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
        public string Name
        {
            get { return "Drop Shadow"; }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
        public string Description
        {
            get
            {
                return "Adds a drop shadow to the image";
            }
        }

        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
        public string CategoryPath
        {
            get
            {
                return "Effects";
            }
        }

        /// <summary>
        /// Apply clears the whole enlarged canvas to this colour first, so it shows wherever
        /// neither the shadow nor the image lands.
        /// </summary>
        [PropertyInfo("Background", "The colour of the newly exposed background once the shadow has been added.", "Basic Settings",null,0)]
        public Color Background
        {
            get { return _background; }
            set { _background = value; }
        }

        [PropertyInfo("Shadow", "The colour of the drop shadow.", "Basic Settings", null, 1)]
        public Color Shadow
        {
            get { return _shadow; }
            set { _shadow= value; }
        }

        [PropertyInfo("Horizontal OffSet", "The distance in pixel to offset the shadow horizontally. Valid values are whole numbers greater than or equal to zero.", "Basic Settings", null, 2, 0, int.MaxValue, 1, "pixels_lowercase")]
        public int HorizontalOffSet
        {
            get { return _horizontalOffSet; }
            set 
            {
                // Zero is accepted; with the default BottomRight position, zero offsets put the
                // shadow exactly under the image.
                if (value < 0)
                    throw new Framework.WorkFlowManagement.Exceptions.InvalidPropertyValueException("The horizontal off set value '" + value.ToString() + "' is invalid, it must be a whole number greater than or equal to zero.", this);

                _horizontalOffSet = value;
            }
        }

        [PropertyInfo("Vertical OffSet", "The distance in pixel to offset the shadow vertically. Valid values are whole numbers greater than or equal to zero.", "Basic Settings", null, 3, 0, int.MaxValue, 1, "pixels_lowercase")]
        public int VerticalOffSet
        {
            get { return _verticalOffSet; }
            set
            {
                if (value < 0)
                    throw new Framework.WorkFlowManagement.Exceptions.InvalidPropertyValueException("The vertical off set value '" + value.ToString() + "' is invalid, it must be a whole number greater than or equal to zero.", this);

                _verticalOffSet = value;
            }
        }

        /// <summary>
        /// Apply handles every ContentAlignment value; a centred position ignores the offset on its
        /// centred axis, so TopCenter ignores HorizontalOffSet and MiddleCenter ignores both
        /// offsets.
        /// </summary>
        [PropertyInfo("Position", "The position of the shadow relative to the image.", "Basic Settings", typeof(ContentAlignmentConverter), 5)]
        public ContentAlignment Position
        {
            get { return _position; }
            set { _position = value; }
        }

        [PropertyInfo("Mode", "The method of generating the drop shadow.", "Basic Settings", typeof(DropShadowModeConverter))]
        public DropShadowMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// The level is passed to the Blur constructor and also sets the extra margin added to the
        /// canvas for the blur to spread into.
        /// </summary>
        [PropertyInfo("Blur Level", "The level of blurring to apply to the shadow. Valid values are between 0 and 5.", "Basic Settings", null, 6,0,5,1)]
        public int BlurLevel
        {
            get { return _blurLevel; }
            set
            {
                if (value < 0 || value > 5)
                    throw new Framework.WorkFlowManagement.Exceptions.InvalidPropertyValueException("The blur level value '" + value.ToString() + "' is invalid, it must be a whole number between 0 and 5.", this);

                _blurLevel = value;
            }
        }

        #endregion Properties

        #region Methods        

        public override Bitmap Apply(Bitmap bitmap, Region region)
        {
            // Resets _stopping and reports 0% before any work, so a reused processor starts each
            // run from a clean state.
            _stopping = false;
            this.PercentageChanged(0);
            //Clone the original
            base.MessageChanged("Preparing image...");
            Bitmap finalBitmap = null;
            // Works on a copy, so the caller's bitmap is only read; the copy b is disposed near
            // the end.
            Bitmap b = CopyAndFormatBitmap(bitmap);
            int w = b.Width;
            int h = b.Height;
            int newWidth = w;
            int newHeight = h;

            //Determine new size first
            if (_position == ContentAlignment.MiddleCenter)
            {
                // For a centred shadow the offsets are ignored and the canvas grows by BlurLevel
                // on every side; for example, 100×80 with blur 2 becomes 104×84.
                newWidth = w + (_blurLevel * 2);
                newHeight = h + (_blurLevel * 2);
            }
            else if (_position == ContentAlignment.BottomCenter || _position == ContentAlignment.TopCenter)
            {
                // For top or bottom centre the width grows by the blur margin on both sides, and
                // the height grows by the vertical offset plus one blur margin.
                newWidth = w + (_blurLevel * 2);
                newHeight = h + _verticalOffSet + _blurLevel;
            }
            else if (_position == ContentAlignment.MiddleLeft || _position == ContentAlignment.MiddleRight)
            {
                newWidth = w + _horizontalOffSet + _blurLevel;
                newHeight = h + (_blurLevel * 2);
            }
            else
            {
                // The four corners land here; for example, 100×80 with offsets of 10 and blur 2
                // becomes 112×92.
                newWidth = w + _horizontalOffSet + _blurLevel;
                newHeight = h + _verticalOffSet + _blurLevel;
            }

            finalBitmap = new Bitmap(newWidth, newHeight, b.PixelFormat);
            
            //Transfer the image properties from the source image to our output image.
            ExifProperties.CopyImageProperties(bitmap, finalBitmap);            

            //Draw our background
            Graphics g = Graphics.FromImage(finalBitmap);
            // Fills the full canvas, including the strips the image will not cover, with the
            // background colour.
            g.Clear(_background);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The switch overrides both points for each position, and maskRegion collects the
            // bands outside the image area that are handed to Blur.Apply.
            Point sd = new Point(_horizontalOffSet, _verticalOffSet);
            Point dst = new Point(0, 0);
            Region maskRegion = new Region();
            maskRegion.MakeEmpty();
            switch(_position)
            {
                // With offsets of 10 and blur 2, the shadow sits at (2,2) and the image at
                // (12,12), so the image's right edge meets newWidth exactly.
                case ContentAlignment.TopLeft:
                    sd.X = _blurLevel;
                    sd.Y = _blurLevel;
                    dst.X = _horizontalOffSet + _blurLevel;
                    dst.Y = _verticalOffSet + _blurLevel;
                    maskRegion.Union(new Rectangle(0, 0, newWidth, _verticalOffSet + _blurLevel));
                    maskRegion.Union(new Rectangle(0, 0, _horizontalOffSet + _blurLevel, newHeight));
                    break;
                case ContentAlignment.TopCenter:
                    // With w=100 and blur 2, newWidth is 104, so 52 − 50 = 2, which equals the
                    // blur margin; integer division keeps the result whole for odd sizes, such as
                    // 105/2 − 101/2 = 2.
                    sd.X = newWidth / 2 - w / 2;
                    sd.Y = _blurLevel;
                    dst.X = newWidth / 2 - w / 2;
                    dst.Y = _verticalOffSet + _blurLevel;
                    maskRegion.Union(new Rectangle(0, 0, _blurLevel,newHeight));
                    maskRegion.Union(new Rectangle(_blurLevel + w, 0, _blurLevel, newHeight));
                    maskRegion.Union(new Rectangle(0, 0, newWidth, _verticalOffSet + _blurLevel));
                    break;
                case ContentAlignment.TopRight:
                    // The shadow shifts right by the offset, while the image stays at the left
                    // edge and moves down below the top band.
                    sd.X = _horizontalOffSet ;
                    sd.Y = _blurLevel;
                    dst.X = 0;
                    dst.Y = _verticalOffSet + _blurLevel;
                    maskRegion.Union(new Rectangle(0, 0, newWidth, _verticalOffSet + _blurLevel));
                    maskRegion.Union(new Rectangle(w, 0, _horizontalOffSet + _blurLevel, newHeight));
                    break;
                case ContentAlignment.MiddleLeft:
                    sd.X = sd.X = _blurLevel;
                    // Vertically centred, this gives the blur margin, while horizontally the
                    // shadow sits left of the image by the offset.
                    sd.Y = newHeight / 2 - h / 2;
                    dst.X = _horizontalOffSet + _blurLevel;
                    dst.Y = newHeight / 2 - h / 2;
                    maskRegion.Union(new Rectangle(0, 0, newWidth, _blurLevel));
                    maskRegion.Union(new Rectangle(0, 0, _horizontalOffSet + _blurLevel, newHeight));
                    maskRegion.Union(new Rectangle(0, _blurLevel + h, newWidth, _blurLevel));
                    break;
                case ContentAlignment.MiddleCenter:
                    // Both points reduce to the blur margin, so the shadow lies exactly under the
                    // image and shows only where the blur spreads it.
                    sd.X = newWidth / 2 - w / 2;
                    sd.Y = newHeight / 2 - h / 2;
                    dst.X = newWidth / 2 - w / 2;
                    dst.Y = newHeight / 2 - h / 2;
                    maskRegion.Union(new Rectangle(0, 0, newWidth, _blurLevel));
                    maskRegion.Union(new Rectangle(0, 0, _blurLevel, newHeight));
                    maskRegion.Union(new Rectangle(_blurLevel + w, 0, _blurLevel, newHeight));
                    maskRegion.Union(new Rectangle(0, _blurLevel + h, newWidth, _blurLevel));
                    break;
                case ContentAlignment.MiddleRight:
                    // The image stays at the left edge, and the shadow shifts right by the offset
                    // into the right band starting at x=w.
                    sd.X = sd.X = _horizontalOffSet;
                    sd.Y = newHeight / 2 - h / 2;
                    dst.X = 0;
                    dst.Y = newHeight / 2 - h / 2;
                    maskRegion.Union(new Rectangle(0, 0, newWidth, _blurLevel));
                    maskRegion.Union(new Rectangle(w, 0, _horizontalOffSet + _blurLevel, newHeight));
                    maskRegion.Union(new Rectangle(0, _blurLevel + h, newWidth, _blurLevel));
                    break;
                case ContentAlignment.BottomLeft:
                    // The shadow moves down by the vertical offset, while the image is pushed
                    // right and stays at the top.
                    sd.X = _blurLevel;
                    sd.Y =_verticalOffSet;
                    dst.X = _horizontalOffSet + _blurLevel;
                    dst.Y = 0;
                    maskRegion.Union(new Rectangle(0, 0, _horizontalOffSet + _blurLevel, newHeight));
                    maskRegion.Union(new Rectangle(0, h, newWidth, _verticalOffSet + _blurLevel));
                    break;
                case ContentAlignment.BottomCenter:
                    // The shadow and image share the same centred X, so only the vertical offset
                    // shows below the image.
                    sd.X = newWidth / 2 - w / 2;
                    sd.Y = _verticalOffSet;
                    dst.X = newWidth / 2 - w / 2;
                    dst.Y = 0;
                    maskRegion.Union(new Rectangle(0, 0, _blurLevel, newHeight));
                    maskRegion.Union(new Rectangle(_blurLevel + w, 0, _blurLevel, newHeight));
                    maskRegion.Union(new Rectangle(0, h, newWidth, _verticalOffSet + _blurLevel));
                    break;
                case ContentAlignment.BottomRight:
                    // The image stays at the origin and the shadow sits at (offset, offset); the
                    // mask bands are the right strip from x=w and the bottom strip from y=h.
                    sd.X = _horizontalOffSet;
                    sd.Y = _verticalOffSet;
                    dst.X = 0;
                    dst.Y = 0;
                    maskRegion.Union(new Rectangle(w, 0, _horizontalOffSet+_blurLevel, newHeight));
                    maskRegion.Union(new Rectangle(0, h, newWidth, _verticalOffSet + _blurLevel));
                    break;
            }

            base.MessageChanged("Applying the drop shadow...");

            if(_mode == DropShadowMode.UseImageBounds)
            {
                // A plain w×h rectangle, so any transparent areas of the image still get shadow
                // behind them.
                g.FillRectangle(new SolidBrush(_shadow), sd.X, sd.Y, w, h);
            }
            else //Use transparency
            {
                // The mask is built from the shadow colour and applied to the working copy; its
                // result is drawn at the shadow origin at its own size and then disposed.
                TransparencyMask mask = new TransparencyMask(_shadow);                
                mask.PercentProcessedChanged += new PercentProcessedChangedHandler(transparencyMask_PercentProcessedChanged);
                Bitmap maskedBitmap = mask.Apply(b);

                g.DrawImage(maskedBitmap,sd.X,sd.Y, maskedBitmap.Width,maskedBitmap.Height);
                maskedBitmap.Dispose();
                maskedBitmap = null;                

                // In this mode the strips from the switch are discarded, and the blur region
                // becomes the whole canvas.
                maskRegion.MakeEmpty();
                maskRegion.Union(new Rectangle(0, 0, newWidth, newHeight));
            }

            if(_blurLevel > 0)
            {
                // The Graphics is released before blurring because its target bitmap is disposed
                // and replaced by Blur's result.
                g.Dispose();
                g = null;
                Blur blur = new Blur(_blurLevel);
                blur.PercentProcessedChanged += new PercentProcessedChangedHandler(blur_PercentProcessedChanged);
                Bitmap blurredBitmap = blur.Apply(finalBitmap, maskRegion);
                finalBitmap.Dispose();
                finalBitmap = blurredBitmap;
                // The new Graphics targets the blurred bitmap, so the image drawn next is not
                // blurred and stays sharp over the softened shadow.
                g = Graphics.FromImage(finalBitmap);
            }

            //Draw the image with the offset supplied
            g.DrawImage(b, dst.X, dst.Y,w,h);
            g.Dispose();

            // The working copy is disposed only after its final draw, once nothing reads it any
            // more.
            b.Dispose();
            base.MessageChanged("Drop shadow complete");
            this.PercentageChanged(100);

            return finalBitmap;
        }

        /// <summary>
        /// In UseImageBounds mode only the blur reports progress, so 0–100 passes straight through;
        /// in transparency mode it fills the upper half, so 37 becomes 37/2f = 18.5, which
        /// Math.Round takes to the even 18, and 68 is reported.
        /// </summary>
        void blur_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
        {
             if(_mode == DropShadowMode.UseImageBounds)
                  base.PercentageChanged(e.Percentage);
             else
             {
                  int percentage = (int)Math.Round((double)(e.Percentage / 2f));
                  base.PercentageChanged(50 + percentage);
             }
        }

        /// <summary>
        /// When a blur follows, the mask takes the lower half, so 100 is reported as 50; without a
        /// blur, the mask is the only reporting step and passes its value through.
        /// </summary>
        void transparencyMask_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
        {
            if(_blurLevel > 0)
            {
                int percentage = (int)Math.Round((double)(e.Percentage / 2f));
                PercentageChanged(percentage);
            }
            else
                PercentageChanged(e.Percentage);
        }

        #endregion Methods

        #region IProcessor Members

        public void PreProcessing()
        {
            
        }

        public void Dispose()
        {
            
        }

        public void PostProcessing()
        {
            
        }

        #endregion IProcessor Members

        #region IOperation Members

        /// <summary>
        /// Returns true without checking anything, relying on the setters to have rejected
        /// out-of-range offsets and blur levels.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        public void Initialise()
        {
            
        }

        #endregion IOperation Members

        #region IOperation Members

        public void AddCustomVariables()
        {
            if (_variables != null)
            {
            }
        }

        #endregion
    }

    
}

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// A processor that skews an image either left, right, up or down and by
    /// a specified amount.
    /// </summary>
    [Serializable]
    public class Skew : ImageProcessor, IImageProcessor, IProcessor, IOperation, IDisposable
    {
        private int _skewAmount = 25;
        private Color _background = Color.White;
        private SkewSmoothing _smoothing = SkewSmoothing.None;
        private SkewDirection _direction = SkewDirection.Right;

        


        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Skew()
        {
            
        }

        /// <summary>
        /// Full constructor.
        /// </summary>
        /// <param name="skewAmount">The amount to skew the image in pixels.</param>
        public Skew(int skewAmount,
                    Color background,
                    SkewDirection direction,
                    SkewSmoothing smoothing)
        {
            // Setting values through the properties runs the same validation the grid uses, so an
            // invalid amount throws here.
            this.SkewAmount = skewAmount;
            this.Background = background;
            this.Direction = direction;
            this.Smoothing = smoothing;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the name of this image processor.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
        public string Name
        {
            get { return "Skew"; }
        }

        /// <summary>
        /// Gets a description of what this image processor does.
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
        public string Description
        {
            get { return "Skew your images in the direction you specify and by a given number of pixels."; }
        }

        /// <summary>
        /// Gets the category path for this action, for use in a tree list display.
        /// </summary>
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
        public string CategoryPath
        {
            get { return "Distortion"; }
        }

        /// <summary>
        /// Range metadata for the settings grid: minimum 1, step 1, in pixels.
        /// </summary>
        [PropertyInfo("Skew Amount", "The number of pixels to skew the image by.", "Basic Settings", 
            0, 1d, Int32.MaxValue, 1d, "pixels_lowercase")]
        public int SkewAmount
        {
            get { return _skewAmount; }
            set
            {
                // Zero and negative amounts are rejected; the canvas always grows by at least one
                // pixel.
                if (value < 1)
                {
                    throw new InvalidPropertyValueException(
    "The skew amount value '" + value.ToString() + "' is invalid, it must be a whole number greater than zero.", this);
                }
                _skewAmount = value;
            }
        }

        [PropertyInfo("Background", "The colour of the newly exposed background once the image has been skewed.", "Basic Settings", 1)]
        public Color Background
        {
            get { return _background; }
            set { _background = value; }
        }

        [PropertyInfo("Direction", "The direction in which to skew the image.", "Basic Settings", 2)]
        public SkewDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        [PropertyInfo("Smoothing", "The method of smoothing to use when skewing the image.", "Basic Settings", 3)]
        public SkewSmoothing Smoothing
        {
            get { return _smoothing; }
            set { _smoothing = value; }
        }

        #endregion

        #region IImageProcessor Members

        /// <summary>
        /// This method can do anything prior to processing, but is not
        /// necessary.
        /// </summary>
        public void PreProcessing()
        {
        }

        /// <summary>
        /// This method makes all the changes to the specified bitmap image. This
        /// method assumes that the image was created using a
        /// 32-bit ARGB format.
        /// </summary>
        public override Bitmap Apply(Bitmap bitmap, Region region)
        {
            // Clears any earlier stop request so a run cancelled before can start again from the
            // top.
            _stopping = false;

            this.PercentageChanged(0);
            this.MessageChanged("Processing image...");

            // Works on a formatted copy so the caller's bitmap is left untouched; the copy is
            // disposed once it has been drawn.
            Bitmap bmp = CopyAndFormatBitmap(bitmap);

            int width = bmp.Width;
            int height = bmp.Height;

            int nw = width;
            int nh = height;

            // The canvas grows by the skew amount along one axis only. Left and Right widen it; Up
            // and Down make it taller. For example, 100x50 skewed Right by 25 gives a 125x50
            // canvas.
            if (_direction == SkewDirection.Right || _direction == SkewDirection.Left)
            {
                nw += _skewAmount;
            }
            else
            {
                nh += _skewAmount;
            }

            // This is the returned bitmap, so the caller owns it and must dispose it.
            Bitmap newBmp = new Bitmap(nw, nh, bmp.PixelFormat);
            // Image properties are read from the caller's bitmap, not the working copy.
            GalsaDex.Framework.Imaging.Exif.ExifProperties.CopyImageProperties(bitmap, newBmp);

            Graphics g = Graphics.FromImage(newBmp);
            // Clearing comes before drawing so the triangles left uncovered by the parallelogram
            // take the background colour.
            g.Clear(_background);

            // Any Smoothing value other than Bicubic or Bilinear falls back to nearest neighbour,
            // which gives hard pixel edges.
            if (_smoothing == SkewSmoothing.Bicubic)
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            }
            else if (_smoothing == SkewSmoothing.Bilinear)
            {
                g.InterpolationMode = InterpolationMode.Bilinear;
            }
            else
            {
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
            }

            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            this.PercentageChanged(50);

            // DrawImage takes three points: the destination upper-left, upper-right and lower-left
            // corners. GDI+ infers the fourth corner, which makes the result a parallelogram.
            Point p1 = new Point(0, 0);
            Point p2 = new Point(0, 0);
            Point p3 = new Point(0, 0);

            // For Right, 100x50 by 25 puts the top edge at x 25..125 and the bottom edge at x
            // 0..100.
            if (_direction == SkewDirection.Right)
            {
                p1.X = _skewAmount;
                p1.Y = 0;
                p2.X = nw;
                p2.Y = 0;
                p3.X = 0;
                p3.Y = nh;
            }
            else if (_direction == SkewDirection.Left)
            {
                // For Left, the top edge spans 0..nw-amount and the bottom edge is pushed right by
                // the amount, leaning the other way from Right.
                p1.X = 0;
                p1.Y = 0;
                p2.X = nw - _skewAmount;
                p2.Y = 0;
                p3.X = _skewAmount;
                p3.Y = nh;
            }
            else if (_direction == SkewDirection.Up)
            {
                // For Up, the left edge starts lower by the amount while the right edge stays at
                // the top. With 100x50 by 25, the left edge runs y 25..75 and the right edge runs
                // y 0..50.
                p1.X = 0;
                p1.Y = _skewAmount;
                p2.X = nw;
                p2.Y = 0;
                p3.X = 0;
                p3.Y = nh;
            }
            else if (_direction == SkewDirection.Down)
            {
                // For Down, the right edge drops by the amount and the lower-left corner is pulled
                // up by it, so every column stays the original height.
                p1.X = 0;
                p1.Y = 0;
                p2.X = nw;
                p2.Y = _skewAmount;
                p3.X = 0;
                p3.Y = nh - _skewAmount;
            }

            Point[] points =
                {
                    p1,
                    p2,
                    p3,
                };

            // The source rectangle covers the whole copied image, so nothing is cropped before the
            // skew.
            g.DrawImage(bmp, points, new Rectangle(0, 0, width, height), GraphicsUnit.Pixel);

            g.Dispose();
            bmp.Dispose();

            this.MessageChanged("Skew complete");
            this.PercentageChanged(100);

            return newBmp;
        }

        public void Dispose()
        {
            
        }

        /// <summary>
        /// This method can do anything after processing, but is
        /// not necessary.
        /// </summary>
        public void PostProcessing()
        {
        }

        #endregion

        #region IOperation implementation

        /// <summary>
        /// Checks for valid values for the properties of this operation.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Any initialisation actions required prior to processing being
        /// executed.
        /// </summary>
        public void Initialise()
        {
        }

        /// <summary>
        /// Adds custom variables with values for C# code.
        /// </summary>
        public void AddCustomVariables()
        {
            if (_variables != null)
            {
            }
        }

        #endregion
    }
}

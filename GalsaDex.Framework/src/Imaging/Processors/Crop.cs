/*
 * Crops a bitmap without resampling by working out an output size and a negative drawing offset,
 * then drawing the whole source into a new, smaller bitmap. In CropByAmount mode, each edge is
 * trimmed by a pixel or percentage amount. In the other mode, a fixed-size box is cut out, and its
 * position comes from the inherited margins and alignment (ConvertMarginsToCoordinates and
 * GetObjectsTopLeftPosition). Property setters reject negative edge amounts and box sizes below 1,
 * and Apply clamps the computed sizes again. Progress is reported at 0, 50 and 100 percent through
 * the base class's PercentageChanged and MessageChanged.
 */
using System;
using System.Drawing;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement;

namespace GalsaDex.Framework.Imaging.Processors
{    
    [Serializable]
    public class Crop : ProcessorUsingMarginsAndAlignment, IImageProcessor
    {
        #region Private Variables

        /// <summary>
        /// Crops by amount by default. With every edge amount at 0 pixels, the output has the same
        /// size as the input.
        /// </summary>
        private CropMode _mode = CropMode.CropByAmount;
        /// <summary>
        /// The crop box defaults to 100 percent of each side, so switching to box mode without
        /// setting a size keeps the whole image.
        /// </summary>
        private ScreenMeasurement _cropBoxWidth = new ScreenMeasurement(100, ScreenUnits.Percent);
        private ScreenMeasurement _cropBoxHeight = new ScreenMeasurement(100, ScreenUnits.Percent);
        private ScreenMeasurement _cropTop = new ScreenMeasurement(0, ScreenUnits.Pixels);
        private ScreenMeasurement _cropBottom = new ScreenMeasurement(0, ScreenUnits.Pixels);
        private ScreenMeasurement _cropLeft = new ScreenMeasurement(0, ScreenUnits.Pixels);
        private ScreenMeasurement _cropRight = new ScreenMeasurement(0, ScreenUnits.Pixels);

        #endregion

        #region Constructors
        
        public Crop() :  base()
        {
            
        }

        /// <summary>
        /// Routes every argument through its property setter, so an out-of-range box size or edge
        /// amount throws InvalidPropertyValueException here rather than during Apply. The edge
        /// parameters come in the order left, right, top, bottom.
        /// </summary>
        public Crop(CropMode mode, ScreenMeasurement cropBoxWidth, ScreenMeasurement cropBoxHeight, ScreenMeasurement cropLeft, ScreenMeasurement cropRight, ScreenMeasurement cropTop, ScreenMeasurement cropBottom, ContentAlignment position, ScreenMeasurement leftMargin, ScreenMeasurement rightMargin, ScreenMeasurement topMargin, ScreenMeasurement bottomMargin) : this()
        {
            Mode = mode;
            CropBoxWidth = cropBoxWidth;
            CropBoxHeight = cropBoxHeight;
            CropTop = cropTop;
            CropBottom = cropBottom;
            CropLeft = cropLeft;
            CropRight = cropRight;
            Position = position;
            LeftMargin = leftMargin;
            RightMargin = rightMargin;
            TopMargin = topMargin;
            BottomMargin = bottomMargin;
        }

        #endregion

        #region Interface Properties

        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        public string Name
        {
            get { return _gu.GetText("Crop"); }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public string Description
        {
   			get { return _gu.GetText("Removes parts of the image to a smaller size without resampling."); }
        }

        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public string CategoryPath
        {
            get { return _gu.GetText("Size"); }
        }

        #endregion

        #region Processor Specific Properties

        [PropertyInfo(typeof(Crop), "Mode", "How the image should be cropped.", "Basic Settings", typeof(CropModeConverter), typeof(CropModeDependency), 0)]
        public CropMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        [PropertyInfo(typeof(Crop), "Crop Box Width", "The width of the box to crop to", "Crop To Size", null, 1, 1, int.MaxValue, 1)]
        public ScreenMeasurement CropBoxWidth
        {
            get { return _cropBoxWidth; }
            set 
            {
                // Only the number is checked, not its unit, so 1 may mean one pixel or one
                // percent. A percentage can still round down to zero pixels, which is why Apply
                // clamps the box size again.
                if (value.Value < 1)
                    throw new InvalidPropertyValueException(string.Format(_gu.GetText("The crop box width value '{0}' is invalid, it must be a whole number greater than zero."), value.Value.ToString()), this);

                _cropBoxWidth = value;
            }
        }

        [PropertyInfo(typeof(Crop), "Crop Box Height", "The height of the box to crop to", "Crop To Size", null, 2, 1, int.MaxValue, 1)]
        public ScreenMeasurement CropBoxHeight
        {
            get { return _cropBoxHeight; }
            set
            {
                if (value.Value < 1)
                    throw new InvalidPropertyValueException(string.Format(_gu.GetText("The crop box height value '{0}' is invalid, it must be a whole number greater than zero."), value.Value.ToString()), this);

                _cropBoxHeight = value;
            } 
        }

        [PropertyInfo(typeof(Crop), "Crop Left", "The amount to crop from the left of the image", "Crop By Amount", null, 3, 0, int.MaxValue, 1)]
        public ScreenMeasurement CropLeft
        {
            get { return _cropLeft; }
            set 
            {
                // Zero is allowed so that an edge can be left uncut; only negative amounts are
                // rejected.
                if (value.Value < 0)
                    throw new InvalidPropertyValueException(string.Format(_gu.GetText("The crop left value '{0}' is invalid, it must be a whole number greater than or equal to zero."), value.Value.ToString()), this);

                _cropLeft = value;
            }
        }

        [PropertyInfo(typeof(Crop), "Crop Right", "The amount to crop from the right of the image", "Crop By Amount", null, 4, 0, int.MaxValue, 1)]
        public ScreenMeasurement CropRight
        {
            get { return _cropRight; }
            set
            {
                if (value.Value < 0)
                    throw new InvalidPropertyValueException(string.Format(_gu.GetText("The crop right value '{0}' is invalid, it must be a whole number greater than or equal to zero."), value.Value.ToString()), this);

                _cropRight = value;
            }
        }

        [PropertyInfo(typeof(Crop), "Crop Top", "The amount to crop from the top of the image", "Crop By Amount", null, 5, 0, int.MaxValue, 1)]
        public ScreenMeasurement CropTop
        {
            get { return _cropTop; }
            set
            {
                if (value.Value < 0)
                    throw new InvalidPropertyValueException(string.Format(_gu.GetText("The crop top value '{0}' is invalid, it must be a whole number greater than or equal to zero."), value.Value.ToString()), this);

                _cropTop = value;
            }
        }

        [PropertyInfo(typeof(Crop), "Crop Bottom", "The amount to crop from the bottom of the image", "Crop By Amount", null, 6, 0, int.MaxValue, 1)]
        public ScreenMeasurement CropBottom
        {
            get { return _cropBottom; }
            set
            {
                if (value.Value < 0)
                    throw new InvalidPropertyValueException(string.Format(_gu.GetText("The crop bottom value '{0}' is invalid, it must be a whole number greater than or equal to zero."), value.Value.ToString()), this);

                _cropBottom = value;
            }
        }

        #endregion

        #region Interface Methods

        public void PreProcessing()
        {
            
        }

        /// <summary>
        /// Both modes produce a width, a height and a negative offset. The source is then drawn at
        /// its original size, shifted by that offset, so only the wanted window falls inside the
        /// new bitmap.
        /// </summary>
        public override Bitmap Apply(Bitmap bitmap, Region region)
        {
            // Resets the inherited stop flag so that a stop requested during an earlier run does
            // not carry over.
            _stopping = false;
            PercentageChanged(0);

            MessageChanged("Preparing image...");

            int originalWidth = bitmap.Width;
            int originalHeight = bitmap.Height;

            int newWidth = originalWidth;
            int newHeight = originalHeight;

            int XOffSet = 0;
            int YOffSet = 0;
            
            if (_mode == CropMode.CropByAmount)
            {
                int cropTop = _cropTop.Value;
                int cropBottom = _cropBottom.Value;
                int cropLeft = _cropLeft.Value;
                int cropRight = _cropRight.Value;

                // A percentage is converted against the dimension it cuts: top and bottom use the
                // height, left and right use the width. For example, 10 percent of a 250-pixel
                // height gives 250/100*10 = 25 pixels. Math.Round rounds halves to the even
                // neighbour, so 2.5 becomes 2.
                if (_cropTop.Unit == ScreenUnits.Percent)
                {
                    cropTop = (int)Math.Round(((((float)originalHeight) / ((float)100)) * ((float)cropTop)));
                }

                if (_cropBottom.Unit == ScreenUnits.Percent)
                {
                    cropBottom = (int)Math.Round(((((float)originalHeight) / ((float)100)) * ((float)cropBottom)));
                }

                if (_cropLeft.Unit == ScreenUnits.Percent)
                {
                    cropLeft = (int)Math.Round(((((float)originalWidth) / ((float)100)) * ((float)cropLeft)));
                }

                if (_cropRight.Unit == ScreenUnits.Percent)
                {
                    cropRight = (int)Math.Round(((((float)originalWidth) / ((float)100)) * ((float)cropRight)));
                }

                // For example, a 400-wide image with left 30 and right 50 gives 400 - 80 = 320
                // pixels.
                newWidth = originalWidth - (cropLeft + cropRight);
                newHeight = originalHeight - (cropTop + cropBottom);

                // When opposite cuts meet or overlap (left plus right at least the width), the
                // size is forced to 1, because a Bitmap needs positive dimensions. The offsets
                // below still use the full cut amounts.
                if (!(newWidth > 0))
                {
                    newWidth = 1;
                }

                if (!(newHeight > 0))
                {
                    newHeight = 1;
                }

                // The negative offsets move the drawn source up and left, so source pixel
                // (cropLeft, cropTop) lands at (0,0). With a left cut of 30, the image is drawn at
                // x = -30.
                XOffSet = -cropLeft;
                YOffSet = -cropTop;

            }
            else
            {
                // Margins are resolved against the original size. They later place the box within
                // the image.
                Margins margins = ConvertMarginsToCoordinates(originalWidth, originalHeight);
                
                int cropBoxWidth = _cropBoxWidth.Value;
                int cropBoxHeight = _cropBoxHeight.Value;

                // For example, 50 percent of a 640-pixel width gives a 320-pixel box.
                if (_cropBoxWidth.Unit == ScreenUnits.Percent)
                {
                    cropBoxWidth = (int)Math.Round(((((float)originalWidth) / ((float)100)) * ((float)_cropBoxWidth.Value)));
                }

                if (_cropBoxHeight.Unit == ScreenUnits.Percent)
                {
                    cropBoxHeight = (int)Math.Round(((((float)originalHeight) / ((float)100)) * ((float)_cropBoxHeight.Value)));
                }

                // Keeps the box between 1 pixel and the image size. A box of 150 percent on a
                // 200-pixel width computes to 300 and is cut back to 200.
                if (cropBoxWidth > originalWidth)
                {
                    cropBoxWidth = originalWidth;
                }
                else if (cropBoxWidth < 1)
                {
                    cropBoxWidth = 1;
                }

                if (cropBoxHeight > originalHeight)
                {
                    cropBoxHeight = originalHeight;
                }
                else if (cropBoxHeight < 1)
                {
                    cropBoxHeight = 1;
                }

                // The box starts at the origin. The inherited positioning returns its top-left
                // point within the image, and negating that point gives the drawing offset.
                Rectangle boundingBox = new Rectangle(0, 0, cropBoxWidth, cropBoxHeight);
                Point topLeft = GetObjectsTopLeftPosition(boundingBox, margins, new Point(0, 0));

                newWidth = boundingBox.Width;
                newHeight = boundingBox.Height;
                XOffSet = -(topLeft.X);
                YOffSet = -(topLeft.Y);
            }

            PercentageChanged(50);
            MessageChanged("Processing image...");

            // Uses the source's pixel format so the result keeps the same format.
            Bitmap newBitmap = new Bitmap(newWidth, newHeight, bitmap.PixelFormat);

            // Copies the image properties from the source onto the new bitmap before anything is
            // drawn.
            ExifProperties.CopyImageProperties(bitmap, newBitmap);

            Graphics g = Graphics.FromImage(newBitmap);
            // Clears the bitmap first, so any part that the shifted source does not reach has a
            // defined fill instead of leftover memory.
            g.Clear(Color.Transparent);
            // Drawing at the original width and height keeps one source pixel per destination
            // pixel, so no resampling takes place.
            g.DrawImage(bitmap, XOffSet, YOffSet, originalWidth, originalHeight);
            g.Dispose();

            MessageChanged("Crop complete");
            PercentageChanged(100);

            // Returns a new bitmap; the source bitmap is not disposed here.
            return newBitmap;
        }

        public void Dispose()
        {
            
        }

        public void PostProcessing()
        {
        
        }

        public bool IsValid()
        {
            return true;
        }
        
        public void Initialise()
        {
            
        }
        
        public void AddCustomVariables()
        {
            if (_variables != null)
            {

            }
        }

        #endregion
    }
}

/*
 * Shifts the red, green and blue channels of a bitmap by signed percentages, pixel by pixel, and
 * can optionally first reduce each pixel to a single grey level. The three percentages are
 * range-checked in their setters and turned into byte offsets only when Apply runs. Apply works on
 * a formatted copy through a locked FastBitmap, can be limited to a Region, and reports progress
 * and status messages as it goes. It honours the shared _stopping flag between pixels, and copies
 * image properties from the input onto the returned bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
    [Serializable]
    public class ColourBalance : ImageProcessor, IImageProcessor, IProcessor, IOperation, IDisposable
    {
        #region Local Variables

        /// <summary>
        /// Signed percentage offsets for each channel, held between -100 and 100 by the property
        /// setters; Apply converts them to offsets on the 0 to 255 byte scale.
        /// </summary>
        private int _red = 0;
        private int _green = 0;
        private int _blue = 0;
        /// <summary>
        /// Normal applies the offsets to the original channels; Colorize first replaces all three
        /// channels with one grey value.
        /// </summary>
        private ColourBalanceMode _mode = ColourBalanceMode.Normal;
        #endregion Local Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ColourBalance"/> class.
        /// </summary>
        public ColourBalance()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColourBalance"/> class.
        /// </summary>
        /// <param name="red">Red adjustment percentage.</param>
        /// <param name="green">Green adjustment percentage.</param>
        /// <param name="blue">Blue adjustment percentage.</param>
        /// <param name="mode">Mode.</param>
        public ColourBalance(int red, int green, int blue, ColourBalanceMode mode)
        {
            // Assigning through the properties rather than the fields means the constructor
            // rejects out-of-range values with the same exception as the setters.
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
            this.Mode = mode;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the image processor.
        /// </summary>
        /// <returns></returns>
		[PropertyInfo( "Name", "The name of this image procesing action.", "Standard", null )]
		public string Name
		{
			get
			{
				return "Colour Balance";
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
				return "This action will adjust the three colour components (red, green and blue) in the image. Either reduce or enhance each colour as required.";
			}
		}

        /// <summary>
        /// Gets a proposed category path of this image processor.
        /// </summary>
        /// <returns></returns>
		[PropertyInfo( "Category Path", "A suggested category of this image processing action.", "Standard", null )]
		public string CategoryPath
		{
			get
			{
                return "Adjustments";
			}
		}

        /// <summary>
        /// The attribute describes the same -100 to 100 range that the setter below enforces, so
        /// the two must be changed together.
        /// </summary>
        [PropertyInfo( "Red", "The percentage amount to alter the image's red channel. Valid values are between -100% and 100%.", "Basic Settings", null, 0, -100.0, 100.0, 1.0, "%" )]
        public int Red
        {
            get
            {
                return _red;
            }
            set
            {
                // Both bounds are inclusive: -100 and 100 are accepted, while 101 or -101 throws.
                if (value > 100 || value < -100)
                {
                    throw new InvalidPropertyValueException("The red value '" + value.ToString() + "' is invalid, it must be a whole number between -100 and 100.", this);
                }
                _red = value;
            }
        }

        [PropertyInfo( "Green", "The percentage amount to alter the image's green channel. Valid values are between -100% and 100%.", "Basic Settings", null, 1, -100.0, 100.0, 1.0, "%" )]
        public int Green
        {
            get
            {
                return _green;
            }
            set
            {
                if (value > 100 || value < -100)
                {
                    throw new InvalidPropertyValueException("The green value '" + value.ToString() + "' is invalid, it must be a whole number between -100 and 100.", this);
                }
                _green = value;
            }
        }

        [PropertyInfo( "Blue", "The percentage amount to alter the image's blue channel. Valid values are between -100% and 100%.", "Basic Settings", null, 2, -100.0, 100.0, 1.0, "%" )]
        public int Blue
        {
            get
            {
                return _blue;
            }
            set
            {
                if (value > 100 || value < -100)
                {
                    throw new InvalidPropertyValueException("The blue value '" + value.ToString() + "' is invalid, it must be a whole number between -100 and 100.", this);
                }
                _blue = value;
            }
        }

        /// <summary>
        /// Any ColourBalanceMode value is accepted; Apply only treats Colorize specially and
        /// handles every other value as Normal.
        /// </summary>
        [PropertyInfo( "Mode", "Should the image be colorized with the colour ajustments. Colorize the image to achieve effects like sepia and greyscale.", "Basic Settings", null, 3 )]
        public ColourBalanceMode Mode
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


        #endregion

        #region Methods

        #region IImageProcessor Members
        /// <summary>
        /// No preparation is needed before Apply.
        /// </summary>
        public void PreProcessing()
        {
        }

        /// <summary>
        /// Adjusts the red, green and blue channels of the specified bitmap.
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        /// <param name="region">The region to process, or null for the whole image.</param>
        /// <returns></returns>
        public unsafe override Bitmap Apply( Bitmap bitmap, Region region )
        {
            // Clears any stop request left over from a previous run so that this run processes
            // every pixel unless it is stopped again.
            _stopping = false;
            this.PercentageChanged(0);
            this.MessageChanged("Preparing image...");

            // All reads and writes go to this copy, so the caller's bitmap is left unchanged.
            Bitmap processedImg = this.CopyAndFormatBitmap(bitmap);

            int width = processedImg.Width;
            int height = processedImg.Height;

            // Maps a percentage to a byte offset, truncating toward zero: 50 gives 127 (127.5
            // truncated), 100 gives 255, and -100 gives -255.
            int redChange = (int)(2.55f * _red);
            int greenChange = (int)(2.55f * _green);
            int blueChange = (int)(2.55f * _blue);

            // The counter starts at 1 because it is read before it is incremented, so the last
            // pixel reports exactly 100 percent.
            int pixelCount = width * height;
            int itemsDone = 1;
            int percentageComplete = 0;
            int lastPercentComplete = 0;

            // The bitmap stays locked for the whole loop and is unlocked after it, including when
            // the loop ends early because of a stop request.
            FastBitmap fb = new FastBitmap(processedImg);
            fb.LockBitmap();

            MessageChanged("Processing image...");

            // Rows
            for (int y = 0; y < height; y++)
            {
                // Columns
                for (int x = 0; x < width; x++)
                {
                    // The original channels, alpha included, are read first so that pixels outside
                    // the region can be written back unchanged.
                    PixelDataARGB* p = fb.ReadPixelAtARGB(x, y);
                    byte red = p->Red;
                    byte green = p->Green;
                    byte blue = p->Blue;
                    byte alpha = p->Alpha;

                    bool skipme = false;

                    // A null region means the whole image; otherwise pixels for which the region
                    // reports IsVisible as false are skipped.
                    if (region != null)
                    {
                        if (!region.IsVisible(x, y))
                        {
                            skipme = true;
                        }
                    }

                    if (!skipme)
                    {
                        // Weighted luminance: for red 200, green 100 and blue 50 this gives 59.8 +
                        // 58.7 + 5.7 = 124.2, which becomes 124 on the byte cast, and the offsets
                        // are then added to that grey.
                        if (_mode == ColourBalanceMode.Colorize)
                        {
                            byte v = (byte)(0.299 * red + 0.587 * green + 0.114 * blue);
                            blue = v;
                            green = v;
                            red = v;
                        }
                        // The sum can leave the byte range, for example 200 + 127 = 327, so it is
                        // capped to 0 through 255 before the cast; without the cap the cast would
                        // wrap the value.
                        red = (byte)ImagingUtils.CapNumber((red + redChange), 0, 255);
                        green = (byte)ImagingUtils.CapNumber((green + greenChange), 0, 255);
                        blue = (byte)ImagingUtils.CapNumber((blue + blueChange), 0, 255);
                    }
                    // Every pixel is written back, including skipped ones, which keep the values
                    // read above.
                    PixelDataARGB* np = fb.WritePixelAtARGB(x, y);
                    np->Red = red;
                    np->Green = green;
                    np->Blue = blue;
                    np->Alpha = alpha;

                    // Calculate the percentage

                    percentageComplete = (int)(((float)itemsDone / (float)pixelCount) * 100.0);
                    // Reporting only when the whole-number percentage changes limits the number of
                    // calls; with 1000 pixels the first report, 1 percent, comes at pixel 10.
                    if (percentageComplete != lastPercentComplete)
                    {
                        this.PercentageChanged(percentageComplete);
                        lastPercentComplete = percentageComplete;
                    }
                    itemsDone++;
                    // A stop request ends the column loop here and the row loop just below, so the
                    // rows after that point keep their copied values.
                    if (_stopping)
                        break;
                }
                if (_stopping)
                    break;
            }
            // Unlocking must come before the bitmap is read or its properties are copied.
            fb.UnlockBitmap();
            Bitmap img = fb.Bitmap;
            // Carries image properties such as EXIF data from the input over to the result.
            ExifProperties.CopyImageProperties(bitmap, img);
            processedImg.Dispose();

            MessageChanged("Colour balance complete");
            // 100 percent is reported even when the run was stopped early.
            this.PercentageChanged(100);

            return img;
        }

        public void Dispose()
        {
        }

        public void PostProcessing()
        {
        }

        /// <summary>
        /// No validation is performed because the setters already reject out-of-range values.
        /// </summary>
        public bool IsValid()
        {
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
            // The check adds no variables, so the shared variable list is left as it is.
            if (_variables != null)
            {
            }
        }

        #endregion

    }
}

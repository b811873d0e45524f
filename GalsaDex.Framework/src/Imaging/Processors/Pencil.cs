using System;
using System.Drawing;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Pencil-sketch effect. Each pixel is compared with its 3x3 neighbourhood; flat areas are
    /// pushed towards white and pixels with brighter neighbours are darkened. BlackAndWhite works
    /// on luminance, and any other mode works on each channel separately.
    /// </summary>
    [Serializable]
    public class Pencil : ImageProcessor, GalsaDex.Framework.Interfaces.Imaging.IImageProcessor
    {
        // ***************************************************
        // * MEMBER VARIABLES                                *
        // ***************************************************
        #region - member variables -

        private int _intensityLevel = 50;
        private int _enhancementLevel = 40;
        /// <summary>
        /// Default mode; any other value takes the per-channel branch in Apply.
        /// </summary>
        private PencilMode _mode = PencilMode.BlackAndWhite;

        #endregion

        // ***************************************************
        // * CONSTRUCTORS                                    *
        // ***************************************************
        #region - constructors -

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Pencil()
        {
        }

        /// <summary>
        /// Constructor for pencil effect.
        /// </summary>
        /// <param name="intensityLevel">The level of intensity applied to the image.</param>
        /// <param name="enhancementLevel">The level of enhancement applied to the image.</param>
        /// <param name="mode">The colour mode to used when processing the image.</param>
        public Pencil(int intensityLevel, int enhancementLevel, PencilMode mode)
        {
            // Set through the properties so the 1 to 100 range checks also apply to constructor
            // arguments.
            IntensityLevel = intensityLevel;
            EnhancementLevel = enhancementLevel;
            Mode = mode;
        }

        #endregion

        // ***************************************************
        // * PROPERTIES                                      *
        // ***************************************************
        #region - properties -

        // **** Infomation ****

        /// <summary>
        /// Property Info: Name
        /// The name of this image processor, used within menus.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        public string Name
        {
            get { return "Pencil"; }
        }

        /// <summary>
        /// Property Info: Description
        /// Outlines what this image processor does.
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public string Description
        {
            get { return "Makes the image look like it has been drawn with a pencil"; }
        }

        /// <summary>
        /// Property Info: Category Path
        /// A suggested placement or path for where to put the image processor.
        /// </summary>
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public string CategoryPath
        {
            get { return "Effects"; }
        }

        // **** Basic Options ****

        /// <summary>
        /// Property Info: IntensityLevel
        /// Controls the level of intensity applied to the image.
        /// </summary>
        [PropertyInfo("Intensity Level", "Sets the level of intensity of the final image. Valid values are between 1 and 100.", "Advanced Settings", null, 1, 1d, 100d, 1d)]
        public int IntensityLevel
        {
            get { return _intensityLevel; }
            set
            {
                // A lower bound of 1 keeps the ratio in Apply above zero. The applied change
                // scales linearly with this level.
                if (value < 1 || value > 100)
                {
                    throw new InvalidPropertyValueException("The intensity level value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 100.", this);
                }

                _intensityLevel = value;
            }
        }

        /// <summary>
        /// Property Info: EnhancementLevel
        /// Controls the level of enhancement applied to the image.
        /// </summary>
        [PropertyInfo("Enhancement Level", "Sets the enhancement level of the final image. Valid values are between 1 and 100.", "Advanced Settings", null, 2, 1d, 100d, 1d)]
        public int EnhancementLevel
        {
            get { return _enhancementLevel; }
            set
            {
                // A lower bound of 1 keeps the enhancement divisor at 2.55 or more, so
                // CalculatePixel never divides by zero.
                if (value < 1 || value > 100)
                {
                    throw new InvalidPropertyValueException("The enhancement level value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 100.", this);
                }

                _enhancementLevel = value;
            }
        }

        /// <summary>
        /// Property Info: Mode
        /// Controls if an image is processed in black and white or colour mode.
        /// </summary>
        [PropertyInfo("Mode", "Determines what colour mode to use to process the image.", "Basic Settings", typeof(GalsaDex.Framework.Imaging.Converters.PencilModeConverter), 0)]
        public PencilMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        #endregion

        // ***************************************************
        // * PUBLIC METHODS                                  *
        // ***************************************************
        #region - public methods -

        /// <summary>
        /// Called before the image is processed.
        /// </summary>
        public void PreProcessing()
        {
        }

        /// <summary>
        /// Applies the processor to the bitmap.
        /// </summary>
        /// <param name="bitmap">The bitmap to apply this image processor to.</param>
        /// <returns>The new image after the image processing has been applied.</returns>
        public override Bitmap Apply(Bitmap bitmap, Region region)
        {
            //close the previous operations
            _stopping = false;
            PercentageChanged(0);

            //declare a message and display it
            MessageChanged("Preparing image...");

            //copy the bitmap
            Bitmap newBitmap = CopyAndFormatBitmap(bitmap);

            int width = newBitmap.Width;
            int height = newBitmap.Height;
            float totalPixels = width * height;
            // Starts at 1 so the last pixel reports 100. Percentages are truncated and reported
            // only when the whole number changes.
            int pixelCount = 1;
            int percentageComplete = 0;
            int lastPercentageCompleted = 0;
            // Intensity 50 gives a ratio of 0.5, the fraction of the computed change that is
            // applied.
            float ratio = ((float)_intensityLevel / 100.0f);
            // Enhancement 40 gives 102. A larger divisor weakens the darkening term in
            // CalculatePixel, so higher levels darken edges less.
            float enhancement = 2.55f * _enhancementLevel;

            FastBitmap fb = new FastBitmap(newBitmap);

            //lock the bitmap into memory
            fb.LockBitmap();

            //declare a message and display it
            MessageChanged("Processing image...");

            for (int i = 0; i < height; i++)
            {
                //loop x pixels
                for (int j = 0; j < width; j++)
                {
                    unsafe
                    {
                        //get the red, green, blue and alpha values for the given x,y co-ordinates
                        PixelDataARGB* colours = fb.ReadPixelAtARGB(j, i);
                        // Held as ints so the arithmetic cannot wrap. Every computed result is
                        // capped to 0..255 before the byte casts on write-back.
                        int red = colours->Red;
                        int green = colours->Green;
                        int blue = colours->Blue;
                        int alpha = colours->Alpha;

                        //check if this pixel should be processed
                        bool processPixel = true;

                        //see if a region has been applied
                        if (region != null)
                        {
                            // Pixels outside the selected area are written back unchanged.
                            if (!(region.IsVisible(j, i)))
                            {
                                processPixel = false;
                            }
                        }

                        if (processPixel)
                        {
                            //check if this needs to be converted to black and white
                            if (_mode == PencilMode.BlackAndWhite)
                            {
                                //calculate the luminance value 
                                int luminance = (int)(0.299 * red + 0.587 * green + 0.114 * blue);
                                int luminanceMaxDiff = 0;

                                // The luminance weights sum to 1, so the value stays within 0 to
                                // 255 like a single channel and goes through the same formula.
                                GetLuminanceMaxDiffs(fb, j, i, luminance, ref luminanceMaxDiff);

                                int blackAndWhitePixelValue = CalculatePixel(luminance, luminanceMaxDiff, ratio, enhancement);
                                // The one value goes to all three channels, making the pixel grey;
                                // alpha is kept.
                                blue = blackAndWhitePixelValue;
                                green = blackAndWhitePixelValue;
                                red = blackAndWhitePixelValue;
                            }
                            else
                            {
                                //get the diffs for the red, green and blue channels of this pixel
                                int redMaxDiff = 0, greenMaxDiff = 0, blueMaxDiff = 0;
                                // Each channel gets its own neighbourhood difference, so a channel
                                // is darkened only by brighter neighbours in that same channel.
                                GetMaxDiffs(fb, j, i, red, green, blue, ref redMaxDiff, ref greenMaxDiff, ref blueMaxDiff);

                                red = CalculatePixel(red, redMaxDiff, ratio, enhancement);
                                green = CalculatePixel(green, greenMaxDiff, ratio, enhancement);
                                blue = CalculatePixel(blue, blueMaxDiff, ratio, enhancement);
                            }

                        }

                        //write the pixel back
                        PixelDataARGB* writeColours = fb.WritePixelAtARGB(j, i);
                        writeColours->Red = (byte)red;
                        writeColours->Green = (byte)green;
                        writeColours->Blue = (byte)blue;
                        writeColours->Alpha = (byte)alpha;
                    }

                    //calculate the percentage completed
                    percentageComplete = (int)((float)pixelCount / totalPixels * 100.0f);

                    //if the percentage has changed by 1 percent or more
                    //update the percentage changed event
                    if (percentageComplete != lastPercentageCompleted)
                    {
                        PercentageChanged(percentageComplete);
                        lastPercentageCompleted = percentageComplete;
                    }

                    //increment the pixel count
                    pixelCount++;

                    //close the operation if the stop flag has been set
                    if (_stopping)
                    {
                        break;
                    }
                }

                // After a stop the rest of the image keeps its copied values. It is still returned
                // with EXIF data, and 100 per cent is still reported.
                if (_stopping)
                {
                    break;
                }
            }

            //unlock the bitmap
            fb.UnlockBitmap();

            //obtain the modified bitmap
            Bitmap modifiedBitmap = fb.Bitmap;

            // Preserve any EXIF data
            Framework.Imaging.Exif.ExifProperties.CopyImageProperties(bitmap, modifiedBitmap);

            //dispose off bitmaps to free up resources
            newBitmap.Dispose();

            //reset the message label and percent bar
            MessageChanged("Pencil complete");
            PercentageChanged(100);

            //return the finished bitmap
            return modifiedBitmap;
        }

        #endregion

        // ***************************************************
        // * PRIVATE METHODS                                 *
        // ***************************************************
        #region - private methods -

        /// <summary>
        /// Calculates the max diffs by looking at the surround pixels near the given x,y, coordinates.
        /// </summary>
        private void GetMaxDiffs(FastBitmap fastBitmap, int x, int y, int red, int green, int blue, ref int redMaxDiff, ref int greenMaxDiff, ref int blueMaxDiff)
        {
            // Each result is the largest amount by which a pixel in the 3x3 block around x,y is
            // brighter than the given value; the block includes the pixel itself. Darker
            // neighbours are ignored, so each result lies between 0 and 255.
            redMaxDiff = 0;
            greenMaxDiff = 0;
            blueMaxDiff = 0;

            for (int i = x - 1; i <= x + 1; i++)
            {
                for (int j = y - 1; j <= y + 1; j++)
                {
                    unsafe
                    {
                        PixelDataARGB* colours = fastBitmap.ReadPixelAtARGB(i, j);
                        int currRed = colours->Red;
                        int currGreen = colours->Green;
                        int currBlue = colours->Blue;

                        // Only neighbours at least as bright count, so the difference is never
                        // negative.
                        if (red <= currRed)
                        {
                            int currRedMaxDiff = (int)Math.Abs(currRed - red);
                            if (currRedMaxDiff > redMaxDiff)
                            {
                                redMaxDiff = currRedMaxDiff;
                            }
                        }

                        if (green <= currGreen)
                        {
                            int currGreenMaxDiff = (int)Math.Abs(currGreen - green);
                            if (currGreenMaxDiff > greenMaxDiff)
                            {
                                greenMaxDiff = currGreenMaxDiff;
                            }
                        }

                        if (blue <= currBlue)
                        {
                            int currBlueMaxDiff = (int)Math.Abs(currBlue - blue);
                            if (currBlueMaxDiff > blueMaxDiff)
                            {
                                blueMaxDiff = currBlueMaxDiff;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calculates the luminance max difference.
        /// </summary>
        private void GetLuminanceMaxDiffs(FastBitmap fastBitmap, int x, int y, int luminance, ref int luminanceMaxDiff)
        {
            // Same rule as GetMaxDiffs, applied to neighbour luminance computed with the same
            // weights as in Apply.
            luminanceMaxDiff = 0;

            for (int i = x - 1; i <= x + 1; i++)
            {
                for (int j = y - 1; j <= y + 1; j++)
                {
                    unsafe
                    {
                        PixelDataARGB* colours = fastBitmap.ReadPixelAtARGB(i, j);
                        int currRed = colours->Red;
                        int currGreen = colours->Green;
                        int currBlue = colours->Blue;
                        int currLuminance = (int)(0.299 * currRed + 0.587 * currGreen + 0.114 * currBlue);

                        if (luminance <= currLuminance)
                        {
                            int currLuminanceMaxDiff = (int)Math.Abs(currLuminance - luminance);
                            if (currLuminanceMaxDiff > luminanceMaxDiff)
                            {
                                luminanceMaxDiff = currLuminanceMaxDiff;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a value in (0, 1]. It is 1 with no brighter neighbour and shrinks as maxDiff
        /// grows relative to the square root of the value. Example: maxDiff 30 and value 99 give 30
        /// / 10 / 3 + 1 = 2, so the mask is 0.5.
        /// </summary>
        private float GetMask(int maxDiff, int originalValue)
        {
            return 1.0f / ((float)maxDiff / (float)Math.Sqrt(originalValue + 1) / 3.0f + 1.0f);
        }

        /// <summary>
        /// Moves the value towards white by (255 - value) times mask and subtracts maxDiff times
        /// value over enhancement. Both terms are scaled by ratio, and the result is capped to
        /// 0..255.
        /// </summary>
        private int CalculatePixel(int channelValue, int channelMaxDiff, float ratio, float enhancement)
        {
            float mask = GetMask(channelMaxDiff, channelValue);
            // Flat area: value 100, maxDiff 0 and ratio 0.4 give 100 + round(0.4 * 155) = 162.
            // Edge: value 99, maxDiff 30, ratio 0.5 and enhancement 102 give 99 + round(0.5 * (78
            // - 29.1)) = 123.
            int pixelValue = channelValue + (int)Math.Round(ratio * (((255 - channelValue) * mask) - (channelMaxDiff * channelValue / enhancement)));
            // The lower cap matters because the darkening term can take bright pixels with strong
            // edges below 0, for example at enhancement level 1.
            pixelValue = ImagingUtils.CapNumber(pixelValue, 0, 255);

            return pixelValue;
        }

        #endregion

        // ***************************************************
        // * IDISPOSABLE IMPLEMENTATION                       *
        // ***************************************************
        #region - idisposable implementation -

        public void Dispose()
        {
        }

        #endregion

        // ***************************************************
        // * IOPERATION IMPLEMENTATION                       *
        // ***************************************************
        #region - ioperation implementation -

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
                // -- None --
            }
        }

        #endregion
    }
}

using System;
using System.Drawing;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Replaces the RGB of every pixel whose distance from Find is within Threshold per cent of the
    /// largest possible colour distance. Each pixel keeps its own alpha, so the alpha of
    /// Replacement is never used.
    /// </summary>
    [Serializable]
    public class ReplaceColour : ImageProcessor, GalsaDex.Framework.Interfaces.Imaging.IImageProcessor
    {
        // ***************************************************
        // * MEMBER VARIABLES                                *
        // ***************************************************
        #region - member variables -

        private Color _find = Color.White;
        private Color _replacement = Color.Black;
        /// <summary>
        /// Percentage from 0 to 100; 0 keeps matching as narrow as the distance function allows.
        /// </summary>
        private int _threshold = 0;

        #endregion

        // ***************************************************
        // * CONSTRUCTORS                                    *
        // ***************************************************
        #region - constructors -

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ReplaceColour()
        {
        }

        /// <summary>
        /// Constructor for replace colour.
        /// </summary>
        /// <param name="find">The colour to find.</param>
        /// <param name="replace">The colour to use instead.</param>
        /// <param name="threshold">How strict the matching of the find colour should be.</param>
        public ReplaceColour(Color find, Color replace, int threshold)
        {
            // Assigned through the properties so the 0 to 100 range check on Threshold also
            // applies to constructor arguments.
            Find = find;
            Replacement = replace;
            Threshold = threshold;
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
            get { return "Replace Colour"; }
        }

        /// <summary>
        /// Property Info: Description
        /// Outlines what this image processor does.
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public string Description
        {
            get { return "This action looks at each pixel in the image and replaces one colour that you specifiy with another."; }
        }

        /// <summary>
        /// Property Info: Category Path
        /// A suggested placement or path for where to put the image processor.
        /// </summary>
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public string CategoryPath
        {
            get { return "Adjustments"; }
        }

        // **** Basic Options ****

        /// <summary>
        /// Property Info: Find Colour
        /// The colour to find.
        /// </summary>
        [PropertyInfo("Find Colour", "The colour to find in the image.", "Basic Settings", null, 0)]
        public Color Find
        {
            get { return _find; }
            set { _find = value; }
        }

        /// <summary>
        /// Property Info: Replacement Colour
        /// The colour to use instead, of the select this colour.
        /// </summary>
        [PropertyInfo("Replacement Colour", "The colour to replace and pixels that match the find colour.", "Basic Settings", null, 1)]
        public Color Replacement
        {
            get { return _replacement; }
            set { _replacement = value; }
        }

        /// <summary>
        /// Property Info: Threshold
        /// The sensitivity level when matching colours. Value between 0 and 100
        /// </summary>
        [PropertyInfo("Threshold", "How sensitive the colour matching process is when inspecting pixels in the image.", "Basic Settings", null, 2, 0d, 100d, 1d)]
        public int Threshold
        {
            get { return _threshold; }
            set
            {
                // Bounds match the 0 to 100 limits given to the property grid in the attribute
                // above. A value outside them throws and leaves the old threshold in place.
                if (value < 0 || value > 100)
                {
                    throw new InvalidPropertyValueException("The theshold value '" + value.ToString() + "' is invalid, it must be a whole number between 0 and 100.", this);
                }

                _threshold = value;
            }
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
            // Close previous operations
            _stopping = false;
            // The stop flag has just been cleared so a run started after an earlier stop is not
            // cut short. The bar also starts again from zero.
            PercentageChanged(0);

            // Declare a message and display it
            MessageChanged("Preparing image...");

            // Copy the bitmap and format it correctly
            Bitmap newBitmap = CopyAndFormatBitmap(bitmap);

            // Calculate the colour distance threshold that is permited when matching colours
            int colourDistanceThreshold = (int)((((float)ImagingUtils.MaxDistanceBetweenTwoColours) / 100.0f) * _threshold);

            // Cache certain values
            int width = newBitmap.Width;
            // The permitted distance above scales the maximum by the percentage and truncates to
            // an int. A threshold of 50 allows half the maximum, rounded down, and 100 allows
            // every colour.
            int height = newBitmap.Height;
            // Kept as a float so the percentage is worked out in floating point.
            float totalPixels = width * height;

            // Declare local variables
            int pixelCount = 1;
            // pixelCount starts at 1 so the last pixel gives exactly 100. Percentages are
            // truncated to whole numbers and reported only when that number changes, so a run
            // sends about a hundred updates whatever the image size.
            int oldPercentage = 0;
            int newPercentage = 0;
            // Pixels are read and written in place through this wrapper between the lock and
            // unlock calls.
            FastBitmap fb = new FastBitmap(newBitmap);

            // Lock the bitmap into memory
            fb.LockBitmap();

            // Declare a message and display it
            MessageChanged("Processing image...");

            //loop through the height of the image
            for (int y = 0; y < height; y++)
            {
                //loop through the width of the image
                for (int x = 0; x < width; x++)
                {
                    unsafe
                    {
                        // Get the red, green, blue and alpha values for the given x,y co-ordinates
                        PixelDataARGB* colours = fb.ReadPixelAtARGB(x, y);
                        // Alpha is read here and written back unchanged, whether or not the pixel
                        // matches.
                        byte red = colours->Red;
                        byte green = colours->Green;
                        byte blue = colours->Blue;
                        byte alpha = colours->Alpha;

                        // Check if the pixel should be processed
                        bool processPixel = true;

                        // Check if a region has been applied
                        if (region != null)
                        {
                            // Pixels outside the selected area are still written back, with their
                            // values unchanged.
                            if (!(region.IsVisible(x, y)))
                            {
                                processPixel = false;
                            }
                        }

                        // Process the pixel
                        if (processPixel)
                        {
                            // Calculate the distance between this pixel and the find colour
                            int distance = ImagingUtils.GetDistanceBetween2RGBColours((int)red, (int)green, (int)blue, (int)this._find.R, (int)this._find.G, (int)this._find.B, true);

                            // Check if the distance is within the thresold set
                            if (distance <= colourDistanceThreshold)
                            {
                                // Only RGB is replaced. Because the test is <=, a threshold of 0
                                // still replaces pixels at distance 0.
                                red = this._replacement.R;
                                green = this._replacement.G;
                                blue = this._replacement.B;
                            }
                        }

                        // Write the pixel back
                        PixelDataARGB* writeColours = fb.WritePixelAtARGB(x, y);
                        writeColours->Red = red;
                        writeColours->Green = green;
                        writeColours->Blue = blue;
                        writeColours->Alpha = alpha;
                    }

                    // Calculate the percentage completed
                    newPercentage = (int)((float)pixelCount / totalPixels * 100.0f);

                    //If the percentage has changed by 1 percent or more - update the percentage changed event
                    if (newPercentage != oldPercentage)
                    {
                        PercentageChanged(newPercentage);
                        oldPercentage = newPercentage;
                    }

                    //increment the pixel count
                    pixelCount++;

                    //close the operation if the stop flag has been set
                    if (_stopping)
                    {
                        // Breaking the inner loop alone would start the next row, so the check
                        // after it ends the outer loop too.
                        break;
                    }
                }

                // After a stop the remaining pixels keep their copied values. The bitmap is still
                // returned with EXIF data, and 100 per cent is still reported.
                if (_stopping)
                {
                    break;
                }
            }

            // Unlock the bitmap
            fb.UnlockBitmap();

            // Obtain the modified bitmap
            Bitmap modifiedBitmap = fb.Bitmap;

            // Preserve any EXIF data
            Framework.Imaging.Exif.ExifProperties.CopyImageProperties(bitmap, modifiedBitmap);

            // Dispose off bitmaps to free up resources
            newBitmap.Dispose();

            //Reset the message label and percent bar
            MessageChanged("Replace colour complete");
            PercentageChanged(100);

            //return the finished bitmap
            return modifiedBitmap;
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

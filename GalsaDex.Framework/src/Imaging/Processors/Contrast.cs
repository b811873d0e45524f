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
    /// This processor adjusts the contrast of an input image by an 
    /// adjustable amount.
    /// </summary>
    [Serializable]
    public class Contrast : ImageProcessor, IImageProcessor, IProcessor, IOperation, IDisposable
    {
        private int _percentage = 0;

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Contrast()
        {
            
        }

        /// <summary>
        /// A full constructor that allows the percentage value to be set on construction.
        /// </summary>
        /// <param name="percentage">The percentage amount to alter the image's contrast.
        /// Valid values are between -100% and 100%.</param>
        public Contrast(int percentage)
        {
            // Goes through the property so out-of-range values throw on construction.
            this.Percentage = percentage;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the name of this image processor.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
        public string Name
        {
            get { return "Contrast"; }
        }

        /// <summary>
        /// Gets a description of what this image processor does.
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
        public string Description
        {
            get { return "This action will adjust your images' contrast by a specified amount."; }
        }

        /// <summary>
        /// Gets the category path for this action, for use in a tree list display.
        /// </summary>
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
        public string CategoryPath
        {
            get { return "Adjustments"; }
        }

        /// <summary>
        /// Gets or sets the percentage value.
        /// </summary>
        [PropertyInfo("Percentage", "The percentage amount to alter the image's contrast. Valid values are between -100% and 100%.", "Basic Settings", 
            0, -100d, 100d, 1d, "%")]
        public int Percentage
        {
            get { return _percentage; }
            set
            {
                // The bounds match the grid range -100..100; outside that, the squared factor
                // would no longer move monotonically with the setting.
                if (value < -100 || value > 100)
                {
                    throw new InvalidPropertyValueException(
                        "The percentage value '" +value.ToString() + "' is invalid, it must be a whole number between -100 and 100.", this);
                }
                _percentage = value;
            }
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
        public override unsafe Bitmap Apply(Bitmap bitmap, Region region)
        {
            _stopping = false;

            this.PercentageChanged(0);
            this.MessageChanged("Preparing image...");
            
            Bitmap bmp = CopyAndFormatBitmap(bitmap);

            int width = bmp.Width;
            int height = bmp.Height;

            // The factor is squared, so the curve is not linear. At 50% it is 1.5² = 2.25; at
            // -100% it is 0, and every channel becomes mid grey (127); at 100% it is 4.
            double contrast = (100.0 + _percentage) / 100.0;

            contrast *= contrast;

            int total = width * height;

            // The counter starts at 1 so the final pixel reports exactly 100 percent.
            int processed = 1;
            int percentage = 0;
            int lastPercentage = 0;

            #region Process the image

            FastBitmap fbmp = new FastBitmap(bmp);
            fbmp.LockBitmap();

            this.MessageChanged("Processing image...");
            
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    PixelDataARGB* pd = fbmp.ReadPixelAtARGB(x, y);
                    int red = (*pd).Red;
                    int green = (*pd).Green;
                    int blue = (*pd).Blue;
                    // Alpha is carried through unchanged; only the colour channels are adjusted.
                    byte alpha = (*pd).Alpha;

                    // With no region, every pixel is adjusted. Pixels outside a given region are
                    // still written back, with their original values.
                    bool inRegion = true;

                    if (region != null)
                    {
                        if (!region.IsVisible(x, y))
                        {
                            inRegion = false;
                        }
                    }

                    if (inRegion)
                    {
                        red = ProcessPixelColour(red, contrast);
                        green = ProcessPixelColour(green, contrast);
                        blue = ProcessPixelColour(blue, contrast);
                    }

                    PixelDataARGB* pdResult = fbmp.WritePixelAtARGB(x, y);

                    (*pdResult).Red = (byte)red;
                    (*pdResult).Green = (byte)green;
                    (*pdResult).Blue = (byte)blue;
                    (*pdResult).Alpha = alpha;

                    percentage = (int)(((float)processed / (float)total) * 100.0f);

                    // A progress event is raised only when the whole percentage changes, not once
                    // per pixel.
                    if (percentage != lastPercentage)
                    {
                        this.PercentageChanged(percentage);
                        lastPercentage = percentage;
                    }

                    processed++;

                    // A stop request breaks out of both loops. The partly processed image is still
                    // returned, with the rows already done adjusted.
                    if (_stopping)
                    {
                        break;
                    }
                }

                if (_stopping)
                {
                    break;
                }
            }

            // The bitmap must be unlocked before its result is used or its properties are copied.
            fbmp.UnlockBitmap();
            Bitmap result = fbmp.Bitmap;

            #endregion

            GalsaDex.Framework.Imaging.Exif.ExifProperties.CopyImageProperties(bitmap, result);

            bmp.Dispose();

            this.MessageChanged("Contrast complete...");
            this.PercentageChanged(100);
            
            return result;
        }

        /// <summary>
        /// Stretches a channel around the midpoint 0.5. For example, 200 at factor 2.25: 200/255 =
        /// 0.784, minus 0.5 = 0.284, times 2.25 = 0.639, plus 0.5 = 1.139, times 255 = 290, which
        /// is capped to 255.
        /// </summary>
        private int ProcessPixelColour(int colour, double contrastFactor)
        {
            double newColour = 0;

            newColour = colour / 255.0;
            newColour -= 0.5;
            newColour *= contrastFactor;
            newColour += 0.5;
            newColour *= 255;

            // The cast truncates toward zero before capping, so fractions are dropped rather than
            // rounded.
            return ImagingUtils.CapNumber((int)newColour, 0, 255);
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

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Drawing.Design;
using System.Drawing.Imaging;
using GalsaDex.Framework.Controls.ColourPicker;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Generates a mask of the transparency channel in an image.
    /// </summary>
    [Serializable()]
    public class TransparencyMask : ImageProcessor, IImageProcessor
    {
        System.Drawing.Color _colour = System.Drawing.Color.Black;

        #region Constructors

        public TransparencyMask()
        {
            
        }

        public TransparencyMask(System.Drawing.Color colour)
        {
            // The colour's alpha also matters, because Apply scales every processed pixel's alpha
            // by it.
            this.Colour = colour;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The name of the image procesesing action.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.","Standard")]
        public string Name
        {
            get
            {
                return "Transparency Mask";
            }
        }

        /// <summary>
        /// A description of the image processing action.
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
        public string Description
        {
            get
            {
                return "Creates a mask based on the transparency (alpha) channel of the image.";
            }
        }

        /// <summary>
        /// A suggested category where this image processing action could be better placed
        /// on a category structure of a user interface.
        /// </summary>
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
        public string CategoryPath
        {
            get
            {
                return "Effects";
            }
        }

        /// <summary>
        /// The colour of the pixels in the generated mask.
        /// </summary>
        [PropertyInfo("Colour", "The colour of the pixels in the mask that had a level of transparency in the image.", "Basic Settings", null, 0)]
        public System.Drawing.Color Colour
        {
            get
            {
                return _colour;
            }
            set
            {
                _colour = value;
            }
        }

        #endregion Public Properties

        #region IOperation Members

        /// <summary>
        /// Placeholder to perform any pre preocessing
        /// </summary>
        public void PreProcessing()
        {
        }

        #endregion
        
        #region IImageProcessor Members

        /// <summary>
        /// Generates an render mask from the alpha channel of the given bitmap.
        /// </summary>
        /// <param name="bitmap">Input source for the processing.</param>
        /// <param name="region">The regions of the image in which to apply the processing or null for no regional processing.</param>
        /// <returns>A bitmap with the processed image.</returns>
        public override Bitmap Apply(Bitmap bitmap, Region region)
        {           
            _stopping = false;
            PercentageChanged(0);
            MessageChanged("Preparing image...");
            Bitmap clone = this.CopyAndFormatBitmap(bitmap);
            int width = clone.Width;
            int height = clone.Height;
            int max = width * height;
            int count = 1;
            int prevPercent = 0;
            int percent = 0;

            // Scales each pixel's alpha by the mask colour's alpha. For example, a colour alpha of
            // 128 gives about 0.502, so a fully opaque pixel (255) becomes round(255 × 0.502) =
            // 128.
            float maxAlphaDiv = _colour.A / 255.0f;

            // wrap the main image as fast bitmap to facilitate fast processing.
            FastBitmap mainFastBitmap = new FastBitmap(clone);
            mainFastBitmap.LockBitmap();

            MessageChanged("Processing image...");
            // row
            for (int y = 0; y < height;y++)
            {
                // col
                for (int x = 0; x < width;x++)
                {
                    unsafe
                    {
                        PixelDataARGB* currPixel = mainFastBitmap.ReadPixelAtARGB(x, y);
                        byte r = currPixel->Red;
                        byte g = currPixel->Green;
                        byte b = currPixel->Blue;
                        byte a = currPixel->Alpha;

                        bool process = true;

                        if (region != null)
                        {
                            if (!region.IsVisible((float)x, (float)y))
                            {
                                process = false;
                            }
                        }

                        // Pixels outside the region are still written back, with their own values
                        // unchanged.
                        if (process)
                        {
                            r = _colour.R;
                            g = _colour.G;
                            b = _colour.B;
                            // Colour channels are replaced outright while the alpha is only
                            // scaled, so a fully transparent pixel stays at 0 whatever the colour.
                            a = (byte)Math.Round(a * maxAlphaDiv);
                        }
                        
                        PixelDataARGB* res = mainFastBitmap.WritePixelAtARGB(x, y);
                        res->Red = r;
                        res->Green = g;
                        res->Blue = b;
                        res->Alpha = a;

                        // count starts at 1, so the last pixel gives exactly 100. For example,
                        // with 1,000 pixels the 500th pixel reports 50. An event is raised only
                        // when the whole percentage changes.
                        percent = (int)(((float)count / (float)max) * 100.0f);
                        if (percent != prevPercent)
                        {
                            PercentageChanged(percent);
                            prevPercent = percent;
                        }
                        count++;

                        // A stop is checked after each pixel. The remaining pixels keep their
                        // prepared values, and the bitmap is still returned with 100% reported.
                        if (_stopping)
                        {
                            break;
                        }
                    }
                }
                if (_stopping)
                {
                    break;
                }
            }
            mainFastBitmap.UnlockBitmap();

            Bitmap result = mainFastBitmap.Bitmap;
            // Image properties are taken from the caller's bitmap, not from the prepared copy.
            ExifProperties.CopyImageProperties(bitmap, result);

            clone.Dispose();

            MessageChanged("Transparency mask complete");
            PercentageChanged(100);

            return result;
        }
        
        /// <summary>
        /// Placeholder to perform any post preocessing
        /// </summary>
        public void PostProcessing()
        {
        }

        /// <summary>
        /// Checks that a transparency mask action is valid.
        /// </summary>
        /// <returns>True if the command is valid for execution.</returns>
        public bool IsValid()
        {
            return true;
        }
        #endregion
        
        #region IOperation Members

        /// <summary>
        /// Not used. There is no initialisation for a Transparency Mask.
        /// </summary>
        public void Initialise()
        {
        }

        /// <summary>
        /// Not used. There are no variables for a Transparency Mask.
        /// </summary>
        public void AddCustomVariables()
        {
            if (_variables != null)
            {
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Nothing to release for a Transparency Mask.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

    }

}

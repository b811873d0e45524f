/*
 * Flattens partly transparent pixels onto a solid matte colour so they become fully opaque, and
 * leaves fully transparent and fully opaque pixels as they are. Apply works on a formatted copy of
 * the input and walks it pixel by pixel through a locked FastBitmap. It limits the change to an
 * optional region and reports progress and status through the base class's PercentageChanged and
 * MessageChanged. The base _stopping flag is cleared at the start and checked after each pixel, so
 * a run can end early.
 */
using System;
using System.Drawing;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Imaging.Processors
{
    [Serializable]
    public class AddMatte
        : ImageProcessor, IImageProcessor, IProcessor
    {
        /// <summary>
        /// White unless set through the constructor or MatteColour.
        /// </summary>
        private Color _matteColour = Color.White;

        /// <summary>
        /// Default costructor
        /// </summary>
        public AddMatte()
        {
        }
        /// <summary>
        /// Constructor that acepts the matte Color
        /// </summary>
        /// <param name="matteColour"></param>
        public AddMatte(Color matteColour)
        {
            this.MatteColour = matteColour;
        }

        #region IImageProcessor Members

        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        public string Name
        {
            get
            {
                return "Add Matte";
            }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public string Description
        {
            get
            {
                return "Adds a matte colour to the image. This blends the matte colour with partly transparent pixels only.";
            }
        }

        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public string CategoryPath
        {
            get
            {
                return "Adjustments";
            }
        }

        /// <summary>
        /// Retrieves or sets the matte colour to use
        /// </summary>
        [PropertyInfo("Matte Colour", "Defines the matte colour.",
            "Basic Settings", null, 0)]
        public Color MatteColour
        {
            get
            {
                return _matteColour;
            }
            set
            {
                _matteColour = value;
            }
        }

        public void PreProcessing()
        {

        }
        public override unsafe Bitmap Apply(Bitmap bitmap, Region region)
        {
            _stopping = false;
            MessageChanged("Preparing image...");
            PercentageChanged(0);
            // The input bitmap is only read; all edits go to this copy.
            Bitmap outBitmap = CopyAndFormatBitmap(bitmap);

            // get the image dimensions
            int width = outBitmap.Width;
            int height = outBitmap.Height;
            int maxPixels = width * height;
            // Starts at 1 so that the last pixel reports exactly 100 percent.
            int currentPixel = 1;
            int percentDone = 0;
            int lastPercentDone = 0;

            FastBitmap editableBitmap = new FastBitmap(outBitmap);
            // The bitmap must stay locked while the pointer reads and writes below run. It is
            // unlocked after the loops, including when the run stops early.
            editableBitmap.LockBitmap();

            MessageChanged("Applying matte...");
            // iterate through each pixel
            for (int pixelY = 0; pixelY < height; pixelY++)
            {
                for (int pixelX = 0; pixelX < width; pixelX++)
                {
                    PixelDataARGB* currentPixelData =
                        editableBitmap.ReadPixelAtARGB(pixelX,
                            pixelY);
                    byte r = currentPixelData->Red;
                    byte g = currentPixelData->Green;
                    byte b = currentPixelData->Blue;
                    byte a = currentPixelData->Alpha;
                    bool visible = true;
                    // A null region means the whole image is processed. Pixels outside a given
                    // region are written back unchanged.
                    if (region != null)
                    {
                        if (!region.IsVisible((float)pixelX, (float)pixelY))
                        {
                            visible = false;
                        }
                    }
                    if (visible)
                    {
                        // Alpha values of 0 and 255 are skipped, so fully transparent pixels keep
                        // their colour and alpha.
                        if (a > 0 && a < 255)
                        {
                            // determinealpha as a float
                            float alpha = ((float)a / 255F);
                            float minusalpha = 1F - alpha;
                            // add the matte
                            r = (byte)((float)r * alpha +
                                (float)this.MatteColour.R * minusalpha);
                            g = (byte)((float)g * alpha +
                                (float)this.MatteColour.G * minusalpha);
                            b = (byte)((float)b * alpha +
                                (float)this.MatteColour.B * minusalpha);
                            // The blended pixel is made fully opaque.
                            a = (byte)255;
                        }
                    }
                    // write the output
                    PixelDataARGB* outputPixelData =
                        editableBitmap.WritePixelAtARGB(pixelX,
                            pixelY);
                    outputPixelData->Red = r;
                    outputPixelData->Green = g;
                    outputPixelData->Blue = b;
                    outputPixelData->Alpha = a;

                    // The percentage is truncated and reported only when it changes. For 1000
                    // pixels, the 10th pixel is the first to report 1.
                    percentDone = (int)(((float)currentPixel / (float)maxPixels) * 100F);
                    if (percentDone != lastPercentDone)
                    {
                        PercentageChanged(percentDone);
                        lastPercentDone = percentDone;
                    }
                    currentPixel++;

                    // Stopping breaks out of both loops. The remaining pixels stay as they were in
                    // the copy, and the partly processed bitmap is still returned.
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
            editableBitmap.UnlockBitmap();
            Bitmap finalBitmap = editableBitmap.Bitmap;
            ExifProperties.CopyImageProperties(bitmap, finalBitmap);

            outBitmap.Dispose();
            
            MessageChanged("Applying matte complete");
            PercentageChanged(100);

            return finalBitmap;
        }
        public void PostProcessing()
        {

        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {

        }
        #endregion

        #region IOperation Members

        public bool IsValid()
        {
            return true;
        }
        public void Initialise()
        {

        }

        #endregion

        #region IProcessor Members

        public void AddCustomVariables()
        {
            // Do nothing with custom variables
            if (_variables != null)
            {
            }
        }

        #endregion
    }
}

/*
 * Rebuilds each pixel's red, green and blue from chosen source channels, leaving alpha as it was.
 * Apply works on a copy made by CopyAndFormatBitmap and walks it pixel by pixel through FastBitmap
 * pointers, mapping each channel through GetChannelValue. Pixels outside the optional region are
 * written back unchanged. Progress and status messages are reported as it goes, the loop stops
 * early once _stopping is set, and image properties from the source are copied onto the result.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Imaging.Exif;

namespace GalsaDex.Framework.Imaging.Processors
{
    [Serializable]
    public class SwapChannels : ImageProcessor, IImageProcessor, IProcessor, IOperation, IDisposable
    {
        /// <summary>
        /// These defaults map each channel to itself, so an instance that is left unchanged returns
        /// pixels with the same values.
        /// </summary>
        private SwapChannel _red = SwapChannel.Red;
        private SwapChannel _green = SwapChannel.Green;
        private SwapChannel _blue = SwapChannel.Blue;

        public SwapChannels()
        {
        }


        /// <summary>
        /// For example (Blue, Green, Red) swaps the red and blue channels and leaves green in
        /// place.
        /// </summary>
        public SwapChannels(SwapChannel red, SwapChannel green, SwapChannel blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }


        /// <summary>
        /// Declared with new, so code that reaches this object through a base-class reference gets
        /// the base member, not this text.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
        public new string Name
        {
            get
            {
                return "Swap Channels";
            }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public new string Description
        {
            get
            {
                return "Swaps the selected channels";
            }
        }

        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
        public new string CategoryPath
        {
            get { return "Adjustments"; }
        }

        [PropertyInfo("Red", "The channel to use to replace the red channel.", "Basic Settings", null, 0)]
        public SwapChannel Red
        {
            get { return _red; }
            set { _red = value; }
        }

        [PropertyInfo("Green", "The channel to use to replace the green channel.", "Basic Settings", null, 1)]
        public SwapChannel Green
        {
            get { return _green; }
            set { _green = value; }
        }

        [PropertyInfo("Blue", "The channel to use to replace the blue channel.", "Basic Settings", null, 2)]
        public SwapChannel Blue
        {
            get { return _blue; }
            set { _blue = value; }
        }


        #region IImageProcessor Members

        public void PreProcessing()
        {
        }


        public override unsafe Bitmap Apply(Bitmap bitmap, Region region)
        {
            // Cleared first so a stop request left over from an earlier run does not end this one
            // at once.
            _stopping = false;
            PercentageChanged(0);
            MessageChanged("Preparing image...");

            // Make a copy of the supplied bitmap so that we do not actually alter it.
            Bitmap backupBitmap = CopyAndFormatBitmap(bitmap);

            // Determine dimensions of the image.
            int width = backupBitmap.Width;
            int height = backupBitmap.Height;
            int totalPixels = width * height;
            // Counting from 1 makes the last pixel reach exactly 100 percent; with 200 pixels the
            // second pixel reports 1 percent.
            int currentPixel = 1;
            int percentComplete = 0;
            int lastPercentComplete = 0;

            // Create a new fast bitmap instance so that we can 
            FastBitmap fastBitmap = new FastBitmap(backupBitmap);
            // Locked for direct pointer access; it must be unlocked before the bitmap is read back
            // after the loop.
            fastBitmap.LockBitmap();

            // Start processing...
            MessageChanged("Processing image...");
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    PixelDataARGB* p = fastBitmap.ReadPixelAtARGB(x, y);
                    byte red = p->Red;
                    byte green = p->Green;
                    byte blue = p->Blue;
                    byte alpha = p->Alpha;
                    bool inRegion = true;

                    if (region != null)
                    {
                        // The region is tested at each pixel's integer coordinates, so the pixel
                        // counts as inside only if that point is.
                        if (!region.IsVisible((float)x, (float)y))
                        {
                            inRegion = false;
                        }
                    }

                    if (inRegion)
                    {
                        // Red and green go into temporaries so that all three lookups read the
                        // original values; with settings Blue, Green, Red the pixel (10, 20, 30)
                        // becomes (30, 20, 10).
                        byte newRed = GetChannelValue(_red, red, green, blue);
                        byte newGreen = GetChannelValue(_green, red, green, blue);
                        blue = GetChannelValue(_blue, red, green, blue);
                        red = newRed;
                        green = newGreen;
                    }
                    // Every pixel is written back, including those outside the region, which keep
                    // their original values.
                    PixelDataARGB* newPixel = fastBitmap.WritePixelAtARGB(x, y);
                    newPixel->Red = red;
                    newPixel->Green = green;
                    newPixel->Blue = blue;
                    newPixel->Alpha = alpha;

                    // The percentage is truncated to an integer and reported only when it changes,
                    // so listeners get at most one event per percent.
                    percentComplete = (int)(((float)currentPixel / (float)totalPixels) * 100);
                    if (percentComplete != lastPercentComplete)
                    {
                        PercentageChanged(percentComplete);
                        lastPercentComplete = percentComplete;
                    }
                    currentPixel++;

                    // Breaking both loops still unlocks the bitmap and returns a result, with
                    // pixels after the stop point left as they were in the copy.
                    if (_stopping)
                        break;
                }

                if (_stopping)
                    break;
            }

            fastBitmap.UnlockBitmap();
            Bitmap resultBitmap = fastBitmap.Bitmap;
            ExifProperties.CopyImageProperties(bitmap, resultBitmap);
            backupBitmap.Dispose();
            MessageChanged("Swap channels complete");
            PercentageChanged(100);

            return resultBitmap;
        }

        /// <summary>
        /// Any value other than Red or Green falls through to the blue value.
        /// </summary>
        public byte GetChannelValue(SwapChannel channel, byte red, byte green, byte blue)
        {
            if (channel == SwapChannel.Red)
            {
                return red;
            }
            else if (channel == SwapChannel.Green)
            {
                return green;
            }

            return blue;

        }



        #endregion


        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion

        #region IWorkFlowProcessor Members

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

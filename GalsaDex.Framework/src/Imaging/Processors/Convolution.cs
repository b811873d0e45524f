/*
 * Runs a user-defined convolution kernel over the bitmap returned by CopyAndFormatBitmap, pixel by
 * pixel, and returns the result with the input's EXIF properties attached. The kernel is held in
 * one KernalMatrix field, which the constructors, Kernal and KernalSize all replace. Apply reads
 * the kernel's Width, Height, Cells, Factor and OffSet on each run. It weighs each pixel's
 * neighbourhood by the kernel, divides by Factor, adds OffSet and writes the result back, skipping
 * pixels outside an optional Region. Progress goes out through the base class's PercentageChanged
 * and MessageChanged, and the base _stopping flag ends the loops early.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Controls.ColourPicker;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Applies a convolution filter to an image.
    /// </summary>
    [Serializable]
    [DefaultProperty("Name")]
    [XmlRoot("Convolution")]
    public class Convolution : ImageProcessor, IImageProcessor
    {
        /// <summary>
        /// Starts as a 3 by 3 kernel, so an instance built with the parameterless constructor still
        /// has a kernel for Apply to run.
        /// </summary>
        KernalMatrix _kernalMatrix = new GalsaDex.Framework.Imaging.KernalMatrix(3);
        /// <summary>
        /// Off by default, so Apply keeps each pixel's original alpha unless this is set.
        /// </summary>
        bool _affectsAlphaChannel = false;

        #region Constructors

        public Convolution()
        {

        }

        /// <summary>
        /// Replaces the default 3 by 3 kernel with a new KernalMatrix of the given size; unlike the
        /// KernalSize setter, no odd or range check is made here.
        /// </summary>
        public Convolution(int kernalMatrixSize)
        {
            this.Kernal = new KernalMatrix(kernalMatrixSize);
        }

        public Convolution(KernalMatrix kernalMatrix)
        {
            // Uses the given matrix as the kernel without the size checks that KernalSize applies.
            this.Kernal = kernalMatrix;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The name of the image procesesing action.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
        public string Name
        {
            get
            {
                return "Convolution";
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
                return "Applies a custom convolution filter to the image";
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
                return "Filters";
            }
        }

        /// <summary>
        /// The size of the convolution filter kernal.
        /// </summary>
        /// <remarks>
        /// This value must be an odd number between 1 and 21. The larger this value, the slower the image will be processed.
        /// </remarks>
        [PropertyInfo("Kernal Size", "The size of the convolution filter kernal. This must be an odd number between 1 and 21. The larger this value, the slower the image will be processed.", "Settings")]
        public Size KernalSize
        {
            get
            {
                // Reports the current kernel's dimensions, so it follows any matrix set through
                // Kernal or a constructor.
                return new Size(_kernalMatrix.Width, _kernalMatrix.Height);
            }
            set
            {
                Size v = value;

                // Parity is checked before range, so a width of 0 fails here as even. A negative
                // odd width such as -1 has a remainder of -1, passes this test and is caught by
                // the range check below.
                if (v.Width % 2 == 0)
                {
                    throw new InvalidPropertyValueException("The kernal width value '" + value.ToString() + "' is invalid, it must be a odd number between 1 and 21.", this);
                }
                if (v.Height % 2 == 0)
                {
                    throw new InvalidPropertyValueException("The kernal height value '" + value.ToString() + "' is invalid, it must be a odd number between 1 and 21.", this);
                }
                if (v.Width < 1 || v.Width > 21)
                {
                    throw new InvalidPropertyValueException("The kernal width value '" + value.ToString() + "' is invalid, it must be a odd number between 1 and 21.", this);
                }
                if (v.Height < 1 || v.Height > 21)
                {
                    throw new InvalidPropertyValueException("The kernal height value '" + value.ToString() + "' is invalid, it must be a odd number between 1 and 21.", this);
                }

                // Builds a fresh matrix of the new size, so any values held by the previous kernel
                // are not carried over.
                this.Kernal = new KernalMatrix(v.Width, v.Height);
            }
        }

        /// <summary>
        /// The convolution filter kernal.
        /// </summary>
        [PropertyInfo("Kernal", "The convolution filter kernal to apply.", "Settings")]
        public KernalMatrix Kernal
        {
            get
            {
                return _kernalMatrix;
            }
            set
            {
                _kernalMatrix = value;
            }
        }

        /// <summary>
        /// Should this convolution process affect the image alpha channel? Default on false.
        /// </summary>
        [PropertyInfo("Affects Alpha Channel", "Does this filter apply to the alpha channel?", "Settings")]
        public bool AffectsAlphaChannel
        {
            get
            {
                return _affectsAlphaChannel;
            }
            set
            {
                _affectsAlphaChannel = value;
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
        /// Applies the convolution filter kernal to the given bitmap.
        /// </summary>
        /// <param name="bitmap">Input source for the processing.</param>
        /// <param name="region">The regions of the image in which to apply the processing or null for no regional processing.</param>
        /// <returns>A bitmap with the processed image.</returns>
        public override Bitmap Apply(Bitmap bitmap, Region region)
        {           
            // Clears any stop request left from an earlier run, since the same flag ends the loops
            // below.
            _stopping = false;
            PercentageChanged(0);
            MessageChanged("Preparing image...");
            Bitmap clone = this.CopyAndFormatBitmap(bitmap);
            int width = clone.Width;
            int height = clone.Height;
            // Total pixel count, used as the progress denominator; for a 200 by 100 image it is
            // 20000, so every 200 pixels move the reported percentage by one.
            int max = width * height;
            int count = 1;
            int prevPercent = 0;
            int percent = 0;

            // Offset from a kernel edge to its centre: a width of 3 gives 1, so xpos below runs
            // from -1 to 1; a width of 1 gives 0 and the pixel is weighed alone.
            int xmid = (int)((_kernalMatrix.Width - 1.0f) / 2.0f);
            int ymid = (int)((_kernalMatrix.Height - 1.0f) / 2.0f);
            int xpos = 0;
            int ypos = 0;
            
            int xmax = _kernalMatrix.Width;
            int ymax = _kernalMatrix.Height;
            
            // wrap the main image as fast bitmap to facilitate fast processing.
            FastBitmap mainFastBitmap = new FastBitmap(clone);
            // Pixels are reached through pointers only while the bitmap is locked; it is unlocked
            // before the Bitmap is read back below.
            mainFastBitmap.LockBitmap();
            
            MessageChanged("Applying convolution filter image...");
            // row
            for (int y = 0; y < height;y++)
            {
                // col
                for (int x = 0; x < width;x++)
                {
                    int r = 0;
                    int g = 0;
                    int b = 0;

                    int a = 0;

                    bool process = true;

                    // A pixel whose point lies outside the region keeps its values; with no
                    // region, every pixel is convolved.
                    if(region != null)
                    {
                        if(!region.IsVisible((float)x, (float)y))
                        {
                            process = false;
                        }
                    }

                    unsafe
                    {
                        PixelDataARGB* currPixel = mainFastBitmap.ReadPixelAtARGB(x, y);
                        // Seeds alpha from the current pixel, so it is written back unchanged when
                        // AffectsAlphaChannel is false.
                        a = currPixel->Alpha;
                    }

                    if (process)
                    {

                        float red = 0.0f;
                        float green = 0.0f;
                        float blue = 0.0f;

                        float alpha = 0.0f;

                        float factor = 0;
                        
                        for (int yi = 0; yi < ymax; yi++)
                        {
                            ypos = yi - ymid;
                            
                            for (int xi = 0; xi < xmax; xi++)
                            {
                                xpos = xi - xmid;
                                
                                // Cells is indexed column first, by kernel x and then kernel y.
                                factor = _kernalMatrix.Cells[xi, yi];

                                unsafe
                                {
                                    // Reads the neighbour at offset (xpos, ypos) from the current
                                    // pixel and adds each of its channels, weighed by the cell.
                                    PixelDataARGB* currPixel = mainFastBitmap.ReadPixelAtARGB(x + xpos, y + ypos);
                                    byte mainRed = currPixel->Red;
                                    byte mainBlue = currPixel->Blue;
                                    byte mainGreen = currPixel->Green;
                                    byte mainAlpha = currPixel->Alpha;
                                    red += (mainRed * factor);
                                    green += (mainGreen * factor);
                                    blue += (mainBlue * factor);

                                    alpha += (mainAlpha * factor);
                                }
                                

                                // A stop request breaks out of the kernel loops, after which the
                                // partial sums are still scaled and written for the current pixel
                                // before the pixel loops end.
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

                        // Divides the weighted sum by Factor, adds OffSet and rounds. With a 3 by
                        // 3 kernel of ones, Factor 9 and OffSet 0, nine neighbours of red 90 sum
                        // to 810 and give r = 90.
                        r = (int)Math.Round((red / _kernalMatrix.Factor) + _kernalMatrix.OffSet);
                        g = (int)Math.Round((green / _kernalMatrix.Factor) + _kernalMatrix.OffSet);
                        b = (int)Math.Round((blue / _kernalMatrix.Factor) + _kernalMatrix.OffSet);

                        // Passed through CapNumber with bounds 0 and 255 before the byte casts
                        // below, since negative or large weights can push sums outside a channel's
                        // range.
                        r = ImagingUtils.CapNumber(r, 0, 255);
                        g = ImagingUtils.CapNumber(g, 0, 255);
                        b = ImagingUtils.CapNumber(b, 0, 255);

                        if (_affectsAlphaChannel)
                        {
                            // Alpha uses the same Factor and OffSet as the colour channels.
                            a = (int)Math.Round((alpha / _kernalMatrix.Factor) + _kernalMatrix.OffSet);
                            a = ImagingUtils.CapNumber(a, 0, 255);
                        }
                    }
                    else
                    {
                        // Pixels outside the region are written back with their own values.
                        unsafe
                        {
                            PixelDataARGB* currPixel = mainFastBitmap.ReadPixelAtARGB(x, y);
                            r = currPixel->Red;
                            g = currPixel->Green;
                            b = currPixel->Blue;
                            a = currPixel->Alpha;
                        }
                    }

                    unsafe
                    {
                        // Every pixel goes through this one write, whether it was convolved or
                        // not.
                        PixelDataARGB* currPixel = mainFastBitmap.WritePixelAtARGB(x, y);
                        currPixel->Red = (byte)r;
                        currPixel->Green = (byte)g;
                        currPixel->Blue = (byte)b;
                        currPixel->Alpha = (byte)a;
                    }

                    // count starts at 1, so the first pixel counts as done. The event fires only
                    // when the integer percentage changes.
                    percent = (int)(((float)count / (float)max) * 100.0f);
                    if (percent != prevPercent)
                    {
                        PercentageChanged(percent);
                        prevPercent = percent;
                    }
                    count++;
                    
                    // Ends the column loop; the row loop checks the same flag just after.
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
            // Unlocked before reading Bitmap, so that the pixel writes are committed to it.
            mainFastBitmap.UnlockBitmap();

            Bitmap result = mainFastBitmap.Bitmap;
            // The EXIF properties come from the caller's bitmap, not from the copy.
            ExifProperties.CopyImageProperties(bitmap, result);

            clone.Dispose();

            MessageChanged("Convolution filter complete");
            // Reports 100 even when a stop request ended the loops early.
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
        /// Checks that a convolution action is valid.
        /// </summary>
        /// <returns>True if the command is valid for execution.</returns>
        public bool IsValid()
        {
            // Returns true whatever the kernel holds; sizes are checked only when set through
            // KernalSize.
            return true;
        }
        #endregion
        
        #region IOperation Members

        /// <summary>
        /// Not used. There is no initialisation for a Convolution.
        /// </summary>
        public void Initialise()
        {
        }

        /// <summary>
        /// Not used. There are no variables for a Convolution.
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
        /// Nothing to release for a Convolution.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

    }

}

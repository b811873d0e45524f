using System;
using System.Drawing;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using System.ComponentModel;

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Averages each tile of TileWidth by TileHeight pixels and paints the whole tile in that
    /// colour. In Bevelled mode the top and left edges of each tile are lightened and the bottom
    /// and right edges darkened.
    /// </summary>
    [Serializable]
    public class Mosaic : ImageProcessor, GalsaDex.Framework.Interfaces.Imaging.IImageProcessor
    {
        // ***************************************************
        // * MEMBER VARIABLES                                *
        // ***************************************************
        #region - member variables -

        private int _tileWidth = 5;
        private int _tileHeight = 5;
        /// <summary>
        /// Any mode other than Bevelled leaves each tile one flat colour.
        /// </summary>
        private MosaicMode _mode = MosaicMode.Bevelled;

        #endregion

        // ***************************************************
        // * CONSTRUCTORS                                    *
        // ***************************************************
        #region - constructors -

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Mosaic()
        {
        }

        /// <summary>
        /// Constructor for mosaic image processor.
        /// </summary>
        /// <param name="tileWidth">The width of each tile pixels.</param>
        /// <param name="tileHeight">The height of each tile pixels.</param>
        /// <param name="mode">How each tile should look.</param>
        public Mosaic(int tileWidth, int tileHeight, MosaicMode mode)
        {
            // Set through the properties so the 1 to 100 range checks also apply to constructor
            // arguments.
            TileWidth = tileWidth;
            TileHeight = tileHeight;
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
            get { return "Mosaic"; }
        }

        /// <summary>
        /// Property Info: Description
        /// Outlines what this image processor does.
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
        public string Description
        {
            get { return "Divides the image into tiles and colours every pixel inside each tile the same colour."; }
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
        /// Property Info: Tile Width
        /// The width of each tiles.
        /// </summary>
        [PropertyInfo("Tile Width", "The width of each of the tiles in pixels. Valid values are between 1 and 100.", "Basic Settings", null, 0, 1d, 100d, 1d, "pixels_lowercase")]
        [DefaultValue(5)]
        public int TileWidth
        {
            get { return _tileWidth; }
            set 
            {
                // A width of at least 1 keeps the tile loops in Apply advancing, and gives every
                // tile at least one pixel for the average.
                if (value < 1 || value > 100)
                {
                    throw new InvalidPropertyValueException("The tile width value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 100.", this);
                }
                
                _tileWidth = value; 
            }
        }

        /// <summary>
        /// Property Info: Tile Height
        /// The height of each tiles.
        /// </summary>
        [DefaultValue(5)]
        [PropertyInfo("Tile Height", "The height of each of the tiles in pixels. Valid values are between 1 and 100.", "Basic Settings", null, 1, 1d, 100d, 1d, "pixels_lowercase")]
        public int TileHeight
        {
            get { return _tileHeight; }
            set 
            {
                // Same 1 to 100 rule as TileWidth; this value is also the step of the outer loop
                // in Apply.
                if (value < 1 || value > 100)
                {
                    throw new InvalidPropertyValueException("The tile height value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 100.", this);
                }
                
                _tileHeight = value; 
            }
        }

        /// <summary>
        /// Property Info: Mode
        /// Controls how each tile should look.
        /// </summary>
        [PropertyInfo("Mode", "Defines how each of the tiles should look.", "Basic Settings", null)]
        [DefaultValue(MosaicMode.Bevelled)]
        public MosaicMode Mode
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
            // Counts tiles rather than pixels, since progress is reported once per tile. A 640 by
            // 480 image with 5 by 5 tiles gives 128 * 96 = 12288.
            float totalPixels = (int)(Math.Ceiling(width / (float)_tileWidth) * Math.Ceiling(height / (float)_tileHeight));
            // Starts at 1 so the last tile reports 100. Here the percentage is rounded rather than
            // truncated.
            int pixelCount = 1;
            int percentageComplete = 0;
            int lastPercentageCompleted = 0;

            FastBitmap fb = new FastBitmap(newBitmap);

            //lock the bitmap into memory
            fb.LockBitmap();

            //declare a message and display it
            MessageChanged("Processing image...");
            
            // Steps one whole tile at a time. Each pass reads the full tile, then writes it,
            // before moving on.
            for (int i = 0; i < height; i += _tileHeight)
            {
                //loop x pixels
                for (int j = 0; j < width; j += _tileWidth)
                {
                    unsafe
                    {
                        //calculate the pixel values to use for this tile
                        int redAverage = 0, greenAverage = 0, blueAverage = 0, alphaAverage = 0;
                        // Sums stay well within int range: at most 100 * 100 pixels of 255 gives
                        // 2,550,000.
                        int numberOfPixels = 0;

                        for (int dy = i; dy < (i + _tileHeight); dy++)
                        {
                            for (int dx = j; dx < (j + _tileWidth); dx++)
                            {
                                PixelDataARGB* colours = fb.ReadPixelAtARGB(dx, dy);
                                byte red = colours->Red;
                                byte green = colours->Green;
                                byte blue = colours->Blue;
                                byte alpha = colours->Alpha;

                                redAverage += red;
                                greenAverage += green;
                                blueAverage += blue;
                                alphaAverage += alpha;

                                numberOfPixels++;
                            }
                        }

                        // Averages are truncated; for example, a channel sum of 1274 over 5 pixels
                        // gives 254.
                        redAverage = (int)(redAverage / (float)numberOfPixels);
                        greenAverage = (int)(greenAverage / (float)numberOfPixels);
                        blueAverage = (int)(blueAverage / (float)numberOfPixels);
                        alphaAverage = (int)(alphaAverage / (float)numberOfPixels);

                        //loop around the tile height
                        for (int dy = i; dy < (i + _tileHeight); dy++)
                        {
                            for (int dx = j; dx < (j + _tileWidth); dx++)
                            {
                                //apply the pixel values to the tile
                                byte red = (byte)redAverage;
                                byte green = (byte)greenAverage;
                                byte blue = (byte)blueAverage;
                                // Alpha is averaged like the colours but never bevelled.
                                byte alpha = (byte)alphaAverage;

                                if (this._mode == MosaicMode.Bevelled)
                                {
                                    // Lightens halfway to white, truncating: 100 becomes (255 +
                                    // 100) / 2 = 177.
                                    if ((dy == i) || (dx == j))
                                    {
                                        red = (byte)((255 + red) / 2.0f);
                                        green = (byte)((255 + green) / 2.0f);
                                        blue = (byte)((255 + blue) / 2.0f);
                                    }

                                    // Halves, truncating. This is not an else, so top-right and
                                    // bottom-left corner pixels are lightened first and then
                                    // halved: 100 becomes 177, then 88. With a tile 1 pixel wide
                                    // or high, every pixel goes through both steps.
                                    if ((dy == i + _tileHeight - 1) || (dx == j + _tileWidth - 1))
                                    {
                                        red = (byte)(red / 2.0f);
                                        green = (byte)(green / 2.0f);
                                        blue = (byte)(blue / 2.0f);
                                    }
                                }

                                //write the pixel back
                                PixelDataARGB* writeColours = fb.WritePixelAtARGB(dx, dy);
                                writeColours->Red = red;
                                writeColours->Green = green;
                                writeColours->Blue = blue;
                                writeColours->Alpha = alpha;
                            }
                        }
                    }

                    //calculate the percentage completed
                    percentageComplete = (int)Math.Round((float)pixelCount / totalPixels * 100.0f);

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
                
                // After a stop, untouched tiles keep their copied values. The bitmap is still
                // returned with EXIF data, and 100 per cent is still reported.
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
            MessageChanged("Mosaic complete");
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

using System;
using System.Drawing;
using System.Drawing.Imaging;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Common.PropertyInfo;

namespace GalsaDex.Framework.Imaging.Processors 
{
	/// <summary>
	/// <para>Converts an image to a monochrome, or black and white representation.</para>
	/// </summary>
	[Serializable()]
	public class Monochrome : ImageProcessor, IImageProcessor
	{
		#region Private Fields
		private int _threshold = 128;
		#endregion
		
		#region Public Constructors
		/// <summary>
		/// Creates a new instance of the <see cref="Monochrome"/> class with the <see cref="Threshold"/> set to 128.
		/// </summary>
		public Monochrome()
			: base ()
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Monochrome"/> class with the <see cref="Threshold"/> set to the value specified.
		/// </summary>
		/// <param name="threshold">The pixel threshold value.</param>
		public Monochrome(int threshold)
		{
			this.Threshold = threshold;
		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Gets the name of this action.
		/// </summary>
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
		public string Name
		{
			get { return "Monochrome"; }
		}

		/// <summary>
		/// Gets a description of what this action does.
		/// </summary>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
		public string Description
		{
			get { return "This action will change your image to be made up from two colours only, black and white."; }
		}

		/// <summary>
		/// Gets or sets the category path that defines where this
		/// operation should appear within the action tree.
		/// </summary>
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
		public string CategoryPath 
		{
			get { return "Effects"; }
		}

		/// <summary>
		/// <para>Gets or sets the pixel threshold value. Pixels less than
		/// this value will be converted to black, pixels above this value will
		/// be converted to white.</para>
		/// <para>The default is 128, and valid values are between 1 and 255.</para>
		/// </summary>
        [PropertyInfo("Threshold", "The luminance value that defines when pixels are converted to black or white. Valid values are between 1 and 255.", "Basic Settings", null, 0, 1, 255, 1)]
		public int Threshold
		{
			get { return _threshold; }
			set
			{
				// Zero is rejected, and it is the only value that would make every pixel white,
				// since no brightness is below it.
				if (value < 1 || value > 255)
				{
					throw new InvalidPropertyValueException("The threshold value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 255.", this);
				}
				
				this._threshold = value;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// No pre-processing required.
		/// </summary>
		public void PreProcessing()
		{
			
		}

		/// <summary>
		/// <para>Applies the monochrome filter to the passed in Bitmap, it uses the
		/// <see cref="Threshold"/> specified above to decide whether pixels needs
		/// changed to black or to white.</para>
		/// <para>This method completley ignores all Alpha values, and simply just applies
		/// the filter to the rest of the image.</para>
		/// </summary>
		/// <param name="bitmap">The bitmap to be processed.</param>
		/// <param name="region">The region to be processed.</param>
		/// <returns>The processed bitmap.</returns>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			// Reset so that a stop request from an earlier run does not end this one at once.
			_stopping = false;
			PercentageChanged(0);
			MessageChanged("Preparing image...");
			
			// Create a copy of the image.
			Bitmap tempBitmap = CopyAndFormatBitmap(bitmap);
			
			// Get the width of the bitmap.
			int width = tempBitmap.Width;
			int height = tempBitmap.Height;											// Get the height for processing.
			int totalNumberOfPixels = width * height;								// Get a total count of the number of pixels.

			// Counting starts at 1 so the last pixel gives exactly 100 percent; pixelCount is
			// incremented only after the percentage is worked out.
			int pixelCount = 1;
			int percentageToNotify = 0;
			int lastPercentage = 0;
			
			// Create a fast bitmap.
			FastBitmap fastBitmap = new FastBitmap(tempBitmap);
			fastBitmap.LockBitmap();
			
			MessageChanged("Processing image...");

			// Loop through the pixels on the y axis.
			for (int y = 0; y < height; ++y)
			{
				// Loop through the pixels on the x axis.
				for (int x = 0; x < width; ++x)
				{
					// Read each pixel.
					unsafe
					{
						PixelDataARGB* pixel = fastBitmap.ReadPixelAtARGB(x, y);
						
						byte r = pixel->Red;
						byte g = pixel->Green;
						byte b = pixel->Blue;
						byte a = pixel->Alpha;
						
                        bool useThisPixel = true;

                        // A null region means the whole image is processed; pixels outside a given
                        // region are written back with their original values.
                        if (region != null)
                        {
                            if (region.IsVisible(x, y) == false)
                            {
                                // This region is not to be processed, skip it.
                                useThisPixel = false;
							}
						}

                        // Apply the threshold to this pixel.
                        if (useThisPixel)
                        {
                            // Weighted luminance: for r=200, g=100, b=50 this is 59.8 + 58.7 + 5.7
                            // = 124.2, truncated to 124, which is black at the default threshold
                            // of 128. The weights sum to 1, so the result never exceeds 255 and
                            // the byte cast cannot wrap.
                            byte brightness = (byte)(0.299 * r + 0.587 * g + 0.114 * b);
                            // A pixel whose brightness equals the threshold turns white; only
                            // values strictly below it turn black.
                            if (brightness < this._threshold)
                            {
                                r = 0;
                                g = 0;
                                b = 0;
                            }
                            else
                            {
                                r = 255;
                                g = 255;
                                b = 255;
                            }
						}
						
						// Write the pixel back to the image.
						PixelDataARGB* writePixel = fastBitmap.WritePixelAtARGB(x, y);
						writePixel->Red =  r;
						writePixel->Green =  g;
						writePixel->Blue =  b;
						// Alpha is copied through unchanged, so transparency survives the
						// conversion.
						writePixel->Alpha =  a;
					}	
					
					// Calculate what the percentage complete is.
					percentageToNotify = (int)(((float)pixelCount / (float)totalNumberOfPixels) * 100);
					
					// Progress is raised only when the whole-number percentage changes, at most
					// about 100 events whatever the image size.
					if (percentageToNotify != lastPercentage)
					{
						PercentageChanged(percentageToNotify);
						lastPercentage = percentageToNotify;

					}
                    
                    pixelCount++;
					
					// Stopping breaks only the inner loop; the outer check below is needed to
					// leave the row loop as well.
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
			
			// Unlock before reading fastBitmap.Bitmap or copying properties, since the bits stay
			// locked until then.
			fastBitmap.UnlockBitmap();
				
			// Create the new bitmap from the altered pixels.
			Bitmap finalBitmap = fastBitmap.Bitmap;
            // Exif properties are copied from the caller's bitmap, as the working copy may have
            // lost them in the format conversion.
            ExifProperties.CopyImageProperties(bitmap, finalBitmap);
			tempBitmap.Dispose();
			
			MessageChanged("Monochrome complete");
			// Reports 100 even when the loop was stopped early, leaving the remaining pixels
			// unprocessed.
			PercentageChanged(100);
				
			// Return the altered image.
			return finalBitmap;
		}
		
		/// <summary>
		/// Release any resources.
		/// </summary>
		public void Dispose()
		{
			
		}

		/// <summary>
		/// No post-processing required.
		/// </summary>
		public void PostProcessing()
		{
			
		}
	
		/// <summary>
		/// <para>Checks the values assigned to the <see cref="Threshold"/> properties are valid.</para>
		/// <para>Valid values are between 1 and 255</para>
		/// </summary>
		/// <returns>True if the current <see cref="Threshold"/> value is valid.</returns>
		public bool IsValid()
		{
			return true;
		}
		
		/// <summary>
		/// This will intialise the image processors.
		/// </summary>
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

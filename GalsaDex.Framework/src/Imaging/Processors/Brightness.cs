/*
 * Adjusts image brightness by adding one fixed offset to the red, green and blue channels of each
 * pixel, clamped to 0..255, optionally only inside a region. Apply works on a copy made by
 * CopyAndFormatBitmap and walks it row by row through a locked FastBitmap. It reports messages and
 * progress through inherited callbacks and stops early when _stopping is set. Percentage should be
 * set before Apply. PreProcessing, PostProcessing, Initialise and Dispose are empty.
 */
using System;
using System.Drawing;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	[Serializable()]
	public class Brightness : ImageProcessor, IImageProcessor
	{
		/// <summary>
		/// The Percentage setter keeps this in -100..100, and the default 0 leaves every channel
		/// unchanged.
		/// </summary>
		private int _percentage = 0;

		public Brightness()
		{
		}

		/// <summary>
		/// The value goes through the property setter, so an out-of-range value throws here as
		/// well.
		/// </summary>
		public Brightness(int percentage)
		{
			Percentage = percentage;
		}

		#region IOperation Members

		[PropertyInfo("Name","The name of this image procesing action.","Standard",null)]
		public string Name
		{
			get
			{
				return "Brightness";
			}
		}

		[PropertyInfo("Description","A description of what this image procesing action will do.","Standard",null)]
		public string Description
		{
			get
			{
				return "This action will adjust your images' brightness by a specified amount.";
			}
		}

		[PropertyInfo("Category Path","A suggested category of this image processing action.","Standard",null)]
		public string CategoryPath
		{
			get
			{
				return "Adjustments";
			}
		}

		#endregion

		#region Properties

		[PropertyInfo("Percentage", "The percentage amount to alter the image's brightness. Valid values are between -100% and 100%.", "Basic Settings", null, 0, -100, 100, 1, "%")]
		public int Percentage
		{
			get
			{
				return _percentage;
			}
			set
			{
				// The check runs before the store, so a rejected value leaves the previous
				// percentage in place.
				if ((value < -100) || (value > 100))
					throw new InvalidPropertyValueException("The percentage value '" + value.ToString() + "' is invalid, it must be a whole number between -100 and 100.", this);

				_percentage = value;
			}
		}

		#endregion

		#region IProcessor Members

		public void PreProcessing()
		{
		}

		#endregion

		#region ImageProcessor Members

		public override Bitmap Apply(Bitmap bitmap,Region region)
		{

			// Clears any earlier stop request so that a new run can proceed, and _stopping is
			// checked again after each pixel.
			_stopping = false;

			PercentageChanged(0);
			MessageChanged("Preparing image...");

			Bitmap tempBitmap = CopyAndFormatBitmap(bitmap);

			int imageWidth = tempBitmap.Width;
			int imageHeight = tempBitmap.Height;

			//Brightness is actually represented as -255 to +255 so we need to factor the value
			int brightnessFactor = (int)(2.55f * _percentage);

			// Progress counts pixels from 1, so the last pixel gives a ratio of exactly 1, or
			// 100%; for example, in a 200x100 image pixel 200 of 20000 reports 1%.
			int totalPixels = imageWidth * imageHeight;
			int pixelNumber = 1;
			int currentPercentage = 0;
			int lastPercentage = 0;

			FastBitmap fastBitmap = new FastBitmap(tempBitmap);
			// The bitmap stays locked for the whole loop, and both break paths still reach
			// UnlockBitmap below.
			fastBitmap.LockBitmap();

			MessageChanged("Processing image...");

			for (int row = 0; row < imageHeight; row++)
			{
				for (int col = 0; col < imageWidth; col++)
				{
					unsafe
					{
						//Get the pixel
						PixelDataARGB *originalPixel = fastBitmap.ReadPixelAtARGB(col, row);
						int red = originalPixel->Red;
						int green = originalPixel->Green;
						int blue = originalPixel->Blue;
						byte alpha = originalPixel->Alpha;
						// Pixels outside the region are still written back with their original
						// values, and a null region means the whole image is adjusted.
						bool inRegion = true;

						if(region != null)
						{
							if(!region.IsVisible(col,row))
							{
								inRegion = false;
							}
						}
	
						if(inRegion)
						{
							//Alter the pixel
							red = ProcessPixelColour(red,brightnessFactor);
							green = ProcessPixelColour(green,brightnessFactor);
							blue = ProcessPixelColour(blue,brightnessFactor);
						}

						//Write the pixel
						PixelDataARGB* processedPixel = fastBitmap.WritePixelAtARGB(col, row);
						processedPixel->Red = (byte)red;
						processedPixel->Green = (byte)green;
						processedPixel->Blue = (byte)blue;

						// Alpha is copied unchanged because only the colour channels are shifted.
						processedPixel->Alpha = alpha;

						//Report progress
						currentPercentage = (int)((float)pixelNumber/(float)totalPixels*100);
						// The callback fires only when the whole-number percentage changes, so it
						// fires at most once for each percent.
						if(currentPercentage != lastPercentage)
						{
							PercentageChanged(currentPercentage);
							lastPercentage = currentPercentage;
						}

						pixelNumber++;

						// This break only leaves the current row, and the check after the row then
						// ends the outer loop, leaving later pixels unprocessed.
						if(_stopping)
							break;
					}
				}

				if(_stopping)
					break;
			}

			fastBitmap.UnlockBitmap();

			Bitmap processedBitmap = fastBitmap.Bitmap;

			// EXIF properties are copied from the caller's original bitmap onto the result.
			ExifProperties.CopyImageProperties(bitmap,processedBitmap);

			tempBitmap.Dispose();

			MessageChanged("Brightness complete");
			// 100 is reported even when the loop was stopped early.
			PercentageChanged(100);

			return processedBitmap;

		}

		/// <summary>
		/// For example, Percentage 50 gives a factor of (int)(2.55f*50) = 127, so a channel of 100
		/// becomes 227 and a channel of 200 becomes 327, which is capped to 255.
		/// </summary>
		private int ProcessPixelColour(int colour,int brightnessFactor)
		{
			int newColour = colour + brightnessFactor;

			return ImagingUtils.CapNumber(newColour,0,255);
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		#region IProcessor Members


		public void PostProcessing()
		{
		}

		public bool IsValid()
		{
			return true;
		}

		#endregion

		public void Initialise()
		{
		}

		public void AddCustomVariables()
		{
			if(_variables != null)
			{
			}
		}
	}
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.WorkFlowManagement;

namespace GalsaDex.Framework.Imaging.Processors
{ 
	/// <summary>
	/// Performs a 'Oil Painting' transformation operation on the image.
	/// </summary>
	/// @stereotype operation
	[Serializable]
	public class OilPainting : ImageProcessor, IImageProcessor
	{
		#region Member Variables
		/// <summary>
		/// The defaults of 3 and 50 fall inside the ranges the setters enforce, 1 to 5 and 10 to
		/// 255.
		/// </summary>
		private int _brushSize = 3;
		private int _smoothLevel = 50;
		#endregion
	
		#region Constructors
		public OilPainting()
		{
		}

		public OilPainting(int brushSize, int smoothLevel)
		{
            BrushSize = brushSize;
			SmoothLevel = smoothLevel;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The name of the processing action.
		/// </summary>
		/// @semantics This value should remain consitant and can be used to identify the processing action.
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get {return "Oil Painting";}
		}
	
		/// <summary>
		/// A description of what the processing action does.
		/// </summary>
		/// @semantics Use this description to describe the purpose of this action in a user interface.
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get {return "Makes the image look like an oil painting";}
		}

		/// <summary>
		/// The suggested category path of the processing action.
		/// </summary>
		/// @semantics Use this value to arrange the processing actions into a hierachy in a user interface. 
		/// 
		/// Implement hiearchy paths by separating the top level category, sub category and 
		/// sub sub category etc. (to any level required) with the forward slash character '/'.
		/// 
		/// For example, an action may return a value such as: 
		/// 
		///      Transform/Resize
		///      
		/// This action would appear in the category named 'Resize', under the parent category named 'Transform' in a user 
		/// interface. If the 'Transform' or 'Resize' categories don't already exist, they will be created automatically in the user interface. 
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get {return "Effects";}
		}

		/// <summary>
		/// The size of the paint brush to use, between 1 and 5 pixels.
		/// </summary>
		[PropertyInfo("Brush Size", "The size of the paint brush to use. Valid values are between 1 and 5.", "Basic Settings", null, 0, 1, 5, 1)]
		public int BrushSize
		{
			get {return _brushSize;}
			set
            {
                // The range is also declared in the PropertyInfo attribute for the user interface.
                // Code that sets the property directly is held to it by this exception.
                if (value < 1 || value > 5)
                    throw new InvalidPropertyValueException("The brush size value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 5.", this);

                _brushSize = value;
            }
		}
	
		/// <summary>
		/// The amount of smoothing to perform on the image, must be between 10 and 255.
		/// </summary>
		[PropertyInfo("Smooth Level", "The amount of smoothing to perform on the image. Valid values are between 10 and 255.", "Advanced Settings", null, 1, 10, 255, 1)]
		public int SmoothLevel
		{
			get {return _smoothLevel;}
			set
            {
                // SetMostFrequentColour sizes its tables as SmoothLevel + 1 and indexes them up to
                // SmoothLevel, so this lower and upper bound keeps those arrays small and in
                // range.
                if (value < 10 || value > 255)
                    throw new InvalidPropertyValueException("The smooth level value '" + value.ToString() + "' is invalid, it must be a whole number between 10 and 255.", this);

                _smoothLevel = value;
            }
		}
		#endregion

		#region IImageProcessor Members
		public void PreProcessing()
		{
			
		}

		/// <summary>
		/// Runs the processing action.
		/// </summary>
		public override unsafe Bitmap Apply(Bitmap bitmap, Region region)
		{
			// We're starting
			_stopping = false;
			PercentageChanged(0);
			MessageChanged("Preparing image...");

			// Copy and convert the image to a format we're going to be working with
			Bitmap newBitmap = CopyAndFormatBitmap(bitmap);

			// Variables
			int width = newBitmap.Width;
			int height = newBitmap.Height;
			// This is int multiplication; an image of about 46341 by 46341 pixels would overflow
			// it.
			int totalPixels = width * height;
			// The count starts at 1 and is taken before the increment, so the last pixel reports
			// exactly 100.
			int pixelCount = 1;
			int percentageLast = 0;
			int percentageNow = 0;

			// Process
			MessageChanged("Processing image...");

			// Use the fast bitmap class to speed things up
			FastBitmap fastBitmap = new FastBitmap(newBitmap);
			// The same locked bitmap is both read and written in place. Neighbours that were
			// already processed (the pixels above and to the left) feed into later pixels, so the
			// result depends on the scan order.
			fastBitmap.LockBitmap();
            		
			// Loop through each pixel in the image and perform the oil painting effect
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					// Check to see if the pixel is masked
					bool visible = true;
					if (region != null)
					{
						// Pixels outside the region are copied through unchanged, so only the
						// masked area is painted.
						if (!region.IsVisible(x, y))
							visible = false;
					}
			
					// If the pixel is not masked, use the oil painting effect
					if (visible)
						SetMostFrequentColour(fastBitmap, x, y, width, height);
				
					// If the pixel was masked, just copy the source pixel
					else
					{
						// Read the source pixel
						PixelDataARGB* readPixel = fastBitmap.ReadPixelAtARGB(x, y);
						byte red = readPixel->Red;
						byte green = readPixel->Green;
						byte blue = readPixel->Blue;
						byte alpha = readPixel->Alpha;

						// Write the destination pixel
						PixelDataARGB* writePixel = fastBitmap.WritePixelAtARGB(x, y);
						writePixel->Red = red;
						writePixel->Green = green;
						writePixel->Blue = blue;
						writePixel->Alpha = alpha;
					}

					// Fire and event for progress
					percentageNow = (int) (((float)pixelCount / (float) totalPixels) * 100);
					if (percentageNow != percentageLast)
					{
						PercentageChanged(percentageNow);
						percentageLast = percentageNow;
					}

					pixelCount++;
                    
                    // Stop if the user cancelled the operation
				    if (_stopping) break;
				}

                // If the user cancelled the operation then break form the outer loop too
				if (_stopping) break;
			}

			// We're finished with the fast bitmap, unlock it
			fastBitmap.UnlockBitmap();

			// Get the final bitmap
			Bitmap finalBitmap = fastBitmap.Bitmap;

            // Copy across the image properties from the original image to the new image
			ExifProperties.CopyImageProperties(bitmap, finalBitmap);

			// Free the new bitmap because it's no longer needed
			newBitmap.Dispose();

			// We're done
			MessageChanged("Oil painting complete");
			PercentageChanged(100);			
			return finalBitmap;
		}

		/// <summary>
		/// Convenience overload that reads the bounds from the bitmap itself.
		/// </summary>
		private unsafe void SetMostFrequentColour(FastBitmap fastBitmap, int x, int y)
		{
			SetMostFrequentColour(fastBitmap, x, y, fastBitmap.Bitmap.Width, fastBitmap.Bitmap.Height);
		}

		/// <summary>
		/// Looks at the square of pixels within BrushSize of (x, y), clipped to the image, and
		/// buckets them by weighted brightness. The pixel is then set to the average colour of the
		/// most crowded bucket, while its own alpha is kept.
		/// </summary>
		private unsafe void SetMostFrequentColour(FastBitmap fastBitmap, int x, int y, int width, int height)
		{
			// Fetch the full colours
			byte red;
			byte green;
			byte blue;
			int index;
			// The scale maps brightness 0 to 255 onto bucket 0 to SmoothLevel. At SmoothLevel 50,
			// pure white gives (0.3+0.59+0.11)*255*50/255 = 50, the last slot. Float rounding of
			// the weights can only land on or below that.
			float smoothSetting = (float) _smoothLevel / 255.0f;
			int[] colourTable = new int[_smoothLevel + 1];
			int[] redTable = new int[_smoothLevel + 1];
			int[] greenTable = new int[_smoothLevel + 1];
			int[] blueTable = new int[_smoothLevel + 1];

			// Loop through all the target pixels (at the brush size position) that lie within the image
			int rowStart = Math.Max(0, x - _brushSize);
			// The variable names are swapped: row walks x and column walks y. ReadPixelAtARGB(row,
			// column) is therefore still (x, y).
			int rowEnd = Math.Min(width - 1, x + _brushSize);
			int columnStart = Math.Max(0, y - _brushSize);
			int columnEnd = Math.Min(height - 1, y + _brushSize);
			for (int row = rowStart; row <= rowEnd; row++)
			{
				for (int column = columnStart; column <= columnEnd; column++)
				{
					// Read the pixel
					PixelDataARGB* readPixel = fastBitmap.ReadPixelAtARGB(row, column);
					red = readPixel->Red;
					green = readPixel->Green;
					blue = readPixel->Blue;

					// Store the pixel by putting the index for that colour as integers to their range in the colour tables as a whole number and also store the actual colour
					index = (int) (((0.3f * red + 0.59f * green + 0.11f * blue) * smoothSetting));
					colourTable[index]++;
					redTable[index] += red;
					greenTable[index] += green;
					blueTable[index] += blue;
				}
			}

			// Find the highest colour matching the image look
			index = 0;
			int max = 0;
			// A strict greater-than means that on ties the darker, lower bucket wins.
			for (int i = 0; i <= _smoothLevel; i++)
			{
				// The centre pixel is always inside the window, so max ends at least 1 and the
				// divisions below never divide by zero.
				if (colourTable[i] > max)
				{
					// Keep track of the colour and save the max value so we keep that colour
					index = i;
					max = colourTable[i];
				}
			}

			// Calculate the final colour
			byte finalRed = (byte) ((float) redTable[index] / (float) max);
			byte finalGreen = (byte) ((float) greenTable[index] / (float) max);
			byte finalBlue = (byte) ((float) blueTable[index] / (float) max);

			// Read the source pixel's colour and transparency values
			PixelDataARGB* readPixelFinal = fastBitmap.ReadPixelAtARGB(x, y);

			// Write the new pixel colour values
			PixelDataARGB* writePixel = fastBitmap.WritePixelAtARGB(x, y);
			writePixel->Red = finalRed;
			writePixel->Green = finalGreen;
			writePixel->Blue = finalBlue;
			// Alpha is taken from the pixel itself, so the effect never changes transparency.
			writePixel->Alpha = readPixelFinal->Alpha;
		}

		public void Dispose()
		{

		}

		public void PostProcessing()
		{
		
		}

		/// <summary>
		/// Checks that the processing action is currently in a valid and usable state.
		/// </summary>
		/// <returns>True if the processing action is in a valid and usable state, otherwise false.</returns>
		public bool IsValid()
		{
			return true;
		}

		/// <summary>
		/// Runs any initialise routines required by the processing action.
		/// </summary>
		public void Initialise()
		{
			
		}

		/// <summary>
		/// Adds any custom variables (used to create custom file and folder names) required by the processing action.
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

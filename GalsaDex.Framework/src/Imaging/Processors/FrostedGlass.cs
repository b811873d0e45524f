using System;
using System.Drawing;
using System.ComponentModel;

using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Imaging;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Image processing action that applies frosted glass effect to an image.
	/// </summary>
	[Serializable]
	public class FrostedGlass : ImageProcessor, IImageProcessor
	{
		// ***********************************************************
		// * Private Variables
		// ***********************************************************
		#region Private members
		
		int _amount = 20;
		
		#endregion

		// ***********************************************************
		// * Public properties
		// ***********************************************************
		#region Public properties

		/// <summary>
		/// Gets the name of the process action.
		/// </summary>
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get
			{
				return "Frosted Glass";
			}
		}

		/// <summary>
		/// Gets the description of the process action.
		/// </summary>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get
			{
				return "This action will apply an effect to make your image look like it is being viewed through some frosted glass.";
			}
		}

		/// <summary>
		/// Gets the suggested category for this action
		/// </summary>
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return "Effects";}
		}

		/// <summary>
		///	Gets or sets the amount of frostyness applied to the image.
		/// </summary>
		[PropertyInfo("Amount", "Defines how frosted the glass is. Valid values are between 1 and 100.", "Basic Settings", null, 0, 1, 100, 1)]
		public int Amount
		{
			get
			{
				return _amount;
			}
			set
			{
				if(value < 1 || value > 100)
				{
					throw new InvalidPropertyValueException("The amount value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 100.", this);
				}
				_amount = value;
			}
		}

		#endregion

		// ***********************************************************
		// * Public methods
		// ***********************************************************
		#region Public methods

		/// <summary>
		/// Construtor
		/// </summary>
		public FrostedGlass()
		{
		}

		/// <summary>
		/// Goes through the Amount setter, so a value outside 1..100 throws here too.
		/// </summary>
		public FrostedGlass(int amount)
		{
			this.Amount = amount;
		}

		/// <summary>
		///	Called when the process thread is about to begin.
		/// </summary>
		public void PreProcessing()
		{
		}

		/// <summary>
		///	Processes the bitmap.
		/// </summary>
		/// <param name="bitmap">The bitmap to process</param>
		public override unsafe Bitmap Apply(Bitmap bitmap, Region region)
		{
			// Clears any stop request left from an earlier run so this run is not cut short.
			_stopping = false;
			this.PercentageChanged(0);
			this.MessageChanged("Preparing image...");

			// Make a copy of the bitmap so we dont modify it directly.
			Bitmap workingBitmap = CopyAndFormatBitmap(bitmap);
			int width = workingBitmap.Width;
			int height = workingBitmap.Height;
			
			// Used as the progress divisor; a zero-sized image never enters the loop, so the
			// division is never reached.
			int totalPixels = width * height;
			int currentCount = 1;
			int percentage = 0;
			int lastPercentage = 0;
			Random r = new Random();
			
			FastBitmap fastBitmap = new FastBitmap(workingBitmap);
			fastBitmap.LockBitmap();

	        this.MessageChanged("Processing image...");
	        // Iterate each pixel
	        for(int y = 0; y < height; y++)
	        {
				for(int x = 0; x < width; x++)
				{
					// Random.Next excludes its upper bound, so the source offset runs from
					// -_amount to _amount-1. With an amount of 20 a pixel at x=5 reads from
					// anywhere in -15..24; clamping of coordinates past the edges is left to
					// FastBitmap.
					int newX = r.Next(x - _amount,  x + _amount);
					int newY = r.Next(y - _amount,  y + _amount);
					if(region != null)
					{
						// Pixels outside the region copy themselves, which leaves them unchanged
						// while still being counted for progress.
						if(!region.IsVisible(x, y))
						{
							newX = x;
							newY = y;
						}
					}
					// Reads and writes go to the same locked bitmap, so later pixels can pick up
					// values already scattered earlier in this pass.
					PixelDataARGB* pixel = fastBitmap.ReadPixelAtARGB(newX,newY);
					byte red = pixel->Red;
					byte green = pixel->Green;
					byte blue = pixel->Blue;
					byte alpha = pixel->Alpha;
					PixelDataARGB* pixel2 = fastBitmap.WritePixelAtARGB(x, y);
					pixel2->Red = red;
					pixel2->Green = green;
					pixel2->Blue = blue;
					pixel2->Alpha = alpha;
					
					// update the progress indicator
					percentage = (int)(((float)currentCount / (float)totalPixels) * 100);
					// Raising the event only when the whole percentage changes limits it to about
					// 100 calls however large the image is.
					if(percentage != lastPercentage)
					{
						PercentageChanged(percentage);
						lastPercentage = percentage;
					}
					currentCount++;
					
					// end if we are stopping
					if(_stopping)
					{
						break;
					}
				}
				// end if we are stopping
				if(_stopping)
				{
					break;
				}
			}
			// Unlock before reading FastBitmap.Bitmap or copying properties, so the pixel data is
			// written back first.
			fastBitmap.UnlockBitmap();
			
			Bitmap newBitmap = fastBitmap.Bitmap;
			
			// Copybitmap properties
			ExifProperties.CopyImageProperties(bitmap, newBitmap);
			
			
			// The working bitmap is disposed here while newBitmap, taken from FastBitmap, is what
			// the caller gets.
			workingBitmap.Dispose();
			
			MessageChanged("Frosted glass complete");
			PercentageChanged(100);
			return newBitmap;
		}

		/// <summary>
		///	Cleans up the process action.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		///	Called when the process thread is about to finish.
		/// </summary>
		public void PostProcessing()
		{
		}

		/// <summary>
		///	Determines if this action has been setup correctly or not.
		/// </summary>
		public bool IsValid()
		{
			return true;
		}

		/// <summary>
		///	Sets the processor to its initial state.
		/// </summary>
		public void Initialise()
		{
		}
		
		public void AddCustomVariables()
		{
			if(_variables != null)
			{
			}
		}

		#endregion
		
	}
}

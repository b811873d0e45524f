using System;
using System.Drawing;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>Add scan lines on to your image give the image the appearance of being on a TV.</summary>
	[Serializable]
	public class ScanLines : ImageProcessor, GalsaDex.Framework.Interfaces.Imaging.IImageProcessor
	{
		#region Private Variables
		/// <summary>The thickness in pixels of the scan lines</summary>
		private int _lineThickness													= 1;
		/// <summary>The thinkness in pixels of the space between the lines</summary>
		private int _spaceThickness													= 1;
		/// <summary>The colour of the lines</summary>
		private Color _lineColour													= Color.Black;
		/// <summary>The direction of the lines within the image</summary>
		private ScanLineDirection _direction										= ScanLineDirection.Horizontal;
		#endregion

		#region Constructors
		/// <summary>Instantiate a new scan lines filter with default values</summary>
		public ScanLines()
		{
		}

		/// <summary>Instantiate a new scan lines filter with default values</summary>
		/// <param name="lineThickness">The thickness in pixels of the scan lines</param>
		/// <param name="spaceThickness">The thinkness in pixels of the space between the scan lines</param>
		/// <param name="lineColour">The colour of the scan lines</param>
		/// <param name="direction">The direction of the scan lines within the image</param>
		public ScanLines(int lineThickness, int spaceThickness, Color lineColour, ScanLineDirection direction)
		{
			// Set values
			LineThickness = lineThickness;
			// These go through the property setters, so an invalid value passed to the constructor
			// throws InvalidPropertyValueException. When that happens, no instance is returned.
			SpaceThickness = spaceThickness;
			LineColour = lineColour;
			Direction = direction;
		}
		#endregion

		#region Public Properties
		/// <summary>[Property Info] Name of the image procesing action</summary>
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get
			{
				return "Scan Lines";
			}
		}
	

		/// <summary>[Property Info] Description of the image procesing action</summary>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get
			{
				return "Add scan lines on top of your image to give an 'On TV' effect.";
			}
		}

		/// <summary>[Property Info] Suggested category path for this image procesing action</summary>
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get
			{
				return "Effects";
			}
		}


		/// <summary>[Property Info] The thickness in pixels of the scan lines</summary>
		[PropertyInfo("Line Thickness", "The thickness in pixels of each scan line.", "Basic Settings", null, 0, 1, (int)int.MaxValue, 1, "pixels_lowercase")]
		public int LineThickness
		{
			get
			{
				return _lineThickness;
			}
			set
			{
				// Zero is rejected because it would draw nothing. It is also kept out because the
				// step size must stay positive for the drawing loop to advance.
				if (value < 1)
				{
					// The processor is passed along so the exception can report which operation
					// had the bad setting.
					throw new InvalidPropertyValueException("The line thickness value '" + value.ToString() + "' is invalid, it must be a whole number greater than 0.", this);
				}
				_lineThickness = value;
			}
		}


		/// <summary>[Property Info] The thinkness in pixels of the space between the scan lines</summary>
		[PropertyInfo("Space Thickness", "The thinkness in pixels of the space between each scan line.", "Basic Settings", null, 1, 1, (int)int.MaxValue, 1, "pixels_lowercase")]
		public int SpaceThickness
		{
			get
			{
				return _spaceThickness;
			}
			set
			{
				// A zero space would leave no gap and turn the image into a solid fill. It would
				// also make the step equal to the line thickness alone.
				if (value < 1)
				{
					throw new InvalidPropertyValueException("The space thickness value '" + value.ToString() + "' is invalid, it must be a whole number greater than 0.", this);
				}
				_spaceThickness = value;
			}
		}


		/// <summary>[Property Info] The colour of the scan lines</summary>
		[PropertyInfo("Line Colour", "The colour the scan lines.", "Basic Settings", null, 3)]
		public Color LineColour
		{
			get
			{
				return _lineColour;
			}
			set
			{
				_lineColour = value;
			}
		}


		/// <summary>[Property Info] The direction of the scan lines within the image</summary>
		[PropertyInfo("Direction", "The direction in which the scan lines to be placed over the image.", "Basic Settings", null, 4)]
		public ScanLineDirection Direction
		{
			get
			{
				return _direction;
			}
			set
			{
				_direction = value;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>Pre-proccess all variables</summary>
		public void PreProcessing()
		{
		}


		/// <summary>Add the scan lines effect to a bitmap and return the result as a new bitmap</summary>
		/// <param name="bitmap">The bitmap to recieve the scan lines effect</param>
		/// <param name="region">The clipping region within the bitmap</param>
		/// <returns>A new bitmap with the orgial bitmap having the scan lines added to i</returns>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			// Reset flags
			_stopping = false;
			// Set progress to 0
			PercentageChanged(0);
			// Set message
			MessageChanged("Preparing image...");
			
			// Make a copy of the bitmap
			Bitmap sourceBitmap = CopyAndFormatBitmap(bitmap);
			// Get the original width and height
			int bitmapWidth = sourceBitmap.Width;
			int bitmapHeight = sourceBitmap.Height;

			// Make an output bitmap
			Bitmap destinationBitmap = new Bitmap(bitmapWidth, bitmapHeight, sourceBitmap.PixelFormat);
            // Properties are taken from the caller's bitmap rather than the formatted copy, so the
            // result keeps the input's metadata.
            GalsaDex.Framework.Imaging.Exif.ExifProperties.CopyImageProperties(bitmap, destinationBitmap);

			// Get a graphics handle to the destination image
			Graphics destinationGraphics = Graphics.FromImage(destinationBitmap);
			// Clear with a transparent color
			destinationGraphics.Clear(Color.Transparent);
			// Draw the image to the destination
			destinationGraphics.DrawImage(sourceBitmap, 0, 0, bitmapWidth, bitmapHeight);

			// Limit the scan lines to the clipping region when one is given
			if (region != null)
			{
				destinationGraphics.Clip = region;
			}

			// Find the number of scan lines
			Brush fillBrush = new SolidBrush(_lineColour);
			// These are shared by both branches. Only one direction is drawn per call.
			int numScanLines, position, scanLineCount, percentage;
			if (_direction == ScanLineDirection.Horizontal)
			{
				MessageChanged("Drawing horizontal scan lines...");
				// Get number of horizontal scan lines
				numScanLines = (int)((float)bitmapHeight / (float)(_lineThickness + _spaceThickness));
				// Draw the lines
				position = 0;
				scanLineCount = 0;
				// Each pass moves forward by line plus space, which is always at least 2. The loop
				// therefore ends after at most about half the height in passes.
				while (position < bitmapHeight)
				{
					// Draw the line
					destinationGraphics.FillRectangle(fillBrush, 0, position, bitmapWidth, _lineThickness);
					// Calculate now position
					position = position + (_lineThickness + _spaceThickness);
					// Increment progress counter
					scanLineCount ++;
					// A partial step at the end still gets a line, so the count can exceed
					// numScanLines. With a height of 10 and a step of 4, numScanLines is 2 but
					// lines start at 0, 4 and 8, so the reported values are 50, 100 and 150.
					percentage = (int)((float)scanLineCount / (float)numScanLines * 100f);
					PercentageChanged(percentage);
				}
			}
			else
			{
				MessageChanged("Drawing vertical scan lines...");
				// Get number of vertical scan lines
				numScanLines = (int)((float)bitmapWidth / (float)(_lineThickness + _spaceThickness));
				// Draw the lines
				int i = 0;
				scanLineCount = 0;
				while (i < bitmapWidth)
				{
					// Draw the line
					destinationGraphics.FillRectangle(fillBrush, i, 0, _lineThickness, bitmapHeight);
					// Calculate now position
					i = i + (_lineThickness + _spaceThickness);
					// Increment progress counter
					scanLineCount ++;
					// Same calculation as the horizontal case, but based on the width. A width of
					// 9 with a step of 3 gives 3 lines and reports 33, 66 and 100.
					percentage = (int)((float)scanLineCount / (float)numScanLines * 100f);
					PercentageChanged(percentage);
				}
			}
			
			// Release graphics handle
			destinationGraphics.Dispose();

			// Release image handles
			sourceBitmap.Dispose();

			// Draw complete
			MessageChanged("Scan lines complete");
			// This is reported after both graphics objects are released. Listeners see 100 here
			// even if the loop already reported more than that.
			PercentageChanged(100);

			// Return the destination bitmap
			return destinationBitmap;
		}


		/// <summary>Dispose of all the resources this processor is using</summary>
		public void Dispose()
		{
		}


		/// <summary>Post-proccess all variables</summary>
		public void PostProcessing()
		{
		}


		/// <summary>establish whether this operation has been correctly configured</summary>
		/// <returns>true of false</returns>
		public bool IsValid()
		{
			// Return valid
			return true;
		}


		/// <summary>Operation specific logic to establish the operation variables</summary>
		public void Initialise()
		{
		}


		/// <summary>Add operation specific variables</summary>
		public void AddCustomVariables()
		{
			// Nothing is added, so this processor contributes no variables of its own.
			if (_variables != null)
			{
			}
		}
		#endregion
	}
}

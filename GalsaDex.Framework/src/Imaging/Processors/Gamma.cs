using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Exif;

namespace GalsaDex.Framework.Imaging.Processors
{

	/// <summary>
	/// Image processor that applies a gamma ramp to each colour channel.
	/// </summary>
	[Serializable()]
	public class Gamma : ImageProcessor, IImageProcessor
	{

		#region Fields

		private float _red = 1.0f;
		private float _green = 1.0f;
		private float _blue = 1.0f;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public Gamma() : base()
		{

		}

		/// <summary>
		/// Constructs a new instance of this ImageProcessor allowing the red, green and blue values to be specified.
		/// </summary>
		/// <param name="red">The red gamma value.</param>
		/// <param name="green">The green gamma value.</param>
		/// <param name="blue">The blue gamma value.</param>
		public Gamma(float red, float green, float blue) : this()
		{
			this.Red = red;
			this.Green = green;
			this.Blue = blue;
		}

		#endregion

		#region IOperation Members

		/// <summary>
		/// The name of this image processing operation.
		/// </summary>
		[ PropertyInfo("Name",
			 "The name of this image procesing action.",
			 "Standard",
			 null)]
		public string Name { get { return "Gamma"; } }

		/// <summary>
		/// A description of what the image processing operator actually does.
		/// </summary>
		[ PropertyInfo("Description",
			 "A description of what this image procesing action will do.",
			 "Standard",
			 null)]
		public string Description { get { return "Adjusts the image based on a gamma ramp which is created for each channel based " +
																"on the red, green and blue values specified."; } }

		/// <summary>
		/// The category path of this operator, used for grouping the operators in the workflow designer.
		/// </summary>
		[ PropertyInfo("Category Path",
			 "A suggested category of this image processing action.",
			 "Standard",
			 null)]
		public string CategoryPath { get { return "Adjustments"; } }

		#endregion

		#region IImageProcessor Members

		/// <summary>
		/// Gets or sets the red gamma value to use when creating the gamma ramp, between 0.2 and 5.
		/// </summary>
		[DefaultValue(1.0f)]
		[ PropertyInfo("Red",
			 "The red gamma value to use when creating the gamma ramp, between 0.2 and 5.0",
			 "Basic Settings",
			 null,
			 0,
			 0.2,
			 5.0,
			 0.1 )]
		public float Red
		{
			get { return _red; }
			set
			{
				if(value < 0.2f || value > 5.0f)
				{
					throw new InvalidPropertyValueException("The red gamma value '" + value.ToString() + "' is invalid, it must be a number between 0.2 and 5.",this);
				}
				_red = value;
			}
		}

		/// <summary>
		/// Gets or sets the green gamma value to use when creating the gamma ramp, between 0.2 and 5.
		/// </summary>
		[DefaultValue(1.0f)]
		[ PropertyInfo("Green",
			 "The green gamma value to use when creating the gamma ramp, between 0.2 and 5.0",
			 "Basic Settings",
			 null,
			 1,
			 0.2,
			 5.0,
			 0.1 )]		
		public float Green
		{
			get { return _green; }
			set
			{
				if(value < 0.2f || value > 5.0f)
				{
					throw new InvalidPropertyValueException("The green gamma value '" + value.ToString() + "' is invalid, it must be a number between 0.2 and 5.0.",this);
				}
				_green = value;
			}
		}

		/// <summary>
		/// Gets or sets the blue gamma value to use when creating the gamma ramp, between 0.2 and 5.
		/// </summary>
		[DefaultValue(1.0f)]
		[ PropertyInfo("Blue",
			 "The blue gamma value to use when creating the gamma ramp, between 0.2 and 5.0",
			 "Basic Settings",
			 null,
			 2,
			 0.2,
			 5.0,
			 0.1 )]		
		public float Blue
		{
			get { return _blue; }
			set
			{
				if(value < 0.2f || value > 5.0f)
				{
					throw new InvalidPropertyValueException("The blue gamma value '" + value.ToString() + "' is invalid, it must be a number between 0.2 and 5.0.",this);
				}
				_blue = value;
			}
		}

		#endregion

		#region IProcessor Members

		/// <summary>
		/// This method is run after the Initialise method but before any operations are actually done. This processor does nothing here.
		/// </summary>
		public void PreProcessing() { }

		#endregion

		#region System.IDisposable Members

		/// <summary>
		/// This method is called to clean up any resources used by this operation. Since no external resources are held, there is nothing to dispose of here.
		/// </summary>
		public void Dispose() {}

		#endregion

		#region IImageProcessor Members

		/// <summary>
		/// Main method of the ImageProcessor. This method applies the gamma changes to the input image, using the values for
		/// red, green and blue.
		/// </summary>
		/// <param name="bitmap">The input image.</param>
		/// <param name="region">Optional argument - the region to confine these changes to, null means the whole image.
		/// </param>
		/// <returns>The processed image bitmap.</returns>
		public override unsafe Bitmap Apply(Bitmap bitmap, Region region)
		{

			// The stop flag is cleared at the start of every run, so a stop requested before Apply
			// begins is discarded rather than cancelling this run.
			this._stopping = false;
			PercentageChanged(0);
			
			MessageChanged("Preparing image...");

			// get source image size
			Bitmap sourceBmp = CopyAndFormatBitmap(bitmap);
			int width  = sourceBmp.Width;
			int height = sourceBmp.Height;
			// Total pixel count drives the progress percentage; a zero-sized image gives no loop
			// iterations, so progress jumps straight from 0 to 100.
			int pixels = width * height;

			// start progress
			int progress = 1;
			int iprogress = 0;
			int originalProgress = 0;

			// Each table maps every possible 8-bit channel value to its corrected value, so the
			// per-pixel work is three array lookups instead of three Math.Pow calls.
			byte[] redGamma = new byte[256];
			byte[] greenGamma = new byte[256];
			byte[] blueGamma = new byte[256];

			// Sets up the gamma ramps

			for (int i = 0; i < 256; ++ i)
			{
				// Output is 255 * (i/255)^(1/gamma), rounded by adding 0.5 and clamped to 255.
				// Gamma above 1 brightens and below 1 darkens; with gamma 2.0, input 64 gives 255
				// * 0.251^0.5 + 0.5 = 128. Gamma 1.0 leaves every value unchanged.
				redGamma[i] = (byte)Math.Min(255, (int)((255.0 * 
																								 Math.Pow(i/255.0, 1.0/_red)) + 0.5));
				greenGamma[i] = (byte)Math.Min(255, (int)((255.0 *
																								   Math.Pow(i/255.0, 1.0/_green)) + 0.5));
				blueGamma[i] = (byte)Math.Min(255, (int)((255.0 * 
																								  Math.Pow(i/255.0, 1.0/_blue)) + 0.5));
			}

			// lock source bitmap data
			FastBitmap source = new FastBitmap(sourceBmp);
			source.LockBitmap();

			MessageChanged("Processing image...");


			// For each row

			for (int y = 0; y < height; ++ y)
			{

				// For each pixel in this row

				for (int x = 0; x < width; ++ x)
				{

					PixelDataARGB* pixelData = source.ReadPixelAtARGB(x,y); 
					// The original channel values are kept so that pixels outside the region are
					// written back exactly as read.
					byte Red = (byte)pixelData->Red;
					byte Green = (byte)pixelData->Green;
					byte Blue = (byte)pixelData->Blue;
					byte Alpha = (byte)pixelData->Alpha;
					bool inRegion = true;

					if(region != null)
					{
						// Each pixel is tested by its top-left corner coordinate against the
						// region, one hit test per pixel.
						if(!region.IsVisible((float)x,(float)y))
						{
							inRegion = false;
						}
					}

					if(inRegion == true)
					{
						Red = redGamma[Red];
						Green = greenGamma[Green];
						Blue = blueGamma[Blue];
					}

					// Every pixel is written back, even those outside the region, and alpha is
					// never altered by the ramp.
					PixelDataARGB* writablePixel = source.WritePixelAtARGB(x,y);
					writablePixel->Red = Red; 
					writablePixel->Green = Green; 
					writablePixel->Blue = Blue;
					writablePixel->Alpha = Alpha;

					// progress update
					originalProgress = (int)((float)progress/(float)pixels * 100.0f);
					if(originalProgress != iprogress)
					{
						// we have progressed a whole one percentage, let client know
						PercentageChanged(originalProgress);
						iprogress = originalProgress;
					}
					++progress;

					// Stopping breaks out of both loops, leaving the remaining rows unprocessed;
					// the partly processed bitmap is still returned and 100 percent is still
					// reported.
					if(_stopping)
					{
						break;
					}

				}

				if(_stopping)
				{
					break;
				}

			}

			// The bitmap must be unlocked before its pixels are read back or its properties
			// copied.
			source.UnlockBitmap();
			Bitmap processedBmp = source.Bitmap; // get a snapshot now we have changed the pixel data
			// Exif and other embedded properties are copied from the caller's original bitmap, not
			// from the reformatted copy.
			ExifProperties.CopyImageProperties(bitmap, processedBmp);
			// Only the working copy is disposed; the caller's input bitmap is left untouched.
			sourceBmp.Dispose();

			MessageChanged("Gamma complete");
			PercentageChanged(100);

			return processedBmp;
		}

		#endregion

		#region IProcessor Members

		/// <summary>
		/// This method is run after all operations have completed, and provides an opportunity for clean up operations. This processor does nothing here.
		/// </summary>
		public void PostProcessing() { }

		/// <summary>
		/// This method checks the parameters specified for this operation to see if they are valid, and returns a boolean indicating if this is the case.
		/// </summary>
		/// <returns>True if the parameters for this operation are currently set to valid values.</returns>
		public bool IsValid() { return true; }

		#endregion

		#region IOperation Members

		/// <summary>
		/// Initialises the operation after construction. Called once all properties are populated.
		/// </summary>
		public void Initialise() {  }

		/// <summary>
		/// This method adds any custom variables to the variable list so they can be used by other operations in the workflow runtime.
		/// </summary>
		public void AddCustomVariables()
		{
			if(_variables!=null)
			{
			}
		}


		#endregion
	}
}

using System; 
using System.Drawing; 
using System.Windows.Forms;  
using GalsaDex.Framework;  
using GalsaDex.Framework.Interfaces; 
using GalsaDex.Framework.Interfaces.Imaging; 
using GalsaDex.Framework.Interfaces.WorkFlowManagement; 
using GalsaDex.Framework.Imaging.Converters; 
using GalsaDex.Framework.Common.PropertyInfo;
 
	 
namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Reduces the colours in the image to shades of grey.
	/// </summary>
	[Serializable]	
	public class Greyscale : ImageProcessor, IImageProcessor
	{
		#region Private Variables
	
		private GreyscaleMode _mode = GreyscaleMode.ColourCorrected;
	
		#endregion
		
		#region Constructors
	
		/// <summary>
		/// Standard constructor for the Greyscale class.
		/// </summary>
		public Greyscale()
		{ }
	
		/// <summary>
		/// Constructor that allows default values to be set on the new instance.
		/// </summary>
		/// <param name="mode"></param>
		public Greyscale(GreyscaleMode mode)
		{
			Mode=mode;		
		}
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Name of this image processor.
		/// </summary>
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get
			{
				return "Greyscale";
			}
		}

		/// <summary>
		/// Description of this image processor.
		/// </summary>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get
			{
				return "Changes each pixel to a shade of grey based on the current red, green and blue values. The resulting image is a 'black and white' version of the original.";
			}
		}
		
		/// <summary>
		/// Category path of this image processor (tree like structure used from menus etc).
		/// </summary>
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get
			{
				return @"Adjustments";
			}
		}
		
		/// <summary>
		/// Whether to use the colour correct algorithm to greyscale the image.
		/// </summary>
		[PropertyInfo("Mode", "Determines which algorithm to use when greyscaling the image.", "Basic Settings", typeof(GreyscaleModeConverter))]
		public GreyscaleMode Mode
		{
			get
			{
				return _mode;
			}
			set
			{
				_mode=value;
			}
		}
		
		#endregion 
				
		#region Methods
		
		/// <summary>
		/// Method that occurs before an image is processed.
		/// </summary>
		public void PreProcessing()
		{
			// no pre-cursors to processing
		}
		
		/// <summary>
		/// The main meat of this class.  The image and optional region are passed through the ImageProcessor which is responsible for cloning the
		/// image and optional region before passing them into this method.
		/// </summary>
		/// <param name="bitmap"></param>
		/// <param name="region"></param>
		/// <returns></returns>
		public override System.Drawing.Bitmap Apply(System.Drawing.Bitmap   bitmap, System.Drawing.Region region)
		{
			// Clears any earlier stop request so a new run doesn't end at once.
			this._stopping=false;
			PercentageChanged(0);
			MessageChanged("Preparing image...");

			Bitmap bmp=CopyAndFormatBitmap(bitmap);
			
			int width=bmp.Width;
			int height=bmp.Height;
			int pixelCount=width * height;
			// Count starts at 1 so the final pixel reports exactly 100. For a 10x10 image, pixel
			// 50 gives 50%.
			int count=1;
			int percent=0;
			int oldPercent=0;
			
			// now lets process the image

			int x,y;
			FastBitmap fastBitmap=new FastBitmap(bmp);
			fastBitmap.LockBitmap();

			MessageChanged("Processing image...");
			for (y=0;y<height;y++)
			{
				for (x=0;x<width;x++)
				{
					// do image processing
					unsafe
					{

						PixelDataARGB * pixel=fastBitmap.ReadPixelAtARGB(x,y);
						int r =pixel->Red;
						int g =pixel->Green;
						int b =pixel->Blue;
						byte a =pixel->Alpha;

						bool inRegion=true;
 						
						// determine if current pixel is within the selected region otherwise dont process it
						if (region!=null)
						{
							if (!region.IsVisible(x,y))
							{
								inRegion=false;
							}
						}
						
						if (inRegion)
						{
							// convert to greyscale
							if (_mode==GreyscaleMode.ColourCorrected)
							{
								// colour corrected algorithm (based on NTSC research)
								byte luminaenceValue=(byte)(0.299 * r + 0.587 * g + 0.114 * b);
								r=luminaenceValue;
								g=luminaenceValue;
								b=luminaenceValue;
							}
							else
							{
								// standard algorithm
								byte avarage=(byte)((r + g + b) / 3);
								r=avarage;
								g=avarage;
								b=avarage;
							}
						}
						
						// write out the pixel
						PixelDataARGB * outpixel=fastBitmap.WritePixelAtARGB(x,y);
						outpixel->Red=(byte)r;
						outpixel->Green=(byte)g;
						outpixel->Blue=(byte)b;
						outpixel->Alpha=(byte)a;
					}				
					// Float division avoids integer division returning 0 until the end. The int
					// cast truncates, so 99.9 is reported as 99.
					percent=(int)(((float)count / (float)pixelCount) * 100);
					// The event is raised only when the whole-number percent changes, so there are
					// at most about 100 calls whatever the image size.
					if (percent!=oldPercent)
					{
						PercentageChanged(percent);
						oldPercent=percent;
					}
					count++;	
					
					if (this._stopping)
						break;
				}
				// The inner break only leaves the current row, so this second check is needed to
				// end the whole loop.
				if (this._stopping)
					break;
			}

			// The bitmap must be unlocked before its Bitmap is read and its properties copied.
			fastBitmap.UnlockBitmap();
					
			// so we can now return the converted image
			Bitmap newBmp=fastBitmap.Bitmap;

			// copy image properties
			GalsaDex.Framework.Imaging.Exif.ExifProperties.CopyImageProperties(bitmap,newBmp);
			
			bmp.Dispose();
			
			
			// This is also sent when a stop ended the loop early. In that case pixels not yet
			// visited keep their copied colours.
			MessageChanged("Greyscale complete");
			PercentageChanged(100);
			
			// we are done!
			return newBmp;
		}

		/// <summary>
		/// This method isnt implemented.
		/// </summary>
		public void Dispose()
		{
			// nothing to do here
		}
		
		/// <summary>
		/// Method that occurs after an image has been processed.  This is guaranteed to be called regardless of error conditions.
		/// </summary>
		public void PostProcessing()
		{
			// no post cursor steps to processing
		}
		
		/// <summary>
		/// Allows this image processor to determine if its parameters are valid before it is added to the main workflow list.  If it isnt then it can suggest corrections that the user can accept or decline.
		/// </summary>
		/// <returns></returns>
		public bool IsValid()
		{
			// this processor has no parameters that can be invalid
			return true;
		}

		/// <summary>
		/// Method is called when image processor is first presented to the editor UI prior to its properties being displayed.  
		/// </summary>
		/// <remarks>
		/// This method can initialise the UI or load data or anything else required.  It will be called each time the image processor
		/// needs to be displayed to the user.
		/// </remarks>
		public void Initialise()
		{
			// no need to initialise any UI
		}
		
		/// <summary>
		/// Adds custom variables to the variables collection.  Only add custom variables here that are specific to THIS 
		/// image processor.
		/// </summary>
		public void AddCustomVariables()
		{
			if (_variables!=null)
			{
				// this IP has no custom variables
			}
		}
		
		#endregion
	}
}

/*
 * Blurs a bitmap by running two one-dimensional convolutions through a single shared Convolution
 * filter, first horizontally and then vertically. Apply builds both kernels from the radius and
 * swaps them into the filter in turn, feeding the first pass's output into the second. The _pass
 * field records which pass is running, so the filter's progress events, subscribed in the
 * constructor, can be mapped onto one 0–100 scale. Stop is forwarded to the filter so that a pass
 * in progress can end.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Imaging;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Image processing action that blurs an image
	/// </summary>
	[Serializable]
	public class Blur : ImageProcessor, IImageProcessor
	{
		// ***********************************************************
		// * Private Variables
		// ***********************************************************
		#region Private members

		int _radius = 1;
		
		/// <summary>
		/// Reused for both passes. Its Kernal is replaced before each Apply, and its progress event
		/// is subscribed once in the constructor.
		/// </summary>
		Convolution _convolutionFilter = new Convolution();
		/// <summary>
		/// Read by the progress handler to choose which half of the range to report. It must be set
		/// before each filter call.
		/// </summary>
		BlurPass _pass = BlurPass.FirstPass;
		
		#endregion

		// ***********************************************************
		// * Public Properties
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
				return "Blur";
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
				return "Blurs the image by averaging surrounding pixels";
			}
		}

		/// <summary>
		/// Gets the suggested category for this action
		/// </summary>
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return "Filters"; }
		}

		/// <summary>
		///	Gets or sets the radius of pixels to use when blurring.
		/// </summary>
		[PropertyInfo("Radius", "The radius of the surrounding pixels to use when blurring. Valid values are between 1 and 5.", "Basic Settings", null, 0, 1, 5, 1, "pixels_lowercase")]
		public int Radius
		{
			get
			{
				return _radius;
			}
			set
			{
				// This range matches the kernel cases in Apply; a radius outside 1–5 would leave
				// the switch assigning no weights.
				if(value < 1 || value > 5)
				{
					throw new InvalidPropertyValueException("The radius value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 5.", this);
				}
				_radius = value;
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
		public Blur()
		{
			// Subscribed once per instance. Blur(int) chains to this constructor, so both ways of
			// creating a Blur report progress.
			_convolutionFilter.PercentProcessedChanged += new PercentProcessedChangedHandler(_convolutionFilter_PercentProcessedChanged);
		}

		public Blur(int radius)
			: this()
		{
			// Assigned through the property so the 1–5 range check applies.
			this.Radius = radius;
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
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			PercentageChanged(0);

			// horizontal kernal
			KernalMatrix horizontalKernal = new KernalMatrix((_radius * 2) + 1,1);
			// The weights are the binomial coefficients from row 2r of Pascal's triangle. For
			// example, radius 2 gives 1 4 6 4 1 across a 5-cell kernel (2*2+1), which approximates
			// a Gaussian falloff centred on the pixel.
			switch(_radius)
			{
				case 1:
					horizontalKernal.Cells[0,0] = 1;
					horizontalKernal.Cells[1,0] = 2;
					horizontalKernal.Cells[2,0] = 1;
					break;
				case 2:
					horizontalKernal.Cells[0,0] = 1;
					horizontalKernal.Cells[1,0] = 4;
					horizontalKernal.Cells[2,0] = 6;
					horizontalKernal.Cells[3,0] = 4;
					horizontalKernal.Cells[4,0] = 1;
					break;
				case 3:
					horizontalKernal.Cells[0,0] = 1;
					horizontalKernal.Cells[1,0] = 6;
					horizontalKernal.Cells[2,0] = 15;
					horizontalKernal.Cells[3,0] = 20;
					horizontalKernal.Cells[4,0] = 15;
					horizontalKernal.Cells[5,0] = 6;
					horizontalKernal.Cells[6,0] = 1;
					break;
				case 4:
					horizontalKernal.Cells[0,0] = 1;
					horizontalKernal.Cells[1,0] = 8;
					horizontalKernal.Cells[2,0] = 28;
					horizontalKernal.Cells[3,0] = 56;
					horizontalKernal.Cells[4,0] = 70;
					horizontalKernal.Cells[5,0] = 56;
					horizontalKernal.Cells[6,0] = 28;
					horizontalKernal.Cells[7,0] = 8;
					horizontalKernal.Cells[8,0] = 1;
					break;
				case 5:
					horizontalKernal.Cells[0,0] = 1;
					horizontalKernal.Cells[1,0] = 10;
					horizontalKernal.Cells[2,0] = 45;
					horizontalKernal.Cells[3,0] = 120;
					horizontalKernal.Cells[4,0] = 210;
					horizontalKernal.Cells[5,0] = 252;
					horizontalKernal.Cells[6,0] = 210;
					horizontalKernal.Cells[7,0] = 120;
					horizontalKernal.Cells[8,0] = 45;
					horizontalKernal.Cells[9,0] = 10;
					horizontalKernal.Cells[10,0] = 1;
					break;
			}
			horizontalKernal.UpdateFactor();
			horizontalKernal.OffSet = 0;
			
			// vertical kernal
			KernalMatrix verticalKernal = new KernalMatrix(1,(_radius * 2) + 1);
			// Uses the same coefficients as the horizontal kernel, laid out in one column instead
			// of one row, so the two passes together blur equally in both directions.
			switch(_radius)
			{
				case 1:
					verticalKernal.Cells[0,0] = 1;
					verticalKernal.Cells[0,1] = 2;
					verticalKernal.Cells[0,2] = 1;
					break;
				case 2:
					verticalKernal.Cells[0,0] = 1;
					verticalKernal.Cells[0,1] = 4;
					verticalKernal.Cells[0,2] = 6;
					verticalKernal.Cells[0,3] = 4;
					verticalKernal.Cells[0,4] = 1;
					break;
				case 3:
					verticalKernal.Cells[0,0] = 1;
					verticalKernal.Cells[0,1] = 6;
					verticalKernal.Cells[0,2] = 15;
					verticalKernal.Cells[0,3] = 20;
					verticalKernal.Cells[0,4] = 15;
					verticalKernal.Cells[0,5] = 6;
					verticalKernal.Cells[0,6] = 1;
					break;
				case 4:
					verticalKernal.Cells[0,0] = 1;
					verticalKernal.Cells[0,1] = 8;
					verticalKernal.Cells[0,2] = 28;
					verticalKernal.Cells[0,3] = 56;
					verticalKernal.Cells[0,4] = 70;
					verticalKernal.Cells[0,5] = 56;
					verticalKernal.Cells[0,6] = 28;
					verticalKernal.Cells[0,7] = 8;
					verticalKernal.Cells[0,8] = 1;
					break;
				case 5:
					verticalKernal.Cells[0,0] = 1;
					verticalKernal.Cells[0,1] = 10;
					verticalKernal.Cells[0,2] = 45;
					verticalKernal.Cells[0,3] = 120;
					verticalKernal.Cells[0,4] = 210;
					verticalKernal.Cells[0,5] = 252;
					verticalKernal.Cells[0,6] = 210;
					verticalKernal.Cells[0,7] = 120;
					verticalKernal.Cells[0,8] = 45;
					verticalKernal.Cells[0,9] = 10;
					verticalKernal.Cells[0,10] = 1;
					break;
			}
			verticalKernal.UpdateFactor();
			verticalKernal.OffSet = 0;

			MessageChanged("Processing first pass...");
			// _pass is set before Apply because the filter raises progress events during the call.
			_pass = BlurPass.FirstPass;
			_convolutionFilter.Kernal = horizontalKernal;
			// Alpha is convolved as well, so transparency is blurred along with colour.
			_convolutionFilter.AffectsAlphaChannel = true;
			Bitmap tempBitmap = _convolutionFilter.Apply(bitmap, region);

			MessageChanged("Processing second pass...");
			_pass = BlurPass.SecondPass;
			_convolutionFilter.Kernal = verticalKernal;
			_convolutionFilter.AffectsAlphaChannel = true;
			// The second pass reads the horizontally blurred result, not the input bitmap; the
			// caller's bitmap is not given to the filter again.
			Bitmap newBitmap = _convolutionFilter.Apply(tempBitmap, region);

			// The intermediate bitmap is owned here and is not returned, so it is disposed once
			// the second pass has produced newBitmap.
			tempBitmap.Dispose();
			tempBitmap = null;
			
			MessageChanged("Blur complete");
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
		
		// ***********************************************************
		// * Private methods
		// ***********************************************************
		#region Private methods
		
		void _convolutionFilter_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
		{
			int percentageProcessed = 0;
			// First-pass progress fills 0–50 and second-pass progress fills 50–100. A filter
			// report of 40 becomes 20 in the first pass and 70 in the second. Math.Round rounds
			// halves to even, so a report of 5 gives 2.5, which becomes 2.
			if(_pass == BlurPass.FirstPass)
			{
				percentageProcessed = (int)Math.Round((e.Percentage / 2.0f));
			}
			else
			{
				percentageProcessed = (int)Math.Round((e.Percentage / 2.0f)) + 50;
			}
			PercentageChanged(percentageProcessed);
		}

		/// <summary>
		/// Stops the shared filter first so a running pass ends, then performs the base stop.
		/// </summary>
		public override void Stop()
		{
			_convolutionFilter.Stop();
			base.Stop();
		}
		#endregion
	}
}

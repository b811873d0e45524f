using System;
using System.Drawing;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// AutoContrast performs a level adjustment using a pre-determined clipping percentage, the ClippingPercent property can range between 0.01 and 5.0 and if left unspecified has a value of 0.05
	/// <para>Requires Windows 98, Windows 2000 or later, or Windows NT 4.0 or later.</para>
	/// </summary>
	/// <example>
	/// C#
	/// <code>
	/// using System;
	/// using System.Drawing;
	/// 
	/// namespace MyApplication
	/// {
	///		public class MyClass
	///		{
	///			public Image AutoContrastImage(Bitmap originalBitmap)
	///			{
	///				GalsaDex.Framework.Imaging.Processors.AutoContrast autoContrast  = new GalsaDex.Framework.Imaging.Processors.AutoContrast();
	///				autoContrast.ClippingPercent = 0.05f;
	///				return autoContrast.Apply(originalBitmap);
	///			}
	///		}
	/// }
	/// </code>
	/// </example>
	[Serializable()]
	public class AutoContrast : ImageProcessor, IImageProcessor, IDisposable
	{
		private float _clippingPercent = 0.05f;
	
		/// <summary>
		/// Default constructor for a auto contrast instance which defines a default properties as follows:
		/// <list type="">
		/// <item><term><see cref="ClippingPercent"/></term><description>The default value for the clipping percent is 0.05</description></item>
		/// </list>
		/// </summary>
		public AutoContrast()
		{
		}
			
		/// <summary>
		/// Constructor for a auto contrast action.
		/// </summary>
		/// <param name="clippingPercent">The <see cref="ClippingPercent"/> determines the percentage of extreme pixels that are discarded to adjust the contrast. Valid values for the <see cref="ClippingPercent"/> are numbers between 0.01 and 5.</param>
		public AutoContrast(float clippingPercent)
		{
			// This goes through the setter so the 0.01 to 5 range check applies.
			ClippingPercent = clippingPercent;
		}

		/// <summary>
		/// The name of this image procesing action.
		/// </summary>
		/// <returns><b>Auto Contrast</b> - Always returns <b>Auto Contrast</b></returns>
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
		public string Name
		{
			get{ return "Auto Contrast";}
		}

		/// <summary>
		/// A description of what this image procesing action will do.
		/// </summary>
		/// <returns><b>Automatically adjusts the contrast and streches the colours to improve over/under exposed images.</b> - Always returns <b>Automatically adjusts the contrast and streches the colours to improve over/under exposed images.</b></returns>
		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null)]
		public string Description
		{
			get{ return "Automatically adjusts the contrast and streches the colours to improve over/under exposed images.";}
		}
		
		/// <summary>
		/// A suggested category of this image processing action.
		/// </summary>
		/// <returns><b>Adjustments</b> - Always returns <b>Adjustments</b></returns>
		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
		public string CategoryPath
		{
			get{ return "Adjustments";}
		}

		/// <summary>
		/// The percentage of extreme white and black pixels to clip, 0.05 is recommended. Valid values are from 0.01 to 5.
		/// </summary>
		[PropertyInfo("Clipping Percent", "The percentage of extreme white and black pixels to clip, 0.05 is recommended. Valid values are from 0.01 to 5.", "Advanced Settings", null, 1, 0.01, 5, 0.01, "%")]
		public float ClippingPercent
		{
			get{ return _clippingPercent;}
			set
			{
				// The range check is done in float, so 0.01f itself is accepted; the same bounds
				// appear in the PropertyInfo attribute used by settings screens.
				if(value < 0.01f || value > 5)
				{
					throw new InvalidPropertyValueException("The clipping percent value '" + value.ToString() + "' is invalid, it must be a number between 0.01 and 5.0", this);
				}

				_clippingPercent = value;
			}
		}

		/// <summary>
		/// The pre-processing method which is called before the <see cref="Apply"/> chain of methods.
		/// </summary>
		public void PreProcessing()
		{
		}

		/// <summary>
		/// The method used to process the specified <see cref="Bitmap"/>.
		/// </summary>
		/// <param name="bitmap">The <see cref="Bitmap"/> to process.</param>
		/// <param name="region">The <see cref="Region"/> within the <see cref="Bitmap"/> to process.</param>
		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			// The work is handed to AutoLevels on the luminance channel, so contrast is stretched
			// on brightness rather than on each colour separately; the region is passed through
			// unchanged.
			AutoLevels autoLevels = new AutoLevels(_clippingPercent, AutoLevelsChannel.Luminance);
			// Its progress and messages are forwarded so that callers listening on this processor
			// see the progress of the inner AutoLevels instance.
			autoLevels.InformationMessageChanged += new InformationMessageChangedHandler(autoLevels_InformationMessageChanged);
			autoLevels.PercentProcessedChanged += new PercentProcessedChangedHandler(autoLevels_PercentProcessedChanged);
			return autoLevels.Apply(bitmap, region);
		}

		/// <summary>
		/// The method which finishes the image processing sequence and disposes of any resources used in an image processing action. 
		/// </summary>
		public void Dispose()
		{}

		/// <summary>
		/// The post-processing method which is called after the <see cref="Apply"/> chain of methods.
		/// </summary>
		public void PostProcessing()
		{
		}

		/// <summary>
		/// Check to see if the AutoContrast is valid.
		/// <para>A valid AutoContrast will return true.</para>
		/// </summary>
		/// <returns>A boolean indicating whether the AutoContrast instance is valid and can be used safely. (This will always be true for an AutoContrast)</returns>
		public bool IsValid()
		{
			// Check for any required conditions
			return true;
		}

		/// <summary>
		/// Not Implemented.
		/// </summary>
		public void Initialise()
		{}

		/// <summary>
		/// Not Implemented.
		/// </summary>
		public void AddCustomVariables()
		{
			// Add any custom variables
			if(_variables != null)
			{
			}
		}

		private void autoLevels_PercentProcessedChanged(object sender, Interfaces.Common.IPercentProcessedChangedArgs e)
		{
			// The percentage is passed on unchanged, so the reported range is whatever AutoLevels
			// reports.
			PercentageChanged(e.Percentage);
		}

		private void autoLevels_InformationMessageChanged(object sender, Interfaces.Common.IInformationMessageChangedArgs e)
		{
			MessageChanged(e.Message, e.Type);
		}
	}
}

/*
 * Removes every EXIF property from a clone of the incoming bitmap and returns the clone, so the
 * bitmap passed in keeps its properties. The step has no settings: IsValid always returns true and
 * the other lifecycle methods do nothing.
 */
using System;
using System.Drawing;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Interfaces.Imaging;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Removes every EXIF property from the image, so none is saved with it.
	/// </summary>
	[Serializable]
	public class StripEXIFProperties : ImageProcessor, IImageProcessor
	{
		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get { return "Strip EXIF Properties"; }
		}

		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get { return "Removes all the EXIF properties from the image."; }
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return @"EXIF"; }
		}

		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			PercentageChanged(0);
			// The properties are removed from a clone, so the bitmap passed in is not changed by
			// this step.
			Bitmap stripped = (Bitmap)bitmap.Clone();
			ExifProperties.RemoveAllProperties(stripped);
			MessageChanged("EXIF properties removed");
			PercentageChanged(100);
			return stripped;
		}

		public void Initialise()
		{
		}

		public bool IsValid()
		{
			return true;
		}

		public void PreProcessing()
		{
		}

		public void PostProcessing()
		{
		}

		public void AddCustomVariables()
		{
		}

		public void Dispose()
		{
		}
	}
}

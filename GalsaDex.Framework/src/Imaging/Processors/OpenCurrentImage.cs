using System;
using System.Drawing;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Converters;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Opens the image the run is on, the file in [OriginalFullPath], so the steps after it have
	/// an image to work on. Its EXIF properties can be put into variables as it opens.
	/// </summary>
	[Serializable]
	public class OpenCurrentImage : ImageProcessor, IImageProcessor
	{
		private bool _loadExifInToVariables = false;

		public OpenCurrentImage()
		{
			_supportsNullBitmaps = true;
		}

		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get { return "Open Current Image"; }
		}

		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get { return "Opens the image that is being processed."; }
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return @"Input and Output"; }
		}

		/// <summary>
		/// When set, the image's EXIF properties become the variables ExifArtist, ExifComments,
		/// ExifCopyright, ExifDateTaken, ExifDescription, ExifTitle and ExifSoftware.
		/// </summary>
		[PropertyInfo(typeof(OpenCurrentImage), "Load EXIF Into Variables", "Should the image's EXIF properties be put into variables?", "Basic Settings", typeof(BooleanConverter), 0)]
		public bool LoadExifInToVariables
		{
			get { return _loadExifInToVariables; }
			set { _loadExifInToVariables = value; }
		}

		/// <summary>
		/// The file this step opens, with its variable tags replaced.
		/// </summary>
		protected virtual string GetFilePath()
		{
			return VariableUtils.ReplaceVariableTags("[OriginalFullPath]", _variables);
		}

		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			PercentageChanged(0);
			string filePath = GetFilePath();
			MessageChanged("Opening image '" + filePath + "'...");

			Bitmap opened = null;
			try
			{
				using (ImageReader reader = new ImageReader())
					opened = reader.Read(filePath);
			}
			catch (Exception ex)
			{
				ThrowException(new ProcessingException("Unable to open the image '" + filePath + "': " + ex.Message, this, ex));
			}

			if (_loadExifInToVariables && _variables != null)
				LoadExif(filePath);

			MessageChanged("Image opened");
			PercentageChanged(100);
			return opened;
		}

		/// <summary>
		/// The properties are read from the file itself; files GDI+ cannot read have none.
		/// </summary>
		private void LoadExif(string filePath)
		{
			Bitmap original = null;
			try
			{
				original = new Bitmap(filePath);
			}
			catch (Exception)
			{
				return;
			}
			using (original)
			{
				_variables.Set("ExifArtist", ExifProperties.GetImageProperty(original, ExifPropertyTags.Artist), "The image's EXIF artist.");
				_variables.Set("ExifComments", ExifProperties.GetImageProperty(original, ExifPropertyTags.ExifUserComment), "The image's EXIF comments.");
				_variables.Set("ExifCopyright", ExifProperties.GetImageProperty(original, ExifPropertyTags.Copyright), "The image's EXIF copyright.");
				_variables.Set("ExifDateTaken", ExifProperties.GetImageProperty(original, ExifPropertyTags.ExifDateTaken), "The date the image was taken.");
				_variables.Set("ExifDescription", ExifProperties.GetImageProperty(original, ExifPropertyTags.ImageDescription), "The image's EXIF description.");
				_variables.Set("ExifTitle", ExifProperties.GetImageProperty(original, ExifPropertyTags.ImageTitle), "The image's EXIF title.");
				_variables.Set("ExifSoftware", ExifProperties.GetImageProperty(original, ExifPropertyTags.SoftwareUsed), "The software that saved the image.");
			}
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

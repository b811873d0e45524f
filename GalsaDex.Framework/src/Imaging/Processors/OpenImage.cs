/*
 * Opens an image from a configurable path rather than always the run's current file. It inherits
 * the opening, the error reporting and the optional EXIF loading from OpenCurrentImage, and
 * overrides only GetFilePath, which that class's Apply calls to learn what to read.
 */
using System;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Opens the image at a path that may hold variable tags; by default the image the run is on.
	/// </summary>
	[Serializable]
	public class OpenImage : OpenCurrentImage, IImageProcessor
	{
		/// <summary>
		/// The default is the same tag the base class reads, so a new OpenImage behaves like
		/// OpenCurrentImage until the path is changed.
		/// </summary>
		private string _filePath = "[OriginalFullPath]";

		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public new string Name
		{
			get { return "Open Image"; }
		}

		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public new string Description
		{
			get { return "Opens an image from a file."; }
		}

		[PropertyInfo(typeof(OpenImage), "File Path", "The path of the image to open. It may contain variables.", "Basic Settings", null, 1, typeof(ImageFilePathForOpeningHint))]
		public string FilePath
		{
			get { return _filePath; }
			set { _filePath = value; }
		}

		protected override string GetFilePath()
		{
			return VariableUtils.ReplaceVariableTags(_filePath, _variables);
		}
	}
}

/*
 * Writes the image to a single path template whose variable tags are expanded for each image. The
 * custom format is applied by swapping the expanded path's extension. The path is worked out here,
 * and the encoding, with the JPEG, GIF and TIFF settings, is handed to the base class's Save,
 * whose result Apply returns. IsValid rejects an empty template before processing.
 */
using System;
using System.Drawing;
using System.IO;
using GalsaDex.Framework.Common.Converters;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Saves the image to a path made of variables, such as
	/// "[OriginalFolderPath][OriginalFilenameNoExt]_copy[OriginalFileExt]". In the custom format
	/// the path's extension becomes that format's.
	/// </summary>
	[Serializable]
	public class SaveImage : ImageSavingProcessor, IImageProcessor
	{
		private string _filePath = "[OriginalFolderPath][OriginalFilenameNoExt]_copy[OriginalFileExt]";
		private SaveImageFormat _format = SaveImageFormat.Original;
		/// <summary>
		/// A field initializer can only reach static members, so _formats is a static format list
		/// from the base class; the default custom format is the one it holds for ".jpg".
		/// </summary>
		private SupportedFormat _customFormat = _formats.GetSupportedFormat(".jpg");
		private int _jpegQuality = 85;
		private GifPaletteType _gifPaletteType = GifPaletteType.Octree;
		private bool _gifInterlace = false;
		private bool _tiffCompression = true;

		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get { return "Save Image (Path)"; }
		}

		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get { return "Saves the image to a path made of variables."; }
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return @"Input and Output"; }
		}

		[PropertyInfo(typeof(SaveImage), "File Path", "The path to save the image to. It may contain variables.", "Basic Settings", null, 0)]
		public string FilePath
		{
			get { return _filePath; }
			set { _filePath = value; }
		}

		[PropertyInfo(typeof(SaveImage), "Format", "Should the image be saved in its original format or another?", "Basic Settings", null, typeof(SaveImageFormatDependency), 1)]
		public SaveImageFormat Format
		{
			get { return _format; }
			set { _format = value; }
		}

		[PropertyInfo(typeof(SaveImage), "Custom Format", "The format to save the image in.", "Basic Settings", typeof(SupportedFormatConverter), typeof(SaveImageCustomFormatDependency), 2, typeof(Common.UserInterfaceHints.FormatForSavingHint))]
		public SupportedFormat CustomFormat
		{
			get { return _customFormat; }
			set { _customFormat = value; }
		}

		[PropertyInfo(typeof(SaveImage), "Jpeg Quality", "The JPEG quality, between 1 and 100.", "Format Settings", null, 3, 1, 100, 1, "%")]
		public int JpegQuality
		{
			get { return _jpegQuality; }
			set { _jpegQuality = value; }
		}

		[PropertyInfo(typeof(SaveImage), "Gif Palette", "How the 256 colours of a GIF are chosen.", "Format Settings", typeof(GifPaletteTypeConverter), 4)]
		public GifPaletteType GifPaletteType
		{
			get { return _gifPaletteType; }
			set { _gifPaletteType = value; }
		}

		[PropertyInfo(typeof(SaveImage), "Gif Interlace", "Should a GIF be interlaced?", "Format Settings", typeof(BooleanConverter), 5)]
		public bool GifInterlace
		{
			get { return _gifInterlace; }
			set { _gifInterlace = value; }
		}

		[PropertyInfo(typeof(SaveImage), "Tiff Compression", "Should a TIFF be compressed?", "Format Settings", typeof(BooleanConverter), 6)]
		public bool TiffCompression
		{
			get { return _tiffCompression; }
			set { _tiffCompression = value; }
		}

		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			PercentageChanged(0);
			// Tags are expanded before the extension is changed, so ChangeExtension acts on the
			// real path; e.g. "C:\pics\cat_copy.png" with a custom format whose first extension is
			// ".jpg" becomes "C:\pics\cat_copy.jpg".
			string filePath = VariableUtils.ReplaceVariableTags(_filePath, _variables);
			// Only the custom format's first extension is used; in Original mode the expanded path
			// is left exactly as the template gives it.
			if (_format == SaveImageFormat.Custom)
				filePath = Path.ChangeExtension(filePath, _customFormat.Extensions[0]);
			// The arguments after the TIFF flag are the ones SaveImageSimple fills with its
			// maximum JPEG size in bytes, background colour and strip-EXIF setting; here they are
			// fixed at 0, white and false.
			return Save(bitmap, filePath, _jpegQuality, 0, _gifPaletteType, _gifInterlace, _tiffCompression, Color.White, false);
		}

		public void Initialise()
		{
		}

		public bool IsValid()
		{
			// Only an empty template is caught here; a template whose tags expand to nothing is
			// not checked by this method.
			if (_filePath.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The file path cannot be blank.", this));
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

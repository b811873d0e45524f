/*
 * Builds an output path for each image from three independent choices (folder, file name and
 * extension) and hands it, with the format settings, to the base class's Save. Apply reads the
 * run's Original… variables and ImageNumber through Variable, which reports a ProcessingException
 * naming any variable that is missing or has no value. The folder is the original one or an
 * expanded custom path, optionally extended by the image's sub-folder. The name is the original
 * one or a join of expanded prefix, original name, mid text, counter and suffix. The extension is
 * the original one unless the custom format is chosen or the original cannot be saved.
 */
using System;
using System.Drawing;
using System.IO;
using GalsaDex.Framework.Common.Converters;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Imaging.Converters;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Imaging.PropertyDependencies;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Saves the image being processed. The folder is the original one or a custom one (where the
	/// original sub-folders can be kept); the file name is the original one or is built from a
	/// prefix, the original name, mid text, a padded number and a suffix; the format is the
	/// original one or a custom one. The host can change or cancel the path in SavingOutput.
	/// </summary>
	[Serializable]
	public class SaveImageSimple : ImageSavingProcessor, IImageProcessor
	{
		/// <summary>
		/// When true, CustomFolderPath and MaintainFolderStructure are ignored by Apply.
		/// </summary>
		private bool _originalFolder = true;
		private string _customFolderPath = "";
		private bool _maintainFolderStructure = false;
		private bool _originalFileName = true;
		private string _customFileNamePrefix = "";
		private string _customFileNameMidText = "";
		private string _customFileNameSuffix = "";
		private bool _customFileNameIncludeOriginal = true;
		private bool _customFileNameIncludeNumber = false;
		/// <summary>
		/// The first image gets this number and later ones add their ImageNumber minus one; with a
		/// start of 10, the third image gets 12.
		/// </summary>
		private int _customFileNameStartingNumber = 1;
		/// <summary>
		/// PadLeft only adds zeros and never truncates: 3 digits turn 7 into "007" but leave 1234
		/// as it is, and 0 means no padding.
		/// </summary>
		private int _customFileNameNumberPaddingDigits = 3;
		private bool _originalFormat = true;
		private SupportedFormat _customFormat = _formats.GetSupportedFormat(".jpg");
		/// <summary>
		/// Apply passes every quality, GIF, TIFF, background and EXIF setting to Save whichever
		/// format is used, so despite the "custom" names they also reach an image saved in its
		/// original format.
		/// </summary>
		private int _customFormatJpgQuality = 85;
		private bool _customFormatJpgAutoQualityFromMaxSize = false;
		/// <summary>
		/// Used only when auto quality is on; Apply multiplies it by 1024 to get bytes, so 100
		/// becomes 102400, and passes 0 otherwise.
		/// </summary>
		private int _customFormatJpgMaxSizeKB = 100;
		private GifPaletteType _customFormatGifPaletteType = GifPaletteType.Octree;
		private bool _customFormatGifInterlace = false;
		private bool _customFormatTiffCompression = true;
		private Color _background = Color.White;
		private bool _stripExif = false;

		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get { return "Save Image"; }
		}

		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get { return "Saves the image to a folder, with a file name and in a format of your choice."; }
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return @"Input and Output"; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Original Folder", "Should the image be saved in the folder it came from?", "Folder Settings", typeof(BooleanConverter), 0)]
		public bool OriginalFolder
		{
			get { return _originalFolder; }
			set { _originalFolder = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Custom Folder Path", "The folder to save the image in when not the original one. It may contain variables.", "Folder Settings", null, 1, typeof(FolderPathHint))]
		public string CustomFolderPath
		{
			get { return _customFolderPath; }
			set { _customFolderPath = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Maintain Folder Structure", "Should the sub-folders the images came from be recreated in the custom folder?", "Folder Settings", typeof(BooleanConverter), 2)]
		public bool MaintainFolderStructure
		{
			get { return _maintainFolderStructure; }
			set { _maintainFolderStructure = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Original File Name", "Should the image keep its original file name?", "File Name Settings", typeof(BooleanConverter), 3)]
		public bool OriginalFileName
		{
			get { return _originalFileName; }
			set { _originalFileName = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Prefix", "Text at the start of the file name. It may contain variables.", "File Name Settings", null, 4)]
		public string CustomFileNamePrefix
		{
			get { return _customFileNamePrefix; }
			set { _customFileNamePrefix = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Include Original Name", "Should the original file name follow the prefix?", "File Name Settings", typeof(BooleanConverter), 5)]
		public bool CustomFileNameIncludeOriginal
		{
			get { return _customFileNameIncludeOriginal; }
			set { _customFileNameIncludeOriginal = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Mid Text", "Text between the original name and the number. It may contain variables.", "File Name Settings", null, 6)]
		public string CustomFileNameMidText
		{
			get { return _customFileNameMidText; }
			set { _customFileNameMidText = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Include Number", "Should the image's number follow the mid text?", "File Name Settings", typeof(BooleanConverter), 7)]
		public bool CustomFileNameIncludeNumber
		{
			get { return _customFileNameIncludeNumber; }
			set { _customFileNameIncludeNumber = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Starting Number", "The number given to the first image.", "File Name Settings", null, 8, 0, int.MaxValue, 1)]
		public int CustomFileNameStartingNumber
		{
			get { return _customFileNameStartingNumber; }
			set { _customFileNameStartingNumber = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Number Padding", "The number of digits the number is padded to with leading zeros.", "File Name Settings", null, 9, 0, 10, 1, "digits")]
		public int CustomFileNameNumberPaddingDigits
		{
			get { return _customFileNameNumberPaddingDigits; }
			set { _customFileNameNumberPaddingDigits = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Suffix", "Text at the end of the file name. It may contain variables.", "File Name Settings", null, 10)]
		public string CustomFileNameSuffix
		{
			get { return _customFileNameSuffix; }
			set { _customFileNameSuffix = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Original Format", "Should the image be saved in the format it came in?", "Format Settings", typeof(BooleanConverter), typeof(SaveImageSimpleOriginalFormatDependency), 11)]
		public bool OriginalFormat
		{
			get { return _originalFormat; }
			set { _originalFormat = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Custom Format", "The format to save the image in when not the original one, or when the original one cannot be saved.", "Format Settings", typeof(SupportedFormatConverter), 12, typeof(FormatForSavingHint))]
		public SupportedFormat CustomFormat
		{
			get { return _customFormat; }
			set { _customFormat = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Background", "The colour transparent pixels get in formats without transparency.", "Format Settings", null, 13)]
		public Color Background
		{
			get { return _background; }
			set { _background = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Strip EXIF", "Should the image's EXIF properties be left out?", "Format Settings", typeof(BooleanConverter), 14)]
		public bool StripExif
		{
			get { return _stripExif; }
			set { _stripExif = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Quality", "The JPEG quality, between 1 and 100.", "Jpeg Settings", null, 15, 1, 100, 1, "%")]
		public int CustomFormatJpgQuality
		{
			get { return _customFormatJpgQuality; }
			set { _customFormatJpgQuality = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Quality From Maximum Size", "Should the quality be the highest that keeps the file within the maximum size?", "Jpeg Settings", typeof(BooleanConverter), 16)]
		public bool CustomFormatJpgAutoQualityFromMaxSize
		{
			get { return _customFormatJpgAutoQualityFromMaxSize; }
			set { _customFormatJpgAutoQualityFromMaxSize = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Maximum Size", "The largest the JPEG file may be.", "Jpeg Settings", null, 17, 1, int.MaxValue, 1, "KB")]
		public int CustomFormatJpgMaxSizeKB
		{
			get { return _customFormatJpgMaxSizeKB; }
			set { _customFormatJpgMaxSizeKB = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Palette", "How the 256 colours of the GIF are chosen.", "Gif Settings", typeof(GifPaletteTypeConverter), 18)]
		public GifPaletteType CustomFormatGifPaletteType
		{
			get { return _customFormatGifPaletteType; }
			set { _customFormatGifPaletteType = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Interlace", "Should the GIF be interlaced?", "Gif Settings", typeof(BooleanConverter), 19)]
		public bool CustomFormatGifInterlace
		{
			get { return _customFormatGifInterlace; }
			set { _customFormatGifInterlace = value; }
		}

		[PropertyInfo(typeof(SaveImageSimple), "Compression", "Should the TIFF be compressed?", "Tiff Settings", typeof(BooleanConverter), 20)]
		public bool CustomFormatTiffCompression
		{
			get { return _customFormatTiffCompression; }
			set { _customFormatTiffCompression = value; }
		}

		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			PercentageChanged(0);
			// Checked first because Variable dereferences the store for every part of the path.
			if (_variables == null)
				ThrowException(new ProcessingException("Unable to save the image because there is no variable store.", this));

			// OriginalFolderPath is used as it stands, with no tag expansion, while a custom
			// folder has its tags expanded.
			string folder = _originalFolder ? Variable("OriginalFolderPath") : VariableUtils.ReplaceVariableTags(_customFolderPath, _variables);
			// The sub-folder is trimmed of slashes because Path.Combine returns its second
			// argument alone when that starts with a separator; e.g. "D:\out" and
			// "\holiday\beach\" give "D:\out\holiday\beach". OriginalSubFolderPath is needed only
			// on this branch.
			if (!_originalFolder && _maintainFolderStructure)
				folder = Path.Combine(folder, Variable("OriginalSubFolderPath").Trim('/', '\\'));

			// Read even when a custom name is built, so OriginalFilenameNoExt must be set whenever
			// this step runs, even with CustomFileNameIncludeOriginal off.
			string name = Variable("OriginalFilenameNoExt");
			if (!_originalFileName)
			{
				string number = "";
				// The sum is taken as a long because ImageNumber is parsed with long.Parse, and
				// the -1 gives image 1 the starting number itself; e.g. start 1, image 5 and 3
				// digits of padding give "005".
				if (_customFileNameIncludeNumber)
					number = (_customFileNameStartingNumber + long.Parse(Variable("ImageNumber")) - 1).ToString().PadLeft(_customFileNameNumberPaddingDigits, '0');
				// The parts are joined with no separators; e.g. prefix "web_", original "cat", mid
				// text "-", number "005" and an empty suffix give "web_cat-005".
				name = VariableUtils.ReplaceVariableTags(_customFileNamePrefix, _variables) + (_customFileNameIncludeOriginal ? name : "")
					+ VariableUtils.ReplaceVariableTags(_customFileNameMidText, _variables) + number
					+ VariableUtils.ReplaceVariableTags(_customFileNameSuffix, _variables);
			}

			// The original extension is kept for the original format, unless it cannot be saved.
			string extension = Variable("OriginalFileExt");
			// An extension with no matching format (null) or a format that cannot be saved both
			// fall back to the custom format's first extension, even when OriginalFormat is on.
			SupportedFormat original = _formats.GetSupportedFormat(extension);
			if (!_originalFormat || original == null || !original.CanSave)
				extension = _customFormat.Extensions[0];

			// Name and extension are joined with no dot added, so the dot must come from the
			// extension value itself.
			return Save(bitmap, Path.Combine(folder, name + extension), _customFormatJpgQuality,
				_customFormatJpgAutoQualityFromMaxSize ? _customFormatJpgMaxSizeKB * 1024 : 0,
				_customFormatGifPaletteType, _customFormatGifInterlace, _customFormatTiffCompression, _background, _stripExif);
		}

		/// <summary>
		/// Returns the named variable's value as text, reporting the variable's name when it is
		/// missing or its value is null.
		/// </summary>
		private string Variable(string name)
		{
			IVariable variable = _variables.FindByName(name);
			if (variable == null || variable.Value == null)
				ThrowException(new ProcessingException("Unable to save the image because the variable [" + name + "] is not set.", this));
			return variable.Value.ToString();
		}

		public void Initialise()
		{
		}

		public bool IsValid()
		{
			// A custom folder is required only when the original folder is off; its variable tags
			// are not checked until Apply.
			if (!_originalFolder && _customFolderPath.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The custom folder path cannot be blank.", this));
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

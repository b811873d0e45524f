using System;
using System.Collections;

using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Interfaces.Imaging.IO;

namespace GalsaDex.Framework.Imaging.IO
{
	/// <summary>
	/// Class that holds all formats supported by the framework
	/// </summary>
	public class SupportedFormats
	{
		/// <summary>
		/// Hashtable of formats keyed by their extension
		/// </summary>
		private Hashtable _formats = new System.Collections.Hashtable();

		/// <summary>
		/// Arraylist of SupportedFormats
		/// </summary>
		private ArrayList _formatsList = new System.Collections.ArrayList();

		/// <summary>
		/// Globalization utilities
		/// </summary>
		private GlobalizationUtils _gu = new GlobalizationUtils();

		/// <summary>
		/// An instance of a supported formats override object, used for overriding which formats should be loaded
		/// </summary>
		private SupportedFormatsOverrides _supportedFormatOverrides = null;

		/// <summary>
		/// Constructor, instantiating this class will load all the supported formats
		/// </summary>
		public SupportedFormats()
		{
			// Loads the override list, so only formats named in it are reported; see
			// InOverrideList.
			Constructor(true);
		}

		/// <summary>
		/// Passing false skips the override list, so every registered format is reported, opened
		/// and saved.
		/// </summary>
		public SupportedFormats(bool loadOverrides)
		{
			Constructor(loadOverrides);
		}

		/// <summary>
		/// Registration order is the order used by Formats and Filter. Extensions are lower case
		/// with a leading dot, matching the normalisation in the lookup methods.
		/// </summary>
		private void Constructor(bool loadOverrides)
		{
			// load overrides
			if (loadOverrides)
				_supportedFormatOverrides = SupportedFormatsOverrides.GetInstance();

			// bmp
			Add(new SupportedFormat(new string[] {".bmp"},
				_gu.GetText("Windows Bitmap Format"),
				true,
				true,
				SupportedFormatLoader.UseDotNet,
				SupportedFormatLoader.UseDotNet));


			// jpg
			Add(new SupportedFormat(new string[] {".jpg", ".jpeg"},
				_gu.GetText("Joint Photographic Experts Group Format"),
				true,
				true,
				SupportedFormatLoader.UseFreeImage,
				SupportedFormatLoader.UseFreeImage));

			// gif
			Add(new SupportedFormat(new string[] {".gif"},
				_gu.GetText("Graphics Interchange Format"),
				true,
				true,
				SupportedFormatLoader.UseDotNet,
				SupportedFormatLoader.UseDotNet));

			// tif
			Add(new SupportedFormat(new string[] {".tif", ".tiff"},
				_gu.GetText("Tag Image File Format"),
				true,
				true,
				SupportedFormatLoader.UseFreeImage,
				SupportedFormatLoader.UseFreeImage));

			// psd
			Add(new SupportedFormat(new string[] {".psd"},
				_gu.GetText("Adobe Photoshop Format"),
				true,
				false,
				SupportedFormatLoader.UseFreeImage,
				SupportedFormatLoader.UseFreeImage));

			// tga
			Add(new SupportedFormat(new string[] {".tga"},
				_gu.GetText("TARGA File Format"),
				true,
				true,
				SupportedFormatLoader.UseFreeImage,
				SupportedFormatLoader.UseFreeImage));

			// emf
			Add(new SupportedFormat(new string[] {".emf"},
				_gu.GetText("Enhanced Windows Metafile Format"),
				true,
				true,
				SupportedFormatLoader.UseDotNet,
				SupportedFormatLoader.UseDotNet));

			// exif
			Add(new SupportedFormat(new string[] {".exif"},
				_gu.GetText("Exchangable Image Format"),
				true,
				true,
				SupportedFormatLoader.UseDotNet,
				SupportedFormatLoader.UseDotNet));

			// png
			Add(new SupportedFormat(new string[] {".png"},
				_gu.GetText("Portable Network Graphics Format"),
				true,
				true,
				SupportedFormatLoader.UseDotNet,
				SupportedFormatLoader.UseDotNet));

			// wmf
			Add(new SupportedFormat(new string[] {".wmf"},
				_gu.GetText("Windows Metafile Format"),
				true,
				true,
				SupportedFormatLoader.UseDotNet,
				SupportedFormatLoader.UseDotNet));

			// ico
			Add(new SupportedFormat(new string[] {".ico"},
				_gu.GetText("Icon Format"),
				true,
				false,
				SupportedFormatLoader.UseDotNet,
				SupportedFormatLoader.UseDotNet));

			// dng
			Add(new SupportedFormat(new string[] {".dng"},
				"Digital Negative Raw Format",
				true,
				false,
				SupportedFormatLoader.UseDCRaw,
				SupportedFormatLoader.UseDCRaw));

			// nef
			Add(new SupportedFormat(new string[] {".nef"},
				"Nikon Raw Format",
				true,
				false,
				SupportedFormatLoader.UseDCRaw,
				SupportedFormatLoader.UseDCRaw));

			// crw
			Add(new SupportedFormat(new string[] {".crw"},
				"Canon Raw Format",
				true,
				false,
				SupportedFormatLoader.UseDCRaw,
				SupportedFormatLoader.UseDCRaw));

			// cr2
			Add(new SupportedFormat(new string[] {".cr2"},
				"Canon Raw Format",
				true,
				false,
				SupportedFormatLoader.UseDCRaw,
				SupportedFormatLoader.UseDCRaw));

			// mrw
			Add(new SupportedFormat(new string[] {".mrw"},
				"Minolta Raw Format",
				true,
				false,
				SupportedFormatLoader.UseDCRaw,
				SupportedFormatLoader.UseDCRaw));

			// raf
			Add(new SupportedFormat(new string[] {".raf"},
				"Fuji Raw Format",
				true,
				false,
				SupportedFormatLoader.UseDCRaw,
				SupportedFormatLoader.UseDCRaw));

			// x3f
			Add(new SupportedFormat(new string[] {".x3f"},
				"Sigma Raw Format",
				true,
				false,
				SupportedFormatLoader.UseDCRaw,
				SupportedFormatLoader.UseDCRaw));

			// orf
			Add(new SupportedFormat(new string[] {".orf"},
				"Olympus Raw Format",
				true,
				false,
				SupportedFormatLoader.UseDCRaw,
				SupportedFormatLoader.UseDCRaw));

			// raw
			Add(new SupportedFormat(new string[] {".raw"},
				"Raw Format",
				true,
				false,
				SupportedFormatLoader.UseDCRaw,
				SupportedFormatLoader.UseDCRaw));
		}

		/// <summary>
		/// Adds a SupportedFormat to the collection
		/// </summary>
		/// <param name="format">The new format to add</param>
		private void Add(SupportedFormat format)
		{
			// add each extension
			foreach(String extension in format.Extensions)
			{
				// When two formats share an extension, the first one registered keeps it; the
				// later format still appears in the list.
				if (!_formats.ContainsKey(extension))
					_formats.Add(extension, format);
			}

			// Every format goes into the list once, even when all of its extensions were already
			// taken.
			_formatsList.Add(format);
		}

#region Helper methods

		/// <summary>
		/// Returns true when there is no override object or it has no extension list, so a missing
		/// list means no filtering. Otherwise a format passes if any one of its extensions is
		/// listed; e.g. with ".jpeg" listed, the format for ".jpg" and ".jpeg" passes.
		/// </summary>
		private bool InOverrideList(SupportedFormat format)
		{
			// assume the format is in the the override list
			bool inOverrideList = true;

			if ((_supportedFormatOverrides != null) &&
				(_supportedFormatOverrides.OverrideExtensions != null))
			{
				// setup the boolean as false, this is so that we can get a
				// correct return value
				inOverrideList = false;

				// check if the format is in the override list
				foreach(String extension in format.Extensions)
				{
					// The comparison is whatever Contains does on the override list, with the
					// extensions exactly as registered here.
					if (_supportedFormatOverrides.OverrideExtensions.Contains(extension))
					{
						inOverrideList = true;
						break;
					}
				}
			}

			return inOverrideList;
		}

#endregion

		public SupportedFormat[] Formats
		{
			get 
			{
				// create a filtered list based on the override list
				ArrayList formats = new ArrayList();
				foreach(SupportedFormat format in _formatsList)
				{
					if (InOverrideList(format))
					{
						formats.Add(format);
					}
				}
				// A new array is built on each call, so changes to it do not affect this object.
				return (SupportedFormat[])formats.ToArray(typeof(SupportedFormat));
			}
		}

		/// <summary>
		/// Determines whether the specified extension is supported for opening
		/// </summary>
		/// <param name="extension">The extension to check if its supported</param>
		/// <returns>True if the extension is supported</returns>
		public bool IsSupportedForOpening(String extension)
		{
			bool isSupported = false;
			// Input is matched without regard to case and with or without the dot: "JPG", ".jpg"
			// and "jpg" all find ".jpg". A null extension throws here.
			extension = extension.ToLower();

			if (!extension.StartsWith(".")) 
				extension = "." + extension;

			if (_formats.ContainsKey(extension))
			{
				SupportedFormat format = (SupportedFormat)_formats[extension];
				if ((format != null) &&
					(format.CanOpen) &&
					(InOverrideList(format)))
				{
					isSupported = true;
				}
			}

			return isSupported;
		}

		/// <summary>
		/// Determines whether the specified extension is supported for saving
		/// </summary>
		/// <param name="extension">The extension that needs to be checked if its supported</param>
		/// <returns>True if the extension is supported</returns>
		public bool IsSupportedForSaving(String extension)
		{
			bool isSupported = false;
			extension = extension.ToLower();

			if (!extension.StartsWith(".")) 
				extension = "." + extension;

			if (_formats.ContainsKey(extension))
			{
				SupportedFormat format = (SupportedFormat)_formats[extension];
				if ((format != null) &&
					(format.CanSave) &&
					(InOverrideList(format)))
				{
					isSupported = true;
				}
			}
			return isSupported;
		}

		/// <summary>
		/// Gets a SupportedFormat instance for the given extension
		/// </summary>
		/// <param name="extension">The extension of the format</param>
		/// <returns>A SupportedFormat instance if support for the given extension exists</returns>
		public SupportedFormat GetSupportedFormat(String extension)
		{
			SupportedFormat aux = null;
			// Returns null both for an unknown extension and for a known one that is excluded by
			// the override list.
			extension = extension.ToLower();

			if (!extension.StartsWith(".")) 
				extension = "." + extension;

			if (_formats.ContainsKey(extension))
			{
				aux = (SupportedFormat)_formats[extension];

				if (!InOverrideList(aux))
					aux = null;
			}

			return aux;
		}

		/// <summary>
		/// Gets a filter string to be used for a Windows File Dialog that matches the supported formats
		/// </summary>
		/// <returns>The filter string</returns>
		public String Filter()
		{
			// Builds "All Image Formats|*.bmp;*.jpg;*.jpeg|<name>|*.bmp|<name>|*.jpg;*.jpeg". The
			// first pair combines every extension, and each format follows as a name and pattern
			// pair.
			string allFormats = "";
			string filter = _gu.GetText("All Image Formats") + "|";

			String extension;
			foreach(SupportedFormat f in _formatsList)
			{
				if (InOverrideList(f))
				{
					extension = "";
					foreach(String ex in f.Extensions)
					{
						extension += "*" + ex + ";";
					}

					filter += extension;
					// The combined pattern keeps the trailing ';' between formats; only the
					// per-format pattern is trimmed here.
					extension = extension.TrimEnd(';');

					allFormats += "|" + f.ToString() + "|" + extension;
				}
			}
		
			// Removes the final ';' of the combined pattern only after all formats have been
			// appended.
			filter = filter.TrimEnd(';');
			allFormats = filter + allFormats;

			return allFormats;
		}
	}
}

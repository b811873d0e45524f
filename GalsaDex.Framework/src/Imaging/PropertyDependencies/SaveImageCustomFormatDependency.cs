/*
 * Decides which format-specific save options apply to a chosen image format. The enable and
 * disable methods test the value's extensions in the same order, .jpg, then .gif, then .tif, so
 * each format enables its own options and disables the others. The category methods return null
 * for every value.
 */
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Imaging.IO;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	/// <summary>
	/// Summary description for SaveImageCustomFormatDependency.
	/// </summary>
	public class SaveImageCustomFormatDependency : IPropertyDependency
	{
		public SaveImageCustomFormatDependency()
		{
		}

		#region IPropertyDependency Members

		public string[] GetCategoriesToEnable(object propertyValue)
		{
			return null;
		}

		public string[] GetCategoriesToDisable(object propertyValue)
		{
			return null;
		}

		public string[] GetPropertiesToEnable(object propertyValue)
		{
			// Only an exact SupportedFormat matches; a derived type returns null, and a null value
			// throws when GetType is called.
			if( propertyValue.GetType() == typeof(SupportedFormat) )
			{
				SupportedFormat sf = (SupportedFormat)propertyValue;
				// The first matching extension wins, so a format listing both .jpg and .gif is
				// treated as JPEG.
				if( sf.ContainsExtension(".jpg") )
				{
					return new string[]{ "JpegQuality" };
				}
				else if( sf.ContainsExtension(".gif") )
				{
					return new string[]{ "GifPaletteType", "GifInterlace" };
				}
				else if( sf.ContainsExtension(".tif") )
				{
					return new string[]{ "TiffCompression" };
				}
			}

			return null;
		}

		public string[] GetPropertiesToDisable(object propertyValue)
		{
			if( propertyValue.GetType() == typeof(SupportedFormat) )
			{
				SupportedFormat sf = (SupportedFormat)propertyValue;
				if( sf.ContainsExtension(".jpg") )
				{
					return new string[]{ "GifPaletteType", "GifInterlace", "TiffCompression" };
				}
				else if( sf.ContainsExtension(".gif") )
				{
					return new string[]{ "JpegQuality", "TiffCompression" };
				}
				else if( sf.ContainsExtension(".tif") )
				{
					return new string[]{ "JpegQuality", "GifPaletteType", "GifInterlace" };
				}
				else
				{
					// A format such as .png matches none, so all four options are disabled.
					return new string[]{ "JpegQuality", "GifPaletteType", "GifInterlace", "TiffCompression" };
				}
			}

			return null;
		}

		#endregion
	}
}

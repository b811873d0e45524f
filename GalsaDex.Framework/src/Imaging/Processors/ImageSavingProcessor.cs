/*
 * Gives the save steps one shared Save routine. Save first raises SavingOutput, which can cancel
 * the save or replace the path. It then clones the image, optionally strips every EXIF property
 * from the clone and creates the target folder. Finally it hands the clone to the ImageWriter
 * method chosen by the file extension and returns it for later steps.
 */
using System;
using System.Drawing;
using System.IO;
using GalsaDex.Framework.Imaging.Exif;
using GalsaDex.Framework.Imaging.IO;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// What the save steps share: the formats, and writing an image through ImageWriter.
	/// </summary>
	[Serializable]
	public abstract class ImageSavingProcessor : ImageProcessor
	{
		protected static readonly SupportedFormats _formats = new SupportedFormats();

		/// <summary>
		/// Offers the path to the host through SavingOutput, then writes the image in the format
		/// its extension names and returns a copy for the steps after this one.
		/// </summary>
		protected Bitmap Save(Bitmap bitmap, string filePath, int jpegQuality, int jpegMaxSizeBytes, GifPaletteType gifPaletteType, bool gifInterlace, bool tiffCompression, Color background, bool stripExif)
		{
			// A null result is handled like an event that neither cancels nor changes the path.
			ISavingOutputEventArgs args = OnSavingOutput(filePath);
			if (args != null && args.Cancel)
			{
				MessageChanged("The image was not saved: " + args.CancelReason, InformationMessageType.Warning);
				PercentageChanged(100);
				// On cancel nothing is written, and the caller still gets a copy of the unchanged
				// input.
				return (Bitmap)bitmap.Clone();
			}
			// The extension of the replacement path is what picks the format below.
			if (args != null && args.OverridePath)
				filePath = args.FilePath;

			MessageChanged("Saving image '" + filePath + "'...");
			// Stripping EXIF acts on this clone, leaving the caller's bitmap and its properties as
			// they were.
			Bitmap output = (Bitmap)bitmap.Clone();
			if (stripExif)
				ExifProperties.RemoveAllProperties(output);

			// A bare name such as 'a.jpg' has an empty directory name, which CreateDirectory
			// rejects. Resolving the full path first places it in the current directory.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
			ImageWriter writer = new ImageWriter();
			// Compared in lower case, so '.JPG' and '.jpg' are written the same way.
			switch (Path.GetExtension(filePath).ToLowerInvariant())
			{
				case ".jpg":
				case ".jpeg":
					writer.WriteJpegImage(filePath, output, jpegQuality, jpegMaxSizeBytes, background);
					break;
				case ".gif":
					writer.WriteGifImage(filePath, output, gifPaletteType, gifInterlace, background);
					break;
				case ".tif":
				case ".tiff":
					writer.WriteTiffImage(filePath, output, tiffCompression);
					break;
				case ".png":
					writer.WritePngImage(filePath, output);
					break;
				case ".bmp":
					writer.WriteBmpImage(filePath, output, background);
					break;
				case ".tga":
					writer.WriteTgaImage(filePath, output);
					break;
				case ".ico":
					writer.WriteIconImage(filePath, output);
					break;
				case ".wmf":
					writer.WriteWmfImage(filePath, output);
					break;
				case ".emf":
					writer.WriteEmfImage(filePath, output);
					break;
				case ".exif":
					writer.WriteExifImage(filePath, output);
					break;
				default:
					// An extension not listed above, or no extension at all, goes to
					// ThrowException with a ProcessingException naming this step.
					ThrowException(new ProcessingException("Unable to save the image '" + filePath + "' because its format cannot be saved.", (IOperation)this));
					break;
			}

			MessageChanged("Image saved");
			PercentageChanged(100);
			return output;
		}
	}
}

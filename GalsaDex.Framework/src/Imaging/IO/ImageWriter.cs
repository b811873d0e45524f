/*
 * Saves System.Drawing bitmaps as ICO, WMF, EXIF, EMF, BMP, PNG, TIFF, JPEG or GIF, writing to a
 * file path or a stream, and writes TGA through a temporary TIFF that FreeImage converts. Each
 * format has two public overloads that forward to one private worker, passing null for whichever
 * of filename and stream is not used. The worker saves to the filename when it is non-null, else
 * to the stream, and writes nothing when both are null. Most workers first stamp the SoftwareUsed
 * tag with _softwareUsedText and strip thumbnail properties through ExifProperties. BMP, JPEG and
 * GIF first paint transparent areas with a matte colour onto a new bitmap, and GIF then reduces
 * that bitmap to an 8-bit palette chosen by GifPaletteType.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Imaging.Exif;

namespace GalsaDex.Framework.Imaging.IO
{
	public class ImageWriter
	{
		/// <summary>
		/// Text written into the SoftwareUsed tag by every writer except BMP, which strips all
		/// properties instead; the parameterless constructor keeps this default.
		/// </summary>
		private string _softwareUsedText = "GalsaDex Software";

		public ImageWriter()
		{
		}

		/// <summary>
		/// Stores the text that each later save stamps into the image's SoftwareUsed tag.
		/// </summary>
		public ImageWriter(string softwareUsedText)
		{
			this._softwareUsedText = softwareUsedText;
		}

		/// <summary>
		/// The public overloads only choose the target; the private worker below does all the work
		/// for both.
		/// </summary>
		public void WriteIconImage(Stream stream, Bitmap bitmap)
		{
			this.WriteIconImage(null, stream, bitmap);
		}

		public void WriteIconImage(string filename, Bitmap bitmap)
		{
			this.WriteIconImage(filename, null, bitmap);
		}

		/// <summary>
		/// The tag change and thumbnail removal act on the caller's bitmap itself, so they remain
		/// after the call even when both filename and stream are null and nothing is saved. A
		/// filename takes precedence over a stream, and its folder is created first so Save does
		/// not meet a missing directory.
		/// </summary>
		private void WriteIconImage(string filename, Stream stream, Bitmap bitmap)
		{
			ExifProperties.SetImageProperty(bitmap, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			ExifProperties.RemoveThumbnailProperties(bitmap);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				bitmap.Save(filename, ImageFormat.Icon);
			}
			else if (stream != null)
			{
				bitmap.Save(stream, ImageFormat.Icon);
			}
		}

		public void WriteWmfImage(Stream stream, Bitmap bitmap)
		{
			this.WriteWmfImage(null, stream, bitmap);
		}

		public void WriteWmfImage(string filename, Bitmap bitmap)
		{
			this.WriteWmfImage(filename, null, bitmap);
		}

		/// <summary>
		/// Same order as the icon writer, encoded with ImageFormat.Wmf; the caller's bitmap keeps
		/// the altered properties.
		/// </summary>
		private void WriteWmfImage(string filename, Stream stream, Bitmap bitmap)
		{
			ExifProperties.SetImageProperty(bitmap, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			ExifProperties.RemoveThumbnailProperties(bitmap);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				bitmap.Save(filename, ImageFormat.Wmf);
			}
			else if (stream != null)
			{
				bitmap.Save(stream, ImageFormat.Wmf);
			}
		}

		public void WriteExifImage(Stream stream, Bitmap bitmap)
		{
			this.WriteExifImage(null, stream, bitmap);
		}

		public void WriteExifImage(string filename, Bitmap bitmap)
		{
			this.WriteExifImage(filename, null, bitmap);
		}

		/// <summary>
		/// Same order as the icon writer, encoded with ImageFormat.Exif; the caller's bitmap keeps
		/// the altered properties.
		/// </summary>
		private void WriteExifImage(string filename, Stream stream, Bitmap bitmap)
		{
			ExifProperties.SetImageProperty(bitmap, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			ExifProperties.RemoveThumbnailProperties(bitmap);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				bitmap.Save(filename, ImageFormat.Exif);
			}
			else if (stream != null)
			{
				bitmap.Save(stream, ImageFormat.Exif);
			}
		}

		public void WriteEmfImage(Stream stream, Bitmap bitmap)
		{
			this.WriteEmfImage(null, stream, bitmap);
		}

		public void WriteEmfImage(string filename, Bitmap bitmap)
		{
			this.WriteEmfImage(filename, null, bitmap);
		}

		/// <summary>
		/// Same order as the icon writer, encoded with ImageFormat.Emf; the caller's bitmap keeps
		/// the altered properties.
		/// </summary>
		private void WriteEmfImage(string filename, Stream stream, Bitmap bitmap)
		{
			ExifProperties.SetImageProperty(bitmap, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			ExifProperties.RemoveThumbnailProperties(bitmap);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				bitmap.Save(filename, ImageFormat.Emf);
			}
			else if (stream != null)
			{
				bitmap.Save(stream, ImageFormat.Emf);
			}
		}

		public void WriteBmpImage(Stream stream, Bitmap bitmap, Color matte)
		{
			this.WriteBmpImage(null, stream, bitmap, matte);
		}

		public void WriteBmpImage(string filename, Bitmap bitmap, Color matte)
		{
			this.WriteBmpImage(filename, null, bitmap, matte);
		}

		/// <summary>
		/// Works on a flattened copy from ReplaceTransparentPixels rather than on the caller's
		/// bitmap, so removing every property changes only the copy and leaves the original's
		/// metadata untouched. The copy is disposed once the save returns.
		/// </summary>
		private void WriteBmpImage(string filename, Stream stream, Bitmap bitmap, Color matte)
		{
			Bitmap flattened = this.ReplaceTransparentPixels(bitmap, matte);
			ExifProperties.RemoveAllProperties(flattened);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				flattened.Save(filename, ImageFormat.Bmp);
			}
			else if (stream != null)
			{
				flattened.Save(stream, ImageFormat.Bmp);
			}
			flattened.Dispose();
		}

		public void WritePngImage(Stream stream, Bitmap bitmap)
		{
			this.WritePngImage(null, stream, bitmap);
		}

		public void WritePngImage(string filename, Bitmap bitmap)
		{
			this.WritePngImage(filename, null, bitmap);
		}

		/// <summary>
		/// No matte is applied here, so transparent pixels reach the PNG encoder unchanged; the
		/// stamped tag and removed thumbnails stay on the caller's bitmap.
		/// </summary>
		private void WritePngImage(string filename, Stream stream, Bitmap bitmap)
		{
			ExifProperties.SetImageProperty(bitmap, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			ExifProperties.RemoveThumbnailProperties(bitmap);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				bitmap.Save(filename, ImageFormat.Png);
			}
			else if (stream != null)
			{
				bitmap.Save(stream, ImageFormat.Png);
			}
		}

		public void WriteTiffImage(string filename, Bitmap bitmap, bool compress)
		{
			this.WriteTiffImage(filename, null, bitmap, compress);
		}

		public void WriteTiffImage(Stream stream, Bitmap bitmap, bool compress)
		{
			this.WriteTiffImage(null, stream, bitmap, compress);
		}

		/// <summary>
		/// Besides the tag and thumbnails, ExifIFD is also removed from the caller's bitmap before
		/// encoding. Compression is the only encoder parameter: compress=false gives
		/// CompressionNone and true gives LZW.
		/// </summary>
		private void WriteTiffImage(string filename, Stream stream, Bitmap bitmap, bool compress)
		{
			ExifProperties.SetImageProperty(bitmap, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			ExifProperties.RemoveThumbnailProperties(bitmap);
			ExifProperties.RemoveProperty(bitmap, ExifPropertyTags.ExifIFD);
			// GetCodecInfo returns null when no installed encoder reports this MIME type.
			ImageCodecInfo codecInfo = ImageWriter.GetCodecInfo("image/tiff");
			EncoderParameters encoderParameters = new EncoderParameters(1);
			long compression = (long)EncoderValue.CompressionNone;
			if (compress)
			{
				compression = (long)EncoderValue.CompressionLZW;
			}
			encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, compression);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				bitmap.Save(filename, codecInfo, encoderParameters);
			}
			else if (stream != null)
			{
				bitmap.Save(stream, codecInfo, encoderParameters);
			}
		}

		/// <summary>
		/// GDI+ has no TGA encoder, so the bitmap is first saved as an uncompressed TIFF under a
		/// GUID name in the destination's folder, then converted by FreeImage, and the temporary
		/// file is deleted. For a bare file name, GetDirectoryName gives an empty string and the
		/// temporary TIFF goes to the current directory. There is no stream overload.
		/// </summary>
		public void WriteTgaImage(string filename, Bitmap bitmap)
		{
			string tempTiffPath = Path.Combine(Path.GetDirectoryName(filename), Guid.NewGuid().ToString() + ".tif");
			this.WriteTiffImage(tempTiffPath, bitmap, false);
			// Conversion runs only when the temporary TIFF actually exists; otherwise nothing is
			// written to filename.
			if (File.Exists(tempTiffPath))
			{
				this.ConvertImageFileUsingFreeImage(tempTiffPath, filename, FIF.FIF_TARGA, SaveFlag.DEFAULT);
				// A failed delete is swallowed so that a completed conversion is not reported as
				// an error; the temporary TIFF then stays on disk.
				try
				{
					File.Delete(tempTiffPath);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// The type is read from the file's content first (GetFileType with size 0) and falls back
		/// to openPath's extension. If the type is unknown, cannot be read, or Load returns a null
		/// handle, the method returns without writing saveAsPath. Unload frees the native image
		/// once it has been saved.
		/// </summary>
		private void ConvertImageFileUsingFreeImage(string openPath, string saveAsPath, FIF saveFormat, SaveFlag savingFlags)
		{
			FIF fileType = FreeImage.GetFileType(openPath, 0);
			if (fileType == FIF.FIF_UNKNOWN)
			{
				fileType = FreeImage.GetFIFFromFilename(openPath);
			}
			if (fileType != FIF.FIF_UNKNOWN && FreeImage.FIFSupportsReading(fileType))
			{
				IntPtr dib = FreeImage.Load(fileType, openPath, 0);
				if (dib != IntPtr.Zero)
				{
					FreeImage.Save(saveFormat, dib, saveAsPath, savingFlags);
					FreeImage.Unload(dib);
				}
			}
		}

		/// <summary>
		/// Overloads without a size limit pass -1, which fails the maxFileSizeBytes &gt; 0 test, so
		/// percentageQuality is used as given.
		/// </summary>
		public int WriteJpegImage(Stream stream, Bitmap bitmap, int percentageQuality, Color matte)
		{
			return this.WriteJpegImage(null, stream, bitmap, percentageQuality, -1, matte);
		}

		public int WriteJpegImage(string filename, Bitmap bitmap, int percentageQuality, Color matte)
		{
			return this.WriteJpegImage(filename, null, bitmap, percentageQuality, -1, matte);
		}

		public int WriteJpegImage(Stream stream, Bitmap bitmap, int percentageQuality, int maxFileSizeBytes, Color matte)
		{
			return this.WriteJpegImage(null, stream, bitmap, percentageQuality, maxFileSizeBytes, matte);
		}

		public int WriteJpegImage(string filename, Bitmap bitmap, int percentageQuality, int maxFileSizeBytes, Color matte)
		{
			return this.WriteJpegImage(filename, null, bitmap, percentageQuality, maxFileSizeBytes, matte);
		}

		/// <summary>
		/// Returns the quality actually used. When maxFileSizeBytes &gt; 0 the caller's
		/// percentageQuality is ignored and replaced by the search result. All property changes act
		/// on the matted copy, so the caller's bitmap keeps its metadata, and the saved JPEG
		/// carries the original's properties plus the stamped tag.
		/// </summary>
		private int WriteJpegImage(string filename, Stream stream, Bitmap bitmap, int percentageQuality, int maxFileSizeBytes, Color matte)
		{
			Bitmap matted = this.ReplaceTransparentPixels(bitmap, matte);
			ExifProperties.CopyImageProperties(bitmap, matted);
			ExifProperties.SetImageProperty(matted, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			ExifProperties.RemoveThumbnailProperties(matted);
			// Example: with a 100000-byte limit, if the encodings at 90 and 80 exceed it and 70
			// fits, quality 70 is used and returned.
			if (maxFileSizeBytes > 0)
			{
				int maxQuality = 90;
				int minQuality = 20;
				percentageQuality = this.CalculateMaxQuality(matted, minQuality, maxQuality, maxFileSizeBytes);
			}
			ImageCodecInfo codecInfo = ImageWriter.GetCodecInfo("image/jpeg");
			EncoderParameters encoderParameters = new EncoderParameters(1);
			encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)percentageQuality);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				// Some property sets make GDI+ fail the JPEG save. The retry removes only the ICC
				// profile; a second failure propagates and matted is not disposed.
				try
				{
					matted.Save(filename, codecInfo, encoderParameters);
				}
				catch (Exception)
				{
					this.RemoveProblematicEXIFData(matted);
					matted.Save(filename, codecInfo, encoderParameters);
				}
			}
			else if (stream != null)
			{
				try
				{
					matted.Save(stream, codecInfo, encoderParameters);
				}
				catch (Exception)
				{
					this.RemoveProblematicEXIFData(matted);
					matted.Save(stream, codecInfo, encoderParameters);
				}
			}
			matted.Dispose();
			return percentageQuality;
		}

		/// <summary>
		/// Only the ICC profile is dropped; both the JPEG save retry and the size search use this
		/// as their single fallback.
		/// </summary>
		private void RemoveProblematicEXIFData(Bitmap bitmap)
		{
			ExifProperties.RemoveProperty(bitmap, ExifPropertyTags.ICCProfile);
		}

		/// <summary>
		/// Removes the bitmap's property items one at a time and, after each removal, tries a full
		/// save to filename, printing the outcome to the console. Removals accumulate, so after the
		/// loop none of the items read at the start remain. If reading PropertyItems throws,
		/// nothing is removed or saved.
		/// </summary>
		private void DebugSavingJPEG(Bitmap bitmap, string filename, ImageCodecInfo imageCodecInfo, EncoderParameters encoderParameters)
		{
			PropertyItem[] propertyItems = null;
			try
			{
				propertyItems = bitmap.PropertyItems;
			}
			catch (Exception)
			{
				propertyItems = null;
			}
			if (propertyItems != null)
			{
				PropertyItem[] array = propertyItems;
				for (int i = 0; i < array.Length; i++)
				{
					PropertyItem propertyItem = array[i];
					bitmap.RemovePropertyItem(propertyItem.Id);
					Console.WriteLine("Removed property: " + propertyItem.Id);
					try
					{
						bitmap.Save(filename, imageCodecInfo, encoderParameters);
						Console.WriteLine("Saved successfully after removing: " + propertyItem.Id);
					}
					catch (Exception ex)
					{
						Console.WriteLine("Faild to save after removing: " + propertyItem.Id + " (" + ex.Message + ")");
					}
				}
			}
		}

		/// <summary>
		/// Encodes the whole bitmap in memory at maxQuality and, if the byte count exceeds
		/// maxFileSizeBytes, recurses with a quality 10 lower. From 90 this tries 90, 80, …, 20, at
		/// most eight encodings. If 20 is still too large, the next call has maxQuality 10 below
		/// minQuality 20 and returns 10 without encoding. So 10 is the lowest result, and it is not
		/// checked against the limit.
		/// </summary>
		private int CalculateMaxQuality(Bitmap bitmap, int minQuality, int maxQuality, int maxFileSizeBytes)
		{
			if (minQuality <= maxQuality)
			{
				MemoryStream memoryStream = new MemoryStream();
				long encodedLength = 0L;
				ImageCodecInfo codecInfo = ImageWriter.GetCodecInfo("image/jpeg");
				EncoderParameters encoderParameters = new EncoderParameters(1);
				encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)maxQuality);
				try
				{
					try
					{
						bitmap.Save(memoryStream, codecInfo, encoderParameters);
						encodedLength = memoryStream.Length;
					}
					catch (Exception)
					{
						// The ICC profile is removed from the bitmap passed in, which is the
						// matted copy, so the later real save also lacks it.
						this.RemoveProblematicEXIFData(bitmap);
						bitmap.Save(memoryStream, codecInfo, encoderParameters);
						encodedLength = memoryStream.Length;
					}
				}
				finally
				{
					memoryStream.Close();
					memoryStream.Dispose();
				}
				if (encodedLength > (long)maxFileSizeBytes)
				{
					maxQuality -= 10;
					maxQuality = this.CalculateMaxQuality(bitmap, minQuality, maxQuality, maxFileSizeBytes);
				}
			}
			return maxQuality;
		}

		public void WriteGifImage(string filename, Bitmap bitmap, GifPaletteType paletteType, bool interlace, Color matte)
		{
			this.WriteGifImage(filename, null, bitmap, paletteType, interlace, matte);
		}

		public void WriteGifImage(Stream stream, Bitmap bitmap, GifPaletteType paletteType, bool interlace, Color matte)
		{
			this.WriteGifImage(null, stream, bitmap, paletteType, interlace, matte);
		}

		/// <summary>
		/// Mattes with AddMatte, indexes the result, then encodes as GIF89 with interlaced or
		/// non-interlaced scanning. The SoftwareUsed tag is set only on the indexed bitmap, and
		/// thumbnails are not stripped here. Both the indexed and matted bitmaps are disposed; for
		/// the Standard palette the indexed bitmap is a clone of the matted one.
		/// </summary>
		private void WriteGifImage(string filename, Stream stream, Bitmap bitmap, GifPaletteType paletteType, bool interlace, Color matte)
		{
			AddMatte addMatte = new AddMatte(matte);
			Bitmap matted = addMatte.Apply(bitmap);
			Bitmap indexed = this.IndexColourImage(matted, paletteType);
			ImageCodecInfo codecInfo = ImageWriter.GetCodecInfo("image/gif");
			EncoderParameters encoderParameters = new EncoderParameters(2);
			Encoder scanMethod = Encoder.ScanMethod;
			EncoderParameter encoderParameter = null;
			Encoder version = Encoder.Version;
			EncoderParameter encoderParameter2 = new EncoderParameter(version, (long)EncoderValue.VersionGif89);
			if (interlace)
			{
				encoderParameter = new EncoderParameter(scanMethod, (long)EncoderValue.ScanMethodInterlaced);
			}
			else
			{
				encoderParameter = new EncoderParameter(scanMethod, (long)EncoderValue.ScanMethodNonInterlaced);
			}
			encoderParameters.Param[0] = encoderParameter;
			encoderParameters.Param[1] = encoderParameter2;
			ExifProperties.SetImageProperty(indexed, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				indexed.Save(filename, codecInfo, encoderParameters);
			}
			else if (stream != null)
			{
				indexed.Save(stream, codecInfo, encoderParameters);
			}
			indexed.Dispose();
			matted.Dispose();
		}

		/// <summary>
		/// Returns the top bitLevel bits of an 8-bit value, most significant first, or null when
		/// bitLevel is outside 1..8. Example with number 200 and bitLevel 4: 200 ≥ 128 gives 1,
		/// leaving 72; 72 ≥ 64 gives 1, leaving 8; 8 &lt; 32 gives 0; 8 &lt; 16 gives 0; the result
		/// is [1,1,0,0].
		/// </summary>
		private byte[] IntToBits(int number, int bitLevel)
		{
			byte[] result;
			if (bitLevel < 1 || bitLevel > 8)
			{
				result = null;
			}
			else
			{
				byte[] array = new byte[bitLevel];
				int placeValue = 0;
				for (int i = 7; i >= 8 - bitLevel; i--)
				{
					placeValue = (int)Math.Pow(2.0, (double)i);
					if (number >= placeValue)
					{
						array[7 - i] = 1;
						number %= placeValue;
					}
					else
					{
						array[7 - i] = 0;
					}
				}
				result = array;
			}
			return result;
		}

		/// <summary>
		/// Combines one bit from each channel into a child slot 0..7, with red weighted 4, green 2
		/// and blue 1; for example, bits r=1, g=0, b=1 give slot 5.
		/// </summary>
		private byte MakeOctreeNodeIndex(byte red, byte green, byte blue)
		{
			byte b = 0;
			if (red > 0)
			{
				b += 4;
			}
			if (green > 0)
			{
				b += 2;
			}
			if (blue > 0)
			{
				b += 1;
			}
			return b;
		}

		/// <summary>
		/// Standard returns an unindexed clone in the source's own pixel format. Web and Popular
		/// fill colorPalette and paletteRgb, then fall through to the nearest-colour pass at the
		/// end. Octree builds its own palette and returns early. In every indexed mode, slot 255 is
		/// set to fully transparent and receives each pixel whose alpha is 127 or less.
		/// </summary>
		private unsafe Bitmap IndexColourImage(Bitmap bitmap, GifPaletteType paletteType)
		{
			Bitmap indexed = null;
			ColorPalette colorPalette = this.GetColorPalette(PixelFormat.Format8bppIndexed);
			FastAccessRGB[] paletteRgb = new FastAccessRGB[256];
			int paletteCount = 0;
			int paletteIndex = 0;
			int bitDepth = 0;
			int maxLeaves = 0;
			int leafCount = 0;
			int width = bitmap.Width;
			int height = bitmap.Height;
			Bitmap result;
			if (paletteType == GifPaletteType.Standard)
			{
				result = (Bitmap)bitmap.Clone();
			}
			else
			{
				if (paletteType == GifPaletteType.Web)
				{
					// Six levels per channel give 6*6*6 = 216 colours in slots 0..215. Slots
					// 216..254 keep the white filler from GetColorPalette, but they are never
					// chosen because matching only scans the first paletteCount entries.
					int[] webLevels = new int[]
					{
						0,
						51,
						102,
						153,
						204,
						255
					};
					paletteCount = 0;
					for (int i = 0; i < webLevels.GetLength(0); i++)
					{
						for (int j = 0; j < webLevels.GetLength(0); j++)
						{
							for (int k = 0; k < webLevels.GetLength(0); k++)
							{
								colorPalette.Entries[paletteCount] = Color.FromArgb(255, webLevels[i], webLevels[j], webLevels[k]);
								paletteRgb[paletteCount] = new FastAccessRGB(webLevels[i], webLevels[j], webLevels[k]);
								paletteCount++;
							}
						}
					}
					colorPalette.Entries[255] = Color.FromArgb(0, 0, 0, 0);
				}
				else
				{
					if (paletteType == GifPaletteType.Popular)
					{
						// Counts only pixels with alpha above 127, each forced to opaque, so
						// colours that differ only in alpha share one counter.
						ColourCounterList colourCounterList = new ColourCounterList();
						FastBitmap fastBitmap = new FastBitmap(bitmap);
						fastBitmap.ReadOnly = true;
						fastBitmap.LockBitmap();
						for (int i = 0; i < width; i++)
						{
							for (int j = 0; j < height; j++)
							{
								PixelDataARGB* pixelDataARGB = fastBitmap.ReadPixelAtARGB(i, j);
								Color color = Color.FromArgb(255, (int)pixelDataARGB->Red, (int)pixelDataARGB->Green, (int)pixelDataARGB->Blue);
								if (pixelDataARGB->Alpha > 127)
								{
									if (colourCounterList.Contains(color))
									{
										ColourCounter colourCounter = colourCounterList.Item(color);
										colourCounter.Count++;
									}
									else
									{
										colourCounterList.Add(color);
									}
								}
							}
						}
						fastBitmap.UnlockBitmap();
						// After sorting, at most the first 255 entries fill slots 0..254; the
						// break keeps slot 255 for transparency. With no opaque pixel,
						// paletteCount stays 0.
						colourCounterList.Sort();
						int colourCount = colourCounterList.List.Count;
						for (int i = 0; i < colourCount; i++)
						{
							if (i > 254)
							{
								break;
							}
							ColourCounter counter = (ColourCounter)colourCounterList.List[i];
							colorPalette.Entries[i] = counter.Colour;
							paletteRgb[i] = new FastAccessRGB((int)counter.Colour.R, (int)counter.Colour.G, (int)counter.Colour.B);
							paletteCount = i + 1;
						}
						colorPalette.Entries[255] = Color.FromArgb(0, 0, 0, 0);
					}
					else
					{
						if (paletteType == GifPaletteType.Octree)
						{
							// A depth of 4 means only the top four bits of each channel steer the
							// tree, so colours agreeing in those bits share a leaf. A cap of 255
							// leaves keeps slot 255 free for transparency.
							bitDepth = 4;
							maxLeaves = 255;
							leafCount = 0;
							byte red = 0;
							byte green = 0;
							byte blue = 0;
							OctreeNode node = null;
							OctreeNode root = new OctreeNode();
							OctreeNode nodeToTrim = null;
							// Cached by channel value and shared by all three channels, since the
							// bits depend only on the value.
							byte[][] bitsCache = new byte[256][];
							FastBitmap octreeBitmap = new FastBitmap(bitmap);
							// The same FastBitmap is read as ARGB in both passes and written as
							// 8bpp indexed in the second; its Bitmap becomes the result.
							octreeBitmap.LockBitmap(width, height, PixelFormat.Format8bppIndexed);
							for (int i = 0; i < width; i++)
							{
								for (int j = 0; j < height; j++)
								{
									PixelDataARGB* pixelDataARGB2 = octreeBitmap.ReadPixelAtARGB(i, j);
									red = pixelDataARGB2->Red;
									green = pixelDataARGB2->Green;
									blue = pixelDataARGB2->Blue;
									byte[] redBits = bitsCache[(int)red];
									if (redBits == null)
									{
										redBits = this.IntToBits((int)red, bitDepth);
										bitsCache[(int)red] = redBits;
									}
									byte[] greenBits = bitsCache[(int)green];
									if (greenBits == null)
									{
										greenBits = this.IntToBits((int)green, bitDepth);
										bitsCache[(int)green] = greenBits;
									}
									byte[] blueBits = bitsCache[(int)blue];
									if (blueBits == null)
									{
										blueBits = this.IntToBits((int)blue, bitDepth);
										bitsCache[(int)blue] = blueBits;
									}
									node = root;
									for (int l = 0; l < bitDepth; l++)
									{
										// A node that already holds pixels is treated as a leaf,
										// so descent stops there and the pixel is added to it.
										if (node.Pixels > 0)
										{
											break;
										}
										byte childIndex = this.MakeOctreeNodeIndex(redBits[l], greenBits[l], blueBits[l]);
										if (node.Nodes[(int)childIndex] == null)
										{
											if (l == bitDepth - 1)
											{
												// Before a new leaf is added at full depth, nodes
												// are trimmed until fewer than 255 leaves remain.
												// leafCount is then recounted from the tree rather
												// than trusting the value Trim returns.
												while (leafCount >= maxLeaves)
												{
													nodeToTrim = root.FindBestNodeToTrim();
													leafCount -= nodeToTrim.Trim() - 1;
													int recountedLeaves = 0;
													root.CountLeafNodes(ref recountedLeaves);
													leafCount = recountedLeaves;
												}
												node.Nodes[(int)childIndex] = new OctreeNode();
												node.Nodes[(int)childIndex].Depth = l + 1;
												leafCount++;
											}
											else
											{
												node.Nodes[(int)childIndex] = new OctreeNode();
												node.Nodes[(int)childIndex].Depth = l + 1;
											}
										}
										node = node.Nodes[(int)childIndex];
									}
									// The node reached accumulates a pixel count and channel sums
									// for MakePalette.
									node.Pixels++;
									node.Red += red;
									node.Green += green;
									node.Blue += blue;
								}
							}
							paletteCount = 0;
							// MakePalette fills colorPalette from the tree, advancing paletteCount
							// by reference; the mapping pass below reads each node's PaletteIndex.
							root.MakePalette(ref paletteCount, colorPalette);
							colorPalette.Entries[255] = Color.FromArgb(0, 0, 0, 0);
							for (int i = 0; i < width; i++)
							{
								for (int j = 0; j < height; j++)
								{
									PixelDataARGB* pixelDataARGB3 = octreeBitmap.ReadPixelAtARGB(i, j);
									byte alpha = pixelDataARGB3->Alpha;
									red = pixelDataARGB3->Red;
									green = pixelDataARGB3->Green;
									blue = pixelDataARGB3->Blue;
									byte[] redBits = bitsCache[(int)red];
									if (redBits == null)
									{
										redBits = this.IntToBits((int)red, bitDepth);
										bitsCache[(int)red] = redBits;
									}
									byte[] greenBits = bitsCache[(int)green];
									if (greenBits == null)
									{
										greenBits = this.IntToBits((int)green, bitDepth);
										bitsCache[(int)green] = greenBits;
									}
									byte[] blueBits = bitsCache[(int)blue];
									if (blueBits == null)
									{
										blueBits = this.IntToBits((int)blue, bitDepth);
										bitsCache[(int)blue] = blueBits;
									}
									if (alpha <= 127)
									{
										paletteIndex = 255;
									}
									else
									{
										node = root;
										for (int l = 0; l < bitDepth; l++)
										{
											if (node.Pixels > 0)
											{
												break;
											}
											byte childIndex = this.MakeOctreeNodeIndex(redBits[l], greenBits[l], blueBits[l]);
											// When a child is missing, node stays put and the next
											// bits are tried against it, so the pixel takes the
											// PaletteIndex of the deepest node that exists on its
											// path.
											if (node.Nodes[(int)childIndex] != null)
											{
												node = node.Nodes[(int)childIndex];
											}
										}
										paletteIndex = node.PaletteIndex;
									}
									PixelDataIndexed* ptr = octreeBitmap.WritePixelAtIndexed(i, j);
									ptr->Index = (byte)paletteIndex;
								}
							}
							octreeBitmap.UnlockBitmap();
							indexed = octreeBitmap.Bitmap;
							// ColorPalette entries reach an image only through the Palette setter,
							// which is why the edited palette is assigned at the end.
							indexed.Palette = colorPalette;
							result = indexed;
							return result;
						}
					}
				}
				// Web and Popular pixels are mapped here by nearest palette colour.
				FastBitmap nearestBitmap = new FastBitmap(bitmap);
				nearestBitmap.LockBitmap(width, height, PixelFormat.Format8bppIndexed);
				for (int i = 0; i < width; i++)
				{
					for (int j = 0; j < height; j++)
					{
						PixelDataARGB* pixelDataARGB4 = nearestBitmap.ReadPixelAtARGB(i, j);
						int alpha = (int)pixelDataARGB4->Alpha;
						int red = (int)pixelDataARGB4->Red;
						int green = (int)pixelDataARGB4->Green;
						int blue = (int)pixelDataARGB4->Blue;
						if (alpha <= 127)
						{
							paletteIndex = 255;
						}
						else
						{
							paletteIndex = 0;
							int bestDistance = int.MaxValue;
							int bestIndex = 0;
							int distance = 0;
							// The strict < keeps the lowest index on ties. With paletteCount 0,
							// every opaque pixel gets index 0.
							for (int l = 0; l < paletteCount; l++)
							{
								FastAccessRGB fastAccessRGB = paletteRgb[l];
								distance = ImagingUtils.GetDistanceBetween2RGBColours(fastAccessRGB.Red, fastAccessRGB.Green, fastAccessRGB.Blue, red, green, blue);
								if (distance < bestDistance)
								{
									bestDistance = distance;
									bestIndex = l;
								}
							}
							paletteIndex = bestIndex;
						}
						PixelDataIndexed* ptr2 = nearestBitmap.WritePixelAtIndexed(i, j);
						ptr2->Index = (byte)paletteIndex;
					}
				}
				nearestBitmap.UnlockBitmap();
				indexed = nearestBitmap.Bitmap;
				indexed.Palette = colorPalette;
				result = indexed;
			}
			return result;
		}

		/// <summary>
		/// ColorPalette has no public constructor, so one is taken from a throwaway 1×1 bitmap of
		/// the requested format. All entries are then set to opaque white, so unused slots hold
		/// white.
		/// </summary>
		private ColorPalette GetColorPalette(PixelFormat pixelFormat)
		{
			Bitmap bitmap = new Bitmap(1, 1, pixelFormat);
			ColorPalette palette = bitmap.Palette;
			bitmap.Dispose();
			for (int i = 0; i < palette.Entries.GetLength(0); i++)
			{
				palette.Entries[i] = Color.FromArgb(255, 255, 255, 255);
			}
			return palette;
		}

		/// <summary>
		/// A bare file name has an empty directory name and is skipped. CreateDirectory also makes
		/// any missing parent folders.
		/// </summary>
		private void CreateDestinationFolderForFile(string filePath)
		{
			string directoryName = Path.GetDirectoryName(filePath);
			if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
		}

		/// <summary>
		/// Searches the installed encoders and returns the first whose MIME type matches exactly,
		/// or null if none does.
		/// </summary>
		public static ImageCodecInfo GetCodecInfo(string mimeType)
		{
			ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
			for (int i = 0; i < imageEncoders.Length; i++)
			{
				if (imageEncoders[i].MimeType == mimeType)
				{
					return imageEncoders[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Unlike the static overload, this one searches decoders and matches on the format GUID,
		/// returning null when none matches.
		/// </summary>
		public ImageCodecInfo GetCodecInfo(ImageFormat format)
		{
			ImageCodecInfo[] imageDecoders = ImageCodecInfo.GetImageDecoders();
			ImageCodecInfo[] array = imageDecoders;
			for (int i = 0; i < array.Length; i++)
			{
				ImageCodecInfo imageCodecInfo = array[i];
				if (format.Guid.Equals(imageCodecInfo.FormatID))
				{
					return imageCodecInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Draws the bitmap onto a new one cleared to newColour, so transparent pixels take the
		/// matte and partly transparent pixels blend with it. With an opaque newColour, every
		/// output pixel is opaque. Drawing with explicit width and height keeps the pixel size
		/// independent of resolution.
		/// </summary>
		private Bitmap ReplaceTransparentPixels(Bitmap bitmap, Color newColour)
		{
			int width = bitmap.Width;
			int height = bitmap.Height;
			// Graphics.FromImage cannot draw on indexed pixel formats, so those get a 32bppArgb
			// target; every other format is kept.
			Bitmap matted = new Bitmap(width, height, (bitmap.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : bitmap.PixelFormat);
			ExifProperties.CopyImageProperties(bitmap, matted);
			// Mono gives a bitmap made in memory no resolution (0 dpi), which SetResolution refuses.
			if (bitmap.HorizontalResolution > 0 && bitmap.VerticalResolution > 0)
				matted.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
			Graphics graphics = Graphics.FromImage(matted);
			graphics.Clear(newColour);
			graphics.DrawImage(bitmap, 0, 0, width, height);
			graphics.Dispose();
			return matted;
		}
	}
}

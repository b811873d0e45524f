using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Imaging.Exif;

namespace GalsaDex.Framework.Imaging.IO
{
	/// <summary>
	/// Saves a Bitmap as ICO, WMF, EXIF, EMF, BMP, PNG, TIFF, TGA, JPEG or GIF, to either a file
	/// path or a stream. In every private writer the file path wins when both are given, and when
	/// both are null nothing is written, though the metadata edits on the bitmap still happen.
	/// </summary>
	public class ImageWriter
	{
		/// <summary>
		/// Written into the Software EXIF tag of most outputs. The caller's bitmap is changed in
		/// place, not a copy.
		/// </summary>
		private string _softwareUsedText = "GalsaDex Software";

		public ImageWriter()
		{
		}

		public ImageWriter(string softwareUsedText)
		{
			this._softwareUsedText = softwareUsedText;
		}

		public void WriteIconImage(Stream stream, Bitmap bitmap)
		{
			this.WriteIconImage((string)null, stream, bitmap);
		}

		public void WriteIconImage(string filename, Bitmap bitmap)
		{
			this.WriteIconImage(filename, (Stream)null, bitmap);
		}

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
			this.WriteWmfImage((string)null, stream, bitmap);
		}

		public void WriteWmfImage(string filename, Bitmap bitmap)
		{
			this.WriteWmfImage(filename, (Stream)null, bitmap);
		}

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
			this.WriteExifImage((string)null, stream, bitmap);
		}

		public void WriteExifImage(string filename, Bitmap bitmap)
		{
			this.WriteExifImage(filename, (Stream)null, bitmap);
		}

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
			this.WriteEmfImage((string)null, stream, bitmap);
		}

		public void WriteEmfImage(string filename, Bitmap bitmap)
		{
			this.WriteEmfImage(filename, (Stream)null, bitmap);
		}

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
			this.WriteBmpImage((string)null, stream, bitmap, matte);
		}

		public void WriteBmpImage(string filename, Bitmap bitmap, Color matte)
		{
			this.WriteBmpImage(filename, (Stream)null, bitmap, matte);
		}

		/// <summary>
		/// BMP output gets a matte-flattened copy with every property removed, not only thumbnails.
		/// The caller's bitmap is left untouched.
		/// </summary>
		private void WriteBmpImage(string filename, Stream stream, Bitmap bitmap, Color matte)
		{
			Bitmap bitmap2 = this.ReplaceTransparentPixels(bitmap, matte);
			ExifProperties.RemoveAllProperties(bitmap2);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				bitmap2.Save(filename, ImageFormat.Bmp);
			}
			else if (stream != null)
			{
				bitmap2.Save(stream, ImageFormat.Bmp);
			}
			bitmap2.Dispose();
		}

		public void WritePngImage(Stream stream, Bitmap bitmap)
		{
			this.WritePngImage((string)null, stream, bitmap);
		}

		public void WritePngImage(string filename, Bitmap bitmap)
		{
			this.WritePngImage(filename, (Stream)null, bitmap);
		}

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
			this.WriteTiffImage(filename, (Stream)null, bitmap, compress);
		}

		public void WriteTiffImage(Stream stream, Bitmap bitmap, bool compress)
		{
			this.WriteTiffImage((string)null, stream, bitmap, compress);
		}

		private void WriteTiffImage(string filename, Stream stream, Bitmap bitmap, bool compress)
		{
			ExifProperties.SetImageProperty(bitmap, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			ExifProperties.RemoveThumbnailProperties(bitmap);
			// The EXIF sub-IFD pointer is dropped before TIFF encoding, besides the thumbnail
			// data.
			ExifProperties.RemoveProperty(bitmap, ExifPropertyTags.ExifIFD);
			ImageCodecInfo codecInfo = ImageWriter.GetCodecInfo("image/tiff");
			EncoderParameters encoderParameters = new EncoderParameters(1);
			// System.Drawing EncoderValue numbers: 6 is no compression and 2 is LZW.
			long num = 6L;
			if (compress)
			{
				num = 2L;
			}
			encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, num);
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
		/// TGA is produced by writing an uncompressed TIFF with a random name next to the target
		/// and converting it with FreeImage. The temp file is deleted best-effort, and a failed
		/// delete is ignored.
		/// </summary>
		public void WriteTgaImage(string filename, Bitmap bitmap)
		{
			string text = Path.Combine(Path.GetDirectoryName(filename), Guid.NewGuid().ToString() + ".tif");
			this.WriteTiffImage(text, bitmap, false);
			if (File.Exists(text))
			{
				this.ConvertImageFileUsingFreeImage(text, filename, FIF.FIF_TARGA, SaveFlag.DEFAULT);
				try
				{
					File.Delete(text);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// The format is detected from content first and from the extension only as a fallback.
		/// Unreadable or unknown input leaves the target unwritten without an error.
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
				IntPtr num = FreeImage.Load(fileType, openPath, 0);
				if (num != IntPtr.Zero)
				{
					FreeImage.Save(saveFormat, num, saveAsPath, savingFlags);
					// The FreeImage handle is unmanaged and must be unloaded after saving.
					FreeImage.Unload(num);
				}
			}
		}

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
			return this.WriteJpegImage((string)null, stream, bitmap, percentageQuality, maxFileSizeBytes, matte);
		}

		public int WriteJpegImage(string filename, Bitmap bitmap, int percentageQuality, int maxFileSizeBytes, Color matte)
		{
			return this.WriteJpegImage(filename, (Stream)null, bitmap, percentageQuality, maxFileSizeBytes, matte);
		}

		private int WriteJpegImage(string filename, Stream stream, Bitmap bitmap, int percentageQuality, int maxFileSizeBytes, Color matte)
		{
			Bitmap bitmap2 = this.ReplaceTransparentPixels(bitmap, matte);
			ExifProperties.CopyImageProperties(bitmap, bitmap2);
			ExifProperties.SetImageProperty(bitmap2, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			ExifProperties.RemoveThumbnailProperties(bitmap2);
			// A size limit of zero or less keeps the caller's quality. A positive limit replaces
			// it with the searched value, and the quality actually used is returned.
			if (maxFileSizeBytes > 0)
			{
				int maxQuality = 90;
				int minQuality = 20;
				percentageQuality = this.CalculateMaxQuality(bitmap2, minQuality, maxQuality, maxFileSizeBytes);
			}
			ImageCodecInfo codecInfo = ImageWriter.GetCodecInfo("image/jpeg");
			EncoderParameters encoderParameters = new EncoderParameters(1);
			encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)percentageQuality);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				// Some property sets make GDI+ fail the JPEG save. The retry removes only the ICC
				// profile; a second failure propagates and bitmap2 is not disposed.
				try
				{
					bitmap2.Save(filename, codecInfo, encoderParameters);
				}
				catch (Exception)
				{
					this.RemoveProblematicEXIFData(bitmap2);
					bitmap2.Save(filename, codecInfo, encoderParameters);
				}
			}
			else if (stream != null)
			{
				try
				{
					bitmap2.Save(stream, codecInfo, encoderParameters);
				}
				catch (Exception)
				{
					this.RemoveProblematicEXIFData(bitmap2);
					bitmap2.Save(stream, codecInfo, encoderParameters);
				}
			}
			bitmap2.Dispose();
			return percentageQuality;
		}

		private void RemoveProblematicEXIFData(Bitmap bitmap)
		{
			ExifProperties.RemoveProperty(bitmap, ExifPropertyTags.ICCProfile);
		}

		/// <summary>
		/// Removes properties one at a time, in order, and tries a save after each removal, logging
		/// which removal let the save succeed. The bitmap loses each property it passes.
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
		/// Finds the quality for the size limit by encoding to memory at maxQuality and stepping
		/// down by 10 until the output fits. With 90 and 20 it tries 90, 80, ..., 20. Recursion
		/// stops once maxQuality drops below minQuality, so if even 20 is too large the result is
		/// 10, which is then used for the real save.
		/// </summary>
		private int CalculateMaxQuality(Bitmap bitmap, int minQuality, int maxQuality, int maxFileSizeBytes)
		{
			if (minQuality <= maxQuality)
			{
				MemoryStream memoryStream = new MemoryStream();
				long num = 0L;
				ImageCodecInfo codecInfo = ImageWriter.GetCodecInfo("image/jpeg");
				EncoderParameters encoderParameters = new EncoderParameters(1);
				encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)maxQuality);
				try
				{
					try
					{
						bitmap.Save(memoryStream, codecInfo, encoderParameters);
						num = memoryStream.Length;
					}
					catch (Exception)
					{
						// Same retry as the real save: drop the ICC profile and encode again. This
						// edit stays on the bitmap for the final save as well.
						this.RemoveProblematicEXIFData(bitmap);
						bitmap.Save(memoryStream, codecInfo, encoderParameters);
						num = memoryStream.Length;
					}
				}
				finally
				{
					// Only the byte count is kept; the encoded trial data is thrown away.
					memoryStream.Close();
					memoryStream.Dispose();
				}
				if (num > (long)maxFileSizeBytes)
				{
					maxQuality -= 10;
					maxQuality = this.CalculateMaxQuality(bitmap, minQuality, maxQuality, maxFileSizeBytes);
				}
			}
			return maxQuality;
		}

		public void WriteGifImage(string filename, Bitmap bitmap, GifPaletteType paletteType, bool interlace, Color matte)
		{
			this.WriteGifImage(filename, (Stream)null, bitmap, paletteType, interlace, matte);
		}

		public void WriteGifImage(Stream stream, Bitmap bitmap, GifPaletteType paletteType, bool interlace, Color matte)
		{
			this.WriteGifImage((string)null, stream, bitmap, paletteType, interlace, matte);
		}

		private void WriteGifImage(string filename, Stream stream, Bitmap bitmap, GifPaletteType paletteType, bool interlace, Color matte)
		{
			AddMatte addMatte = new AddMatte(matte);
			Bitmap bitmap2 = addMatte.Apply(bitmap);
			Bitmap value = null;
			value = this.IndexColourImage(bitmap2, paletteType);
			ImageCodecInfo codecInfo = ImageWriter.GetCodecInfo("image/gif");
			EncoderParameters encoderParameters = new EncoderParameters(2);
			Encoder scanMethod = Encoder.ScanMethod;
			EncoderParameter encoderParameter = null;
			Encoder version = Encoder.Version;
			// GDI+ enum values: Version 10 is GIF89; ScanMethod 7 is interlaced and 8 is
			// non-interlaced.
			EncoderParameter encoderParameter2 = new EncoderParameter(version, 10L);
			if (interlace)
			{
				encoderParameter = new EncoderParameter(scanMethod, 7L);
			}
			else
			{
				encoderParameter = new EncoderParameter(scanMethod, 8L);
			}
			encoderParameters.Param[0] = encoderParameter;
			encoderParameters.Param[1] = encoderParameter2;
			// The tag goes on the indexed bitmap, because that is what gets encoded. Thumbnail
			// properties are not removed here.
			ExifProperties.SetImageProperty(value, ExifPropertyTags.SoftwareUsed, this._softwareUsedText);
			if (filename != null)
			{
				this.CreateDestinationFolderForFile(filename);
				value.Save(filename, codecInfo, encoderParameters);
			}
			else if (stream != null)
			{
				value.Save(stream, codecInfo, encoderParameters);
			}
			value.Dispose();
			bitmap2.Dispose();
		}

		/// <summary>
		/// Returns the top bitLevel bits of the low byte of number, most significant first, or null
		/// when bitLevel is outside 1..8. Example: 200 with 4 bits gives 128 (1), remainder 72; 64
		/// (1), remainder 8; 32 (0); 16 (0), so the result is [1,1,0,0].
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
				int num = 0;
				for (int i = 7; i >= 8 - bitLevel; i--)
				{
					num = (int)Math.Pow(2.0, (double)i);
					if (number >= num)
					{
						array[7 - i] = 1;
						number %= num;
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
		/// Turns one bit from each channel into a child slot 0..7, with red as 4, green as 2 and
		/// blue as 1. Bits (1,0,1) give slot 5.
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
		/// Converts to 8bpp indexed. Index 255 is always reserved as fully transparent, and pixels
		/// with alpha of 127 or less map to it. Standard returns an unchanged clone and leaves the
		/// quantising to the GIF encoder.
		/// </summary>
		private unsafe Bitmap IndexColourImage(Bitmap bitmap, GifPaletteType paletteType)
		{
			Bitmap bitmap2 = null;
			ColorPalette colorPalette = this.GetColorPalette(PixelFormat.Format8bppIndexed);
			FastAccessRGB[] array = new FastAccessRGB[256];
			int num = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			int num6 = 0;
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
					// chosen because matching only scans the first num entries.
					int[] array2 = new int[]
					{
						0,
						51,
						102,
						153,
						204,
						255
					};
					num = 0;
					for (int i = 0; i < array2.GetLength(0); i++)
					{
						for (int j = 0; j < array2.GetLength(0); j++)
						{
							for (int k = 0; k < array2.GetLength(0); k++)
							{
								colorPalette.Entries[num] = Color.FromArgb(255, array2[i], array2[j], array2[k]);
								array[num] = new FastAccessRGB(array2[i], array2[j], array2[k]);
								num++;
							}
						}
					}
					colorPalette.Entries[255] = Color.FromArgb(0, 0, 0, 0);
				}
				else
				{
					if (paletteType == GifPaletteType.Popular)
					{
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
								// Only pixels that are mostly opaque are counted, matching the
								// transparency cut-off used when pixels are mapped.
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
						colourCounterList.Sort();
						int num7 = colourCounterList.List.Count;
						// At most 255 colours are taken, in sorted order, so slot 255 stays free
						// for transparency.
						for (int i = 0; i < num7; i++)
						{
							if (i > 254)
							{
								break;
							}
							ColourCounter colourCounter2 = (ColourCounter)colourCounterList.List[i];
							colorPalette.Entries[i] = colourCounter2.Colour;
							array[i] = new FastAccessRGB((int)colourCounter2.Colour.R, (int)colourCounter2.Colour.G, (int)colourCounter2.Colour.B);
							num = i + 1;
						}
						colorPalette.Entries[255] = Color.FromArgb(0, 0, 0, 0);
					}
					else
					{
						if (paletteType == GifPaletteType.Octree)
						{
							// Tree depth is 4 bits per channel. Leaves are capped below 255 so
							// their palette indices fit in 0..254.
							num4 = 4;
							num5 = 255;
							num6 = 0;
							byte red = 0;
							byte green = 0;
							byte blue = 0;
							OctreeNode octreeNode = null;
							OctreeNode octreeNode2 = new OctreeNode();
							OctreeNode octreeNode3 = null;
							// Bit patterns cached by byte value. One cache serves all three
							// channels because every channel uses the same bit depth.
							byte[][] array3 = new byte[256][];
							FastBitmap fastBitmap2 = new FastBitmap(bitmap);
							fastBitmap2.LockBitmap(width, height, PixelFormat.Format8bppIndexed);
							for (int i = 0; i < width; i++)
							{
								for (int j = 0; j < height; j++)
								{
									PixelDataARGB* pixelDataARGB2 = fastBitmap2.ReadPixelAtARGB(i, j);
									red = pixelDataARGB2->Red;
									green = pixelDataARGB2->Green;
									blue = pixelDataARGB2->Blue;
									byte[] array4 = array3[(int)red];
									if (array4 == null)
									{
										array4 = this.IntToBits((int)red, num4);
										array3[(int)red] = array4;
									}
									byte[] array5 = array3[(int)green];
									if (array5 == null)
									{
										array5 = this.IntToBits((int)green, num4);
										array3[(int)green] = array5;
									}
									byte[] array6 = array3[(int)blue];
									if (array6 == null)
									{
										array6 = this.IntToBits((int)blue, num4);
										array3[(int)blue] = array6;
									}
									octreeNode = octreeNode2;
									for (int l = 0; l < num4; l++)
									{
										if (octreeNode.Pixels > 0)
										{
											break;
										}
										byte b = this.MakeOctreeNodeIndex(array4[l], array5[l], array6[l]);
										if (octreeNode.Nodes[(int)b] == null)
										{
											if (l == num4 - 1)
											{
												// When a new leaf would exceed the cap, subtrees are
												// trimmed and the leaf count is then recounted from
												// the tree, so the adjustment on the line before is
												// overwritten.
												while (num6 >= num5)
												{
													octreeNode3 = octreeNode2.FindBestNodeToTrim();
													num6 -= octreeNode3.Trim() - 1;
													int num8 = 0;
													octreeNode2.CountLeafNodes(ref num8);
													num6 = num8;
												}
												octreeNode.Nodes[(int)b] = new OctreeNode();
												octreeNode.Nodes[(int)b].Depth = l + 1;
												num6++;
											}
											else
											{
												octreeNode.Nodes[(int)b] = new OctreeNode();
												octreeNode.Nodes[(int)b].Depth = l + 1;
											}
										}
										octreeNode = octreeNode.Nodes[(int)b];
									}
									// Leaves accumulate channel sums and a pixel count, presumably
									// for averaging when the palette is built.
									octreeNode.Pixels++;
									octreeNode.Red += red;
									octreeNode.Green += green;
									octreeNode.Blue += blue;
								}
							}
							num = 0;
							octreeNode2.MakePalette(ref num, colorPalette);
							colorPalette.Entries[255] = Color.FromArgb(0, 0, 0, 0);
							for (int i = 0; i < width; i++)
							{
								for (int j = 0; j < height; j++)
								{
									PixelDataARGB* pixelDataARGB3 = fastBitmap2.ReadPixelAtARGB(i, j);
									byte alpha = pixelDataARGB3->Alpha;
									red = pixelDataARGB3->Red;
									green = pixelDataARGB3->Green;
									blue = pixelDataARGB3->Blue;
									byte[] array4 = array3[(int)red];
									if (array4 == null)
									{
										array4 = this.IntToBits((int)red, num4);
										array3[(int)red] = array4;
									}
									byte[] array5 = array3[(int)green];
									if (array5 == null)
									{
										array5 = this.IntToBits((int)green, num4);
										array3[(int)green] = array5;
									}
									byte[] array6 = array3[(int)blue];
									if (array6 == null)
									{
										array6 = this.IntToBits((int)blue, num4);
										array3[(int)blue] = array6;
									}
									if (alpha <= 127)
									{
										num3 = 255;
									}
									else
									{
										octreeNode = octreeNode2;
										for (int l = 0; l < num4; l++)
										{
											if (octreeNode.Pixels > 0)
											{
												break;
											}
											byte b2 = this.MakeOctreeNodeIndex(array4[l], array5[l], array6[l]);
											// A missing child stops the descent at the deepest
											// existing node, so every opaque pixel still gets an
											// index.
											if (octreeNode.Nodes[(int)b2] != null)
											{
												octreeNode = octreeNode.Nodes[(int)b2];
											}
										}
										num3 = octreeNode.PaletteIndex;
									}
									PixelDataIndexed* ptr = fastBitmap2.WritePixelAtIndexed(i, j);
									ptr->Index = (byte)num3;
								}
							}
							fastBitmap2.UnlockBitmap();
							bitmap2 = fastBitmap2.Bitmap;
							bitmap2.Palette = colorPalette;
							result = bitmap2;
							return result;
						}
					}
				}
				FastBitmap fastBitmap3 = new FastBitmap(bitmap);
				fastBitmap3.LockBitmap(width, height, PixelFormat.Format8bppIndexed);
				for (int i = 0; i < width; i++)
				{
					for (int j = 0; j < height; j++)
					{
						PixelDataARGB* pixelDataARGB4 = fastBitmap3.ReadPixelAtARGB(i, j);
						int alpha2 = (int)pixelDataARGB4->Alpha;
						int red2 = (int)pixelDataARGB4->Red;
						int green2 = (int)pixelDataARGB4->Green;
						int blue2 = (int)pixelDataARGB4->Blue;
						if (alpha2 <= 127)
						{
							num3 = 255;
						}
						else
						{
							num3 = 0;
							int num9 = int.MaxValue;
							int num10 = 0;
							int num11 = 0;
							// Linear nearest-colour search. On equal distances the lowest index is
							// kept.
							for (int l = 0; l < num; l++)
							{
								FastAccessRGB fastAccessRGB = array[l];
								num11 = ImagingUtils.GetDistanceBetween2RGBColours(fastAccessRGB.Red, fastAccessRGB.Green, fastAccessRGB.Blue, red2, green2, blue2);
								if (num11 < num9)
								{
									num9 = num11;
									num10 = l;
								}
							}
							num3 = num10;
						}
						PixelDataIndexed* ptr2 = fastBitmap3.WritePixelAtIndexed(i, j);
						ptr2->Index = (byte)num3;
					}
				}
				fastBitmap3.UnlockBitmap();
				bitmap2 = fastBitmap3.Bitmap;
				bitmap2.Palette = colorPalette;
				result = bitmap2;
			}
			return result;
		}

		/// <summary>
		/// A 1x1 bitmap is created only to obtain a ColorPalette with the right entry count, since
		/// the palette cannot be constructed directly. Every entry starts as opaque white.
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

		private void CreateDestinationFolderForFile(string filePath)
		{
			string directoryName = Path.GetDirectoryName(filePath);
			// A bare file name has an empty directory part and needs no folder.
			if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
		}

		/// <summary>
		/// Searches encoders by MIME type. It returns null when none matches, and Save would then
		/// fail.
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
			return (ImageCodecInfo)null;
		}

		/// <summary>
		/// Unlike the static overload, this one searches decoders and matches by format GUID.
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
			return (ImageCodecInfo)null;
		}

		/// <summary>
		/// Draws the image over a canvas cleared to newColour, so transparent areas show the matte.
		/// The width and height are passed explicitly so a DPI mismatch cannot rescale the drawing.
		/// The caller owns the returned bitmap.
		/// </summary>
		private Bitmap ReplaceTransparentPixels(Bitmap bitmap, Color newColour)
		{
			int width = bitmap.Width;
			int height = bitmap.Height;
			Bitmap bitmap2 = new Bitmap(width, height, (bitmap.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : bitmap.PixelFormat);
			ExifProperties.CopyImageProperties(bitmap, bitmap2);
			// Mono gives a bitmap made in memory no resolution (0 dpi), which SetResolution refuses.
			if (bitmap.HorizontalResolution > 0 && bitmap.VerticalResolution > 0)
				bitmap2.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
			Graphics graphics = Graphics.FromImage(bitmap2);
			graphics.Clear(newColour);
			graphics.DrawImage(bitmap, 0, 0, width, height);
			graphics.Dispose();
			return bitmap2;
		}
	}
}

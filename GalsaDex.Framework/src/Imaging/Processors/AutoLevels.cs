/*
 * Stretches an image's levels using a luminance histogram. Apply counts the luminance of every
 * pixel, then walks in from both ends of the histogram past the clipping share of pixels to find
 * the darkest and lightest levels it keeps. It then maps red, green and blue linearly inside the
 * region so those levels become 0 and 255. Progress is reported at 30 after the histogram and then
 * row by row up to 100.
 */
using System;
using System.Drawing;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Common.PropertyInfo;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Stretches the levels of an image so the darkest and lightest pixels of the channel, less
	/// the clipping percentage at each end, become black and white.
	/// </summary>
	[Serializable]
	public class AutoLevels : ImageProcessor, IImageProcessor
	{
		/// <summary>
		/// A percentage of all pixels, divided by 100 in Apply: the default 0.05 clips 0.05% at
		/// each end, not 5%.
		/// </summary>
		private float _clippingPercent = 0.05f;
		private AutoLevelsChannel _channel = AutoLevelsChannel.Luminance;

		public AutoLevels()
		{ }

		public AutoLevels(float clippingPercent, AutoLevelsChannel channel)
		{
			_clippingPercent = clippingPercent;
			_channel = channel;
		}

		[PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
		public string Name
		{
			get { return "Auto Levels"; }
		}

		[PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
		public string Description
		{
			get { return "Stretches the levels of the image so its darkest pixels become black and its lightest white."; }
		}

		[PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
		public string CategoryPath
		{
			get { return @"Adjustments"; }
		}

		public override Bitmap Apply(Bitmap bitmap, Region region)
		{
			this._stopping = false;
			PercentageChanged(0);
			MessageChanged("Preparing image...");

			Bitmap bmp = CopyAndFormatBitmap(bitmap);
			int width = bmp.Width;
			int height = bmp.Height;
			FastBitmap fastBitmap = new FastBitmap(bmp);
			fastBitmap.LockBitmap();

			// The luminance histogram gives the cut-offs: the first and last levels once the
			// clipping percentage of pixels has been passed at each end.
			HistogramCutOffs cutOffs = new HistogramCutOffs(_clippingPercent);
			int[] histogram = new int[256];
			unsafe
			{
				for (int y = 0; y < height; y++)
					for (int x = 0; x < width; x++)
						histogram[Luminance(fastBitmap.ReadPixelAtARGB(x, y))]++;
			}
			// For a 100 × 100 image at 0.05, the cut-off is 10000 × 0.05 / 100 = 5 pixels.
			cutOffs.CutOffValue = width * height * _clippingPercent / 100f;
			int below = 0;
			// Raises the minimum while the pixels passed so far still fit in the cut-off, stopping
			// at 255. With 3 pixels at level 0, 4 at level 1 and a cut-off of 5, level 0 is passed
			// but level 1 would make 7, so the minimum ends at 1.
			while (cutOffs.LuminanceMin < 255 && below + histogram[cutOffs.LuminanceMin] <= cutOffs.CutOffValue)
				below += histogram[cutOffs.LuminanceMin++];
			int above = 0;
			// Lowers the maximum the same way, but it stops once it reaches the minimum.
			while (cutOffs.LuminanceMax > cutOffs.LuminanceMin && above + histogram[cutOffs.LuminanceMax] <= cutOffs.CutOffValue)
				above += histogram[cutOffs.LuminanceMax--];
			PercentageChanged(30);

			MessageChanged("Processing image...");
			// With cut-offs 20 and 220 the scale is 255 / 200 = 1.275. When the cut-offs meet, a
			// scale of 1 avoids dividing by zero.
			float scale = cutOffs.LuminanceMax > cutOffs.LuminanceMin ? 255f / (cutOffs.LuminanceMax - cutOffs.LuminanceMin) : 1f;
			unsafe
			{
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < width; x++)
					{
						PixelDataARGB* pixel = fastBitmap.ReadPixelAtARGB(x, y);
						PixelDataARGB* outpixel = fastBitmap.WritePixelAtARGB(x, y);
						outpixel->Alpha = pixel->Alpha;
						// Pixels outside the region keep their colour; a null region processes the
						// whole image.
						if (region != null && !region.IsVisible(x, y))
						{
							outpixel->Red = pixel->Red;
							outpixel->Green = pixel->Green;
							outpixel->Blue = pixel->Blue;
						}
						else
						{
							// All three channels use the same luminance cut-offs, not cut-offs of
							// their own.
							outpixel->Red = Stretch(pixel->Red, cutOffs.LuminanceMin, scale);
							outpixel->Green = Stretch(pixel->Green, cutOffs.LuminanceMin, scale);
							outpixel->Blue = Stretch(pixel->Blue, cutOffs.LuminanceMin, scale);
						}
					}
					// Row index 99 of 200 reports 30 + 100 × 70 / 200 = 65.
					PercentageChanged(30 + (y + 1) * 70 / height);
				}
			}
			fastBitmap.UnlockBitmap();

			Bitmap result = fastBitmap.Bitmap;
			GalsaDex.Framework.Imaging.Exif.ExifProperties.CopyImageProperties(bitmap, result);
			bmp.Dispose();
			MessageChanged("Finished processing image");
			PercentageChanged(100);
			return result;
		}

		private static unsafe byte Luminance(PixelDataARGB* pixel)
		{
			// The weights add up to 1 and the result is truncated, so it falls within the 256
			// histogram bins.
			return (byte)(0.299 * pixel->Red + 0.587 * pixel->Green + 0.114 * pixel->Blue);
		}

		private static byte Stretch(byte value, byte min, float scale)
		{
			// Adds 0.5 to round and clamps to 0–255. Value 120 with minimum 20 and scale 1.275
			// gives 128; value 10 gives 0.
			return (byte)Math.Max(0, Math.Min(255, (value - min) * scale + 0.5f));
		}

		public void PreProcessing()
		{
		}

		public void PostProcessing()
		{
		}

		public bool IsValid()
		{
			return true;
		}

		public void Initialise()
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

using System;
using System.Drawing;

namespace GalsaDex.Framework.Imaging
{
	/// <summary>
	/// Counts how many pixels of a bitmap have each level (0 to 255) of red, green, blue and
	/// luminance, and draws a channel's counts as bars.
	/// </summary>
	public class Histogram
	{
		private int[][] _counts = new int[4][];

		public Histogram()
		{
			for (int i = 0; i < _counts.Length; i++)
				_counts[i] = new int[256];
		}

		/// <summary>
		/// The number of pixels at each level of the channel.
		/// </summary>
		public int[] GetCounts(HistogramChannels channel)
		{
			return _counts[(int)channel];
		}

		public unsafe void AnalyzeBitmap(Bitmap bitmap)
		{
			for (int i = 0; i < _counts.Length; i++)
				Array.Clear(_counts[i], 0, 256);

			Bitmap argb = ImagingUtils.CopyAndFormatBitmap(bitmap);
			FastBitmap fastBitmap = new FastBitmap(argb);
			fastBitmap.ReadOnly = true;
			fastBitmap.LockBitmap();
			for (int y = 0; y < argb.Height; y++)
			{
				for (int x = 0; x < argb.Width; x++)
				{
					PixelDataARGB* pixel = fastBitmap.ReadPixelAtARGB(x, y);
					_counts[(int)HistogramChannels.Red][pixel->Red]++;
					_counts[(int)HistogramChannels.Green][pixel->Green]++;
					_counts[(int)HistogramChannels.Blue][pixel->Blue]++;
					_counts[(int)HistogramChannels.Luminance][(int)(0.299 * pixel->Red + 0.587 * pixel->Green + 0.114 * pixel->Blue)]++;
				}
			}
			fastBitmap.UnlockBitmap();
			argb.Dispose();
		}

		/// <summary>
		/// Draws one bar a level from the bottom of the area up, the tallest count reaching the
		/// given height.
		/// </summary>
		public void Render(Graphics graphics, HistogramChannels channel, int height, Color colour)
		{
			int[] counts = _counts[(int)channel];
			int highest = 1;
			foreach (int count in counts)
				highest = Math.Max(highest, count);

			using (Pen pen = new Pen(colour))
			{
				for (int level = 0; level < 256; level++)
				{
					int bar = (int)((long)counts[level] * height / highest);
					if (bar > 0)
						graphics.DrawLine(pen, level, height, level, height - bar);
				}
			}
		}
	}
}

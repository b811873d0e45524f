/*
 * Scales a bitmap to a new size in two separable passes. ReadPixels unpacks the input as 32-bit
 * ARGB integers, the horizontal pass blends each row into a double buffer of the new width, and
 * the vertical pass blends that buffer's columns to the new height and packs the result.
 * Contributions precomputes, for every destination pixel on one axis, the first source index and
 * normalised weights from Filter and Support, both chosen by _filter. Resample must run before
 * Output is read, and each call replaces Output while raising PercentProcessedChanged up to 100.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using GalsaDex.Framework.Common.Events;
using GalsaDex.Framework.Interfaces.Common.Delegates;

namespace GalsaDex.Framework.Imaging.Resampling
{
	/// <summary>
	/// Resizes a bitmap by resampling it with a filter, first across and then down. The filter is
	/// given by its code: 2 Hermite, 6 Mitchell, 12 Lanczos (three lobes).
	/// </summary>
	public class ResamplingService
	{
		public event PercentProcessedChangedHandler PercentProcessedChanged;

		private Bitmap _input;
		private byte _filter;
		private Bitmap _output = null;

		public ResamplingService(Bitmap input, byte filter)
		{
			_input = input;
			_filter = filter;
		}

		/// <summary>
		/// The resized bitmap, 32 bpp ARGB, after Resample.
		/// </summary>
		public Bitmap Output
		{
			get { return _output; }
		}

		public void Resample(int width, int height)
		{
			int sourceWidth = _input.Width;
			int sourceHeight = _input.Height;
			int[] source = ReadPixels(_input);

			// Across: each row of the source becomes a row of the new width.
			Contribution[] across = Contributions(sourceWidth, width);
			// Sums stay as unrounded doubles between the passes so rounding happens once; the size
			// is width × sourceHeight × 4, for example 200 × 50 × 4 = 40,000 entries.
			double[] rows = new double[width * sourceHeight * 4];
			for (int y = 0; y < sourceHeight; y++)
			{
				for (int x = 0; x < width; x++)
				{
					Contribution c = across[x];
					for (int k = 0; k < c.Weights.Length; k++)
					{
						// Clamp repeats the edge pixel for taps that fall outside the row; the
						// four bytes of the packed int are blended alike, with the lowest byte as
						// channel 0.
						int pixel = source[y * sourceWidth + Clamp(c.First + k, sourceWidth)];
						for (int channel = 0; channel < 4; channel++)
							rows[(y * width + x) * 4 + channel] += c.Weights[k] * ((pixel >> (channel * 8)) & 0xFF);
					}
				}
				// The first pass reports 0 to 49 and the second 50 to 99 by integer division; for
				// example, y = 100 of 200 rows gives 25.
				OnPercentProcessedChanged(y * 50 / sourceHeight);
			}

			// Down: each column of that becomes a column of the new height.
			Contribution[] down = Contributions(sourceHeight, height);
			int[] result = new int[width * height];
			for (int y = 0; y < height; y++)
			{
				Contribution c = down[y];
				for (int x = 0; x < width; x++)
				{
					int pixel = 0;
					for (int channel = 0; channel < 4; channel++)
					{
						double value = 0;
						for (int k = 0; k < c.Weights.Length; k++)
							value += c.Weights[k] * rows[(Clamp(c.First + k, sourceHeight) * width + x) * 4 + channel];
						// Lanczos and Mitchell have negative lobes, so sums can leave 0 to 255;
						// each is rounded and clamped before being shifted back into place.
						pixel |= (int)Math.Max(0, Math.Min(255, Math.Round(value))) << (channel * 8);
					}
					result[y * width + x] = pixel;
				}
				OnPercentProcessedChanged(50 + y * 50 / height);
			}

			_output = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			BitmapData data = _output.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			for (int y = 0; y < height; y++)
				Marshal.Copy(result, y * width, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), width);
			_output.UnlockBits(data);
			OnPercentProcessedChanged(100);
		}

		private void OnPercentProcessedChanged(int percent)
		{
			if (PercentProcessedChanged != null)
				PercentProcessedChanged(this, new PercentProcessedChangedArgs(percent));
		}

		/// <summary>
		/// The source pixels weighed for one destination pixel.
		/// </summary>
		private struct Contribution
		{
			public int First;
			public double[] Weights;
		}

		private double Support
		{
			// This is the radius in source pixels before stretching: 1 for code 2, 2 for code 6
			// and 3 otherwise, matching where Filter is non-zero, so any other code acts as
			// Lanczos.
			get { return _filter == 2 ? 1 : _filter == 6 ? 2 : 3; }
		}

		private double Filter(double t)
		{
			t = Math.Abs(t);
			switch (_filter)
			{
				case 2:
					// Hermite is 2t³ − 3t² + 1, giving 1 at t = 0 and 0 at t = 1.
					return t < 1 ? (2 * t - 3) * t * t + 1 : 0;
				case 6:
					// Mitchell-Netravali with B = C = 1/3.
					const double B = 1.0 / 3, C = 1.0 / 3;
					if (t < 1)
						return ((12 - 9 * B - 6 * C) * t * t * t + (-18 + 12 * B + 6 * C) * t * t + (6 - 2 * B)) / 6;
					if (t < 2)
						return ((-B - 6 * C) * t * t * t + (6 * B + 30 * C) * t * t + (-12 * B - 48 * C) * t + (8 * B + 24 * C)) / 6;
					return 0;
				default:
					// A sinc windowed by a sinc three times wider, zero from t = 3 on.
					return t < 3 ? Sinc(t) * Sinc(t / 3) : 0;
			}
		}

		private static double Sinc(double t)
		{
			// The t = 0 case returns the limit 1 instead of dividing 0 by 0.
			return t == 0 ? 1 : Math.Sin(Math.PI * t) / (Math.PI * t);
		}

		/// <summary>
		/// When shrinking, the filter is stretched over the source so every source pixel counts.
		/// </summary>
		private Contribution[] Contributions(int sourceSize, int size)
		{
			double scale = (double)size / sourceSize;
			double stretch = scale < 1 ? 1 / scale : 1;
			double support = Support * stretch;
			Contribution[] contributions = new Contribution[size];
			for (int i = 0; i < size; i++)
			{
				// Maps the destination pixel's centre to source coordinates. Shrinking 400 to 100
				// gives scale 0.25, stretch 4 and Lanczos support 12; i = 0 then gives centre 1.5,
				// first −11 and last 14, so 26 weights, with negative indices clamped later.
				double centre = (i + 0.5) / scale - 0.5;
				int first = (int)Math.Floor(centre - support);
				int last = (int)Math.Ceiling(centre + support);
				double[] weights = new double[last - first + 1];
				double total = 0;
				for (int j = first; j <= last; j++)
				{
					// Dividing by stretch widens the filter over the source when shrinking; when
					// enlarging, stretch is 1.
					double weight = Filter((j - centre) / stretch);
					weights[j - first] = weight;
					total += weight;
				}
				// Normalising makes the weights sum to 1 so a flat colour stays the same; the
				// total != 0 test avoids dividing by zero.
				for (int j = 0; j < weights.Length && total != 0; j++)
					weights[j] /= total;
				contributions[i] = new Contribution { First = first, Weights = weights };
			}
			return contributions;
		}

		private static int Clamp(int index, int size)
		{
			return Math.Max(0, Math.Min(size - 1, index));
		}

		private static int[] ReadPixels(Bitmap bitmap)
		{
			int[] pixels = new int[bitmap.Width * bitmap.Height];
			// Drawing into a fresh 32 bpp ARGB copy gives one byte layout whatever the input's
			// format, and the input itself is never locked or changed.
			using (Bitmap copy = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppArgb))
			{
				using (Graphics graphics = Graphics.FromImage(copy))
					graphics.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
				BitmapData data = copy.LockBits(new Rectangle(0, 0, copy.Width, copy.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				for (int y = 0; y < copy.Height; y++)
					Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), pixels, y * copy.Width, copy.Width);
				copy.UnlockBits(data);
			}
			return pixels;
		}
	}
}

using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace GalsaDex.Framework.Imaging.Processors
{
	/// <summary>
	/// Trims the rows and columns at the edges of an image that hold only the background colour.
	/// </summary>
	public class AutoCrop
	{
		private Color _background;
		private int _tolerance;
		private bool _ignoreAlpha;

		/// <param name="background">The colour to trim.</param>
		/// <param name="tolerance">How far each channel may be from the background and still be
		/// trimmed.</param>
		/// <param name="ignoreAlpha">Whether the alpha channel is left out of the comparison.</param>
		public AutoCrop(Color background, int tolerance, bool ignoreAlpha)
		{
			_background = background;
			_tolerance = tolerance;
			_ignoreAlpha = ignoreAlpha;
		}

		/// <summary>
		/// Returns a new bitmap of the part inside the trimmed edges, or a copy of the whole image
		/// when every pixel is background.
		/// </summary>
		public unsafe Bitmap Apply(Bitmap bitmap)
		{
			int left = bitmap.Width, top = bitmap.Height, right = -1, bottom = -1;
			using (Bitmap argb = bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), PixelFormat.Format32bppArgb))
			{
				FastBitmap fastBitmap = new FastBitmap(argb);
				fastBitmap.ReadOnly = true;
				fastBitmap.LockBitmap();
				for (int y = 0; y < argb.Height; y++)
				{
					for (int x = 0; x < argb.Width; x++)
					{
						if (!IsBackground(fastBitmap.ReadPixelAtARGB(x, y)))
						{
							left = Math.Min(left, x);
							right = Math.Max(right, x);
							top = Math.Min(top, y);
							bottom = Math.Max(bottom, y);
						}
					}
				}
				fastBitmap.UnlockBitmap();
			}

			if (right < 0)
				return (Bitmap)bitmap.Clone();
			return bitmap.Clone(new Rectangle(left, top, right - left + 1, bottom - top + 1), bitmap.PixelFormat);
		}

		private unsafe bool IsBackground(PixelDataARGB* pixel)
		{
			// Two fully transparent colours match whatever their other channels hold.
			if (!_ignoreAlpha && _background.A == 0 && pixel->Alpha == 0)
				return true;
			return Math.Abs(pixel->Red - _background.R) <= _tolerance
				&& Math.Abs(pixel->Green - _background.G) <= _tolerance
				&& Math.Abs(pixel->Blue - _background.B) <= _tolerance
				&& (_ignoreAlpha || Math.Abs(pixel->Alpha - _background.A) <= _tolerance);
		}
	}
}

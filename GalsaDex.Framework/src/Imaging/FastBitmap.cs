using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GalsaDex.Framework.Imaging {
	/// <summary>
	/// A Bitmap class which can process data more efficiently.
	/// </summary>
	public class FastBitmap {
		private System.Drawing.Imaging.PixelFormat _readPixelFormat;
		private System.Drawing.Imaging.PixelFormat _writePixelFormat;
		private System.Drawing.Bitmap _writeBitmap = null;
		private System.Drawing.Bitmap _readBitmap = null;
		private System.Drawing.Imaging.BitmapData _readBitmapData = null;
		private System.Drawing.Imaging.BitmapData _writeBitmapData = null;
		
		#region Unsafe variables.

		// Pointers to the first byte of the image data.
		private unsafe byte *_readBase = null;
		private unsafe byte *_writeBase = null;
		// The pixel handed out for reads outside the image in ReturnBackground mode.
		private unsafe PixelDataARGB *_outsidePixel = null;

		#endregion

		private int _readImageWidth = 0;
		private int _readImageHeight = 0;
		private int _readStride = 0;

		private int _writeImageWidth = 0;
		private int _writeImageHeight = 0;
		private int _writeStride = 0;

		private bool _readOnly = false;

		/// <summary>
		/// Fill colour of a new write bitmap; it is applied only when the write format is
		/// Format32bppArgb.
		/// </summary>
		private Color _background = System.Drawing.Color.Transparent;
		private OutsideBoundsReadMode _outsideBoundsReadMode = OutsideBoundsReadMode.ReturnNearestPixel;

		/// <summary>
		/// Constructor for the FastBitmap.  Sets the bitmap with the image to load.
		/// </summary>
		/// <param name="bitmap">The source bitmap.</param>
		public unsafe FastBitmap(Bitmap bitmap) {
			_readBitmap = bitmap;
		} //FastBitmap

		/// <summary>
		/// The mode of behavior for pixels read outside the image's bounds.
		/// </summary>
		public OutsideBoundsReadMode OutsideBoundsReadMode {
			get { return _outsideBoundsReadMode; }
			set { _outsideBoundsReadMode = value; }
		} //OutsideBoundsReadMode

		/// <summary>
		/// True if this will only be used to read from, False if it will also be able to write.
		/// </summary>
		public bool ReadOnly {
			get { return _readOnly; }
			set { _readOnly = value; }
		} //ReadOnly

		/// <summary>
		/// Gets the bitmap that was created by the FastBitmap.  Check at runtime for this to make sure it is not null.  If it is null, it means that no writing may take place.
		/// </summary>
		public Bitmap Bitmap {
			get {
				if (_readOnly) {
					return null;
				} else {
					return _writeBitmap;
				} //if
			} //get
		} //Bitmap

		/// <summary>
		/// The pixel format of the read image.
		/// </summary>
		public System.Drawing.Imaging.PixelFormat ReadPixelFormat {
			get { return _readPixelFormat; }
		} //ReadPixelFormat

		/// <summary>
		/// The pixel format of the written image.
		/// </summary>
		public System.Drawing.Imaging.PixelFormat WritePixelFormat {
			get { return _writePixelFormat; }
		} //WritePixelFormat

		/// <summary>
		/// The width image being read.
		/// </summary>
		public int ReadWidth {
			get { return _readImageWidth; }
		} //ImageWidth

		/// <summary>
		/// The height image being read.
		/// </summary>
		public int ReadHeight {
			get { return _readImageHeight; }
		} //ImageHeight


		/// <summary>
		/// The width image being written.
		/// </summary>
		public int WriteWidth {
			get { return _writeImageWidth; }
		} //ImageWidth

		/// <summary>
		/// The height image being written.
		/// </summary>
		public int WriteHeight {
			get { return _writeImageHeight; }
		} //ImageHeight

		public Color Background {
			get { return _background; }
			set { _background = value; }
		} //BackGround

		/// <summary>
		/// Locks the bitmap for read and write access.
		/// </summary>
		public void LockBitmap() {
			// Writes to a bitmap with the same size and format as the source.
			LockBitmap(_readBitmap.Width, _readBitmap.Height, _readBitmap.PixelFormat);
		} //LockBitmap

		/// <summary>
		/// Locks the bitmap for read and write access.
		/// </summary>
		public unsafe void LockBitmap(int width, int height, System.Drawing.Imaging.PixelFormat pixelFormat) {
			// Prepare for reading the bitmap.
			_readPixelFormat = _readBitmap.PixelFormat;
			_readImageWidth = _readBitmap.Width;
			_readImageHeight = _readBitmap.Height;
			// The source is locked ReadWrite even when only read, and stays locked until
			// UnlockBitmap.
			_readBitmapData = _readBitmap.LockBits(new Rectangle(0, 0, _readImageWidth, _readImageHeight), System.Drawing.Imaging.ImageLockMode.ReadWrite, _readPixelFormat);
			_readStride = _readBitmapData.Stride;
			_readBase = (byte *) _readBitmapData.Scan0;

			// Prepare for writing the bitmap.
			if (!_readOnly) {
				_writeBitmap = new Bitmap(width, height, pixelFormat);

				// Only this format is cleared to Background; for others the new bitmap's pixels
				// are not set here.
				if (pixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb) {
					System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(_writeBitmap);
					graphics.Clear(_background);
					graphics.Dispose();
					graphics = null;
				} //if

				_writePixelFormat = _writeBitmap.PixelFormat;
				_writeImageWidth = _writeBitmap.Width;
				_writeImageHeight = _writeBitmap.Height;
				_writeBitmapData = _writeBitmap.LockBits(new Rectangle(0, 0, _writeImageWidth, _writeImageHeight), System.Drawing.Imaging.ImageLockMode.ReadWrite, _writePixelFormat);
				_writeStride = _writeBitmapData.Stride;
				_writeBase = (byte *) _writeBitmapData.Scan0;
			} //if
		} //LockBitmap

		/// <summary>
		/// Four bytes per pixel, as WritePixelAtARGB. Outside the image, ReturnNearestPixel clamps
		/// to the nearest edge pixel and ReturnBackground gives a pixel holding Background.
		/// </summary>
		public unsafe PixelDataARGB *ReadPixelAtARGB(int x, int y) {
			if (x < 0 || y < 0 || x > _readImageWidth - 1 || y > _readImageHeight - 1) {
				if (_outsideBoundsReadMode == OutsideBoundsReadMode.ReturnBackground) {
					if (_outsidePixel == null) {
						_outsidePixel = (PixelDataARGB *) System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(PixelDataARGB));
					} //if
					_outsidePixel->Alpha = _background.A;
					_outsidePixel->Red = _background.R;
					_outsidePixel->Green = _background.G;
					_outsidePixel->Blue = _background.B;
					return _outsidePixel;
				} //if
				x = Math.Max(0, Math.Min(x, _readImageWidth - 1));
				y = Math.Max(0, Math.Min(y, _readImageHeight - 1));
			} //if
			return (PixelDataARGB *) (_readBase + y * _readStride + x * 4);
		} //ReadPixelAtARGB

		/// <summary>
		/// Coordinates outside the image are clamped to the nearest edge pixel, so (-5, 3) reads
		/// (0, 3). One byte per pixel: the address is base + y * stride + x.
		/// </summary>
		public unsafe PixelDataIndexed *ReadPixelAtIndexed(int x, int y) {
			if (x < 0) {
				x = 0;
			} //if
			if (x > _readImageWidth - 1) {
				x = _readImageWidth - 1;
			} //if
			if (y < 0) {
				y = 0;
			} //if
			if (y > _readImageHeight - 1) {
				y = _readImageHeight - 1;
			} //if
			PixelDataIndexed *result = (PixelDataIndexed *) (_readBase + y * _readStride + x);
			return result;
		} //ReadPixelAtIndexed

		public unsafe PixelDataIndexed *WritePixelAtIndexed(int x, int y) {
			if (_readOnly) {
				// A read-only instance has no write buffer, so a null pointer is returned; callers
				// must check it.
				return (PixelDataIndexed *) 0;
			} else {
				if (x < 0) {
					x = 0;
				} //if
				if (x > _writeImageWidth - 1) {
					x = _writeImageWidth - 1;
				} //if
				if (y < 0) {
					y = 0;
				} //if
				if (y > _writeImageHeight - 1) {
					y = _writeImageHeight - 1;
				} //if
				PixelDataIndexed *result = (PixelDataIndexed *) (_writeBase + y * _writeStride + x);
				return result;
			} //if
		} //WritePixelAtIndexed

		/// <summary>
		/// Four bytes per pixel, so x = 10 on row 2 points to base + 2 * stride + 40. This assumes
		/// a 32-bit write format.
		/// </summary>
		public unsafe PixelDataARGB *WritePixelAtARGB(int x, int y) {
			if(_readOnly){
				return (PixelDataARGB *) 0;
			} else {
				if (x < 0) {
					x = 0;
				} //if
				if (x > _writeImageWidth - 1) {
					x = _writeImageWidth - 1;
				} //if
				if (y < 0) {
					y = 0;
				} //if
				if (y > _writeImageHeight - 1) {
					y = _writeImageHeight - 1;
				} //if
				PixelDataARGB *result = (PixelDataARGB *) (_writeBase + y * _writeStride + x * 4);
				return result;
			} //if
		} //WritePixelAtARGB

		/// <summary>
		/// Releases the bitmap to free up memory.  The source bitmap is released and can no longer be used by this instance.
		/// </summary>
		public unsafe void UnlockBitmap() {
			// Unlocks in the reverse order of locking. Afterwards the source reference is dropped,
			// so LockBitmap cannot be called again on this instance.
			if (!_readOnly) {
				_writeBitmap.UnlockBits(_writeBitmapData);
				_writeBitmapData = null;
				_writeBase = null;
			} //if

			_readBitmap.UnlockBits(_readBitmapData);
			_readBitmapData = null;
			_readBase = null;
			_readBitmap = null;

			if (_outsidePixel != null) {
				System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr) _outsidePixel);
				_outsidePixel = null;
			} //if
		} //UnlockBitmap
	} //FastBitmap
} //GalsaDex.Framework.Imaging

using System;
using System.Runtime.InteropServices;	// DllImport

namespace GalsaDex.Framework.Controls.ColourPicker.Utility.NativeMethods
{
    /// <summary>
    /// This class wraps external Win32 functions (calls into external unmanaged code).
    /// These functions are for method located into the GDi32 DLL.
    /// </summary>
    public class Gdi32
	{
        /// <summary>
        /// Only static imports live here, so the class is never instantiated. A DC from
        /// CreateCompatibleDC is released with DeleteDC, and a bitmap from CreateCompatibleBitmap
        /// with DeleteObject. Select the object that SelectObject returned back into the DC before
        /// deleting the bitmap.
        /// </summary>
        private Gdi32() {}

		/// <summary>
		/// Copies the source rectangle into a destination rectangle that may differ in size,
		/// scaling to fit. For example, a 10x10 source drawn into 40x40 gives each source pixel a
		/// 4x4 block. SetLastError lets a caller read the failure code with
		/// Marshal.GetLastWin32Error right after a zero return.
		/// </summary>
		[DllImport("gdi32.dll", SetLastError=true)]
        public static extern Int32 StretchBlt( IntPtr destDC, Int32 dX,
			Int32 dY, Int32 dWidth, Int32 dHeight, IntPtr sourceDC,
			Int32 sX, Int32 sY, Int32 sWidth, Int32 sHeight, Int32 opCode );

		/// <summary>
		/// External BitBlt using interop (platform invoke).
		/// </summary>
		/// <param name="destDC">Destination device context</param>
		/// <param name="x">X coordinate of upper left corner of destination rectangle</param>
		/// <param name="y">Y coordinate of upper left corner of destination rectangle</param>
		/// <param name="nWidth">Width of source and destination rectangles</param>
		/// <param name="nHeight">Height of source and destination rectangles</param>
		/// <param name="sourceDC">Source device context</param>
		/// <param name="xSrc">X coordinate of upper left corner of source rectangle</param>
		/// <param name="ySrc">Y coordinate of upper left corner of source rectangle</param>
		/// <param name="opCode">Raster operation code</param>
		/// <returns>Returns TRUE if successful or FALSE otherwise.</returns>
		[DllImport("gdi32.dll", SetLastError=true)]
		public static extern int BitBlt(
			IntPtr destDC, // handle to destination DC
			int x,         // x-coord of destination upper-left corner
			int y,         // y-coord of destination upper-left corner
			int nWidth,    // width of destination rectangle
			int nHeight,   // height of destination rectangle
			IntPtr sourceDC, // handle to source DC
			int xSrc,      // x-coordinate of source upper-left corner
			int ySrc,      // y-coordinate of source upper-left corner
			int opCode    // raster operation code
			);

		/// <summary>
		/// Selects an object into a device context using interop (platform invoke).
		/// </summary>
		/// <param name="hdc">Handle to device  context</param>
		/// <param name="hgdiobj">Handle to object</param>
		/// <returns>Returns the handle of the object being replaced</returns>
		[DllImport("gdi32.dll", SetLastError=true)]
		public static extern IntPtr SelectObject(
			IntPtr hdc,
			IntPtr hgdiobj
			);

		/// <summary>
		/// External DeleteObject using interop (platform invoke).
		/// </summary>
		/// <param name="hgdiobj">Handle to object</param>
		/// <returns>Returns if successful</returns>
		[DllImport("gdi32.dll", SetLastError=true)]
		public static extern IntPtr DeleteObject(
			IntPtr hgdiobj
			);
		                     
		/// <summary>
		/// Create a compatible DC using interop (platform invoke).
		/// </summary>
		/// <param name="hdc">Handle to device context</param>
		/// <returns>Returns a new compatible DC or NULL upon failure.</returns>
		[DllImport("gdi32.dll", SetLastError=true)]
		public static extern IntPtr CreateCompatibleDC(
			IntPtr hdc
			);

		/// <summary>
		/// Create a compatible bitmap using interop (platform invoke).
		/// </summary>
		/// <param name="hdc">Handle to device context</param>
		/// <param name="width">Width of the bitmap</param>
		/// <param name="height">Height of bitmap</param>
		/// <returns>Returns a handle to the new bitmap or NULL upon failure.</returns>
		[DllImport("gdi32.dll", SetLastError=true)]
		public static extern IntPtr CreateCompatibleBitmap(
			IntPtr hdc,
			int width,
			int height
			);

		/// <summary>
		/// Deletes a device context using interop (platform invoke).
		/// </summary>
		/// <param name="hdc">Handle to device context to delete</param>
		/// <returns>Returns true if successful, false otherwise</returns>
		[DllImport("gdi32.dll", SetLastError=true)]
		public static extern bool DeleteDC(
			IntPtr hdc
			);
	}
}

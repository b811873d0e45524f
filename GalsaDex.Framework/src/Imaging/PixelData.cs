using System.Runtime.InteropServices;

namespace GalsaDex.Framework.Imaging {
	/// <summary>
	/// One pixel of a 32 bpp ARGB bitmap, in the byte order GDI+ keeps it in memory.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct PixelDataARGB {
		public byte Blue;
		public byte Green;
		public byte Red;
		public byte Alpha;
	} //PixelDataARGB

	/// <summary>
	/// One pixel of an 8 bpp indexed bitmap: its palette index.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct PixelDataIndexed {
		public byte Index;
	} //PixelDataIndexed
} //GalsaDex.Framework.Imaging

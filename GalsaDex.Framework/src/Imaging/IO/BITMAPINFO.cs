using System.Runtime.InteropServices;

namespace GalsaDex.Framework.Imaging.IO
{
    /// <summary>
    /// The Windows GDI bitmap header with its first palette entry, as StretchDIBits takes it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct BITMAPINFO
    {
        public uint biSize;
        public int biWidth;
        public int biHeight;
        public ushort biPlanes;
        public ushort biBitCount;
        public uint biCompression;
        public uint biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public uint biClrUsed;
        public uint biClrImportant;
        public uint bmiColors;
    }
}

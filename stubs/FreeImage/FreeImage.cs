// Stand-in for the FreeImage .NET wrapper, which is not served by any registry. It holds only the
// members ImageReader and ImageWriter call and hands each to the native FreeImage library
// (Debian's libfreeimage3, libfreeimage.so.3). Bitmap handles are IntPtr, as the native
// FIBITMAP pointers are 64 bits wide here.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// A FreeImage file format, valued as FREE_IMAGE_FORMAT.
/// </summary>
public enum FIF
{
	FIF_UNKNOWN = -1,
	FIF_TARGA = 17,
	FIF_TIFF = 18
}

/// <summary>
/// Flags passed to FreeImage_Save.
/// </summary>
public enum SaveFlag
{
	DEFAULT = 0,
	JPEG_QUALITYBAD = 0x800
}

public static class FreeImage
{
	private const string Library = "libfreeimage.so.3";

	[DllImport(Library, EntryPoint = "FreeImage_Initialise")]
	private static extern void NativeInitialise(int loadLocalPluginsOnly);

	[DllImport(Library, EntryPoint = "FreeImage_DeInitialise")]
	private static extern void NativeDeInitialise();

	[DllImport(Library, EntryPoint = "FreeImage_GetFileType")]
	private static extern FIF NativeGetFileType([MarshalAs(UnmanagedType.LPStr)] string filename, int size);

	[DllImport(Library, EntryPoint = "FreeImage_GetFIFFromFilename")]
	private static extern FIF NativeGetFIFFromFilename([MarshalAs(UnmanagedType.LPStr)] string filename);

	[DllImport(Library, EntryPoint = "FreeImage_FIFSupportsReading")]
	private static extern int NativeFIFSupportsReading(FIF format);

	[DllImport(Library, EntryPoint = "FreeImage_Load")]
	private static extern IntPtr NativeLoad(FIF format, [MarshalAs(UnmanagedType.LPStr)] string filename, int flags);

	[DllImport(Library, EntryPoint = "FreeImage_Save")]
	private static extern int NativeSave(FIF format, IntPtr bitmap, [MarshalAs(UnmanagedType.LPStr)] string filename, int flags);

	[DllImport(Library, EntryPoint = "FreeImage_Unload")]
	private static extern void NativeUnload(IntPtr bitmap);

	public static void Initialise(bool loadLocalPluginsOnly)
	{
		NativeInitialise(loadLocalPluginsOnly ? 1 : 0);
	}

	public static void DeInitialise()
	{
		NativeDeInitialise();
	}

	/// <summary>
	/// The format read from the file's content, or FIF_UNKNOWN.
	/// </summary>
	public static FIF GetFileType(string filename, int size)
	{
		return NativeGetFileType(filename, size);
	}

	/// <summary>
	/// The format guessed from the file's extension, or FIF_UNKNOWN.
	/// </summary>
	public static FIF GetFIFFromFilename(string filename)
	{
		return NativeGetFIFFromFilename(filename);
	}

	public static bool FIFSupportsReading(FIF format)
	{
		return NativeFIFSupportsReading(format) != 0;
	}

	/// <summary>
	/// The loaded bitmap, or IntPtr.Zero when it cannot be decoded.
	/// </summary>
	public static IntPtr Load(FIF format, string filename, int flags)
	{
		return NativeLoad(format, filename, flags);
	}

	public static bool Save(FIF format, IntPtr bitmap, string filename, SaveFlag flags)
	{
		return NativeSave(format, bitmap, filename, (int)flags) != 0;
	}

	public static void Unload(IntPtr bitmap)
	{
		NativeUnload(bitmap);
	}
}

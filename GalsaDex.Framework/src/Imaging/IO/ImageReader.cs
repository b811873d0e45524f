using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using GalsaDex.Framework.IO;
using GalsaDex.Framework.Interfaces.Imaging.IO;

namespace GalsaDex.Framework.Imaging.IO
{
    /// <summary>
    /// Opens image files as bitmaps. The file extension picks GDI+, FreeImage or dcraw. Each reader
    /// owns a temporary folder and a FreeImage initialisation, and Dispose releases both.
    /// </summary>
    public class ImageReader : IDisposable
    {        
        private TemporaryFolder _tempFolder = null;
        private SupportedFormats _formats = new SupportedFormats();
        
        public ImageReader()
        {
            _tempFolder = new TemporaryFolder();
            // FreeImage is initialised here and deinitialised only in Dispose, so every reader
            // must be disposed.
            FreeImage.Initialise(false);
        }

        public ImageReader(string tempFolderPath)
        {
            _tempFolder = new TemporaryFolder(tempFolderPath);
            FreeImage.Initialise(false);
        }
        
        public Bitmap Read(string filePath)
        {
            return Read(filePath, false);
        }
        
        /// <summary>
        /// When fast is true, the format's FastLoader is used instead of Loader. A missing file
        /// throws FileNotFoundException. An unlisted or unopenable format, or an unknown loader,
        /// throws NotSupportedException.
        /// </summary>
        public Bitmap Read(string filePath, bool fast)
        {
            Bitmap bitmap = null;
            
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Unable to read file '" + filePath + "' because it doesn't exist.", filePath);
            }

            SupportedFormat format = _formats.GetSupportedFormat(Path.GetExtension(filePath));
            // A null format means the extension is not listed at all. CanOpen false rejects
            // formats that are listed but cannot be read.
            if ((format != null) && (format.CanOpen))
            {
                SupportedFormatLoader loader = format.Loader;
                if (fast)
                {
                    loader = format.FastLoader;
                }

                if (loader == SupportedFormatLoader.UseDotNet)
                {
                    bitmap = ReadUsingDotNet(filePath);
                }
                else if (loader == SupportedFormatLoader.UseFreeImage)
                {
                    // GDI+ is tried first even for FreeImage formats. Any failure there falls
                    // through to FreeImage, and FreeImage's own exceptions propagate to the
                    // caller.
                    try
                    {
                        bitmap = ReadUsingDotNet(filePath); // See if .NET can read it first
                    }
                    catch (Exception)
                    {
                        bitmap = ReadUsingFreeImage(filePath);
                    }
                }
                else if (loader == SupportedFormatLoader.UseDCRaw)
                {
                    bitmap = ReadUsingDCRaw(filePath);
                }
                else
                {
                    throw new NotSupportedException("Unable to read image '" + filePath + "'. An unknown loader type was specified.");
                }
            }
            else
            {
                throw new NotSupportedException("Unable to read image '" + filePath + "'. It is not a supported format.");
            }

            return bitmap;
        }

        /// <summary>
        /// A missing file or any decode failure is rethrown as NotSupportedException, so the
        /// original exception is lost.
        /// </summary>
        private Bitmap ReadUsingDotNet(string filePath)
        {
            Bitmap newBitmap = null;

            // Use .Net to read
            try
            {
                // GDI+ keeps the source file locked while this bitmap lives. The copy below lets
                // it be disposed at once.
                Bitmap bitmap = new Bitmap(filePath);

                // Make a copy of the bitmap in a format compatible with .Net
                newBitmap = ImagingUtils.CopyAndFormatBitmap(bitmap);

                bitmap.Dispose();
                bitmap = null;

                GC.Collect();
            }
            catch (Exception)
            {
                throw new NotSupportedException("Unable to read image '" + filePath + "'. It is not a supported format or the file is corrupt.");
            }

            return newBitmap;
        }

        private Bitmap ReadUsingDCRaw(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Unable to read file '" + filePath + "' because it doesn't exist.", filePath);
            }

            // ProcessOutput resolves this relative path against the executing assembly's folder,
            // so dcraw.exe sits in a DCRaw subfolder there, or else dcraw is on the PATH.
            string path = Path.Combine("DCRaw", "dcraw.exe");
            string options = "-a -q 3 -n 3 -c -T";      // Auto-white balance using preset quality and wavelet coefficient values.

            // Open a temporary stream with the right options
            ProcessOutput output = new ProcessOutput(path, options + " \"" + filePath + "\"");

            // Create the bitmap - any exceptions (not supported files) will be thrown when returning the bitmap
            Bitmap bitmap = new Bitmap(output.Stream);

            // Wait for exit so we don't close the temporary file before reading has stopped
            output.WaitForExit();

            return bitmap;
        }

        /// <summary>
        /// FreeImage's result is written to a temporary TIFF and read back with GDI+. The GUID file
        /// name keeps concurrent reads into the same folder from colliding.
        /// </summary>
        private Bitmap ReadUsingFreeImage(string filePath)
        {
            Bitmap newBitmap = null;

            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Unable to read file '" + filePath + "' because it doesn't exist.", filePath);
            }

            // Content-based detection comes first. The file extension is only a fallback when the
            // content is not recognised.
            FIF fileType = FreeImage.GetFileType(filePath, 0);

            if (fileType == FIF.FIF_UNKNOWN)
            {
                // Try to guess the file format from the extention from fi_wrapper.c
                fileType = FreeImage.GetFIFFromFilename(filePath);
            }

            if ((fileType != FIF.FIF_UNKNOWN) && FreeImage.FIFSupportsReading(fileType))
            {
                // Load the file
                IntPtr bitmapPtr = FreeImage.Load(fileType, filePath, 0);
                
                // Load returns IntPtr.Zero when decoding fails.
                if (bitmapPtr != IntPtr.Zero)
                {
                    Guid tempGuid = Guid.NewGuid();
                    string resultFilePath = Path.Combine(_tempFolder.FullPath, tempGuid.ToString() + ".tif");
                    
                    FreeImage.Save(FIF.FIF_TIFF, bitmapPtr, resultFilePath, SaveFlag.JPEG_QUALITYBAD); 
                    // The native image is freed as soon as the TIFF is written, so bitmapPtr must
                    // not be used after this line.
                    FreeImage.Unload(bitmapPtr);
                    
                    // This bitmap holds the temporary TIFF open until it is disposed, so the copy
                    // is taken before releasing it.
                    Bitmap bitmap = new Bitmap(resultFilePath);

                    // Make a copy of the bitmap in a format compatible with .Net
                    newBitmap = ImagingUtils.CopyAndFormatBitmap(bitmap);

                    bitmap.Dispose();
                    bitmap = null;

                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    File.Delete(resultFilePath);
                }
                else
                {
                    throw new NotSupportedException("Unable to read image '" + filePath + "'. It is a supported format, but the file could not be read.");
                }
            }
            else
            {
                throw new NotSupportedException("Unable to read image '" + filePath + "'. It is not a supported format.");
            }

            return newBitmap;
        }

        /// <summary>
        /// FreeImage is deinitialised and the temporary folder released. Reading after this point
        /// is not supported.
        /// </summary>
        public void Dispose()
        {
            FreeImage.DeInitialise();
            _tempFolder.Dispose();
        }

        [DllImport("Gdi32.dll")]
        static extern int SetStretchBltMode(IntPtr HDC, int iStretchMode); // HALFTONE
        [DllImport("Gdi32.dll")]
        private static extern int StretchDIBits(IntPtr HDC,          // handle to DC 
            int XDest,              // x-coord of upper-left corner of dest. rect.
            int YDest,              // y-coord of upper-left corner of dest. rect.
            int nDestWidth,         // destination rectangle width
            int nDestHeight,        // destination rectangle height
            int XSrc,               // x-coord of lower-left corner of source rect.
            int YSrc,               // y-coord of lower-left corner of source rect.
            int nSrcWidth,          // source rectangle width
            int nSrcHeight,         // source rectangle height
            IntPtr lpBits,          // address of bitmap bits
            BITMAPINFO lpBitsInfo,  // address of bitmap data
            uint iUsage,            // usage
            int dwRop               // raster operation code
        );

        /// <summary>
        /// Runs a child process and exposes its standard output as a stream. UseShellExecute must
        /// stay false for the output redirection to work.
        /// </summary>
        private class ProcessOutput
        {
            private Process _process = null;

            public ProcessOutput(string path, string arguments)
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.RedirectStandardOutput = true;
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;

                if (Path.IsPathRooted(path))
                {
                    startInfo.FileName = path;
                }
                else
                {
                    // Relative paths are taken from the assembly's folder, not the current working
                    // directory.
                    startInfo.FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), path);
                    // Without a copy beside the program, the one on the PATH runs (dcraw).
                    if (!File.Exists(startInfo.FileName))
                        startInfo.FileName = Path.GetFileNameWithoutExtension(path);
                }
                
                startInfo.Arguments = arguments;

                _process = Process.Start(startInfo);
            }
            
            public Stream Stream
            {
                // The raw base stream is returned because the text reader would decode and corrupt
                // binary image data.
                get { return _process.StandardOutput.BaseStream; }
            }

            public void WaitForExit()
            {
                // Blocks with no timeout until the process exits.
                _process.WaitForExit();
            }
        }
    }
}

/*
 * Gets video compression options by writing a one-frame AVI stream from a blank 100x100 bitmap
 * into a uniquely named file in a temporary folder. It then closes and disposes everything and
 * returns the options recorded on that stream.
 */
using System;
using System.IO;
using System.Drawing;
using GalsaDex.Framework.IO;

namespace GalsaDex.Framework.Common.Video
{
	public abstract class AviHelper
	{
		public static Avi.AVICOMPRESSOPTIONS GetCompressionOptions()
		{
			TemporaryFolder tempFolder = new TemporaryFolder();

			AviManager aviMgr = null;
			VideoStream stream = null;

			Bitmap bmp1 = new Bitmap(100, 100);
			string fileName = Path.Combine(tempFolder.FullPath, Guid.NewGuid().ToString() + ".avi");
			aviMgr = new AviManager(fileName, false);
			stream = aviMgr.AddVideoStream(true, 1, bmp1);
				
			aviMgr.Close();
			bmp1.Dispose();
			tempFolder.Dispose();

			return stream.CompressOptions;
		}
	}
}

// Stand-in for the AviFile wrapper of Windows Video for Windows (avifil32.dll), which is not on
// Mono or Linux. It holds only the members the framework calls: the compression options and a
// manager whose video stream reports that no compression was chosen. It writes no AVI file.
using System;
using System.Drawing;

namespace GalsaDex.Framework.Common.Video
{
	public class Avi
	{
		/// <summary>
		/// The compression settings of a video stream; a quality of 0 means no compression.
		/// </summary>
		public struct AVICOMPRESSOPTIONS
		{
			public UInt32 dwQuality;
		}
	}

	public class VideoStream
	{
		private Avi.AVICOMPRESSOPTIONS _compressOptions;

		public Avi.AVICOMPRESSOPTIONS CompressOptions
		{
			get { return _compressOptions; }
		}
	}

	public class AviManager
	{
		public AviManager(string fileName, bool open)
		{
		}

		/// <summary>
		/// Windows asks the user for a codec here; without one, the stream is uncompressed.
		/// </summary>
		public VideoStream AddVideoStream(bool isCompressed, double frameRate, Bitmap firstFrame)
		{
			return new VideoStream();
		}

		public void Close()
		{
		}
	}
}

using System;

namespace GalsaDex.Framework.Imaging.Execeptions
{
	/// <summary>
	/// The runner reached the number of images it may process.
	/// </summary>
	public class ImageProcessingLimitReachedException : Exception
	{
		public ImageProcessingLimitReachedException(string message)
			: base(message)
		{
		}
	}
}

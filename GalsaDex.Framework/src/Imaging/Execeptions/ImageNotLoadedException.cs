using System;

namespace GalsaDex.Framework.Imaging.Execeptions
{
	/// <summary>
	/// An image processor or analyzer was run with no image loaded.
	/// </summary>
	public class ImageNotLoadedException : Exception
	{
		public ImageNotLoadedException(string message)
			: base(message)
		{
		}
	}
}

using System;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;

namespace GalsaDex.Framework.Imaging.ImageProcessing.Events
{
	/// <summary>
	/// An image source and the exception it raised while listing its files.
	/// </summary>
	public class ImageSourceErrorEventArgs : EventArgs, IImageSourceErrorEventArgs
	{
		private IImageSource _imageSource;
		private Exception _exception;

		public ImageSourceErrorEventArgs(IImageSource imageSource, Exception exception)
		{
			_imageSource = imageSource;
			_exception = exception;
		}

		public IImageSource ImageSource { get { return _imageSource; } }
		public Exception Exception { get { return _exception; } }
	}
}

/*
 * Pairs the image source that failed with the exception it raised.
 */
using System;

namespace GalsaDex.Framework.Interfaces.Imaging.ImageProcessing
{
    public interface IImageSourceErrorEventArgs
    {
        IImageSource ImageSource { get; }
        Exception Exception { get; }
    }
}

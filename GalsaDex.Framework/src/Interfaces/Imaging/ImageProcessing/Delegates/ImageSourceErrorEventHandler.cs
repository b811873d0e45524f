/*
 * Declares the signature for handlers told that an image source raised an error.
 */
namespace GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates
{
    public delegate void ImageSourceErrorEventHandler(object sender, IImageSourceErrorEventArgs e);
}

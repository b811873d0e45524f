/*
 * Declares the signature for handlers told about an image file during processing.
 */
namespace GalsaDex.Framework.Interfaces.Imaging.ImageProcessing.Delegates
{
    public delegate void ImageFileEventHandler(object sender, IImageFileEventArgs e);
}

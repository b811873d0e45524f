/*
 * Chooses whether an image processing error stops processing or lets it continue.
 */
namespace GalsaDex.Framework.Interfaces.Imaging.ImageProcessing
{
    public enum ImageProcessingErrorMode
    {
        StopProcessing,
        ContinueProcessing
    }
}

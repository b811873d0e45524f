/*
 * Describes one image file during processing: its path, its number out of the total, its
 * processing path and any error message.
 */
namespace GalsaDex.Framework.Interfaces.Imaging.ImageProcessing
{
    public interface IImageFileEventArgs
    {
        string FilePath { get; }
        int CurrentImageNumber { get; }
        int TotalImages { get; }
        IProcessingPath ProcessingPath { get; }
        string ErrorMessage { get; }
    }
}

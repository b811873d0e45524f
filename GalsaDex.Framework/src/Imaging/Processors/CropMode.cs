namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Whether an image is cropped to a size or by margins.
    /// </summary>
    public enum CropMode
    {
        CropToSize,
        CropByAmount
    }
}

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// How pixels are resampled when an image is resized.
    /// </summary>
    public enum ResizeMethod
    {
        NearestNeighbour,
        NormalBilinear,
        NormalBicubic,
        HighQualityBilinear,
        HighQualityBicubic,
        Hermite,
        Lanczos,
        Mitchell
    }
}

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// How an image is fitted to the new size.
    /// </summary>
    public enum ResizeMode
    {
        BestFit,
        BestFitAndPad,
        CropFit,
        Exact,
        FixedWidth,
        FixedHeight
    }
}

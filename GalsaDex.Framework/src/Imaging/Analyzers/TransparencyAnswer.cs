namespace GalsaDex.Framework.Imaging.Analyzers
{
    /// <summary>
    /// Whether an image has pixels that are not fully opaque.
    /// </summary>
    public enum TransparencyAnswer
    {
        HasTransparentPixels,
        NoTransparentPixels
    }
}

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// When an image is resized.
    /// </summary>
    public enum ResizeOptions
    {
        AlwaysResize,
        OnlyResizeIfTooBig,
        OnlyResizeIfTooSmall
    }
}

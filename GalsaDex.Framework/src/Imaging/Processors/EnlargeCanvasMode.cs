namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Whether a canvas is enlarged by an amount or to a size.
    /// </summary>
    public enum EnlargeCanvasMode
    {
        EnlargeByAmount,
        EnlargeToSize
    }
}

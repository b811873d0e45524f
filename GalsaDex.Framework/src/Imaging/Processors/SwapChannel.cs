namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// A colour channel of an image.
    /// </summary>
    public enum SwapChannel
    {
        Red,
        Green,
        Blue
    }
}

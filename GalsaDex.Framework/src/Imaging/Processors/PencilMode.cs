namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Whether a pencil sketch keeps the colours.
    /// </summary>
    public enum PencilMode
    {
        Colour,
        BlackAndWhite
    }
}

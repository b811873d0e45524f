namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// How lines of text are aligned to each other.
    /// </summary>
    public enum TextAlignment
    {
        Left,
        Centre,
        Right
    }
}

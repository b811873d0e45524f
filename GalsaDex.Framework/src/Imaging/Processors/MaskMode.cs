namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// What a mask is blended with.
    /// </summary>
    public enum MaskMode
    {
        Colour,
        Image
    }
}

namespace GalsaDex.Framework.Imaging.IO
{
    /// <summary>
    /// How the 256 colours of a GIF are chosen.
    /// </summary>
    public enum GifPaletteType
    {
        Standard,
        Web,
        Popular,
        Octree
    }
}

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// How mosaic tiles are drawn.
    /// </summary>
    public enum MosaicMode
    {
        Bevelled
    }
}

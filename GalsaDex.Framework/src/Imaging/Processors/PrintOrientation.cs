namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// The way a page is turned.
    /// </summary>
    public enum PrintOrientation
    {
        Portrait,
        Landscape
    }
}

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Which way scan lines run.
    /// </summary>
    public enum ScanLineDirection
    {
        Horizontal
    }
}

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// How pixels between source positions are blended.
    /// </summary>
    public enum WaveSmoothing
    {
        Bilinear,
        Bicubic
    }
}

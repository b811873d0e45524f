namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// How a colour becomes a grey.
    /// </summary>
    public enum GreyscaleMode
    {
        Averaged,
        ColourCorrected
    }
}

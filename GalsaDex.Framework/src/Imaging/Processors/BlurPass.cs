namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// The pass of a two-pass blur.
    /// </summary>
    public enum BlurPass
    {
        FirstPass,
        SecondPass
    }
}

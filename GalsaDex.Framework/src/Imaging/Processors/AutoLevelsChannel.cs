namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// The channel whose levels are stretched.
    /// </summary>
    public enum AutoLevelsChannel
    {
        Luminance
    }
}

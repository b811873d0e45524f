namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Whether colours are shifted or replaced by one hue.
    /// </summary>
    public enum ColourBalanceMode
    {
        Normal,
        Colorize
    }
}

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Whether an image is saved in its original format or another.
    /// </summary>
    public enum SaveImageFormat
    {
        Original,
        Custom
    }
}

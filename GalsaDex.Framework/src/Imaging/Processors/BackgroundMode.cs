namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// What is put behind an image.
    /// </summary>
    public enum BackgroundMode
    {
        Colour,
        Image
    }
}

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Whether the angle is set or read from the EXIF orientation.
    /// </summary>
    public enum RotateMode
    {
        Auto,
        Manual
    }
}

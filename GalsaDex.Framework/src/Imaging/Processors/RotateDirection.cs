namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// Which way an image is turned.
    /// </summary>
    public enum RotateDirection
    {
        Clockwise,
        AntiClockwise
    }
}

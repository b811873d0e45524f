namespace GalsaDex.Framework.Imaging
{
    /// <summary>
    /// What reading a pixel outside a bitmap gives.
    /// </summary>
    public enum OutsideBoundsReadMode
    {
        ReturnNearestPixel,
        ReturnBackground
    }
}

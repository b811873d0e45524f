namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// The edge an image is skewed towards.
    /// </summary>
    public enum SkewDirection
    {
        Left,
        Right,
        Up,
        Down
    }
}

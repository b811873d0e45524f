namespace GalsaDex.Framework.Imaging.Analyzers
{
    /// <summary>
    /// Which side of an image is compared.
    /// </summary>
    public enum Dimension
    {
        Width,
        Height,
        WidthAndHeight,
        WidthOrHeight
    }
}

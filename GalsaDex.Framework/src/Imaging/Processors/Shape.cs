namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// A shape that can be drawn.
    /// </summary>
    public enum Shape
    {
        Rectangle,
        Ellipse,
        Triangle,
        RightAngledTriangle,
        Pentagon,
        Hexagon,
        Octagon,
        FivePointedStar
    }
}

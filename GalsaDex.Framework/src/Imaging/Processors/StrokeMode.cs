namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// How the outline of a shape is drawn.
    /// </summary>
    public enum StrokeMode
    {
        None
    }
}

namespace GalsaDex.Framework.Imaging.Processors
{
    /// <summary>
    /// What shape a shadow takes.
    /// </summary>
    public enum DropShadowMode
    {
        UseImageBounds,
        UseTransparencyMask
    }
}

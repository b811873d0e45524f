namespace GalsaDex.Framework.Interfaces.Controls
{
    /// <summary>
    /// Where a resize grip sits on a flow chart item.
    /// </summary>
    public enum GripLocation
    {
        TopLeft,
        TopCentre,
        TopRight,
        MiddleLeft,
        MiddleRight,
        BottomLeft,
        BottomCentre,
        BottomRight
    }
}

/*
 * Enumerates the two units for screen measurements: absolute pixels or a percent.
 */
namespace GalsaDex.Framework.Common.Types
{
    public enum ScreenUnits
    {
        Pixels,
        Percent
    }
}

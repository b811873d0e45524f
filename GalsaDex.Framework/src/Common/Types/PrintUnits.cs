/*
 * Enumerates the length units available for print measurements, from imperial feet and inches to
 * metric millimetres.
 */
namespace GalsaDex.Framework.Common.Types
{
    public enum PrintUnits
    {
        Feet,
        Inches,
        Metres,
        Centimetres,
        Millimetres
    }
}

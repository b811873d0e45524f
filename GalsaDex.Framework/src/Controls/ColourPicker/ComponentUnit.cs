/*
 * Lists the units a colour picker component can be expressed in: degrees, percentages or plain
 * values.
 */
namespace GalsaDex.Framework.Controls.ColourPicker
{
    internal enum ComponentUnit
    {
        Degree,
        Percentage,
        Value
    } 
}

/*
 * Internal delegate for swatch-selection events, with the event data passed as
 * ColorSelectedEventArgs.
 */
namespace GalsaDex.Framework.Controls.ColourPicker
{
    internal delegate void ColorSwatchSelectedHandler(object sender, ColorSelectedEventArgs e);
}

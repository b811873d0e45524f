/*
 * Internal delegate for events raised by a ColorSpace, which is passed strongly typed with plain
 * EventArgs.
 */
using System;

namespace GalsaDex.Framework.Controls.ColourPicker
{
    internal delegate void ColorSpaceEventHandler(ColorSpace sender, EventArgs e);
}

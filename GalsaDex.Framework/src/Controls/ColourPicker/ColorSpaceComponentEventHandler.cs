/*
 * Internal delegate for events raised by a ColorSpaceComponent, which is passed strongly typed
 * with plain EventArgs.
 */
using System;

namespace GalsaDex.Framework.Controls.ColourPicker
{
    internal delegate void ColorSpaceComponentEventHandler(ColorSpaceComponent sender, EventArgs e);
}

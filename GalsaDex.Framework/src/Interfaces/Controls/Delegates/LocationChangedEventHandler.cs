/*
 * Declares the signature for handlers told that a location changed, with the previous point.
 */
namespace GalsaDex.Framework.Interfaces.Controls.Delegates
{
    public delegate void LocationChangedEventHandler(object sender, ILocationChangedEventArgs e);
}

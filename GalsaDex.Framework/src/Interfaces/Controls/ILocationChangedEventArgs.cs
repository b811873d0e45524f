/*
 * Carries only the location before the change; the new location is not included.
 */
using System.Drawing;

namespace GalsaDex.Framework.Interfaces.Controls
{
    public interface ILocationChangedEventArgs
    {
        Point OldLocation { get; }
    }
}

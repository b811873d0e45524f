/*
 * Carries the location passed in at construction to handlers of a location change; after that the
 * value is read-only.
 */
using System.Drawing;

namespace GalsaDex.Framework.Controls.Events
{
	public class LocationChangedEventArgs : GalsaDex.Framework.Interfaces.Controls.ILocationChangedEventArgs
	{
		#region Private Members
		private Point _oldLocation = Point.Empty;
		#endregion Private Members

		public LocationChangedEventArgs(Point oldLocation)
		{
			_oldLocation = oldLocation;
		}

		#region Properties
		public Point OldLocation
		{
			get{return _oldLocation;}
		}
		#endregion Properties
	}
}

using System.Drawing;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// A category's group in the property panel, with where its next control goes.
	/// </summary>
	public class CollapsibleGroupInfo
	{
		public CollapsibleGroup Group;
		public Point NextControlLocation;
		public int NextControlTabIndex;
	}
}

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// The icon an accordion page shows beside its title. Each value is the index of its image in
	/// the pages' icon lists: the first (unnamed) image is blank, the second the warning, and the
	/// finish flag marks a page that is done.
	/// </summary>
	public enum PageIcon
	{
		Clear = 0,
		Warning = 1,
		MouseCursor = 9,
		OK = 13,
		Tick = 13
	}
}

namespace GalsaDex.Framework.Controls.CustomOpenFileDialog.Controls
{
	/// <summary>
	/// Where an open dialog's add-on panel sits.
	/// </summary>
	public enum AddonWindowLocation
	{
		Right
	}
}

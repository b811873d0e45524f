namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// Whether a collapsible group shows its controls.
	/// </summary>
	public enum CollapsibleGroupState
	{
		Expanded,
		Collapsed
	}
}

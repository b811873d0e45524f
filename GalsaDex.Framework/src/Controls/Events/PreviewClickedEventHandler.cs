namespace GalsaDex.Framework.Controls.Events
{
	/// <summary>
	/// Handler for a preview asked for.
	/// </summary>
	public delegate void PreviewClickedEventHandler(object sender, PreviewClickedEventArgs e);
}

namespace GalsaDex.Framework.Controls.Events
{
	/// <summary>
	/// Handler for a help icon clicked.
	/// </summary>
	public delegate void HelpPointClickedEventHandler(object sender, HelpPointClickedEventArgs e);
}

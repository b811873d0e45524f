/*
 * Shows a bold title above a description that fills the rest of the panel; both properties read
 * and write the two labels' text directly.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Applications.ImageGenius.WinApp.Controls
{
	/// <summary>
	/// A bold title above a wrapped description.
	/// </summary>
	public class TitleDescriptionPanel : Panel
	{
		private Label _title = new Label { Name = "_title", Dock = DockStyle.Top, Height = 20 };
		private Label _description = new Label { Name = "_description", Dock = DockStyle.Fill };

		public TitleDescriptionPanel()
		{
			_title.Font = new Font(Font, FontStyle.Bold);
			// The description is added first: docking lays out the last-added control first, so
			// the title takes the top strip and the Fill label gets the rest.
			Controls.Add(_description);
			Controls.Add(_title);
		}

		public string Title
		{
			get { return _title.Text; }
			set { _title.Text = value; }
		}

		public string Description
		{
			get { return _description.Text; }
			set { _description.Text = value; }
		}
	}
}

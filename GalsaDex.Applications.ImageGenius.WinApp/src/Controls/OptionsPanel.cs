using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Applications.ImageGenius.WinApp.Controls
{
	/// <summary>
	/// The base of the options dialog's pages: a header line above the page's own controls.
	/// </summary>
	public class OptionsPanel : UserControl
	{
		private Label _header = new Label { Name = "_header", Dock = DockStyle.Top, Height = 24 };

		public OptionsPanel()
		{
			_header.Font = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Bold);
			Controls.Add(_header);
			Size = new Size(512, 360);
		}

		public string HeaderText
		{
			get { return _header.Text; }
			set { _header.Text = value; }
		}
	}
}

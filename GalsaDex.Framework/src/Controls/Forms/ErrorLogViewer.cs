/*
 * A resizable window that shows logged error text read-only, in a box that scrolls both ways
 * without wrapping; Close or Enter dismisses it with OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.Forms
{
	/// <summary>
	/// Shows the errors a run logged.
	/// </summary>
	public class ErrorLogViewer : Form
	{
		private TextBox _errors = new TextBox { Name = "_errors", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, BackColor = SystemColors.Window };
		private Button _close = new Button { Name = "_close", Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };

		public ErrorLogViewer()
		{
			Text = "Error Log";
			Size = new Size(560, 360);
			StartPosition = FormStartPosition.CenterParent;
			// The text box is added first, so it fills the space the bottom-docked Close button
			// leaves.
			Controls.Add(_errors);
			Controls.Add(_close);
			AcceptButton = _close;
		}

		public string Errors
		{
			get { return _errors.Text; }
			set { _errors.Text = value; }
		}
	}
}

/*
 * A fixed-size modal prompt for one name: the caller sets Title, Message and, if needed,
 * EntityName, shows the form, and on OK reads EntityName back. Enter presses OK and Escape presses
 * Cancel. Each button closes the form with its own DialogResult, so the caller tells them apart by
 * the value ShowDialog returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Framework.Controls.Forms
{
	/// <summary>
	/// Asks for the name of a folder or file on the FTP server, with a title and a message.
	/// </summary>
	public class FTPBrowserEntityNameForm : Form
	{
		private Label _message = new Label { Name = "_message", Location = new Point(12, 12), Size = new Size(300, 30) };
		private TextBox _entityName = new TextBox { Name = "_entityName", Location = new Point(12, 48), Width = 300 };
		private Button _ok = new Button { Name = "_ok", Text = "OK", Location = new Point(156, 80), DialogResult = DialogResult.OK };
		private Button _cancel = new Button { Name = "_cancel", Text = "Cancel", Location = new Point(237, 80), DialogResult = DialogResult.Cancel };

		public FTPBrowserEntityNameForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(324, 114);
			Controls.AddRange(new Control[] { _message, _entityName, _ok, _cancel });
			AcceptButton = _ok;
			CancelButton = _cancel;
		}

		/// <summary>
		/// The title is the window caption itself.
		/// </summary>
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public string Message
		{
			get { return _message.Text; }
			set { _message.Text = value; }
		}

		/// <summary>
		/// Returns the text as typed, untrimmed and possibly empty; nothing here checks it before
		/// OK closes the form.
		/// </summary>
		public string EntityName
		{
			get { return _entityName.Text; }
			set { _entityName.Text = value; }
		}
	}
}

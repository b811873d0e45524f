using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Network;

namespace GalsaDex.Framework.Controls.Forms
{
	/// <summary>
	/// Shows an error the program could not handle and offers to send it, with the user's
	/// comments and e-mail address, to the maker's web service.
	/// </summary>
	public class ErrorReporterDialog : Form
	{
		private Exception _exception;
		private string _productCode;
		private TextBox _details = new TextBox { Name = "_details", Location = new Point(12, 36), Size = new Size(460, 150), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
		private TextBox _comments = new TextBox { Name = "_comments", Location = new Point(12, 212), Size = new Size(460, 60), Multiline = true };
		private TextBox _email = new TextBox { Name = "_email", Location = new Point(120, 280), Size = new Size(352, 20) };
		private Button _send = new Button { Name = "_send", Text = "Send", Location = new Point(316, 312) };
		private Button _dontSend = new Button { Name = "_dontSend", Text = "Don't Send", Location = new Point(397, 312), DialogResult = DialogResult.Cancel };

		public ErrorReporterDialog(Exception exception, string productCode)
		{
			_exception = exception;
			_productCode = productCode;
			Text = "Error";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(484, 346);
			_details.Text = exception.ToString();
			Controls.AddRange(new Control[] {
				new Label { Text = "Sorry, an error has occurred: " + exception.Message, Location = new Point(12, 12), Size = new Size(460, 20) },
				_details,
				new Label { Text = "What were you doing when it happened?", Location = new Point(12, 192), Size = new Size(460, 17) },
				_comments,
				new Label { Text = "Your e-mail address:", Location = new Point(12, 283), Size = new Size(108, 17) },
				_email, _send, _dontSend });
			CancelButton = _dontSend;
			_send.Click += delegate { Send(); };
		}

		/// <summary>
		/// A report the service takes closes the dialog with OK; otherwise the user is told and
		/// can try again or not send it.
		/// </summary>
		private void Send()
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (new WebServices().SubmitErrorReport(_productCode, Application.ProductVersion, _exception.Message, _exception.ToString(), _comments.Text, _email.Text))
				{
					DialogResult = DialogResult.OK;
					return;
				}
				MessageBox.Show(this, "The error report was not accepted.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Unable to send the error report: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}

/*
 * Asks for a feature description in a fixed-size window. OK closes it only when the box holds
 * text; otherwise it warns and stays open. Cancel or Escape closes it with DialogResult.Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
	/// <summary>
	/// Dialog to suggest a new feature; like the bug report, it needs a description.
	/// </summary>
	public class SubmitFeatureRequestDialog : Form
	{
		private TextBox _description = new TextBox { Name = "_description", Location = new Point(96, 64), Size = new Size(368, 176), Multiline = true };
		private Button _ok = new Button { Name = "_ok", Text = "OK", Location = new Point(296, 256) };
		private Button _cancel = new Button { Name = "_cancel", Text = "Cancel", Location = new Point(384, 256), DialogResult = DialogResult.Cancel };

		public SubmitFeatureRequestDialog()
		{
			Text = "Suggest A Feature";
			FormBorderStyle = FormBorderStyle.FixedSingle;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(474, 296);
			Controls.AddRange(new Control[] { new Label { Text = "To suggest a new feature for Image Genius to our team, please describe it in the box below.", Location = new Point(16, 16), Size = new Size(448, 40) },
				new Label { Text = "Description:", Location = new Point(16, 64), Size = new Size(80, 23) }, _description, _ok, _cancel });
			AcceptButton = _ok;
			CancelButton = _cancel;
			_ok.Click += delegate
			{
				// Any character counts here, including spaces only.
				if (_description.Text.Length > 0)
				{
					MessageBox.Show("Feature request received successfully", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					// Set only after the confirmation box is dismissed; setting it closes this
					// form.
					DialogResult = DialogResult.OK;
				}
				else
					MessageBox.Show("You need to enter a description of the feature before the request can be submitted.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			};
		}
	}
}

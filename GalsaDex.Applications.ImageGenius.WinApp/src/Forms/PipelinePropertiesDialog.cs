/*
 * Copies a pipeline's name and description into two text boxes when the dialog is built. The
 * edited text comes back through two read-only properties. Both buttons close the form through
 * their DialogResult, with no checks.
 */
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
	/// <summary>
	/// Edits a pipeline's name and description; the caller applies them on OK.
	/// </summary>
	public class PipelinePropertiesDialog : Form
	{
		private TextBox _name = new TextBox { Name = "_name", Location = new Point(96, 12), Size = new Size(280, 20) };
		/// <summary>
		/// Multiline with a vertical scroll bar, so a long description keeps its line breaks and
		/// can be scrolled.
		/// </summary>
		private TextBox _description = new TextBox { Name = "_description", Location = new Point(96, 40), Size = new Size(280, 96), Multiline = true, ScrollBars = ScrollBars.Vertical };
		private Button _ok = new Button { Name = "_ok", Text = "OK", Location = new Point(220, 148), DialogResult = DialogResult.OK };
		private Button _cancel = new Button { Name = "_cancel", Text = "Cancel", Location = new Point(301, 148), DialogResult = DialogResult.Cancel };

		public PipelinePropertiesDialog(IPipeline pipeline)
		{
			Text = "Pipeline Properties";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(388, 182);
			Controls.AddRange(new Control[] { new Label { Text = "Name:", Location = new Point(12, 15), AutoSize = true }, _name,
				new Label { Text = "Description:", Location = new Point(12, 43), AutoSize = true }, _description, _ok, _cancel });
			AcceptButton = _ok;
			CancelButton = _cancel;
			_name.Text = pipeline.Name;
			_description.Text = pipeline.Description;
		}

		/// <summary>
		/// Returns the text as typed, which may be empty; nothing here trims or checks it.
		/// </summary>
		public string PipelineName
		{
			get { return _name.Text; }
		}

		public string PipelineDescription
		{
			get { return _description.Text; }
		}
	}
}

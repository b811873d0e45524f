using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalsaDex.Framework.Imaging.IO;

namespace GalsaDex.Framework.Controls.Forms
{
	/// <summary>
	/// Shows the result of a preview run: the image as it would be saved, where it would go and
	/// which file it was made from, or the errors the run gave.
	/// </summary>
	public class PreviewResultsDialog : Form
	{
		private PictureBox _preview;
		private Label _details;
		private TextBox _errors;
		private Button _close;
		private string _previewPath;
		private string _outputPath;
		private string _filePreviewed;

		public PreviewResultsDialog(int errorCount, string errors)
		{
			Text = "Preview";
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(560, 480);
			_details = new Label { Name = "_details", Dock = DockStyle.Top, Height = 48 };
			_errors = new TextBox { Name = "_errors", Dock = DockStyle.Top, Height = 80, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = errors, Visible = errorCount > 0 };
			_preview = new PictureBox { Name = "_preview", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
			_close = new Button { Name = "_close", Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			Controls.Add(_preview);
			Controls.Add(_errors);
			Controls.Add(_details);
			Controls.Add(_close);
			AcceptButton = _close;
			Load += delegate { ShowPreview(errorCount); };
		}

		/// <summary>
		/// The file the preview run saved.
		/// </summary>
		public string PreviewPath
		{
			get { return _previewPath; }
			set { _previewPath = value; }
		}

		/// <summary>
		/// Where the real run would save the image.
		/// </summary>
		public string OutputPath
		{
			get { return _outputPath; }
			set { _outputPath = value; }
		}

		public string FilePreviewed
		{
			get { return _filePreviewed; }
			set { _filePreviewed = value; }
		}

		private void ShowPreview(int errorCount)
		{
			_details.Text = "Image: " + _filePreviewed + Environment.NewLine + "Would be saved as: " + _outputPath
				+ (errorCount > 0 ? Environment.NewLine + errorCount + " error(s):" : "");
			if (_previewPath != null && File.Exists(_previewPath))
			{
				using (ImageReader reader = new ImageReader())
					_preview.Image = reader.Read(_previewPath);
			}
		}
	}
}

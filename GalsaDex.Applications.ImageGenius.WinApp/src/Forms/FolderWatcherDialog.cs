/*
 * Edits one folder watcher's settings through a column of labelled fields. The caller sets and
 * reads them as properties around ShowDialog. Two browse buttons fill the folder and pipeline
 * paths, and the Any file box greys out the format box. OK closes the form only after it finds
 * both paths on disk. Nothing is applied to a watcher here.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
	/// <summary>
	/// A folder watcher's settings: the folder to watch, the pipeline run on new images, how long
	/// the folder must be quiet before they are processed and how often it is looked at. OK needs
	/// an existing folder and pipeline file.
	/// </summary>
	public class FolderWatcherDialog : Form
	{
		private IImageGeniusApplication _application;
		private TextBox _name = new TextBox { Name = "_name", Location = new Point(150, 12), Size = new Size(300, 20) };
		private TextBox _folderPath = new TextBox { Name = "_folderPath", Location = new Point(150, 40), Size = new Size(270, 20) };
		private Button _browseFolder = new Button { Name = "_browseFolder", Text = "...", Location = new Point(424, 39), Size = new Size(26, 22) };
		private TextBox _pipelineFilePath = new TextBox { Name = "_pipelineFilePath", Location = new Point(150, 68), Size = new Size(270, 20) };
		private Button _browsePipeline = new Button { Name = "_browsePipeline", Text = "...", Location = new Point(424, 67), Size = new Size(26, 22) };
		/// <summary>
		/// Limited to 0 through 86400 seconds and starting at 10. A value of 0 lets a watcher start
		/// a batch as soon as a file is seen.
		/// </summary>
		private NumericUpDown _inactiveSeconds = new NumericUpDown { Name = "_inactiveSeconds", Location = new Point(150, 96), Maximum = 86400, Value = 10 };
		/// <summary>
		/// The minimum of 1 keeps the polling interval above zero; 5 seconds becomes a 5000 ms
		/// search interval in the watcher.
		/// </summary>
		private NumericUpDown _pollingSeconds = new NumericUpDown { Name = "_pollingSeconds", Location = new Point(150, 124), Minimum = 1, Maximum = 86400, Value = 5 };
		/// <summary>
		/// Starts as "*.jpg"; the watcher uses this text as its search pattern unless Any file is
		/// ticked.
		/// </summary>
		private TextBox _formats = new TextBox { Name = "_formats", Location = new Point(150, 152), Size = new Size(120, 20), Text = "*.jpg" };
		private CheckBox _anyFile = new CheckBox { Name = "_anyFile", Text = "Any file", Location = new Point(280, 151) };
		private CheckBox _writeLogFile = new CheckBox { Name = "_writeLogFile", Text = "Write a log file in the watched folder", Location = new Point(150, 178), Size = new Size(300, 22) };
		private Button _ok = new Button { Name = "_ok", Text = "OK", Location = new Point(294, 214) };
		private Button _cancel = new Button { Name = "_cancel", Text = "Cancel", Location = new Point(375, 214), DialogResult = DialogResult.Cancel };

		public FolderWatcherDialog(IImageGeniusApplication application)
		{
			_application = application;
			Text = "Folder Watcher";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(462, 248);
			// Label i sits at y = 15 + 28i, level with the field it names. For example, the fourth
			// label, "Seconds inactive first:", lands at 99, beside _inactiveSeconds at 96.
			string[] labels = { "Name:", "Folder to watch:", "Pipeline file:", "Seconds inactive first:", "Polling interval (s):", "Files to process:" };
			for (int i = 0; i < labels.Length; i++)
				Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + 28 * i), AutoSize = true });
			Controls.AddRange(new Control[] { _name, _folderPath, _browseFolder, _pipelineFilePath, _browsePipeline, _inactiveSeconds, _pollingSeconds, _formats, _anyFile, _writeLogFile, _ok, _cancel });
			AcceptButton = _ok;
			CancelButton = _cancel;
			// This only disables the box. Its text is kept and is still returned by
			// FormatsToMonitor.
			_anyFile.CheckedChanged += delegate { _formats.Enabled = !_anyFile.Checked; };
			_browseFolder.Click += delegate { BrowseFolder(); };
			_browsePipeline.Click += delegate { BrowsePipeline(); };
			_ok.Click += delegate { Accept(); };
		}

		public string FolderWatcherName { get { return _name.Text; } set { _name.Text = value; } }
		public string FolderPath { get { return _folderPath.Text; } set { _folderPath.Text = value; } }
		public string PipelineFilePath { get { return _pipelineFilePath.Text; } set { _pipelineFilePath.Text = value; } }
		/// <summary>
		/// NumericUpDown holds a decimal, which is cast to int here. Setting a value outside the
		/// control's range throws ArgumentOutOfRangeException.
		/// </summary>
		public int InactiveSecondsBeforeProcessingStarts { get { return (int)_inactiveSeconds.Value; } set { _inactiveSeconds.Value = value; } }
		public int PollingIntervalSeconds { get { return (int)_pollingSeconds.Value; } set { _pollingSeconds.Value = value; } }
		public string FormatsToMonitor { get { return _formats.Text; } set { _formats.Text = value; } }
		public bool WriteLogFile { get { return _writeLogFile.Checked; } set { _writeLogFile.Checked = value; } }
		public bool AnyFile { get { return _anyFile.Checked; } set { _anyFile.Checked = value; } }

		private void BrowseFolder()
		{
			// Opens at the folder already typed, and changes the box only when the user confirms.
			using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = _folderPath.Text })
				if (dialog.ShowDialog(this) == DialogResult.OK)
					_folderPath.Text = dialog.SelectedPath;
		}

		private void BrowsePipeline()
		{
			// Starts in the folder the settings give for saved pipelines.
			using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Image Genius Pipeline Files (*.igpf)|*.igpf", InitialDirectory = _application.Settings.PipelineSaveFolderPath })
				if (dialog.ShowDialog(this) == DialogResult.OK)
					_pipelineFilePath.Text = dialog.FileName;
		}

		private void Accept()
		{
			// The checks run in order, so with both paths wrong only the folder message shows.
			// Either failure leaves the dialog open.
			if (!Directory.Exists(_folderPath.Text))
				MessageBox.Show(this, "Choose a folder that exists to watch.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else if (!File.Exists(_pipelineFilePath.Text))
				MessageBox.Show(this, "Choose the pipeline file that processes the images.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else
				DialogResult = DialogResult.OK;
		}
	}
}

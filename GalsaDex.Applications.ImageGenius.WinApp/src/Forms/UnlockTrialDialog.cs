/*
 * Lets the user pick a licence file and installs it through the application. Install first has the
 * application load the chosen file, which on success also puts it in full mode. Only after that is
 * the file copied over the fixed licence path and the dialog closed with OK. A file that is
 * missing or that fails to load leaves the licence path untouched.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
	/// <summary>
	/// Installs the licence file the user picks: the application checks it against its public key
	/// and only a file that verifies is copied to the licence path, which is read at start-up.
	/// </summary>
	public class UnlockTrialDialog : Form
	{
		private IImageGeniusApplication _application;
		private string _licenceFilePath;
		private TextBox _filePath = new TextBox { Name = "_filePath", Location = new Point(12, 56), Size = new Size(330, 20) };
		private Button _browse = new Button { Name = "_browse", Text = "...", Location = new Point(346, 55), Size = new Size(26, 22) };
		private Button _ok = new Button { Name = "_ok", Text = "Install", Location = new Point(216, 92) };
		private Button _cancel = new Button { Name = "_cancel", Text = "Cancel", Location = new Point(297, 92), DialogResult = DialogResult.Cancel };

		public UnlockTrialDialog(IImageGeniusApplication application, string licenceFilePath)
		{
			_application = application;
			_licenceFilePath = licenceFilePath;
			Text = "Install Licence";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(384, 126);
			Controls.AddRange(new Control[] { new Label { Text = "Choose the licence file (.pdlf) you received when you bought the program.", Location = new Point(12, 12), Size = new Size(360, 36) },
				_filePath, _browse, _ok, _cancel });
			AcceptButton = _ok;
			CancelButton = _cancel;
			_browse.Click += delegate { Browse(); };
			_ok.Click += delegate { Install(); };
		}

		private void Browse()
		{
			using (OpenFileDialog dialog = new OpenFileDialog { Title = "Select your licence file", Filter = "Licence Files (*.pdlf)|*.pdlf|All Files (*.*)|*.*" })
				if (dialog.ShowDialog(this) == DialogResult.OK)
					_filePath.Text = dialog.FileName;
		}

		private void Install()
		{
			// File.Exists short-circuits, so a missing path never reaches LoadLicenceFile.
			if (!File.Exists(_filePath.Text) || !_application.LoadLicenceFile(_filePath.Text))
			{
				MessageBox.Show(this, "That is not a valid licence file for this program.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Comparing full paths skips the copy when the user picked the installed file itself,
			// because File.Copy onto the same file throws.
			if (Path.GetFullPath(_filePath.Text) != Path.GetFullPath(_licenceFilePath))
				File.Copy(_filePath.Text, _licenceFilePath, true);
			// LicenceInformation was set by the successful LoadLicenceFile above, so it is not
			// null here.
			MessageBox.Show(this, "Thank you, the program is registered to " + _application.LicenceInformation.LicencedTo + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			DialogResult = DialogResult.OK;
		}
	}
}

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Licencing;

namespace GalsaDex.Framework.Controls.Forms
{
	/// <summary>
	/// Tells the user the program is running as a trial. The user can go on with the trial, or
	/// pick a licence file: one that LicencingUtils accepts for the program's public key is copied
	/// to Licence.pdlf beside the program, where it is read at start-up, becomes LicenceInfo and
	/// the dialog closes with OK.
	/// </summary>
	public class TrialDialog : Form
	{
		private string _publicKey;
		private LicenceInformation _licenceInfo = null;
		private Label _message = new Label { Name = "_message", Location = new Point(12, 12), Size = new Size(360, 48) };
		private Button _enterLicence = new Button { Name = "_enterLicence", Text = "Enter Licence...", Location = new Point(12, 72), Size = new Size(110, 23) };
		private Button _continue = new Button { Name = "_continue", Text = "Continue Trial", Location = new Point(262, 72), Size = new Size(110, 23), DialogResult = DialogResult.OK };

		public TrialDialog(string publicKey)
		{
			_publicKey = publicKey;
			Text = "Trial Version";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(384, 107);
			_message.Text = "This is a trial version. To register, enter the licence file you received when you bought the program.";
			Controls.AddRange(new Control[] { _message, _enterLicence, _continue });
			CancelButton = _continue;
			_enterLicence.Click += delegate { EnterLicence(); };
		}

		public TrialDialog(string publicKey, int daysLeft) : this(publicKey)
		{
			_message.Text = daysLeft > 0
				? "This is a trial version, with " + daysLeft + " day(s) of the trial left. To register, enter the licence file you received when you bought the program."
				: "The trial has ended. To go on using the program, enter the licence file you received when you bought it.";
		}

		/// <summary>
		/// The licence the user entered, or null while running as a trial.
		/// </summary>
		public LicenceInformation LicenceInfo
		{
			get { return _licenceInfo; }
		}

		private void EnterLicence()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = "Select your licence file";
				dialog.Filter = "Licence Files (*.pdlf)|*.pdlf|All Files (*.*)|*.*";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				_licenceInfo = LicencingUtils.ReadLicenceFile(dialog.FileName, _publicKey);
				string licenceFile = Path.Combine(Application.StartupPath, "Licence.pdlf");
				if (_licenceInfo != null && Path.GetFullPath(dialog.FileName) != licenceFile)
					File.Copy(dialog.FileName, licenceFile, true);
			}
			if (_licenceInfo == null)
			{
				MessageBox.Show(this, "That is not a valid licence file for this program.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			MessageBox.Show(this, "Thank you, the program is registered to " + _licenceInfo.LicencedTo + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			DialogResult = DialogResult.OK;
		}
	}
}

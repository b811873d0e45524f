/*
 * Builds a fixed About box from the edition, the assembly's version and the running mode, all read
 * once in the constructor. OK, Enter or Escape closes it.
 */
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
	/// <summary>
	/// The program's name, version and edition, and whom it is licensed to or that it is a trial.
	/// </summary>
	public class AboutDialog : Form
	{
		private Label _details = new Label { Name = "_details", Location = new Point(12, 12), Size = new Size(320, 90) };
		private Button _ok = new Button { Name = "_ok", Text = "OK", Location = new Point(257, 110), DialogResult = DialogResult.OK };

		public AboutDialog(IImageGeniusApplication application)
		{
			Text = "About " + application.Edition.Name;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(344, 145);
			Controls.AddRange(new Control[] { _details, _ok });
			AcceptButton = CancelButton = _ok;
			string licence;
			// Trial mode shows the days left as TrialPeriodDays minus TotalInstalledDays, for
			// example 30 - 12 = 18. When LicenceInformation is set, the holder is shown. Any other
			// case gives an empty line.
			if (application.RunningMode == RunningMode.Trial)
				licence = string.Format("Trial version ({0} days remaining)", application.TrialPeriodDays - application.TotalInstalledDays);
			else if (application.RunningMode == RunningMode.LicenceExpired)
				licence = "Trial expired";
			else if (application.LicenceInformation != null)
				licence = "Licensed to " + application.LicenceInformation.LicencedTo;
			else
				licence = "";
			// The version comes from the assembly's metadata, not from Edition.
			_details.Text = application.Edition.Name + "\nVersion " + typeof(AboutDialog).Assembly.GetName().Version + "\n\nEdition: " + application.Edition.Name + "\n" + licence;
		}
	}
}

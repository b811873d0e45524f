/*
 * Runs the update check as a dialog. When the form loads, a background thread asks the web service
 * for the latest version and posts the result back to the UI thread. A differing version is stored
 * in _latest, and the Download button appears. Download fetches the file into the temp folder with
 * WebClient. On success it records the path and closes the dialog with OK; on failure it shows the
 * error and allows another try.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Network;
using GalsaDex.Framework.galsadex.com;

namespace GalsaDex.Framework.Common.Deployment
{
	/// <summary>
	/// Asks the web service for the latest version of the product and, when it differs from the
	/// running one, downloads it on request. The file downloaded is LocalUpgradeFilePath, and the
	/// dialog then closes with OK.
	/// </summary>
	public class LatestVersionDialog : Form
	{
		private string _productCode;
		/// <summary>
		/// Stays null unless a download completes without an error.
		/// </summary>
		private string _localUpgradeFilePath = null;
		/// <summary>
		/// Set only when the service reports a version other than the one running; Download relies
		/// on it being set.
		/// </summary>
		private LatestVersionInfo _latest = null;
		private Label _status = new Label { Name = "_status", Location = new Point(12, 12), Size = new Size(360, 48) };
		private ProgressBar _progress = new ProgressBar { Name = "_progress", Location = new Point(12, 64), Size = new Size(360, 16), Visible = false };
		private Button _download = new Button { Name = "_download", Text = "Download", Location = new Point(216, 90), Visible = false };
		private Button _close = new Button { Name = "_close", Text = "Close", Location = new Point(297, 90), DialogResult = DialogResult.Cancel };

		public LatestVersionDialog(string productCode)
		{
			_productCode = productCode;
			Text = "Check For Updates";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(384, 124);
			Controls.AddRange(new Control[] { _status, _progress, _download, _close });
			CancelButton = _close;
			_download.Click += delegate { Download(); };
			// The check starts when the form loads, so the window handle that BeginInvoke needs
			// already exists.
			Load += delegate { Check(); };
		}

		/// <summary>
		/// The file downloaded, once the dialog has closed with OK.
		/// </summary>
		public string LocalUpgradeFilePath
		{
			get { return _localUpgradeFilePath; }
		}

		private void Check()
		{
			_status.Text = "Checking for updates...";
			// The web call runs off the UI thread so the dialog stays responsive while it waits.
			Thread thread = new Thread(delegate ()
			{
				string message;
				LatestVersionInfo latest = null;
				try
				{
					latest = new WebServices().GetLatestVersionInfo(_productCode);
					// Plain string comparison: a null answer or an identical version string means
					// up to date, and any other string, lower or higher, is offered.
					message = latest == null || latest.VersionNumber == Application.ProductVersion
						? "You have the latest version (" + Application.ProductVersion + ")."
						: "Version " + latest.VersionNumber + " is available. You have version " + Application.ProductVersion + ".";
				}
				catch (Exception ex)
				{
					// Every exception becomes a status message, and latest stays null, so no
					// download is offered.
					message = "Unable to check for updates: " + ex.Message;
				}
				// The controls may only be touched on the thread that created them, so the result
				// is marshalled back with BeginInvoke.
				BeginInvoke((MethodInvoker)delegate { Checked(latest, message); });
			});
			// A background thread does not keep the process alive if the dialog closes during the
			// check.
			thread.IsBackground = true;
			thread.Start();
		}

		private void Checked(LatestVersionInfo latest, string message)
		{
			_status.Text = message;
			if (latest != null && latest.VersionNumber != Application.ProductVersion)
			{
				_latest = latest;
				_download.Visible = true;
			}
		}

		private void Download()
		{
			_download.Enabled = false;
			_progress.Visible = true;
			// Saved under the service's file name in the temp folder; an existing file of that
			// name is replaced.
			string filePath = Path.Combine(Path.GetTempPath(), _latest.FileName);
			WebClient client = new WebClient();
			// WebClient raises these events through the context it was started on, so updating the
			// controls here runs on the UI thread.
			client.DownloadProgressChanged += delegate (object s, DownloadProgressChangedEventArgs e) { _progress.Value = e.ProgressPercentage; };
			client.DownloadFileCompleted += delegate (object s, AsyncCompletedEventArgs e)
			{
				client.Dispose();
				if (e.Error != null)
				{
					_status.Text = "Unable to download the update: " + e.Error.Message;
					// Re-enabled so the user can try the download again.
					_download.Enabled = true;
					return;
				}
				_localUpgradeFilePath = filePath;
				// Setting DialogResult on a modal form closes it with OK.
				DialogResult = DialogResult.OK;
			};
			_status.Text = "Downloading version " + _latest.VersionNumber + "...";
			client.DownloadFileAsync(new Uri(_latest.DownloadUrl), filePath);
		}
	}
}

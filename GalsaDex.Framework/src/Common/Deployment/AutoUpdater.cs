/*
 * Checks for a newer release of the product named by the code given at construction. It can do
 * this through a modal dialog that returns a local upgrade file path. It can also do it silently
 * on a background thread that calls the web service and raises LatestVersionInfoReceived on that
 * worker thread, not the UI thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using GalsaDex.Framework.Common.Network;

namespace GalsaDex.Framework.Common.Deployment
{
    public class AutoUpdater
    {
        public event LatestVersionInfoReceivedEventHandler LatestVersionInfoReceived;
        private string _productCode;
        protected void OnLatestVersionInfoReceived(galsadex.com.LatestVersionInfo versionInfo)
        {
            if (LatestVersionInfoReceived != null)
                this.LatestVersionInfoReceived(this, new LatestVersionInfoReceivedEventArgs(versionInfo));
        }
        public AutoUpdater(string productCode)
        {
            _productCode = productCode;
        }
        public string CheckForUpdatesWithUI()
        {
            LatestVersionDialog dlg = new LatestVersionDialog(_productCode);
            // Only an OK result yields the dialog's upgrade file path; any other result returns
            // null.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                return dlg.LocalUpgradeFilePath;
            }
            else
                return null;
        }

        public void CheckForUpdatesNoUI()
        {
            Thread thread = new Thread(CheckForUpdatesThread);
            thread.Name = "Checking for updates thread";
            thread.IsBackground = true;
            thread.Start();
        }
        private void CheckForUpdatesThread()
        {
            // Any failure in the service call is caught and dropped, so subscribers get no event
            // at all when the check fails.
            try
            {
                WebServices svr = new WebServices();
                galsadex.com.LatestVersionInfo info = svr.GetLatestVersionInfo(_productCode);
                OnLatestVersionInfoReceived(info);
            }
            catch (Exception)
            {
            }
        }
    }
}

/*
 * Event data holding one LatestVersionInfo. The value is fixed by the constructor and can only be
 * read back; any value is accepted, null included.
 */
using System;
using GalsaDex.Framework.galsadex.com;

namespace GalsaDex.Framework.Common.Deployment
{
    /// <summary>
    /// The latest version the web service names.
    /// </summary>
    public class LatestVersionInfoReceivedEventArgs : EventArgs
    {
        private LatestVersionInfo _latestVersionInfo;

        public LatestVersionInfoReceivedEventArgs(LatestVersionInfo latestVersionInfo)
        {
            _latestVersionInfo = latestVersionInfo;
        }

        public LatestVersionInfo LatestVersionInfo
        {
            get { return _latestVersionInfo; }
        }
    }
}

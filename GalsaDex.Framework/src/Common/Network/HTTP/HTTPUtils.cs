using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Web;

namespace GalsaDex.Framework.Common.Network.HTTP
{
    /// <summary>
    /// HTTP Protocol Utilities
    /// </summary>
    public abstract class HTTPUtils
    {
        /// <summary>
        /// Url Encode the specified text.
        /// </summary>
        /// <param name="text">Text to encode.</param>
        /// <returns>String with only valid URL characters.</returns>
        /// <remarks>This method translates spaces into '_' which would otherwise display as '%20' in the resulting URL.</remarks>
        public static string UrlEncode(string text)
        {
            // Spaces become underscores before encoding, so they never reach the encoder and no
            // '+' appears for them. A null text throws here.
            text = text.Replace(" ", "_");
            return HttpUtility.UrlEncode(text);
        } // UrlEncode

        /// <summary>
        /// Open the specified URL in the default web browser for the system.
        /// </summary>
        /// <param name="url">URL to view.</param>
        public static void GoToUrl(string url)
        {
            try
            {
                // Failures are reported to the user in a message box rather than rethrown, so
                // callers never see an exception from this call.
                Process.Start(url);
            }
            catch (Exception exception)
            {
                MessageBox.Show(string.Format("Unable to display website url '{0}' because: {1}.", url, exception.Message));
            }
        } // GoToUrl

        /// <summary>
        /// Make sure that the URL 'starts' and 'ends' as it should, i.e. has a protocol e.g http:// and ends with a '/'.
        /// </summary>
        /// <param name="url">URL to manipulate.</param>
        /// <returns>Safe URL.</returns>
        public static string SafeUrl(string url)
        {
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
                url = "http://" + url;
            }

            if (!url.EndsWith("/"))
            {
                url += "/";
            }

            return url;
        } // SafeUrl
    } // HTTPUtils
} // GalsaDex.Framework.Common.Network.HTTP namespace

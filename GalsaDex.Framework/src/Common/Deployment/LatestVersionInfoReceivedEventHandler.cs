/*
 * Delegate signature for handlers of the latest-version-info-received event, taking the sender and
 * its event arguments.
 */
namespace GalsaDex.Framework.Common.Deployment
{
    public delegate void LatestVersionInfoReceivedEventHandler(object sender, LatestVersionInfoReceivedEventArgs e);
}

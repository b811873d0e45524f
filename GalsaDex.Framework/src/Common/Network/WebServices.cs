/*
 * Wraps calls to the Service class. Each call creates a Service, makes one request and disposes
 * the object at the end of the using block, so no state is kept between calls.
 */
using GalsaDex.Framework.galsadex.com;

namespace GalsaDex.Framework.Common.Network
{
	/// <summary>
	/// The calls the programs make on the maker's web service.
	/// </summary>
	public class WebServices
	{
		public LatestVersionInfo GetLatestVersionInfo(string productCode)
		{
			using (Service service = new Service())
				return service.GetLatestVersionInfo(productCode);
		}

		/// <summary>
		/// Returns the service's own answer. Any exception from the call reaches the caller.
		/// </summary>
		public bool SubmitErrorReport(string productCode, string productVersion, string errorMessage, string errorDetails, string userComments, string userEmail)
		{
			using (Service service = new Service())
				return service.SubmitErrorReport(productCode, productVersion, errorMessage, errorDetails, userComments, userEmail);
		}
	}
}

/*
 * Decides which settings categories to show or hide for a WebsiteGalleryLocation value. Choosing a
 * local folder enables the local-folder category and disables the FTP one, and choosing a remote
 * FTP folder does the reverse. Category names go through GlobalizationUtils.GetText, so they are
 * returned in the same translated form as the labels they are matched against. The property-level
 * methods always return null.
 */
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	public class WebsiteGalleryLocationDependency : IPropertyDependency
	{
		private GlobalizationUtils _gu = new GlobalizationUtils();


		public WebsiteGalleryLocationDependency()
		{
		}

		public string[] GetCategoriesToEnable(object propertyValue)
		{
			// GetType is called without a null check, so a null value throws
			// NullReferenceException. A value of any other type, or any other enum member, falls
			// through to null.
			if(propertyValue.GetType() == typeof(WebsiteGalleryLocation))
			{
				WebsiteGalleryLocation websiteGalleryLocation = (WebsiteGalleryLocation)propertyValue;

				if(websiteGalleryLocation == WebsiteGalleryLocation.LocalFolder)
				{
					return(new string[]{_gu.GetText("Local Folder Settings")});
				}
				else if(websiteGalleryLocation == WebsiteGalleryLocation.RemoteFTPFolder)
				{
					return(new string[]{_gu.GetText("FTP Settings")});
				}
			}

			// Null means no category is to be enabled.
			return(null);
		}

		public string[] GetCategoriesToDisable(object propertyValue)
		{
			if(propertyValue.GetType() == typeof(WebsiteGalleryLocation))
			{
				WebsiteGalleryLocation websiteGalleryLocation = (WebsiteGalleryLocation)propertyValue;

				if(websiteGalleryLocation == WebsiteGalleryLocation.LocalFolder)
				{
					return(new string[]{_gu.GetText("FTP Settings")});
				}
				else if(websiteGalleryLocation == WebsiteGalleryLocation.RemoteFTPFolder)
				{
					return(new string[]{_gu.GetText("Local Folder Settings")});
				}
			}

			return(null);
		}

		public string[] GetPropertiesToEnable(object propertyValue)
		{
			return(null);
		}

		public string[] GetPropertiesToDisable(object propertyValue)
		{
			return(null);
		}
	}
}

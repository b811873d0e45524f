/*
 * Tells the property UI which categories to switch on or off when a PhotoMosaicMode property
 * changes: "Library Settings" is enabled only for UseLibraryImages and disabled for every other
 * mode.
 */
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	/// <summary>
	/// Summary description for PhotoMosaicMode.
	/// </summary>
	public class PhotoMosaicModeDependency : IPropertyDependency
	{
		GlobalizationUtils _gu = new GlobalizationUtils();

		public PhotoMosaicModeDependency()
		{
		}

		public string[] GetCategoriesToEnable(object propertyValue)
		{
			
			// A null value throws NullReferenceException on GetType; a value of any other type
			// yields null, meaning no change.
			if (propertyValue.GetType() == typeof(PhotoMosaicMode))
			{
				PhotoMosaicMode value = (PhotoMosaicMode)propertyValue;
				if (value == PhotoMosaicMode.UseLibraryImages)
				{
					// The category name is passed through GetText, so the localized text is what
					// gets returned.
					string [] categories = new string[1] {_gu.GetText("Library Settings")};
					return categories;
				}
			}
			
			return null;
		}
		public string[] GetCategoriesToDisable(object propertyValue)
		{
			
			if (propertyValue.GetType() == typeof(PhotoMosaicMode))
			{
				PhotoMosaicMode value = (PhotoMosaicMode)propertyValue;
				if (value != PhotoMosaicMode.UseLibraryImages)
				{
					string [] categories = new string[1] {_gu.GetText("Library Settings")};
					return categories;
				}
			}
			return null;
		}



		public string[] GetPropertiesToEnable(object propertyValue)
		{
			// This mode toggles no individual properties.
			return null;
		}
		public string[] GetPropertiesToDisable(object propertyValue)
		{
			return null;
		}
	}
}

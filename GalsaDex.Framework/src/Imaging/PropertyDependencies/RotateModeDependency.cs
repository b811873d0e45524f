/*
 * Enables the "Manual Settings" category only while a RotateMode property is Manual and disables
 * it for any other mode. For any RotateMode value, exactly one of the two category methods returns
 * the category.
 */
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	/// <summary>
	/// Summary description for RotateModeDependency.
	/// </summary>
	public class RotateModeDependency : IPropertyDependency
	{
		GlobalizationUtils _gu = new GlobalizationUtils();

		public RotateModeDependency()
		{
		}

		public string[] GetCategoriesToEnable(object propertyValue)
		{
			
			// Values of another type return null from both category methods; a null value throws
			// on GetType.
			if (propertyValue.GetType() == typeof(RotateMode))
			{
				RotateMode value = (RotateMode)propertyValue;
				if (value == RotateMode.Manual)
				{
					string [] categories = new string[1] {_gu.GetText("Manual Settings")};
					return categories;
				}
			}
			
			return null;
		}
		public string[] GetCategoriesToDisable(object propertyValue)
		{
			
			if (propertyValue.GetType() == typeof(RotateMode))
			{
				RotateMode value = (RotateMode)propertyValue;
				if (value != RotateMode.Manual)
				{
					string [] categories = new string[1] {_gu.GetText("Manual Settings")};
					return categories;
				}
			}
			return null;
		}



		public string[] GetPropertiesToEnable(object propertyValue)
		{
			// Only whole categories are toggled; no individual property is named.
			return null;
		}
		public string[] GetPropertiesToDisable(object propertyValue)
		{
			return null;
		}
	}
}

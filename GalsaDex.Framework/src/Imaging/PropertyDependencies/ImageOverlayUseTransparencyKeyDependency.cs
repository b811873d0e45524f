/*
 * Turns the "Transparency Settings" category on or off from a Boolean property. True enables the
 * category, false disables it, and the name is passed through GetText each time. A value that is
 * not a Boolean gives null from both category methods, and both property-level methods always
 * return null.
 */
using System;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.Globalization;


namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	public class ImageOverlayUseTransparencyKeyDependency : IPropertyDependency
	{
		GlobalizationUtils _gu = new GlobalizationUtils();
		public ImageOverlayUseTransparencyKeyDependency()
		{
		}

		#region IPropertyDependency Members

		public string[] GetCategoriesToEnable(object propertyValue)
		{
			// The boxed value must be exactly a Boolean; a null propertyValue throws at GetType.
			if(propertyValue.GetType() == typeof(System.Boolean))
			{
				bool showAdvanced = (bool)propertyValue;
				if(showAdvanced == true)
				{
					string[] s = new string[1];
					s[0] = this._gu.GetText("Transparency Settings");
					return s;
				}
			}
			return null;
		}

		public string[] GetCategoriesToDisable(object propertyValue)
		{
			if(propertyValue.GetType() == typeof(System.Boolean))
			{
				bool showAdvanced = (bool)propertyValue;
				// This is the complement of GetCategoriesToEnable, so for each Boolean value
				// exactly one of the two methods returns the category.
				if(showAdvanced == false)
				{
					string[] s = new string[1];
					s[0] = this._gu.GetText("Transparency Settings");
					return s;
				}
			}
			return null;
		}

		public string[] GetPropertiesToEnable(object propertyValue)
		{
			return null;
		}

		public string[] GetPropertiesToDisable(object propertyValue)
		{
			return null;
		}

		#endregion
	}
}

/*
 * Tells a property editor which settings group to switch on and which to switch off for a
 * BackgroundMode value, using localised category names; it names no single properties.
 */
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	/// <summary>
	/// Switches between the two background groups: Colour enables "Colour Background Settings" and disables "Image Background Settings", and Image does the reverse.
	/// </summary>
	public class BackgroundModeDependency : IPropertyDependency
	{
		/// <summary>
		/// Category names go through GetText, so they match the categories as translated for
		/// display.
		/// </summary>
		GlobalizationUtils _gu = new GlobalizationUtils();

		#region IPropertyDependency Members

		public string[] GetCategoriesToEnable(object propertyValue)
		{
			// A value that is not a BackgroundMode gets null, meaning no change, and propertyValue
			// must not be null because GetType is called on it. Colour yields the colour group
			// here and the image group from GetCategoriesToDisable, so the two methods always name
			// opposite groups.
			if(propertyValue.GetType() == typeof(BackgroundMode))
				return new string[] { _gu.GetText(((BackgroundMode)propertyValue) == BackgroundMode.Colour ? "Colour Background Settings" : "Image Background Settings") };
			return null;
		}

		public string[] GetCategoriesToDisable(object propertyValue)
		{
			if(propertyValue.GetType() == typeof(BackgroundMode))
				return new string[] { _gu.GetText(((BackgroundMode)propertyValue) == BackgroundMode.Colour ? "Image Background Settings" : "Colour Background Settings") };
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

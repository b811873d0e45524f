/*
 * Maps a ResizeType setting value to the category names to enable and disable, passing each name
 * through GetText. Both category methods return null for a value of any other type, and the two
 * property methods always return null.
 */
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	/// <summary>
	/// Switches between the two size groups: Screen enables "Screen Resize Settings" and disables "Print Resize Settings", and Print does the reverse.
	/// </summary>
	public class ResizeTypeDependency : IPropertyDependency
	{
		GlobalizationUtils _gu = new GlobalizationUtils();

		#region IPropertyDependency Members

		public string[] GetCategoriesToEnable(object propertyValue)
		{
			// GetType is called on the value, so it must not be null, and only an exact ResizeType
			// type matches.
			if(propertyValue.GetType() == typeof(ResizeType))
				return new string[] { _gu.GetText(((ResizeType)propertyValue) == ResizeType.Screen ? "Screen Resize Settings" : "Print Resize Settings") };
			// Null here means no category changes for values of other types.
			return null;
		}

		public string[] GetCategoriesToDisable(object propertyValue)
		{
			if(propertyValue.GetType() == typeof(ResizeType))
				return new string[] { _gu.GetText(((ResizeType)propertyValue) == ResizeType.Screen ? "Print Resize Settings" : "Screen Resize Settings") };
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

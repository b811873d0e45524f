/*
 * Maps a ResizeMode value to the property names an editor should enable and disable, working on
 * properties only and never on categories.
 */
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	/// <summary>
	/// A fixed width leaves the heights unused and a fixed height the widths; the background
	/// colour is used only by Best Fit with Padding.
	/// </summary>
	public class ResizeModeDependency : IPropertyDependency
	{
		#region IPropertyDependency Members

		public string[] GetCategoriesToEnable(object propertyValue)
		{
			return null;
		}

		public string[] GetCategoriesToDisable(object propertyValue)
		{
			return null;
		}

		public string[] GetPropertiesToEnable(object propertyValue)
		{
			// A value that is not a ResizeMode gets null, meaning no change; the names are
			// property names and, unlike category names elsewhere, are not translated.
			if(propertyValue.GetType() != typeof(ResizeMode))
				return null;
			ResizeMode mode = (ResizeMode)propertyValue;
			if(mode == ResizeMode.FixedWidth)
				return new string[] { "ScreenWidth", "PrintWidth" };
			if(mode == ResizeMode.FixedHeight)
				return new string[] { "ScreenHeight", "PrintHeight" };
			if(mode == ResizeMode.BestFitAndPad)
				return new string[] { "ScreenWidth", "PrintWidth", "ScreenHeight", "PrintHeight", "BackgroundColour" };
			// Any mode other than the three tested above uses both dimensions but no background
			// colour.
			return new string[] { "ScreenWidth", "PrintWidth", "ScreenHeight", "PrintHeight" };
		}

		public string[] GetPropertiesToDisable(object propertyValue)
		{
			if(propertyValue.GetType() != typeof(ResizeMode))
				return null;
			ResizeMode mode = (ResizeMode)propertyValue;
			if(mode == ResizeMode.FixedWidth)
				return new string[] { "ScreenHeight", "PrintHeight", "BackgroundColour" };
			if(mode == ResizeMode.FixedHeight)
				return new string[] { "ScreenWidth", "PrintWidth", "BackgroundColour" };
			// Best Fit with Padding enables all five names, so there is nothing to disable.
			if(mode == ResizeMode.BestFitAndPad)
				return null;
			// This mirrors the fall-through above: both sizes stay on and only BackgroundColour is
			// switched off.
			return new string[] { "BackgroundColour" };
		}

		#endregion
	}
}

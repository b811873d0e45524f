/*
 * Tells the property editor which setting categories to turn on and off when a BorderMode property
 * changes. Colour enables "Colour Border Settings" and disables "Image Border Settings", and Image
 * does the reverse. Each category name is passed through GlobalizationUtils.GetText before it is
 * returned. Any other BorderMode value, or a value of another type, gives null, and no single
 * properties are ever toggled.
 */
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.Globalization;


namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	public class BorderModeDependency : IPropertyDependency
	{
		GlobalizationUtils _gu = new GlobalizationUtils();
		public BorderModeDependency()
		{
		}

		#region IPropertyDependency Members

		public string[] GetCategoriesToEnable(object propertyValue)
		{
			// This is an exact type test; a null propertyValue throws here, because GetType is
			// called on it.
			if(propertyValue.GetType() == typeof(BorderMode))
			{
				BorderMode bm = (BorderMode)propertyValue;
				if(bm == BorderMode.Colour)
				{
					string[] s = new string[1];
					s[0] = this._gu.GetText("Colour Border Settings");
					return s;
				}
				else if(bm == BorderMode.Image)
				{
					string[] s = new string[1];
					s[0] = this._gu.GetText("Image Border Settings");
					return s;
				}
			}
			return null;
		}

		public string[] GetCategoriesToDisable(object propertyValue)
		{
			// Mirrors GetCategoriesToEnable, so each mode disables the category that the other
			// mode enables.
			if(propertyValue.GetType() == typeof(BorderMode))
			{
				BorderMode bm = (BorderMode)propertyValue;
				if(bm == BorderMode.Colour)
				{
					string[] s = new string[1];
					s[0] = this._gu.GetText("Image Border Settings");
					return s;
				}
				else if(bm == BorderMode.Image)
				{
					string[] s = new string[1];
					s[0] = this._gu.GetText("Colour Border Settings");
					return s;
				}
			}
			return null;
		}

		/// <summary>
		/// Both property-level methods always return null; this dependency only works on whole
		/// categories.
		/// </summary>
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

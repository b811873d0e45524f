using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	/// <summary>
	/// Defines a dependency relationship for the CropMode property in the CropProcessor.
	/// </summary>
	public class CropModeDependency : IPropertyDependency
	{
		#region Member Variables
		private GlobalizationUtils _gu = new GlobalizationUtils();
		#endregion

		#region Constructors
		public CropModeDependency()
		{
		}
		#endregion

		#region IPropertyDependency Members
		/// <summary>
		/// Returns a list of categories that should be enabled based on the value of the property being examined.
		/// </summary>
		/// <param name="propertyValue">The property value as selected by the user.</param>
		public string[] GetCategoriesToEnable(object propertyValue)
		{
			// This compares the exact runtime type, so values of any other type fall through to
			// null. A null propertyValue throws here instead of returning null.
			if (propertyValue.GetType() == typeof(CropMode))
			{
				// The category names go through GlobalizationUtils so they match the translated
				// category headings shown in the property grid.
				CropMode state = (CropMode) propertyValue;

				// The crop mode is 'Crop By Amount'
				if (state == CropMode.CropByAmount)
					return new string[] {_gu.GetText("Crop By Amount")};

				// The crop mode is 'Crop To Size'
				if (state == CropMode.CropToSize)
					return new string[] {_gu.GetText("Crop To Size"), _gu.GetText("Margins and Position")};
			}

			// Null means no categories change. This covers crop modes other than the two handled
			// above.
			return null;
		}

		/// <summary>
		/// Returns a list of categories that should be disabled based on the value of the property being examined.
		/// </summary>
		/// <param name="propertyValue">The property value as selected by the user.</param>
		public string[] GetCategoriesToDisable(object propertyValue)
		{
			// This list is the mirror image of GetCategoriesToEnable: the categories enabled for
			// one mode are exactly those disabled for the other, so both methods must be edited
			// together.
			if (propertyValue.GetType() == typeof(CropMode))
			{
				CropMode state = (CropMode) propertyValue;

				// The crop mode is 'Crop By Amount'
				if (state == CropMode.CropByAmount)
					return new string[] {_gu.GetText("Crop To Size"), _gu.GetText("Margins and Position")};

				// The crop mode is 'Crop To Size'
				if (state == CropMode.CropToSize)
					return new string[] {_gu.GetText("Crop By Amount")};
			}

			return null;
		}

		/// <summary>
		/// Returns a list of individual properties that should be enabled based on the value of the property being examined.
		/// </summary>
		/// <param name="propertyValue">The property value as selected by the user.</param>
		public string[] GetPropertiesToEnable(object propertyValue)
		{
			// Only whole categories are switched by this dependency; no single property is
			// affected.
			return null;
		}

		/// <summary>
		/// Returns a list of individual properties that should be disabled based on the value of the property being examined.
		/// </summary>
		/// <param name="propertyValue">The property value as selected by the user.</param>
		public string[] GetPropertiesToDisable(object propertyValue)
		{
			return null;
		}
		#endregion
	}
}

using System.Data.SqlClient;
using GalsaDex.Framework.Common;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
	/// <summary>
	/// Enables the format settings only when the original format is not kept.
	/// </summary>
	public class SaveImageSimpleOriginalFormatDependency : GalsaDex.Framework.Interfaces.Common.IPropertyDependency
	{
		/// <summary>
		/// Creates a new instance of the <see cref="SaveImageSimpleOriginalFormatDependency"/> class.
		/// </summary>
		public SaveImageSimpleOriginalFormatDependency( )
		{
		}

		/// <summary>
		/// Gets any categories that should be enabled.
		/// </summary>
		/// <param name="propertyValue">The current property value.</param>
		/// <returns></returns>
		public string[] GetCategoriesToEnable( object propertyValue )
		{
			// propertyValue must not be null, because GetType is called on it. A value that is not
			// a bool enables nothing.
			if ( (propertyValue.GetType()) == typeof( bool ) )
			{
				bool value = ( bool )propertyValue;
				if ( !value )
				{
					// For false, these three categories are enabled, and GetCategoriesToDisable
					// lists the same three for true, so the two methods never both return them.
					return new string[ 3 ]{ "Jpeg Settings", "Gif Settings", "Tiff Settings" };
				}
			}
			else
			{
				return null;
			}
			return null;
		}

		/// <summary>
		/// Gets any properties that should be enabled.
		/// </summary>
		/// <param name="propertyValue">The current property value.</param>
		/// <returns></returns>
		public string[] GetPropertiesToEnable( object propertyValue )
		{
			if ( (propertyValue.GetType()) == typeof( bool ) )
			{
				bool value = ( bool )propertyValue;
				if ( !value )
				{
					// CustomFormat follows the same rule: it is enabled for false here and
					// disabled for true in GetPropertiesToDisable.
					return new string[ 1 ]{ "CustomFormat" };
				}
			}
			return null;
		}

		/// <summary>
		/// Gets any categories that should be disabled.
		/// </summary>
		/// <param name="propertyValue">The current property value.</param>
		/// <returns></returns>
		public string[] GetCategoriesToDisable( object propertyValue )
		{
			if ( (propertyValue.GetType()) == typeof( bool ) )
			{
				bool value = ( bool )propertyValue;
				if ( value )
				{
					return new string[ 3 ]{ "Jpeg Settings", "Gif Settings", "Tiff Settings" };
				}
			}
			else
			{
				return null;
			}
			return null;
		}

		/// <summary>
		/// Gets any properties that should be disabled.
		/// </summary>
		/// <param name="propertyValue">The current property value.</param>
		/// <returns></returns>
		public string[] GetPropertiesToDisable( object propertyValue )
		{
			if ( (propertyValue.GetType()) == typeof( bool ) )
			{
				bool value = ( bool )propertyValue;
				if ( value )
				{
					return new string[ 1 ]{ "CustomFormat" };
				}
			}
			return null;
		}
	}
}

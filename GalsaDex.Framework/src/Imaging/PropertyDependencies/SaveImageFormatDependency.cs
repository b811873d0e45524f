/*
 * Tells a property editor which properties to enable or disable when a SaveImageFormat value
 * changes. Custom enables the "CustomFormat" property and Original disables it. Category lists are
 * always null.
 */
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Imaging.Processors;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
    public class SaveImageFormatDependency : IPropertyDependency
    {
        #region Constructor
        public SaveImageFormatDependency()
        {
        }
        #endregion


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
            // The type must match SaveImageFormat exactly. Other types and other enum members
            // return null.
            if (propertyValue.GetType() == typeof(SaveImageFormat))
            {
                switch ((SaveImageFormat)propertyValue)
                {
                    case SaveImageFormat.Custom: return new string[] { "CustomFormat" };
                    case SaveImageFormat.Original: return null;
                }
            }

            return null;
        }
        public string[] GetPropertiesToDisable(object propertyValue)
        {
            // This is the mirror of GetPropertiesToEnable, so "CustomFormat" is enabled by one
            // value and disabled by the other, never both at once.
            if (propertyValue.GetType() == typeof(SaveImageFormat))
            {
                switch ((SaveImageFormat)propertyValue)
                {
                    case SaveImageFormat.Custom: return null;
                    case SaveImageFormat.Original: return new string[] { "CustomFormat" };
                }
            }

            return null;
        }

        #endregion
    }
} 

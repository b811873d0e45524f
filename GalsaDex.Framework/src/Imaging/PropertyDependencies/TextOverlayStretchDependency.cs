/*
 * Tells the property editor whether to show the localised "Stretch Settings" category based on a
 * stretch flag. It enables the category when the value is true and disables it when the value is
 * false. Individual properties are never enabled or disabled. The category name goes through
 * GlobalizationUtils.GetText.
 */
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Framework.Imaging.PropertyDependencies
{
    public class TextOverlayStretchDependency : IPropertyDependency
    {
        private GalsaDex.Framework.Common.Globalization.GlobalizationUtils _gu = new GlobalizationUtils();

        public TextOverlayStretchDependency()
        {
        }

        #region IPropertyDependency Members

        public string[] GetCategoriesToEnable(object propertyValue)
        {
            // propertyValue must not be null because GetType is called on it; a value that is not
            // a bool leads to null.
            if (propertyValue.GetType() == typeof(bool) )
            {
                bool blnUseStretch = (bool)propertyValue;
                if (blnUseStretch)
                {
                    return new string[] { _gu.GetText("Stretch Settings") } ;
                }
            }
                // Null means no category to enable, as for false or for a value that is not a
                // bool.
                return null;
        }

        public string[] GetCategoriesToDisable(object propertyValue)
        {
            if (propertyValue.GetType() == typeof(bool))
            {
                bool blnUseStretch = (bool)propertyValue;
                // The mirror of GetCategoriesToEnable, so for any bool exactly one of the two
                // methods returns the category.
                if (blnUseStretch == false)
                {
                    return new string[] { _gu.GetText("Stretch Settings") };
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

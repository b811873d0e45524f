/*
 * Turns a boolean shadow switch into showing or hiding the shadow settings category: true enables
 * it and false disables it. Each method returns null for the opposite case, and for any value that
 * is not exactly a bool. The property-level methods always return null.
 */
namespace GalsaDex.Framework.Imaging.PropertyDependencies {
    #region Using Directives


    using GalsaDex.Framework.Imaging.Processors;
    using GalsaDex.Framework.Common.Globalization;
    using GalsaDex.Framework.Interfaces.Common;
    #endregion


    public class TextOverlayShadowDependency : IPropertyDependency {
        private GlobalizationUtils _gu = new GlobalizationUtils();

        public TextOverlayShadowDependency() {
        }

        #region IPropertyDependency Members

        /// <summary>
        /// A null propertyValue throws at GetType, so callers must pass a boxed bool here.
        /// </summary>
        public string[] GetCategoriesToEnable(object propertyValue) {
            if (propertyValue.GetType() == typeof(bool)) {
                bool val = (bool)propertyValue;
                if (val) {
                    return new string[] { _gu.GetText("Shadow Settings") };
                }
            }

            return null;
        }

        /// <summary>
        /// For false this returns the same GetText result that GetCategoriesToEnable returns for
        /// true.
        /// </summary>
        public string[] GetCategoriesToDisable(object propertyValue) {
            if (propertyValue.GetType() == typeof(bool)) {
                bool val = (bool)propertyValue;
                if (!val) {
                    return new string[] { _gu.GetText("Shadow Settings") };
                }
            }

            return null;
        }

        public string[] GetPropertiesToEnable(object propertyValue) {
            return null;
        }

        public string[] GetPropertiesToDisable(object propertyValue) {
            return null;
        }

        #endregion
    }
}

/*
 * Maps an EnlargeCanvasMode value to the groups of settings that should be turned on and off, so
 * each enlarge mode shows only its own settings. The enable and disable methods mirror each other:
 * what one returns for a mode, the other returns for the opposite mode. Category names pass
 * through GetText before being returned. The property-level methods return null, so this
 * dependency acts on whole categories only.
 */
namespace GalsaDex.Framework.Imaging.PropertyDependencies {
    #region Using Directives

    using System.Drawing;

    using GalsaDex.Framework.Imaging.Processors;
    using GalsaDex.Framework.Common.Globalization;
    using GalsaDex.Framework.Interfaces.Common;
    #endregion


    public class EnlargeCanvasModeDependency : IPropertyDependency {
        private GlobalizationUtils _gu = new GlobalizationUtils();

        public EnlargeCanvasModeDependency() {
        }

        #region IPropertyDependency Members

        /// <summary>
        /// Returns null when the value is not exactly an EnlargeCanvasMode, or is a mode other than
        /// these two. A null propertyValue throws at GetType.
        /// </summary>
        public string[] GetCategoriesToEnable(object propertyValue) {
            if (propertyValue.GetType() == typeof(EnlargeCanvasMode)) {
                EnlargeCanvasMode val = (EnlargeCanvasMode)propertyValue;
                if (val == EnlargeCanvasMode.EnlargeByAmount) {
                    return new string[] { _gu.GetText("Enlarge By Amount") };
                }
                if (val == EnlargeCanvasMode.EnlargeToSize) {
                    // EnlargeToSize enables two categories, so the EnlargeByAmount branch of
                    // GetCategoriesToDisable must list the same two names to keep the methods
                    // mirrored.
                    return new string[] { _gu.GetText("Enlarge To Size"), _gu.GetText("Margins and Position") };
                }
            }

            return null;
        }

        public string[] GetCategoriesToDisable(object propertyValue) {
            if (propertyValue.GetType() == typeof(EnlargeCanvasMode)) {
                EnlargeCanvasMode val = (EnlargeCanvasMode)propertyValue;
                if (val == EnlargeCanvasMode.EnlargeByAmount) {
                    return new string[] { _gu.GetText("Enlarge To Size"), _gu.GetText("Margins and Position") };
                }
                if (val == EnlargeCanvasMode.EnlargeToSize) {
                    return new string[] { _gu.GetText("Enlarge By Amount") };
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

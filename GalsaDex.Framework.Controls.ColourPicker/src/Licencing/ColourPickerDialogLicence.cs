/*
 * Wraps parsed licence details as a component-model licence whose key is the licensee name. The
 * provider builds it with null details at design time, and then the key is the fixed invalid text.
 */
using System.ComponentModel;

namespace GalsaDex.Framework.Controls.ColourPicker.Licencing
{
    internal class ColourPickerDialogLicence : License
    {
        #region Fields (1)

        private LicenceInformation _licenceInfo;

        #endregion Fields

        #region Constructors (1)

        public ColourPickerDialogLicence(LicenceInformation licenceInfo)
        {
            _licenceInfo = licenceInfo;
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Null details come only from the design-time path or a direct construction with null, so
        /// designers see the fixed text instead of a name.
        /// </summary>
        public override string LicenseKey
        {
            get
            {
                if (_licenceInfo != null)
                {
                    return _licenceInfo.LicencedTo;
                }

                return "Invalid Licence";
            }
        }

        #endregion Properties
        #region Methods (1)

        public override void Dispose()
        {
        }

        #endregion Methods
    }
}

/*
 * Holds the details of one licence: who it is licensed to, a contact email, a registration code,
 * an edition code and a quantity. Each value sits in a private field that is read and written
 * through a matching property. The properties do no validation, conversion or change notification,
 * so whatever a caller assigns is exactly what later readers get back.
 */
namespace GalsaDex.Framework.Common.Licencing
{
    public class LicenceInformation
    {
        #region "Fields"
        private string _email;
        private string _registrationCode;
        private string _licencedTo;
        private string _editionCode;
        /// <summary>
        /// Quantity stays 0 until it is assigned, and every string field stays null rather than
        /// empty, so code that reads these values before they are filled must allow for null.
        /// </summary>
        private int _quantity;
        #endregion
        #region "Constructors"
        #endregion
        #region "Methods"
        #endregion
        #region "Public properties"
        public string LicencedTo
        {
            get { return _licencedTo; }
            set { _licencedTo = value; }
        }
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        public string RegistrationCode
        {
            get { return _registrationCode; }
            set { _registrationCode = value; }
        }
        public string EditionCode
        {
            get { return _editionCode; }
            set { _editionCode = value; }
        }
        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
        #endregion
        #region "Events"
        #endregion
        #region "Event handling"
        #endregion
        #region "Private implementation (methods)"
        #endregion
        #region "Private implementation (properties)"
        #endregion
        #region "Private implementation (fields)"
        #endregion
        #region "Private implementation (events)"
        #endregion
        #region "Private implementation (event handling)"
        #endregion
    }
}

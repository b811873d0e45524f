/*
 * Holds the fields read from a licence file as plain settable properties with no validation. Of
 * these, only LicencedTo is read by the shown licence class, where it becomes the licence key.
 */
namespace GalsaDex.Framework.Controls.ColourPicker.Licencing
{
	internal class LicenceInformation
	{
        private string _email;
        private string _registrationCode;
        private string _licencedTo;
        private string _editionCode;
        private int _quantity;

		public string LicencedTo
		{
			get
			{
				return _licencedTo;
			}
			set
			{
				_licencedTo = value;
			}
		}
		public string Email
		{
			get
			{
				return _email;
			}
			set
			{
				_email = value;
			}
		}
		public string RegistrationCode
		{
			get
			{
				return _registrationCode;
			}
			set
			{
				_registrationCode = value;
			}
		}
		public string EditionCode
		{
			get
			{
				return _editionCode;
			}
			set
			{
				_editionCode = value;
			}
		}
		public int Quantity
		{
			get
			{
				return _quantity;
			}
			set
			{
				_quantity = value;
			}
		}
	}
}

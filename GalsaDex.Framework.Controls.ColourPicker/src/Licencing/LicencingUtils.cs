/*
 * Reads licence details from an XML stream and checks them against an RSA signature with the given
 * public key. ReadLicenceFile takes five fields from the root's child elements, joins them into
 * one string in a fixed order, and passes that string and the signature text to VerifyData. A
 * parse error or a failed check returns null.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace GalsaDex.Framework.Controls.ColourPicker.Licencing
{
	internal class LicencingUtils
	{
		#region methods
		public static LicenceInformation ReadLicenceFile(Stream licenceStream, string publicKey)
		{
			LicenceInformation licenceInformation = null;

			try
			{
				licenceInformation = new LicenceInformation();

				XmlDocument document = new XmlDocument();
				document.XmlResolver = null;
				document.Load(licenceStream);

				// A missing child element makes SelectSingleNode return null, so InnerText throws
				// and the catch returns null.
				licenceInformation.LicencedTo = document.DocumentElement.SelectSingleNode("LicencedTo").InnerText;
				licenceInformation.Email = document.DocumentElement.SelectSingleNode("Email").InnerText;
				licenceInformation.RegistrationCode = document.DocumentElement.SelectSingleNode("RegistrationCode").InnerText;
				licenceInformation.EditionCode = document.DocumentElement.SelectSingleNode("EditionCode").InnerText;
				licenceInformation.Quantity = int.Parse(document.DocumentElement.SelectSingleNode("Quantity").InnerText);
				// The fields are joined with no separator, so "Ann", "a@b", "R1", "E2" and 5 give
				// "Anna@bR1E25"; the signer must build the same string.
				string dataToVerify = String.Format("{0}{1}{2}{3}{4}", licenceInformation.LicencedTo, licenceInformation.Email,
					licenceInformation.RegistrationCode, licenceInformation.EditionCode, licenceInformation.Quantity);
				string signedData = document.DocumentElement.SelectSingleNode("SignedSecurityKey").InnerText;

				if (!VerifyData(dataToVerify, signedData, publicKey))
				{
					licenceInformation = null;
				}
			}
			catch (Exception)
			{
				licenceInformation = null;
			}

			return licenceInformation;
		}

		private static bool VerifyData(string dataToVerify, string signedData, string publicKey)
		{
			bool result = false;
			try
			{
				CspParameters cspParams = new CspParameters();
				// Use the desired store instead of the user specific store.
				cspParams.Flags = CspProviderFlags.UseMachineKeyStore;

				RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(cspParams);
				// publicKey must be RSA key XML; malformed XML throws here and yields false.
				rsa.FromXmlString(publicKey);

				RSAPKCS1SignatureDeformatter rsaDeformatter = new RSAPKCS1SignatureDeformatter(rsa);
				rsaDeformatter.SetHashAlgorithm("SHA1");

				SHA1 sha1 = new SHA1CryptoServiceProvider();

				// The SHA1 hash is taken over UTF-16 bytes from Encoding.Unicode, so the signature
				// only matches data hashed in that encoding.
				byte[] hashedData = sha1.ComputeHash(Encoding.Unicode.GetBytes(dataToVerify));
				byte[] signature = Convert.FromBase64String(signedData);
				if (rsaDeformatter.VerifySignature(hashedData, signature))
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			catch (Exception)
			{
				result = false;
			}

			return result;
		}
		#endregion
	}
}

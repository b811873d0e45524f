/*
 * Reads an XML licence file, joins its fields into one string and checks that string against an
 * RSA signature stored in the same file, using a public key the caller supplies. ReadLicenceFile
 * returns the filled LicenceInformation only when VerifyData accepts the signature. It returns
 * null for an empty path, a missing file, any read or parse error, or a failed check. GenerateKeys
 * makes a key pair as XML strings in the format that VerifyData's FromXmlString reads.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace GalsaDex.Framework.Common.Licencing
{
	public class LicencingUtils
	{
		public static LicenceInformation ReadLicenceFile(string licenceFilePath, string publicKey)
		{
			LicenceInformation li = null;

			if(licenceFilePath != null && licenceFilePath.Length > 0)
			{
				if(File.Exists(licenceFilePath))
				{
					try
					{
						li = new LicenceInformation();

						XmlDocument xmlDocument = new XmlDocument();
						// With no resolver, Load does not fetch external resources such as DTDs
						// that the licence file refers to.
						xmlDocument.XmlResolver = null;
						xmlDocument.Load(licenceFilePath);

						// SelectSingleNode returns null for a missing element, so reading
						// InnerText throws; the catch below turns that into a null result.
						li.LicencedTo = xmlDocument.DocumentElement.SelectSingleNode("LicencedTo").InnerText;
						li.Email = xmlDocument.DocumentElement.SelectSingleNode("Email").InnerText;
						li.RegistrationCode = xmlDocument.DocumentElement.SelectSingleNode("RegistrationCode").InnerText;
						li.EditionCode = xmlDocument.DocumentElement.SelectSingleNode("EditionCode").InnerText;
						// int.Parse throws on text that is not a whole number, which the catch
						// also turns into a null licence.
						li.Quantity = int.Parse(xmlDocument.DocumentElement.SelectSingleNode("Quantity").InnerText);

						// The fields are joined with no separator, in this exact order, with
						// Quantity in default int formatting. The signer must build the identical
						// string, for example "Ann" + "a@x" + "R1" + "E2" + "5" gives
						// "Anna@xR1E25".
						string dataToVerify = string.Format("{0}{1}{2}{3}{4}", li.LicencedTo, li.Email, li.RegistrationCode, li.EditionCode, li.Quantity);
						string signedData = xmlDocument.DocumentElement.SelectSingleNode("SignedSecurityKey").InnerText;

						if(!VerifyData(dataToVerify, signedData, publicKey))
						{
							li = null;
						}
					}
					catch(Exception)
					{
						li = null;
					}
				}
			}

			return li;
		}

		private static bool VerifyData(string dataToVerify, string signedData, string publicKey)
		{
			bool result = false;
			try
			{
				CspParameters cspParameters = new CspParameters();
				cspParameters.Flags = CspProviderFlags.UseMachineKeyStore;

				RSACryptoServiceProvider csp = new RSACryptoServiceProvider(cspParameters);
				csp.FromXmlString(publicKey);
			
				RSAPKCS1SignatureDeformatter r = new RSAPKCS1SignatureDeformatter(csp);

				r.SetHashAlgorithm("SHA1");

				SHA1Managed hash = new SHA1Managed();
				// Encoding.Unicode is UTF-16 little-endian, so the signature only verifies if the
				// signer hashed the same UTF-16 bytes with SHA-1.
				byte[] hashbytes = hash.ComputeHash(Encoding.Unicode.GetBytes(dataToVerify));

				// A value that is not valid Base64 throws here and makes the result false.
				byte[] signBytes = Convert.FromBase64String(signedData);

				if (r.VerifySignature(hashbytes, signBytes))
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			catch(Exception)
			{
				result = false;
			}

			return result;
		}

		public static void GenerateKeys(out string publicKey, out string privateKey)
		{
			CspParameters cspParameters = new CspParameters();
			cspParameters.Flags = CspProviderFlags.UseMachineKeyStore;

			RSACryptoServiceProvider csp = new RSACryptoServiceProvider(cspParameters);

			// ToXmlString(true) includes the private RSA parameters, while false gives only the
			// public modulus and exponent.
			privateKey = csp.ToXmlString(true);
			publicKey = csp.ToXmlString(false);
		}
	}
}

/*
 * Checks RSA-signed licence files and password-based string encryption. Licence writes a licence
 * XML file to a temp path, signed with a private key, and returns the path; the quantity it signs
 * can differ from the quantity it writes, which is how a tampered file is made. Keys come from
 * LicencingUtils.GenerateKeys as a public and private pair.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using GalsaDex.Framework.Common.Cryptography;
using GalsaDex.Framework.Common.Licencing;
using Xunit;

namespace GalsaDex.Tests
{
    public class CommonTests
    {
        static string Licence(string privateKey, string licencedTo, int quantity, int signedQuantity)
        {
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(privateKey);
            // The signature covers the SHA1 of the UTF-16 bytes of name, email, registration code,
            // edition and signed quantity joined in that order. The accepting case passes only if
            // the reader rebuilds this same string.
            byte[] hash = new SHA1Managed().ComputeHash(Encoding.Unicode.GetBytes(licencedTo + "a@b.example" + "REG-1" + "PRO" + signedQuantity));
            var formatter = new RSAPKCS1SignatureFormatter(rsa);
            // The formatter must be told SHA1 to match the hash computed above.
            formatter.SetHashAlgorithm("SHA1");
            // GetTempFileName creates an empty file; WriteAllText then overwrites it with the
            // licence.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<Licence><LicencedTo>" + licencedTo + "</LicencedTo><Email>a@b.example</Email><RegistrationCode>REG-1</RegistrationCode><EditionCode>PRO</EditionCode><Quantity>" + quantity + "</Quantity><SignedSecurityKey>" + Convert.ToBase64String(formatter.CreateSignature(hash)) + "</SignedSecurityKey></Licence>");
            return path;
        }

        [Fact]
        public void LicencingUtils_AcceptsASignedLicenceAndRefusesAChangedOne()
        {
            string publicKey, privateKey;
            LicencingUtils.GenerateKeys(out publicKey, out privateKey);

            LicenceInformation licence = LicencingUtils.ReadLicenceFile(Licence(privateKey, "Ann", 3, 3), publicKey);
            Assert.NotNull(licence);
            Assert.Equal("Ann", licence.LicencedTo);
            Assert.Equal(3, licence.Quantity);

            // The file says 30 but the signature covers 3, so the check fails and null comes back.
            Assert.Null(LicencingUtils.ReadLicenceFile(Licence(privateKey, "Ann", 30, 3), publicKey));
            string otherKey, otherPrivateKey;
            LicencingUtils.GenerateKeys(out otherKey, out otherPrivateKey);
            // A correctly signed file checked against a different public key is also refused with
            // null.
            Assert.Null(LicencingUtils.ReadLicenceFile(Licence(privateKey, "Ann", 3, 3), otherKey));
            // A missing file gives null rather than an exception.
            Assert.Null(LicencingUtils.ReadLicenceFile(Path.Combine(Path.GetTempPath(), "no-such.pdlf"), publicKey));
        }

        [Fact]
        public void SymmetricEncryption_RoundTripsWithTheSamePasswordOnly()
        {
            string secret = new SymmetricEncryption("pass").Encrypt("The quick brown fox");
            Assert.NotEqual("The quick brown fox", secret);
            // The password can be given at Decrypt instead of to the constructor.
            Assert.Equal("The quick brown fox", new SymmetricEncryption().Decrypt(secret, "pass"));
            // ThrowsAny wraps the equality check, so the test passes whether decryption with the
            // wrong password throws or returns other text.
            Assert.ThrowsAny<Exception>(() => Assert.Equal("The quick brown fox", new SymmetricEncryption("other").Decrypt(secret)));
        }
    }
}

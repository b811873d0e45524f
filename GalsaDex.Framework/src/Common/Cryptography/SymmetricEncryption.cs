using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GalsaDex.Framework.Common.Cryptography
{
    /// <summary>
    /// Provides encryption/decryption functionality using the .Net built-in symmetric encryption method called Rijndael (AES).
    /// </summary>
    public class SymmetricEncryption
    {
        private byte[] Key;
        private byte[] Vector;

        /// <summary>
        /// Creates a new instance of the SymmetricEncryption class.
        /// </summary>
        public SymmetricEncryption()
        {
        }

        /// <summary>
        /// Creates a new instance of the SymmetricEncryption class using the specified password.
        /// </summary>
        /// <param name="password">The password to be used as the key when encoding/decoding.</param>
        public SymmetricEncryption(string password)
        {
            GenerateKey(password);
        }

        /// <summary>
        /// Sets the password for encoding/decoding.
        /// </summary>
        public string Password
        {
            set
            {
                GenerateKey(value);
            }
        }

        /// <summary>
        /// Generate an encryption key from the password.
        /// </summary>
        private void GenerateKey(string password)
        {
            // SHA384Managed gives us a 48byte hash. Array is too big, so split it into 32 and 16 bytes for the key and vector.

            SHA384Managed sha = new SHA384Managed();
            byte[] wholekey = sha.ComputeHash(new ASCIIEncoding().GetBytes(password));
            Key = new byte[32];
            Vector = new byte[16];
            Array.Copy(wholekey, 0, Key, 0, 32);
            Array.Copy(wholekey, 32, Vector, 0, 16);
        }

        /// <summary>
        /// Encrypts the supplied string using a password and returns the encrypted data as a Base64-encoded string.
        /// </summary>
        /// <param name="plainText">The text to be encrypted.</param>
        /// <param name="password">The password to be used as the key when encoding/decoding.</param>
        /// <returns>A Base64-encoded string containing the encrypted data.</returns>
        public string Encrypt(string plainText, string password)
        {
            GenerateKey(password);
            return Encrypt(plainText);
        }

        /// <summary>
        /// Encrypts the supplied string and returns the encrypted data as a Base64-encoded string.
        /// </summary>
        /// <param name="plainText">The text to be encrypted.</param>
        /// <returns>A Base64-encoded string containing the encrypted data.</returns>
        public string Encrypt(string plainText)
        {
            if (Key == null) throw new InvalidOperationException("Password must be provided or set.");
            
            // Get the text to encode
            byte[] Data = new UTF8Encoding().GetBytes(plainText);
            
            // Create the encoder
            RijndaelManaged RM = new RijndaelManaged();
            ICryptoTransform Encryptor = RM.CreateEncryptor(Key, Vector);
            
            // Setup the memory and crypto stream
            MemoryStream MS = new MemoryStream();
            CryptoStream CS = new CryptoStream(MS, Encryptor, CryptoStreamMode.Write);
            
            // Write the string to the encrypted stream and close the crypto stream 
            CS.Write(Data, 0, Data.Length);
            CS.FlushFinalBlock();
            CS.Close();
            MS.Close();
                
            return Convert.ToBase64String(MS.ToArray());
        }
       
        /// <summary>
        /// Decrypts the supplied text using a password and returns the decrypted data as a string.
        /// </summary>
        /// <param name="encryptedText">The Base64-encoded string to be decrypted.</param>
        /// <param name="password">The password to be used as the key when encoding/decoding.</param>
        /// <returns>A string containing the decrypted data.</returns>
        public string Decrypt(string encryptedText, string password)
        {
            GenerateKey(password);
            return Decrypt(encryptedText);
        }

        /// <summary>
        /// Decrypts the supplied text and returns the decrypted data as a string.
        /// </summary>
        /// <param name="encryptedText">The Base64-encoded string to be decrypted.</param>
        /// <returns>A string containing the decrypted data.</returns>
        public string Decrypt(string encryptedText)
        {
            if (Key == null) throw new InvalidOperationException("Password must be provided or set.");

            // Get the text to decode
            byte[] Data = Convert.FromBase64String(encryptedText);
            int i;

            // Create the decoder
            RijndaelManaged RM = new RijndaelManaged();
            ICryptoTransform Decryptor = RM.CreateDecryptor(Key, Vector);

            // Setup the memory and crypto stream
            MemoryStream MS = new MemoryStream(Data);
            CryptoStream CS = new CryptoStream(MS, Decryptor, CryptoStreamMode.Read);
            
            // Read the string from the encrypted stream and close the crypto stream 
            Data = new byte[Data.Length];
            i = CS.Read(Data, 0, Data.Length);
            MS.Close();
            CS.Close();
            
            return new UTF8Encoding().GetString(Data, 0, i);
        }
    }
}

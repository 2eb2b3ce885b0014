/*
 * Exports an RSA public key as hexadecimal strings and decrypts Base64 ciphertext with the
 * matching private key. Decrypt first restores a short ciphertext to full key length through
 * CorrectErrorInJSEncrytor. Both public methods expect the same provider instance holding the key
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace RALLEREX.Web.Security
{
    /// <summary>
    /// Responsible for RSA key generation
    /// </summary>
    public class RSAOperation
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RSAOperation));

        /// <summary>
        /// Get the public RSA pair from the given key pair
        /// </summary>
        public static List<string> GetPublicKey(RSACryptoServiceProvider rsa)
        {
            // ExportParameters(false) leaves out the private parameters, so only the modulus and
            // exponent are read here.
            RSAParameters keyPair = rsa.ExportParameters(false);
            // Each byte array becomes uppercase hex with the dashes removed, modulus first and
            // exponent second; for example, exponent bytes 01 00 01 give "010001".
            return new List<string>() { System.BitConverter.ToString(keyPair.Modulus).Replace("-", string.Empty),
                                        System.BitConverter.ToString(keyPair.Exponent).Replace("-", string.Empty) };
        }

        public static string Decrypt(RSACryptoServiceProvider rsa, string inputString, bool DoOAEPPadding = false)
        {
            byte[] BytesToDecrypt = Convert.FromBase64String(inputString);

            byte[] DecryptedBytes;
            try
            {
                DecryptedBytes = rsa.Decrypt(CorrectErrorInJSEncrytor(BytesToDecrypt, rsa), DoOAEPPadding);
            }
            catch (CryptographicException ex)
            {
                // Only a CryptographicException is caught; it is logged and null is returned, so
                // callers must check for null.
                log.Error("Failed to decrypt password", ex);
                return null;
            }

            return Encoding.ASCII.GetString(DecryptedBytes);
        }

        // Function to correct error in JS encrytor
        private static byte[] CorrectErrorInJSEncrytor(byte[] DataToDecrypt, RSACryptoServiceProvider rsa)
        {
            byte[] dataToDecrypt = DataToDecrypt;
            // A ciphertext shorter than KeySize/8 bytes is left-padded with zero bytes, which
            // keeps its numeric value; with a 2048-bit key, 256 bytes are needed, so a 255-byte
            // input is copied to offset 1 after one zero byte.
            if (DataToDecrypt.Length < rsa.KeySize / 8)
            {
                log.Info($"Incorrect encrypted password length: {DataToDecrypt.Length}");
                byte[] NewProperLenghtByteCollection = new byte[rsa.KeySize / 8];
                Buffer.BlockCopy(DataToDecrypt, 0, NewProperLenghtByteCollection, NewProperLenghtByteCollection.Length - DataToDecrypt.Length, DataToDecrypt.Length);
                dataToDecrypt = NewProperLenghtByteCollection;
            }
            return dataToDecrypt;
        }
    }
}

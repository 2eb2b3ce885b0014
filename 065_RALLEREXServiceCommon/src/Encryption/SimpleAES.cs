using System;
using System.Security.Cryptography;
using System.Text;
using RALLEREXService.Common;

namespace RALLEREXService.Common.Encryption
{
    /// <summary>
    /// Keeps secrets (passwords, tokens) encrypted while they sit in memory or travel in links.
    /// The key and vector are made once per process, so a value can only be decrypted by the
    /// process that encrypted it.
    /// </summary>
    public static class SimpleAES
    {
        private static readonly byte[] Key;
        private static readonly byte[] Vector;

        static SimpleAES()
        {
            using (var aes = Aes.Create())
            {
                aes.GenerateKey();
                aes.GenerateIV();
                Key = aes.Key;
                Vector = aes.IV;
            }
        }

        /// <summary>
        /// Encrypts the text and returns it as a hex string; null stays null.
        /// </summary>
        public static string SimpleAesEncrypt(string plainText)
        {
            if (plainText == null)
            {
                return null;
            }

            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(Key, Vector))
            {
                var bytes = Encoding.UTF8.GetBytes(plainText);
                return encryptor.TransformFinalBlock(bytes, 0, bytes.Length).BytesToHexString();
            }
        }

        /// <summary>
        /// Decrypts a hex string made by SimpleAesEncrypt; null stays null.
        /// </summary>
        public static string SimpleAesDecrypt(string encryptedText)
        {
            if (encryptedText == null)
            {
                return null;
            }

            var bytes = new byte[encryptedText.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(encryptedText.Substring(i * 2, 2), 16);
            }

            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(Key, Vector))
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
    }
}

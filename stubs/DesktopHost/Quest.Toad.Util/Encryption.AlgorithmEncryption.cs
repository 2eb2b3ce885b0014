// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Quest.Toad.Util
{
    public static partial class Encryption
    {
        /// <summary>Encrypts the text (UTF-8) with the algorithm's key and IV; Base64 of the result.</summary>
        public static string Encrypt(string text, SymmetricAlgorithm algorithm)
        {
            if (string.IsNullOrEmpty(text)) return text;
            using (ICryptoTransform transform = algorithm.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>Decrypts text made by Encrypt(text, algorithm) with the same key and IV.</summary>
        public static string Decrypt(string text, SymmetricAlgorithm algorithm)
        {
            if (string.IsNullOrEmpty(text)) return text;
            using (ICryptoTransform transform = algorithm.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}

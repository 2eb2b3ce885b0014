using System;
using System.Security.Cryptography;
using System.Text;

namespace RALLEREXService.Common.Encryption
{
    /// <summary>
    /// Encrypts and decrypts text with the data protection API of the machine or the user
    /// (ProtectedData), the entropy string acting as a second secret.
    /// </summary>
    public static class DPAPI
    {
        public enum KeyType
        {
            UserProtected = 1,
            LocalMachine = 2
        }

        /// <summary>
        /// Returns the protected text in base64.
        /// </summary>
        public static string Encrypt(KeyType keyType, string plainText, string entropy)
        {
            var scope = keyType == KeyType.LocalMachine ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser;
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText ?? string.Empty), Encoding.UTF8.GetBytes(entropy ?? string.Empty), scope);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Decrypts base64 text made by Encrypt. The scope is tried as the machine's first, then
        /// the user's. The description is always empty: ProtectedData keeps none.
        /// </summary>
        public static string Decrypt(string cipherText, string entropy, out string description)
        {
            description = string.Empty;
            var data = Convert.FromBase64String(cipherText);
            var entropyBytes = Encoding.UTF8.GetBytes(entropy ?? string.Empty);
            byte[] plain;
            try
            {
                plain = ProtectedData.Unprotect(data, entropyBytes, DataProtectionScope.LocalMachine);
            }
            catch (CryptographicException)
            {
                plain = ProtectedData.Unprotect(data, entropyBytes, DataProtectionScope.CurrentUser);
            }
            return Encoding.UTF8.GetString(plain);
        }
    }
}

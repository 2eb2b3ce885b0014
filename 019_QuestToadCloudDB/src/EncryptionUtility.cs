// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Data;
using System.Security.Cryptography;
using System.Xml.Linq;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB
{
    /// <summary>
    /// Encrypts a data source password for the hub: the password with a new AES key, the key (version 0, length,
    /// key, length, IV) with the hub's RSA public key, as the hub's HubEncryption.DecryptPassword reads them.
    /// </summary>
    public static class EncryptionUtility
    {
        /// <summary>[encrypted password, encrypted key]; both null without a password.</summary>
        public static string[] GetEncryption(IConnection connection, string password)
        {
            if (string.IsNullOrEmpty(password)) return new string[] { null, null };
            object publicKey = ((Connection)connection).QueryScalar("SELECT public_key FROM hub_information_schema.hub_public_keys_ex ORDER BY key_name LIMIT 1");
            if (publicKey == null || publicKey == DBNull.Value)
                throw new InvalidOperationException("The hub has no public key to encrypt the password with.");
            using (var aes = new AesCryptoServiceProvider())
            using (var rsa = new RSACryptoServiceProvider())
            {
                aes.GenerateKey();
                aes.GenerateIV();
                var key = new byte[3 + aes.Key.Length + aes.IV.Length];
                int pos = 0;
                key[pos++] = 0;
                key[pos++] = (byte)aes.Key.Length;
                aes.Key.CopyTo(key, pos); pos += aes.Key.Length;
                key[pos++] = (byte)aes.IV.Length;
                aes.IV.CopyTo(key, pos);
                rsa.FromXmlString(publicKey.ToString());
                string encryptedKey = Convert.ToBase64String(rsa.Encrypt(key, false));
                string xml = HubEncryption.ConvertConfigurationPasswords(new XElement("c", new XElement("Password", password)).ToString(), null, aes);
                return new string[] { XElement.Parse(xml).Element("Password").Value, encryptedKey };
            }
        }

        /// <summary>Whether the hub reads passwords encrypted this way (it publishes a public key).</summary>
        public static bool IsSupportNewEcryptionModel(IConnection connection)
        {
            object count = ((Connection)connection).QueryScalar("SELECT COUNT(*) FROM hub_information_schema.hub_public_keys_ex");
            return count != null && count != DBNull.Value && Convert.ToInt32(count) > 0;
        }

        /// <summary>The name of the encryption model the data source XML records.</summary>
        public static string GetEcryptionModel(bool isUseNewModel)
        {
            return isUseNewModel ? "RSA-AES" : "DES";
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Security.Cryptography.Xml;
using System.Xml.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Quest.Toad.Util {
    public static class HubEncryption {

        /// <summary>
        /// This method returns the password after decrypting, If any password from a configuration file.
        /// Parameters :
        /// 1) csp - UserSpecificRSA  - RSACryptoServiceProvider object which contains Public and Private keys.
        /// 2) encryptedPassword - Encrypted password string which needs tobe decrypted.
        /// 3) key - Encrypted key which is used for decryption.
        /// </summary>
        public static string GetPassword(RSACryptoServiceProvider cryptoProvider, string encryptedPassword, string key) {
            string password = null;
            if (!string.IsNullOrEmpty(encryptedPassword))
            {
                password = DecryptPassword(cryptoProvider, encryptedPassword, key);
            }
            return password;
        }

        public static void ReleaseCryptorProvider(RSACryptoServiceProvider rsa) {
            rsa.PersistKeyInCsp = false;
            rsa.Clear();
        }

        public static RSACryptoServiceProvider FetchOrCreatePorridge(string containerName) {
            CspParameters parms = new CspParameters();
            parms.KeyContainerName = containerName;
            parms.Flags = CspProviderFlags.UseMachineKeyStore | parms.Flags;

            RSACryptoServiceProvider provider = new RSACryptoServiceProvider(2048, parms);
            if (provider.KeySize == 1024) {
                ReleaseCryptorProvider(provider);
                provider = new RSACryptoServiceProvider(2048, parms);
            }
            return provider;
        }

        private static readonly byte[] porridge = new byte[32];
        private static readonly byte[] milk = new byte[16];

        public static byte[] GetDecryptedBytes(byte[] data) {
            if (data == null || data.Length == 0)
                return new byte[] { };

            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider()) {
                using (var decryptor = aes.CreateDecryptor(porridge, milk)) {
                    #if NET46
                    data = decryptor.TransformFinalBlock( data, 0, data.Length );
                    #else
					data = decryptor.TransformFinalBlock(data, 0, data.Length);
					#endif
                }
            }

            return data;
        }

        public static byte[] GetEncryptedBytes(byte[] data) {
            if (data.Length == 0)
                return data;

            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider()) {
                using (var encryptor = aes.CreateEncryptor(porridge, milk)) {
                    #if NET46
                    data = encryptor.TransformFinalBlock( data, 0, data.Length );
                    #else
                    data = encryptor.TransformFinalBlock(data, 0, data.Length);
					#endif
                }
            }

            return data;
        }

        /// <summary>
        /// Returns Public key to Rallerex Server
        /// </summary>
        public static string GetPublicKey(RSACryptoServiceProvider provider) {
            string publicOnly = provider.ToXmlString(false);
            return publicOnly;
        }

        private static string s() {
            StringBuilder output = new StringBuilder("Toad");

            while (output.Length < 8) {
                output.Append("Toad");
            }

            char[] result = output.ToString(0, 8).ToCharArray();

            Array.Reverse(result);

            return new string(result);
        }

        private static string Encrypt(string valueToEncrypt, SymmetricAlgorithm des) {
            if (valueToEncrypt == null)
                return null;
            StringBuilder result = new StringBuilder();
            byte[] encryptedData;
            byte[] encodedData = Encoding.UTF8.GetBytes(valueToEncrypt);
            using (MemoryStream ms = new MemoryStream())
            using (CryptoStream encStream = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write)) {
                encStream.Write(encodedData, 0, encodedData.Length);
                encStream.FlushFinalBlock();
                encryptedData = ms.ToArray();
            }

            foreach (byte encryptByte in encryptedData) {
                result.AppendFormat("{0:X2}", encryptByte);
            }

            return result.ToString();
        }

        private static string Decrypt(string valueToDecrypt, SymmetricAlgorithm des) {
            if (valueToDecrypt == null)
                return null;
            byte[] encryptedData = new byte[valueToDecrypt.Length / 2];
            MemoryStream memoryStream;

            try {
                for (int i = 0; i < valueToDecrypt.Length / 2; i++) {
                    int hexVal = Convert.ToInt32(valueToDecrypt.Substring(i * 2, 2), 16);
                    encryptedData[i] = (byte)hexVal;
                }
            } catch (Exception ex) {
                throw new CryptographicException("Invalid decryption format", ex);
            }

            memoryStream = new MemoryStream();
            using (CryptoStream encStream = new CryptoStream(memoryStream, des.CreateDecryptor(), CryptoStreamMode.Write)) {
                encStream.Write(encryptedData, 0, encryptedData.Length);
                encStream.FlushFinalBlock();
            }

            return Encoding.UTF8.GetString(memoryStream.ToArray());
        }

        /// <summary>
        /// This method is used to convert a password in configuration XML,
        /// This can be used from either IC to convert given password to TDP ready or
        /// TDP to convert IC understandable xml configuration
        /// Both cases the key is same.
        /// </summary>
        public static string ConvertConfigurationPasswords(string configuration, SymmetricAlgorithm fromDes, SymmetricAlgorithm toDes) {
            XDocument doc = XDocument.Parse(configuration);

            foreach (var element in doc.Root.Elements())
            {
                string passwordName = element.Name.LocalName;
                switch (passwordName)
                {
                    case "Token":
                    case "Password":
                    case "SSHPassPhrase":
                    case "SecretKey":
                        {
                            // A token is left untouched when a target key is given;
                            // without a target key it is cleared like the other values.
                            if (element.Name.LocalName == "Token" && toDes != null)
                                continue;

                            if (!string.IsNullOrEmpty(element.Value))
                            {
                                if (fromDes == null)
                                {
                                    if (toDes != null)
                                    {
                                        element.Value = Encrypt(element.Value, toDes);
                                    }
                                    else
                                    {
                                        element.Value = string.Empty;
                                    }
                                }
                                else
                                {
                                    if (toDes == null)
                                    {
                                        element.Value = string.Empty;
                                    }
                                    else
                                    {
                                        element.Value = Encrypt(Decrypt(element.Value, fromDes), toDes);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// This an overloaded method to decrypt an encrypted connection string.
        /// This method call's with both the keys all the time. To return the TDP formatted
        /// connection string.
        /// </summary>
        public static string DecryptConnectionProvider(RSACryptoServiceProvider privateKeyCrypto, string connectMediator, string encryptionKey) {
            XmlDocument xConnection = new XmlDocument();
            xConnection.LoadXml(connectMediator);
            int pos = 0;
            byte[] key = privateKeyCrypto.Decrypt(Convert.FromBase64String(encryptionKey), false);

            // check the encryption version
            if (key[pos++] != 0) {
                throw new NotSupportedException(string.Format("Unsupported key format {0}", key[0]));
            }

            // Get the length of aes key
            byte[] aesKey = new byte[key[pos++]];

            // Extract the aes key from the decrypted key array
            for (int i = 0; i < aesKey.Length; i++) {
                aesKey[i] = key[pos++];
            }

            // Get the length of IV
            byte[] aesIV = new byte[key[pos++]];

            // Extract the Iv from the decryptedkey aray.
            for (int i = 0; i < aesIV.Length; i++) {
                aesIV[i] = key[pos++];
            }

            // Create AES Instance
            using (var aes = new AesCryptoServiceProvider()) {
                aes.Key = aesKey;
                aes.IV = aesIV;
                // Create a TDS 3DES instance

                using (var tdes = new TripleDESCryptoServiceProvider()) {
                    string staticString = s();
                    // Create a sha1Instance
                    SHA1 md5 = SHA1.Create();

                    // Convert a static string to digest
                    byte[] array = Encoding.UTF8.GetBytes(staticString);
                    md5.TransformFinalBlock(array, 0, array.Length);

                    // Get the 3DES key size i.e. no of bytes
                    byte[] bytes = new byte[tdes.KeySize / 8];

                    // Fetch hash key calculated by sha1
                    byte[] hashKey = md5.Hash;
                    for (int i = 0; i < bytes.Length; i++) {
                        bytes[i] = hashKey[i % hashKey.Length];
                    }

                    // Set a static string as a IV
                    tdes.IV = Encoding.ASCII.GetBytes(staticString);

                    // Set hashed key as a 3DES instance
                    tdes.Key = bytes;

                    // Iterate on nodes in an exported configurtion to 
                    // Decrypt password and reencrypt with a 3DES.
                    foreach (var node in xConnection.DocumentElement.ChildNodes) {
                        XmlElement element = node as XmlElement;
                        if (element == null)
                            continue;

                        switch (element.Name) {
                            case "Configuration":
                                element.InnerText = ConvertConfigurationPasswords(element.InnerText, aes, tdes);
                                break;
                            case "Password":
                            case "DatabaseConfiguration":
                            case "DatabaseMapping":
                            case "ClientPrivateKeyFile":
                            case "ClientPrivateKeyPassphrase":
                                if (element.ParentNode.Name != "ProxySettings")
                                    element.InnerText = Encrypt(Decrypt(element.InnerText, aes), tdes);
                                else
                                    element.InnerText = Decrypt(element.InnerText, aes);
                                break;
                            case "SSH":
                            case "HTTP":
                                if (element.HasAttribute("password")) {
                                    element.SetAttribute("password", Encrypt(Decrypt(element.GetAttribute("password"), aes), tdes));
                                }
                                break;
                        }
                    }
                }
            }

            // Return the decrypted connection string
            return xConnection.InnerXml;
        }

        /// <summary>
        /// This method decrypt the password which 
        /// encrypted password from AutomationScript
        /// using Private Key.
        /// </summary>
        public static string DecryptPassword(RSACryptoServiceProvider privateKeyCrypto, string encryptedPassword, string encryptionKey) {
            int pos = 0;
            byte[] key = privateKeyCrypto.Decrypt(Convert.FromBase64String(encryptionKey), false);

            // check the encryption version
            if (key[pos++] != 0) {
                throw new NotSupportedException(string.Format("Unsupported key format {0}", key[0]));
            }

            // Get the length of aes key
            byte[] aesKey = new byte[key[pos++]];

            // Extract the aes key from the decrypted key array
            for (int i = 0; i < aesKey.Length; i++) {
                aesKey[i] = key[pos++];
            }

            // Get the length of IV
            byte[] aesIV = new byte[key[pos++]];

            // Extract the Iv from the decryptedkey aray.
            for (int i = 0; i < aesIV.Length; i++) {
                aesIV[i] = key[pos++];
            }

            // Create AES Instance
            using (var aes = new AesCryptoServiceProvider()) {
                aes.Key = aesKey;
                aes.IV = aesIV;
                return Decrypt(encryptedPassword, aes);
            }
        }

        /// <summary>
        /// This method is used to regenerate the AES key for the script password
        /// Decrypt the given key with OldRSA and then Encrypt with NewRSA
        /// </summary>
        public static string RegenerateAESKey(string scriptkey, RSACryptoServiceProvider oldRSA, RSACryptoServiceProvider newRSA) {
            string settingsNewKey = string.Empty;
            try {
                byte[] key = oldRSA.Decrypt(Convert.FromBase64String(scriptkey), false);
                int pos = 0;

                // check the encryption version
                if (key[pos++] != 0) {
                    throw new NotSupportedException(string.Format("Unsupported key format {0}", key[0]));
                }

                // Get the length of aes key
                byte[] aesKey = new byte[key[pos++]];

                // Extract the aes key from the decrypted key array
                for (int i = 0; i < aesKey.Length; i++) {
                    aesKey[i] = key[pos++];
                }

                // Get the length of IV
                byte[] aesIV = new byte[key[pos++]];

                // Extract the Iv from the decryptedkey aray.
                for (int i = 0; i < aesIV.Length; i++) {
                    aesIV[i] = key[pos++];
                }
                settingsNewKey = Convert.ToBase64String(newRSA.Encrypt(key, false));
            } catch (Exception ex) {
                throw ex;
            }

            return settingsNewKey;
        }
    }
}

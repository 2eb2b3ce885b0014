using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;
using System.Xml;

namespace RALLEREXService.Common
{
    /// <summary>
    /// Produce the encrypted string with AES and RSA
    /// </summary>
    public static class TDPEncryption
    {
        /// <summary>
        /// Encrypted the password with AES and RSA, and generate the encryption key 
        /// </summary>
        /// <param name="xmlKey">The Key String used to encrypt the password by RSA</param>
        /// <param name="password">The password need to encrypted</param>
        /// <param name="encryptionKey">The encryption key produced by encrypted password</param>
        /// <returns>The encrypted password with AES</returns>
        public static string EncryptPassword(string xmlKey, string password, out string encryptionKey)
        {
            //use rsa to encrypt key
            using (var rsa = CreateRSACryptoProvider(xmlKey))
            {
                // A fresh random AES key and IV are made on every call, so the same password never
                // encrypts to the same text twice, and each result can only be read back with the
                // encryptionKey returned alongside it.
                using (var des = new AesCryptoServiceProvider())
                {
                    des.GenerateKey();
                    des.GenerateIV();
                    // begin create byte array
                    var keyData = new byte[des.IV.Length + des.Key.Length + 3];
                    // save a version number
                    int keyDataLength = 0;
                    keyData[keyDataLength++] = 0x00;
                    // Each length is stored in one byte, so a key or IV longer than 255 bytes
                    // would not fit this layout.
                    keyData[keyDataLength++] = (byte)des.Key.Length;
                    // add the key data
                    for (int i = 0; i < des.Key.Length; i++)
                    {
                        keyData[keyDataLength++] = des.Key[i];
                    }
                    keyData[keyDataLength++] = (byte)des.IV.Length;
                    // add the iv data
                    for (int i = 0; i < des.IV.Length; i++)
                    {
                        keyData[keyDataLength++] = des.IV[i];
                    }
                    // end create byte array
                    // use the symmetric key to encrypted data.
                    string data = Encrypt(password, des);
                    // use the asymmetric algorithm encrypted the key

                    encryptionKey = Convert.ToBase64String(rsa.Encrypt(keyData, false));
                    // The password comes back as uppercase hex text, while the wrapped key comes
                    // back as Base64.
                    return data;
                }
            }
        }
        /// <summary>
        /// This reads the .NET RSA XML key format. Only the public Modulus and Exponent are needed
        /// for encryption. Element names that are not listed are ignored.
        /// </summary>
        private static RSACryptoServiceProvider CreateRSACryptoProvider(string xmlKey)
        {
            if (string.IsNullOrEmpty(xmlKey))
            {
                throw new ArgumentNullException("xmlKey");
            }
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlKey);

            RSAParameters rsaParameters = new RSAParameters();
            foreach (XmlElement node in xmlDoc.DocumentElement.ChildNodes)
            {
                // Key XML is often indented, and Convert.FromBase64String would reject the
                // surrounding whitespace.
                string str = node.InnerText.Trim(new char[] { '\r', '\n', '\t', ' ' });
                switch (node.Name)
                {
                    case "Modulus":
                        rsaParameters.Modulus = Convert.FromBase64String(str);
                        break;
                    case "Exponent":
                        rsaParameters.Exponent = Convert.FromBase64String(str);
                        break;
                    case "P":
                        rsaParameters.P = Convert.FromBase64String(str);
                        break;
                    case "Q":
                        rsaParameters.Q = Convert.FromBase64String(str);
                        break;
                    case "DP":
                        rsaParameters.DP = Convert.FromBase64String(str);
                        break;
                    case "DQ":
                        rsaParameters.DQ = Convert.FromBase64String(str);
                        break;
                    case "InverseQ":
                        rsaParameters.InverseQ = Convert.FromBase64String(str);
                        break;
                    case "D":
                        rsaParameters.D = Convert.FromBase64String(str);
                        break;
                }
            }
            var rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(rsaParameters);
            return rsa;
        }
        /// <summary>
        /// The output is two hex digits per byte. For example, a 5-byte UTF-8 password pads to one
        /// 16-byte AES block, which gives 32 hex characters.
        /// </summary>
        private static string Encrypt(string valueToEncrypt, SymmetricAlgorithm des)
        {
            // add a check to ensure we do not attempt to encrypt null strings.
            if (valueToEncrypt == null) return null;

            byte[] bytesToEncrypt = Encoding.UTF8.GetBytes(valueToEncrypt);
            var memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(bytesToEncrypt, 0, bytesToEncrypt.Length);
            cryptoStream.FlushFinalBlock();
            cryptoStream.Close();
            var stringBuilder = new StringBuilder();
            foreach (byte singleByte in memoryStream.ToArray())
            {
                stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}", singleByte);
            }
            memoryStream.Close();
            return stringBuilder.ToString();
        }

        /// <summary>
        /// This is the reverse of Encrypt. It must be given the same key and IV, and the hex digits
        /// are read as pairs.
        /// </summary>
        private static string Decrypt(string valueToDecrypt, SymmetricAlgorithm des)
        {
            // add a check to ensure we do not attempt to decrypt null strings.
            if (valueToDecrypt == null) return null;

            var bytesToDecrypt = new byte[valueToDecrypt.Length / 2];
            MemoryStream memoryStream;

            try
            {
                for (var index = 0; index < valueToDecrypt.Length / 2; index++)
                {
                    int singleByte = Convert.ToInt32(valueToDecrypt.Substring(index * 2, 2), 16);
                    bytesToDecrypt[index] = (byte)singleByte;
                }
            }
            catch (System.Exception exception)
            {
                // Bad hex is reported as a CryptographicException, so callers only need to catch
                // one kind of failure.
                throw new CryptographicException("Invalid decryption format", exception);
            }

            memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, des.CreateDecryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(bytesToDecrypt, 0, bytesToDecrypt.Length);
            cryptoStream.FlushFinalBlock();
            cryptoStream.Close();
            string stringToDecrypt = Encoding.UTF8.GetString(memoryStream.ToArray());
            memoryStream.Close();
            return stringToDecrypt;
        }
    }
}

/*
 * Turns strings into Base64 ciphertext and back with two schemes. Encrypt and Decrypt use Triple
 * DES keyed by the MD5 hash of a fixed string. EncryptAES and DecryptAES use AES keyed by the
 * ASCII bytes of a 32-character string, either the fixed constant or one built by getDynamicKey
 * from a network address and the user name. In both schemes the IV is the leading bytes of the
 * key, so each pair only round-trips when both sides derive the same key and pass the same option.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

using System.Security.Cryptography;

using System.IO;



namespace Quest.Analytics.Utils

{

    public class PasswordCrypto

    {



        private const string cryptoKey = "PLACEHOLDER_KEY";



        private const string cryptoKey32 = "PLACEHOLDER_KEY_32_BYTES_LONG_00";



        public static string Encrypt(string plainText)

        {

            byte[] plainTextBytes = System.Text.Encoding.ASCII.GetBytes(plainText);

            TripleDESCryptoServiceProvider tripleEnc = new TripleDESCryptoServiceProvider();

            MD5CryptoServiceProvider objMDCrypto = new MD5CryptoServiceProvider();

            // MD5 yields 16 bytes, a valid two-key Triple DES key length.
            tripleEnc.Key = objMDCrypto.ComputeHash(ASCIIEncoding.ASCII.GetBytes(cryptoKey));

            byte[] bytIV = new byte[tripleEnc.Key.Length];

            tripleEnc.Key.CopyTo(bytIV, 0);

            // Triple DES blocks are 64 bits, so the 16-byte copy is cut to its first 8 bytes to
            // form the IV.
            Array.Resize<byte>(ref bytIV, tripleEnc.BlockSize / 8);

            tripleEnc.IV = bytIV;

            ICryptoTransform ICT = tripleEnc.CreateEncryptor();

            return Convert.ToBase64String(ICT.TransformFinalBlock(plainTextBytes, 0, plainTextBytes.Length));



        }



        public static string Decrypt(string encryptedText)

        {

            byte[] encryptedTextBytes = Convert.FromBase64String(encryptedText);

            TripleDESCryptoServiceProvider tripleEnc = new TripleDESCryptoServiceProvider();

            MD5CryptoServiceProvider objMDCrypto = new MD5CryptoServiceProvider();

            tripleEnc.Key = objMDCrypto.ComputeHash(ASCIIEncoding.ASCII.GetBytes(cryptoKey));

            byte[] bytIV = new byte[tripleEnc.Key.Length];

            Array.Copy(tripleEnc.Key, bytIV, tripleEnc.Key.Length);

            Array.Resize<byte>(ref bytIV, tripleEnc.BlockSize / 8);

            tripleEnc.IV = bytIV;

            ICryptoTransform ICT = tripleEnc.CreateDecryptor();

            // A wrong key or altered ciphertext usually surfaces as a CryptographicException from
            // the padding check; nothing here catches it.
            return System.Text.Encoding.ASCII.GetString(ICT.TransformFinalBlock(encryptedTextBytes, 0, encryptedTextBytes.Length));

        }



        public static string EncryptAES(string plainText, Boolean useDynamicKey)
        {

            byte[] plainTextBytes = System.Text.Encoding.ASCII.GetBytes(plainText);

            byte[] encrypted;

            // With useDynamicKey the key depends on the current machine and user, so text
            // encrypted elsewhere will not decrypt here.
            string dyanmicKey = useDynamicKey ? getDynamicKey(32) : cryptoKey32;

            using (AesCryptoServiceProvider aesAlg = new AesCryptoServiceProvider())
            {

                // AES accepts only 16, 24 or 32-byte keys; ASCII encoding gives one byte per
                // character, so the string must have one of those lengths.
                aesAlg.Key = System.Text.Encoding.ASCII.GetBytes(dyanmicKey);

                byte[] bytIV = new byte[aesAlg.Key.Length];

                aesAlg.Key.CopyTo(bytIV, 0);

                // AES blocks are 128 bits, so the IV is the first 16 bytes of the 32-byte key.
                Array.Resize<byte>(ref bytIV, aesAlg.BlockSize / 8);

                aesAlg.IV = bytIV;



                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);



                using (MemoryStream msEncrypt = new MemoryStream())
                {

                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {

                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {

                            swEncrypt.Write(plainText);

                        }

                        // Read only after the StreamWriter is disposed, which flushes it and
                        // closes the CryptoStream, so the final padded block is already in the
                        // memory stream.
                        encrypted = msEncrypt.ToArray();

                    }

                }

            }

            return Convert.ToBase64String(encrypted);

        }



        public static string DecryptAES(string encryptedText, Boolean useDynamicKey)
        {

            string plainText = null;

            // Decoding sits outside the try, so malformed Base64 throws FormatException, while
            // decryption failures return an empty string.
            byte[] cipherText = Convert.FromBase64String(encryptedText);

            string dyanmicKey = useDynamicKey ? getDynamicKey(32) : cryptoKey32;

            try
            {

                using (AesCryptoServiceProvider aesAlg = new AesCryptoServiceProvider())
                {

                    aesAlg.Key = System.Text.Encoding.ASCII.GetBytes(dyanmicKey);

                    byte[] bytIV = new byte[aesAlg.Key.Length];

                    aesAlg.Key.CopyTo(bytIV, 0);

                    Array.Resize<byte>(ref bytIV, aesAlg.BlockSize / 8);

                    aesAlg.IV = bytIV;



                    ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                    using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                    {

                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {

                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                            {

                                // StreamReader decodes as UTF-8, matching the StreamWriter's
                                // default encoding used when encrypting.
                                plainText = srDecrypt.ReadToEnd();

                            }

                        }

                    }

                }

            }

            catch

            {

                plainText = string.Empty;

            }

            return plainText;

        }



        public static string getDynamicKey(int length)

        {

            string key = string.Empty;

            var networkIdentity = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

            System.Net.NetworkInformation.PhysicalAddress pAddress = null;

            if (networkIdentity != null && networkIdentity.Length > 0)
            {

                // Takes the first interface whose address text is non-empty; if none has one,
                // pAddress keeps the last interface's empty address, which is not null, so the key
                // starts with only the user name.
                foreach (var identity in networkIdentity)
                {

                    pAddress = identity.GetPhysicalAddress();

                    if (!string.IsNullOrEmpty(pAddress.ToString()))
                        break;

                }

            }

              if (pAddress != null)

                key = pAddress + System.Environment.UserName;

            else

                key = System.Environment.MachineName + System.Environment.UserName;

            // Example with length 32: a 12-character address and user "user1" give 17 characters,
            // and the first 15 characters of the constant complete the key. Substring throws if
            // the combined text is shorter than length.
            return (key + cryptoKey32).Substring(0, length);

        }

    }

}

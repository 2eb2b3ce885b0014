/*
 * Encrypts and decrypts UTF-8 strings as Base64 with Triple DES in ECB mode and PKCS7 padding,
 * keyed by a fixed string either MD5-hashed or used as raw bytes. Decrypt only recovers text
 * produced by Encrypt with the same useHasing value, since the flag changes the key.
 */
using System;



using System.Text;

using System.Security.Cryptography;



namespace Quest.Analytics.Utils

{
    public static class StringEncryption

    {

        public static string Encrypt(string ToEncrypt, bool useHasing)
        {

            byte[] keyArray;

            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(ToEncrypt);

            string key = "PLACEHOLDER_KEY";



            // Hashing gives a 16-byte key; without it the raw UTF-8 bytes must be 16 or 24 long or
            // the Key setter throws.
            if (useHasing)
            {

                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();

                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));

                hashmd5.Clear();

            }
            else

                keyArray = UTF8Encoding.UTF8.GetBytes(key);



            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();

            tdes.Key = keyArray;

            // ECB needs no IV, so the same input and key always give the same output.
            tdes.Mode = CipherMode.ECB;

            tdes.Padding = PaddingMode.PKCS7;



            ICryptoTransform cTransform = tdes.CreateEncryptor();

            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            tdes.Clear();

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);

        }



        public static string Decrypt(string cypherString, bool useHasing)
        {

            byte[] keyArray;

            // Invalid Base64 throws FormatException before any decryption.
            byte[] toEncryptArray = Convert.FromBase64String(cypherString);

            string key = "PLACEHOLDER_KEY";

            if (useHasing)
            {

                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();

                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));

                hashmd5.Clear();

            }
            else

                keyArray = UTF8Encoding.UTF8.GetBytes(key);



            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();

            tdes.Key = keyArray;

            tdes.Mode = CipherMode.ECB;

            tdes.Padding = PaddingMode.PKCS7;



            ICryptoTransform cTransform = tdes.CreateDecryptor();

            try
            {

                // A wrong key or corrupted input usually fails the padding check with a
                // CryptographicException, which is passed on to the caller.
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

                tdes.Clear();

                return UTF8Encoding.UTF8.GetString(resultArray, 0, resultArray.Length);

            }

            catch (System.Exception ex)
            {

                throw ex;

            }

        }

    }

}

using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RALLEREXService.Common.Encryption
{
    /// <summary>
    /// Provides RSA/AES encryption methods for passwords.
    /// </summary>
    public class EncryptionUtils
    {
        /// <summary>
        /// Each instance has its own AES key and IV. Text from AesEncrypt can only be decrypted
        /// with the PasswordEncryptionKey of the same instance.
        /// </summary>
        private readonly RSACryptoServiceProvider rsa;
        private readonly AesCryptoServiceProvider aes;

        /// <param name="rsaModulus">RSA public key modulus base64 encoded</param>
        /// <param name="rsaExponent">RSA public key exponent base64 encoded</param>
        public EncryptionUtils(string rsaModulus, string rsaExponent)
        {
            try
            {
                var modulus = Convert.FromBase64String(rsaModulus);
                var exponent = Convert.FromBase64String(rsaExponent);

                // Drop a leading sign byte so the modulus holds only 256 bytes
                if (modulus.Length == 257)
                {
                    // The first byte is dropped whatever its value, and moduli of other lengths
                    // are imported as given.
                    var temp = new byte[256];
                    Array.Copy(modulus, 1, temp, 0, 256);
                    modulus = temp;
                }

                // Create RSA engine for encrypting AES key using public key
                rsa = new RSACryptoServiceProvider(2048);
                var parms = new RSAParameters();
                parms.Modulus = modulus;
                parms.Exponent = exponent;
                // Only the modulus and exponent are imported, so this RSA instance can encrypt but
                // not decrypt.
                rsa.ImportParameters(parms);

                // Create AES engine for encrypting passwords
                aes = new AesCryptoServiceProvider();
                // A 256-bit key is 32 bytes; the AES IV is 16 bytes.
                aes.KeySize = 256;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                // Create random AES key/iv and encrypt the AES key with the RSA public key
                aes.GenerateKey();
                aes.GenerateIV();
                // The layout is key then IV, 32 + 16 = 48 bytes, so the receiver splits the
                // decrypted blob at byte 32. This stays under the 87-byte RsaEncrypt cap.
                var concatArray = new byte[aes.Key.Length + aes.IV.Length];
                Array.Copy(aes.Key, concatArray, aes.Key.Length);
                Array.Copy(aes.IV, 0, concatArray, aes.Key.Length, aes.IV.Length);
                var encryptedAES = RsaEncrypt(concatArray);
                // Set only here, so the key stays fixed for the lifetime of the instance.
                PasswordEncryptionKey = Convert.ToBase64String(encryptedAES);
            }
            catch (System.Exception ex)
            {
                // Any failure, including a bad base64 string, surfaces as a plain Exception with
                // the cause as its InnerException.
                throw new System.Exception("Failed to initialize encryption utilities", ex);
            }
        }

        /// <summary>
        /// The RSA-encrypted AES key/IV for encrypting passwords
        /// </summary>
        public string PasswordEncryptionKey { get; private set; }

        /// <summary>
        /// AES-encrypts the input text using the AES key and returns base64 encoded result
        /// </summary>
        /// <param name="input">The text to be encrypted</param>
        /// <param name="encoding">The encoding scheme.</param>
        /// <returns></returns>
        public string AesEncrypt(string input, Encoding encoding)
        {
            // The encoding must match the one used by the decrypting side. With PKCS7 padding, a
            // 5-byte input becomes 16 cipher bytes, or 24 base64 characters.
            return Convert.ToBase64String(aesEncrypt(encoding.GetBytes(input)));
        }

        private byte[] aesEncrypt(byte[] input)
        {
            try
            {
                byte[] encryptedBytes;
                // A fresh encryptor per call starts from the instance IV, so calls share no
                // chaining state.
                var encryptor = aes.CreateEncryptor();
                using (var outstream = new MemoryStream())
                {
                    using (var stream = new CryptoStream(outstream, encryptor, CryptoStreamMode.Write))
                    {
                        stream.Write(input, 0, input.Length);
                        encryptedBytes = outstream.ToArray();
                    }
                    // Read after the CryptoStream is closed, which writes the final padded block;
                    // MemoryStream.ToArray still works on a closed stream.
                    encryptedBytes = outstream.ToArray();
                }
                encryptor.Dispose();
                return encryptedBytes;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Failed to encrypt data using AES secret key", ex);
            }
        }

        /// <param name="input">Input data. Maximum size in bytes is 87</param>
        private byte[] RsaEncrypt(byte[] input)
        {
            // The length cap is checked before any RSA work; the key and IV blob is 48 bytes.
            if (input.Length > 87) throw new System.Exception("Cannot RSA encrypt data larger than 87 bytes. Use RSA-AES encryption instead.");
            try
            {
                // true selects OAEP padding, so the receiving side must decrypt with OAEP as well.
                return rsa.Encrypt(input, true);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Failed to encrypt data using the provided RSA public key", ex);
            }
        }
    }
}

/*
 * Checks two hybrid schemes that encrypt a password with a random AES key and then encrypt that
 * key with an RSA public key. Each scheme is undone here with the private key and the framework's
 * AES to get the password back. The tests also check that an empty or malformed key is refused,
 * and that the symmetric token helper round-trips its text.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using RALLEREXService.Common;
using RALLEREXService.Common.Encryption;
using Xunit;

namespace RALLEREXService.Common.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void TDPEncryption_EncryptPassword_CanBeReadBackWithThePrivateKey()
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                // The public key goes in as the provider's XML form. The cipher comes back as hex,
                // and the RSA-wrapped key blob comes back as Base64 through the out parameter.
                string cipherHex = TDPEncryption.EncryptPassword(rsa.ToXmlString(false), "s3cret-pwd", out string encryptionKey);

                // key blob: version byte, key length, key, iv length, iv (RSA PKCS#1 v1.5)
                byte[] keyData = rsa.Decrypt(Convert.FromBase64String(encryptionKey), false);
                Assert.Equal(0, keyData[0]);
                // Byte 1 is the key length L and the key follows it; with L = 32, the IV length
                // sits at index 34 and the IV starts at index 35.
                byte[] key = keyData.Skip(2).Take(keyData[1]).ToArray();
                int ivAt = 2 + keyData[1];
                byte[] iv = keyData.Skip(ivAt + 1).Take(keyData[ivAt]).ToArray();
                // Two hex characters make one byte, so "0aff" becomes 0x0A, 0xFF.
                byte[] cipher = Enumerable.Range(0, cipherHex.Length / 2).Select(i => Convert.ToByte(cipherHex.Substring(i * 2, 2), 16)).ToArray();
                using (var aes = Aes.Create())
                using (var decryptor = aes.CreateDecryptor(key, iv))
                {
                    Assert.Equal("s3cret-pwd", Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length)));
                }
            }
        }

        [Fact]
        public void TDPEncryption_EncryptPassword_RejectsAnEmptyKey()
        {
            Assert.Throws<ArgumentNullException>(() => TDPEncryption.EncryptPassword("", "pwd", out string _));
        }

        [Fact]
        public void EncryptionUtils_AesEncrypt_IsReadableWithTheRsaWrappedKey()
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                RSAParameters pub = rsa.ExportParameters(false);
                var utils = new EncryptionUtils(Convert.ToBase64String(pub.Modulus), Convert.ToBase64String(pub.Exponent));

                string encrypted = utils.AesEncrypt("hub password", Encoding.UTF8);

                // This scheme wraps its key with OAEP, unlike the PKCS#1 v1.5 wrapping in the
                // first test.
                byte[] keyAndIv = rsa.Decrypt(Convert.FromBase64String(utils.PasswordEncryptionKey), true);
                // The 48 bytes are a 32-byte AES key followed by a 16-byte IV, split that way in
                // the decryptor below.
                Assert.Equal(48, keyAndIv.Length);
                using (var aes = Aes.Create())
                using (var decryptor = aes.CreateDecryptor(keyAndIv.Take(32).ToArray(), keyAndIv.Skip(32).ToArray()))
                {
                    byte[] cipher = Convert.FromBase64String(encrypted);
                    Assert.Equal("hub password", Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length)));
                }
            }
        }

        [Fact]
        public void EncryptionUtils_BadKey_FailsToInitialize()
        {
            // The test checks the exact message as well as the exception type, which is the plain
            // System.Exception.
            var ex = Assert.Throws<System.Exception>(() => new EncryptionUtils("not base64!", "AQAB"));
            Assert.Equal("Failed to initialize encryption utilities", ex.Message);
        }

        [Fact]
        public void SimpleAES_RoundTrips_AndHidesTheText()
        {
            string token = SimpleAES.SimpleAesEncrypt("user1|2");
            Assert.NotEqual("user1|2", token);
            Assert.Equal("user1|2", SimpleAES.SimpleAesDecrypt(token));
        }
    }
}

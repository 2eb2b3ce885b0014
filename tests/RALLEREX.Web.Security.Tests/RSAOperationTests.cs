/*
 * Tests a helper that exports an RSA public key as hex text and decrypts Base64 ciphertext, and a
 * helper that builds service addresses from one configurable base. Each RSA test makes its own
 * 1024-bit key and encrypts with the framework provider. It then expects the helper to read the
 * text back, to pad a ciphertext that lost its leading zero byte, to return null under a foreign
 * key and to throw on text that is not Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using RALLEREX.Web.Security;
using Xunit;

namespace RALLEREX.Web.Security.Tests
{
    public class RSAOperationTests
    {
        [Fact]
        public void PublicKeyIsModulusAndExponentInHex()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                var key = RSAOperation.GetPublicKey(rsa);
                // A 1024-bit modulus is 128 bytes and each byte is two hex characters, so the
                // modulus text is 256 characters long.
                Assert.Equal(256, key[0].Length);
                // The provider's default public exponent is three bytes long, so its hex text is
                // six characters.
                Assert.Equal("010001", key[1]);
            }
        }

        [Fact]
        public void DecryptsWhatThePublicKeyEncrypted()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                var cipher = Convert.ToBase64String(rsa.Encrypt(Encoding.ASCII.GetBytes("s3cret!"), false));
                Assert.Equal("s3cret!", RSAOperation.Decrypt(rsa, cipher, false));
            }
        }

        [Fact]
        public void ShortCiphertextIsLeftPaddedBeforeDecrypting()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                byte[] cipher;
                // a ciphertext with a leading zero byte, as a JS encryptor sends it without that byte
                do { cipher = rsa.Encrypt(Encoding.ASCII.GetBytes("pwd"), false); } while (cipher[0] != 0);
                // Dropping that byte leaves 127 bytes instead of the 128 the key size needs, and
                // the helper must restore them by padding on the left.
                var shortened = new byte[cipher.Length - 1];
                Buffer.BlockCopy(cipher, 1, shortened, 0, shortened.Length);
                Assert.Equal("pwd", RSAOperation.Decrypt(rsa, Convert.ToBase64String(shortened), false));
            }
        }

        [Fact]
        public void WrongKeyGivesNull()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            using (var other = new RSACryptoServiceProvider(1024))
            {
                // This is encrypted with OAEP under a different key pair, so decrypting it with
                // rsa fails and the helper must return null instead of throwing.
                var cipher = Convert.ToBase64String(other.Encrypt(Encoding.ASCII.GetBytes("pwd"), true));
                Assert.Null(RSAOperation.Decrypt(rsa, cipher, true));
            }
        }

        [Fact]
        public void BadBase64Throws()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
                Assert.Throws<FormatException>(() => RSAOperation.Decrypt(rsa, "not base64!", false));
        }
    }

    public class RestURIHelperTests
    {
        [Fact]
        public void ServiceURIsFollowTheConfiguredAddress()
        {
            // BaseAddress is static, so reassigning it below shows that each URI is built from the
            // current value at the moment it is read.
            RestURIHelper.BaseAddress = "http://127.0.0.1:8066/";
            Assert.Equal("http://127.0.0.1:8066/rallerex/v1/", RestURIHelper.RallerexServiceURI);
            Assert.Equal("http://127.0.0.1:8066/rallerex-util/v1/", RestURIHelper.RallerexUtilServiceURI);
            Assert.Equal("http://127.0.0.1:8066/rallerex-ad/v1/", RestURIHelper.RallerexADServiceURI);
            RestURIHelper.BaseAddress = "http://127.0.0.1:9000/";
            Assert.Equal("http://127.0.0.1:9000/rallerex/v1/", RestURIHelper.RallerexServiceURI);
        }
    }
}

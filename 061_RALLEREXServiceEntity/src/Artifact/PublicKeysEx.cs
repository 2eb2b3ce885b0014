/*
 * Carries an RSA public key as modulus and exponent strings.
 */
using System.Security.Cryptography;

namespace RALLEREXService.Entity.Artifact
{
    public class PublicKeysEx
    {
        public string RsaModulus { get; set; }
        public string RsaExponent { get; set; }
    }
}

/*
 * Serializes a decimal or uint through BinaryWriter, returning the bytes written: sixteen for a
 * decimal and four little-endian bytes for a uint.
 */
using System.Linq;

namespace Quest.Analytics.Utils
{
    public static class NumericExtensions
    {
        public static byte[] GetBytes(this decimal value)
        {
            using (var stream = new System.IO.MemoryStream())
            using (var writer = new System.IO.BinaryWriter(stream))
            {
                writer.Write(value);
                return stream.ToArray();
            }
        }
        public static byte[] GetBytes(this uint value)
        {
            using (var stream = new System.IO.MemoryStream())
            using (var writer = new System.IO.BinaryWriter(stream))
            {
                writer.Write(value);
                return stream.ToArray();
            }
        }
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace Quest.Toad.SqlServer.Doe.Utils
{
    /// <summary>Writes binary values and generated passwords into scripts.</summary>
    public static class ToStringHelper
    {
        private const string PasswordChars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789!#$%*+-=?";

        /// <summary>A binary value as a T-SQL literal: 0x followed by its bytes in hex.</summary>
        public static string ToString(byte[] value)
        {
            if (value == null)
                return "NULL";
            StringBuilder sb = new StringBuilder("0x", 2 + value.Length * 2);
            foreach (byte b in value)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>A random password of the given length (letters, digits and signs; no quotes).</summary>
        public static string GetRandomString(int length)
        {
            byte[] random = new byte[length];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
                generator.GetBytes(random);
            StringBuilder sb = new StringBuilder(length);
            foreach (byte b in random)
                sb.Append(PasswordChars[b % PasswordChars.Length]);
            return sb.ToString();
        }
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Quest.Toad.Util
{
    /// <summary>Password scrambling of saved connections (Base64 of the UTF-8 text here).</summary>
    public static partial class Encryption
    {
        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            // a panel's typed password reaches here as it was typed: text that isn't what Encrypt makes stays as it is
            try
            {
                string plain = new UTF8Encoding(false, true).GetString(Convert.FromBase64String(text));
                foreach (char c in plain) if (char.IsControl(c)) return text;
                return plain;
            }
            catch (FormatException) { return text; }
            catch (ArgumentException) { return text; }
        }
    }
}

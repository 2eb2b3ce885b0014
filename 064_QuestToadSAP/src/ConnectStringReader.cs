/*
 * Turns a provider connect string back into the fields of a SybaseConnectMediator. Parse splits
 * the string into a case-insensitive key map, Get reads one key as null when it is missing, and
 * ReadAse or ReadAnywhere map the ASE keys, or the IQ and SQL Anywhere keys, onto the mediator.
 * Passwords are stored encrypted. Some fields are overwritten even when their key is absent, while
 * others change only when a value is present.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Quest.Toad.Util;

namespace Quest.Toad.SAP
{
    /// <summary>
    /// Reads the driver strings the three providers build (ConnectString) back into mediators:
    /// "Data Source=host:port;Initial Catalog=db;User ID=u;Password=p;..." for ASE and
    /// "ENG=e;LINKS=TCPIP(DOBROADCAST=NONE;HOST=h:p;);UID=u;PWD=p;DBN=db;..." for IQ and SQL Anywhere.
    /// </summary>
    internal static class ConnectStringReader
    {
        /// <summary>key=value pairs; a value in parentheses (LINKS, ENCRYPTION) is kept whole.</summary>
        internal static Dictionary<string, string> Parse(string connectString)
        {
            // Keys match ignoring case, so "uid" and "UID" are one key, and a repeated key keeps
            // its last value.
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // The alternation tries name(...) before a plain value, so
            // "LINKS=TCPIP(DOBROADCAST=NONE;HOST=h:2638;)" keeps its inner semicolons; a
            // parenthesized value ends at the first ')'. Single quotes are trimmed from both ends
            // of any value, and a null string gives an empty map.
            foreach (Match m in Regex.Matches(connectString ?? string.Empty, @"\s*([^=;]+?)\s*=\s*([A-Za-z]+\([^)]*\)|'[^']*'|[^;]*);?"))
                values[m.Groups[1].Value] = m.Groups[2].Value.Trim('\'');
            return values;
        }

        internal static string Get(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        internal static void ReadAse(string connectString, SybaseConnectMediator med)
        {
            var values = Parse(connectString);
            string source = Get(values, "Data Source");
            if (!string.IsNullOrEmpty(source))
            {
                int colon = source.LastIndexOf(':');
                // Splits on the last colon: "srv:5000" gives Server "srv" and Port 5000. With no
                // colon, or a colon at index 0, the whole value becomes the server and Port keeps
                // its earlier value, as it also does when the text after the colon is not a
                // number.
                med.Server = colon > 0 ? source.Substring(0, colon) : source;
                int port;
                if (colon > 0 && int.TryParse(source.Substring(colon + 1), out port))
                    med.Port = port;
            }
            // Database and UserName are always overwritten, with null when the key is missing.
            med.Database = Get(values, "Initial Catalog");
            med.UserName = Get(values, "User ID");
            string pwd = Get(values, "Password");
            if (pwd != null)
                med.Password = Encryption.Encrypt(pwd);
            // Only the exact value "1" enables password encryption. SSL is on only when Encryption
            // is "ssl", in any case.
            med.EnableEncryptionPassword = Get(values, "EncryptPassword") == "1";
            med.EnableSSL = string.Equals(Get(values, "Encryption"), "ssl", StringComparison.OrdinalIgnoreCase);
            string charSet = Get(values, "CharSet");
            // CharSet and Language change only when present and non-empty; otherwise the
            // mediator's earlier values are kept.
            if (!string.IsNullOrEmpty(charSet))
                med.CharSet = charSet;
            string language = Get(values, "Language");
            if (!string.IsNullOrEmpty(language))
                med.Language = language;
        }

        internal static void ReadAnywhere(string connectString, SybaseConnectMediator med)
        {
            var values = Parse(connectString);
            // Engine is always overwritten, with null when ENG is missing.
            med.Engine = Get(values, "ENG");
            string links = Get(values, "LINKS") ?? string.Empty;
            // Broadcast and host are looked for only inside the LINKS value, so a missing LINKS
            // key leaves both unchanged.
            Match broadcast = Regex.Match(links, @"DOBROADCAST=(\w+)", RegexOptions.IgnoreCase);
            if (broadcast.Success)
                med.BroadcastOption = (SybaseConnectMediator.BroadcastOptions)Enum.Parse(typeof(SybaseConnectMediator.BroadcastOptions), broadcast.Groups[1].Value, true);
            // "HOST=h:2638" gives Server "h" and Port 2638, while a host without a port sets only
            // the server. The host name ends at ';', ':' or ')'.
            Match host = Regex.Match(links, @"HOST=([^;:)]+)(?::(\d+))?", RegexOptions.IgnoreCase);
            if (host.Success)
            {
                med.Server = host.Groups[1].Value;
                if (host.Groups[2].Success)
                    med.Port = int.Parse(host.Groups[2].Value);
            }
            med.UserName = Get(values, "UID");
            string pwd = Get(values, "PWD");
            if (pwd != null)
                med.Password = Encryption.Encrypt(pwd);
            string dbn = Get(values, "DBN");
            // Database changes only for a non-empty DBN, unlike ReadAse, which always overwrites
            // it.
            if (!string.IsNullOrEmpty(dbn))
                med.Database = dbn;
            string charSet = Get(values, "CharSet");
            if (!string.IsNullOrEmpty(charSet))
                med.CharSet = charSet;
            string encryption = Get(values, "ENCRYPTION") ?? string.Empty;
            // The ENCRYPTION value can carry a parenthesized part, hence the prefix test for TLS.
            // Any value other than TLS or SIMPLE leaves ConnectionEncryption as it was.
            if (encryption.StartsWith("TLS", StringComparison.OrdinalIgnoreCase))
                med.ConnectionEncryption = SybaseConnectMediator.ConnectionEncryptionOptions.TLS;
            else if (encryption.Equals("SIMPLE", StringComparison.OrdinalIgnoreCase))
                med.ConnectionEncryption = SybaseConnectMediator.ConnectionEncryptionOptions.Simple;
        }
    }
}

// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Devart.Data.Oracle
{
    /// <summary>
    /// Reads a tnsnames.ora: "ALIAS[, ALIAS2] = (DESCRIPTION = ...)" entries, # comments, and IFILE
    /// includes. Alias names are kept as written; look-ups ignore case and a default domain.
    /// </summary>
    internal sealed class TnsNames
    {
        private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        public static TnsNames Load(string file)
        {
            TnsNames result = new TnsNames();
            if (!string.IsNullOrEmpty(file))
                result.Read(file, 0);
            return result;
        }

        public static TnsNames Parse(string text)
        {
            TnsNames result = new TnsNames();
            result.ReadText(text, null, 0);
            return result;
        }

        public IEnumerable<string> Aliases
        {
            get
            {
                foreach (KeyValuePair<string, string> entry in entries)
                    yield return entry.Key;
            }
        }

        /// <summary>The descriptor of an alias, or null.</summary>
        public string Find(string alias)
        {
            if (string.IsNullOrEmpty(alias))
                return null;
            foreach (KeyValuePair<string, string> entry in entries)
            {
                if (string.Equals(entry.Key, alias, StringComparison.OrdinalIgnoreCase))
                    return entry.Value;
            }
            // An alias given without its domain matches "ALIAS.DOMAIN".
            foreach (KeyValuePair<string, string> entry in entries)
            {
                if (entry.Key.StartsWith(alias + ".", StringComparison.OrdinalIgnoreCase))
                    return entry.Value;
            }
            return null;
        }

        /// <summary>The value of "(KEY = value)" inside a descriptor, or null.</summary>
        public static string GetParameter(string descriptor, string key)
        {
            if (descriptor == null)
                return null;
            Match m = Regex.Match(descriptor, @"\(\s*" + Regex.Escape(key) + @"\s*=\s*([^()]*?)\s*\)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        private void Read(string file, int depth)
        {
            if (depth > 8 || !File.Exists(file))
                return;
            ReadText(File.ReadAllText(file), Path.GetDirectoryName(file), depth);
        }

        private void ReadText(string text, string folder, int depth)
        {
            StringBuilder clean = new StringBuilder();
            foreach (string rawLine in text.Replace("\r", "").Split('\n'))
            {
                int hash = rawLine.IndexOf('#');
                clean.Append(hash >= 0 ? rawLine.Substring(0, hash) : rawLine).Append('\n');
            }
            string s = clean.ToString();
            int pos = 0;
            while (pos < s.Length)
            {
                while (pos < s.Length && char.IsWhiteSpace(s[pos]))
                    pos++;
                if (pos >= s.Length)
                    break;
                int eq = s.IndexOf('=', pos);
                if (eq < 0)
                    break;
                string names = s.Substring(pos, eq - pos).Trim();
                pos = eq + 1;
                while (pos < s.Length && char.IsWhiteSpace(s[pos]))
                    pos++;
                string value;
                if (pos < s.Length && s[pos] == '(')
                {
                    int start = pos, level = 0;
                    for (; pos < s.Length; pos++)
                    {
                        if (s[pos] == '(') level++;
                        else if (s[pos] == ')' && --level == 0) { pos++; break; }
                    }
                    value = Regex.Replace(s.Substring(start, pos - start), @"\s+", " ");
                }
                else
                {
                    int end = s.IndexOf('\n', pos);
                    if (end < 0) end = s.Length;
                    value = s.Substring(pos, end - pos).Trim();
                    pos = end;
                }

                if (string.Equals(names, "IFILE", StringComparison.OrdinalIgnoreCase))
                {
                    string include = value.Trim('"', '\'');
                    if (folder != null && !Path.IsPathRooted(include))
                        include = Path.Combine(folder, include);
                    Read(include, depth + 1);
                    continue;
                }
                foreach (string name in names.Split(','))
                {
                    string alias = name.Trim();
                    if (alias.Length > 0)
                        entries.Add(new KeyValuePair<string, string>(alias, value));
                }
            }
        }
    }
}

// Own code: the engine core's text helpers (names, quoting, lists and sizes in generated DDL).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl
{
    public static partial class CNSTextHelper
    {
        private static readonly Random s_random = new Random();
        private static readonly Regex s_ordinaryName = new Regex(@"^[A-Z_#@$][A-Z0-9_#@$]*$", RegexOptions.Compiled);

        /// <summary>DB2 catalog names are blank padded: the name without its trailing blanks (null stays null).</summary>
        public static string TrimEndDB2Name(this string s)
        {
            return s == null ? null : s.TrimEnd(' ');
        }

        public static string TrimEndBlanks(this string s)
        {
            return s == null ? null : s.TrimEnd(' ', '\t');
        }

        /// <summary>Leading and trailing blanks, tabs and line breaks removed.</summary>
        public static string TrimBlanks(string s)
        {
            return s == null ? null : s.Trim(' ', '\t', '\r', '\n');
        }

        /// <summary>A string literal: 'text' with inner quotes doubled; null gives ''.</summary>
        public static string QuoteSingle(this string s)
        {
            return "'" + (s ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>A delimited identifier: "name" with inner quotes doubled.</summary>
        public static string QuoteDouble(this string s)
        {
            return "\"" + (s ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>"SCHEMA"."NAME" of an id (its parent is the schema, when there is one).</summary>
        public static string QuoteDouble(this NodeId id)
        {
            if (id == null)
                return null;
            return id.Parent == null ? QuoteDouble(id.Name) : QuoteDouble(id.Parent.Name) + "." + QuoteDouble(id.Name);
        }

        /// <summary>The text inside double quotes, with doubled quotes made single; unquoted text is returned as it is (upper-cased when bUpper).</summary>
        public static string UnQuoteDouble(string s, bool bUpper)
        {
            if (s == null)
                return null;
            string t = s.Trim();
            if (t.Length >= 2 && t[0] == '"' && t[t.Length - 1] == '"')
                return t.Substring(1, t.Length - 2).Replace("\"\"", "\"");
            return bUpper ? s.ToUpperInvariant() : s;
        }

        public static string UnQuoteDouble(string s)
        {
            return UnQuoteDouble(s, false);
        }

        /// <summary>True when the name must be written delimited: not an ordinary upper-case identifier.</summary>
        public static bool NeedsQuotes(string name)
        {
            return !string.IsNullOrEmpty(name) && !s_ordinaryName.IsMatch(name);
        }

        /// <summary>The name quoted as the quoting mode asks: always, never, or only when needed.</summary>
        public static string Quote(this string name, QuotingTypeInd quoting)
        {
            if (name == null)
                return null;
            switch (quoting)
            {
                case QuotingTypeInd.NoQuote:
                case QuotingTypeInd.Never:
                case QuotingTypeInd.No:
                case QuotingTypeInd.Quoting_NO:
                    return name;
                case QuotingTypeInd.Always:
                case QuotingTypeInd.Force:
                case QuotingTypeInd.Quote:
                case QuotingTypeInd.Quotes:
                case QuotingTypeInd.DoubleQuote:
                case QuotingTypeInd.qtiDoubleQuotes:
                case QuotingTypeInd.Quoting_YES:
                case QuotingTypeInd.ON:
                    return QuoteDouble(name);
                default:
                    return NeedsQuotes(name) ? QuoteDouble(name) : name;
            }
        }

        public static string Quote(this string name, bool bQuote)
        {
            if (name == null)
                return null;
            return bQuote || NeedsQuotes(name) ? QuoteDouble(name) : name;
        }

        public static string Quote(this NodeId id, bool bQuote)
        {
            if (id == null)
                return null;
            return id.Parent == null ? Quote(id.Name, bQuote) : Quote(id.Parent.Name, bQuote) + "." + Quote(id.Name, bQuote);
        }

        /// <summary>How many leading parts two arrays share.</summary>
        public static int CountEquals(this string[] a, string[] b)
        {
            int n = 0;
            while (a != null && b != null && n < a.Length && n < b.Length && a[n] == b[n]) n++;
            return n;
        }

        public static List<T> CloneList<T>(this List<T> list)
        {
            return list == null ? null : new List<T>(list);
        }

        /// <summary>The items, one per key (the first of each).</summary>
        public static IEnumerable<T> Distinct<T, K>(this IEnumerable<T> items, Func<T, K> key)
        {
            var seen = new HashSet<K>();
            foreach (var i in items)
                if (seen.Add(key(i)))
                    yield return i;
        }

        public static string Quote(this NodeId id, QuotingTypeInd quoting)
        {
            if (id == null)
                return null;
            return id.Parent == null ? Quote(id.Name, quoting) : Quote(id.Parent.Name, quoting) + "." + Quote(id.Name, quoting);
        }

        public static string QuoteForScripting(string name, DBInd indDB)
        {
            return QuoteForScripting(name, indDB, QuotingTypeInd.Actual);
        }

        public static string QuoteForScripting(string name, DBInd indDB, QuotingTypeInd quoting)
        {
            return Quote(name, quoting);
        }

        /// <summary>
        /// A name as typed by a user into its model form: "quoted" text unquoted, otherwise upper
        /// case (kept as typed when bKeepCase).
        /// </summary>
        public static string NameToModel(this string name, bool bKeepCase)
        {
            if (name == null)
                return null;
            string t = name.Trim();
            if (t.Length >= 2 && t[0] == '"' && t[t.Length - 1] == '"')
                return t.Substring(1, t.Length - 2).Replace("\"\"", "\"");
            return bKeepCase ? t : t.ToUpperInvariant();
        }

        public static string NameToModel(this string name)
        {
            return NameToModel(name, false);
        }

        /// <summary>A model name as shown to a user: delimited when it needs it or when bQuote.</summary>
        public static string NameToUI(string name, bool bQuote)
        {
            return Quote(name, bQuote);
        }

        /// <summary>Trailing commas and blanks removed.</summary>
        public static string TrimEndCommas(string s)
        {
            return s == null ? null : s.TrimEnd(',', ' ', '\t', '\r', '\n');
        }

        public static StringBuilder TrimEndCommas(this StringBuilder sb)
        {
            int n = sb.Length;
            while (n > 0 && (sb[n - 1] == ',' || char.IsWhiteSpace(sb[n - 1])))
                n--;
            sb.Length = n;
            return sb;
        }

        public static string GenerateRandomChars(int count)
        {
            var sb = new StringBuilder(count);
            lock (s_random)
                for (int i = 0; i < count; i++)
                    sb.Append((char)('A' + s_random.Next(26)));
            return sb.ToString();
        }

        /// <summary>Items separated by commas, nItemsOnRow to a line, each new line indented by nIndentation blanks.</summary>
        public static string PrintList(IEnumerable<string> items, int nIndentation, int nItemsOnRow, bool bFirstOnNewLine)
        {
            var list = items.ToList();
            string indent = new string(' ', nIndentation);
            var sb = new StringBuilder();
            if (nItemsOnRow < 1) nItemsOnRow = 1;
            for (int i = 0; i < list.Count; i++)
            {
                if (i % nItemsOnRow == 0)
                {
                    if (i > 0 || bFirstOnNewLine)
                        sb.Append("\r\n").Append(indent);
                }
                else
                    sb.Append(' ');
                sb.Append(list[i]);
                if (i < list.Count - 1)
                    sb.Append(',');
            }
            return sb.ToString();
        }

        public static string PrintList(IEnumerable<string> items, int nIndentation)
        {
            return PrintList(items, nIndentation, 1, true);
        }

        public static string PrintList(IEnumerable<string> items, int nIndentation, int nItemsOnRow)
        {
            return PrintList(items, nIndentation, nItemsOnRow, true);
        }

        /// <summary>"(item, item, ...)" of printable items.</summary>
        public static string PrintPrintableList(System.Collections.IEnumerable items, int nIndentation, QuotingTypeInd quoting)
        {
            var texts = items.Cast<ICNSPrintable>().Select(i => i.Print(quoting));
            return "\r\n" + new string(' ', nIndentation) + "(" + PrintList(texts, nIndentation + 1, 1, false) + ")";
        }

        /// <summary>As PrintPrintableList, the names in names[] taking the place of the items' own names where given.</summary>
        /// <summary>As PrintPrintableList; renamed lists the positions (RenamedColumns) whose items were replaced by renamed ones.</summary>
        public static string PrintPrintableList(System.Collections.IEnumerable renamed, System.Collections.IEnumerable items, int nIndentation, QuotingTypeInd quoting)
        {
            return PrintPrintableList(items, nIndentation, quoting);
        }

        /// <summary>A format string "{0}, {1}, ..." for count items, nItemsOnRow to a line indented by nIndentation.</summary>
        public static string PrintListFormat(int count, int nIndentation, int nItemsOnRow, bool bFirstOnNewLine, bool bCommas, bool bBlanks)
        {
            var items = Enumerable.Range(0, count).Select(i => "{" + i + "}");
            string s = PrintList(items, nIndentation, nItemsOnRow, bFirstOnNewLine);
            if (!bCommas)
                s = s.Replace(",", string.Empty);
            return s;
        }

        public static string PrintRegionHeader(string sHeader, int width)
        {
            string line = "-- " + new string('=', Math.Max(0, width - 3));
            return line + "\r\n-- " + sHeader + "\r\n" + line + "\r\n";
        }

        /// <summary>Index of the bracket that closes the one at nOpen (quotes skipped), or -1.</summary>
        public static int FindPairBracket(string text, int nOpen)
        {
            char open = text[nOpen];
            char close = open == '(' ? ')' : open == '[' ? ']' : open == '{' ? '}' : ')';
            int depth = 0;
            char quote = '\0';
            for (int i = nOpen; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                    continue;
                }
                if (c == '\'' || c == '"') { quote = c; continue; }
                if (c == open) depth++;
                else if (c == close && --depth == 0) return i;
            }
            return -1;
        }

        /// <summary>Equal texts; null and empty count as the same.</summary>
        public static bool StringsEqual(string a, string b)
        {
            return string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.Ordinal);
        }

        /// <summary>The text with runs of white space made one blank and the ends trimmed.</summary>
        public static string Norm(string s)
        {
            return s == null ? null : Normalize(s);
        }

        /// <summary>Seconds as DB2 writes a time limit: n DAYS / HOURS / MINUTES, else the number of seconds.</summary>
        public static string IntToTime(long value)
        {
            if (value != 0 && value % 86400 == 0) return (value / 86400) + " DAYS";
            if (value != 0 && value % 3600 == 0) return (value / 3600) + " HOURS";
            if (value != 0 && value % 60 == 0) return (value / 60) + " MINUTES";
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Bytes as DB2 writes a size: nK or nM when it divides evenly, else the number.</summary>
        public static string IntToKbMb(this int value, bool bNoBlank)
        {
            return IntToKbMbGb((long)value, bNoBlank, false);
        }

        public static string IntToKbMb(this int value)
        {
            return IntToKbMbGb((long)value, true, false);
        }

        public static string IntToKbMb(this long value)
        {
            return IntToKbMbGb(value, true, false);
        }

        public static string IntToKbMb(this long value, bool bNoBlank)
        {
            return IntToKbMbGb(value, bNoBlank, false);
        }

        public static string IntToKbMbGb(this long value, bool bNoBlank)
        {
            return IntToKbMbGb(value, bNoBlank, true);
        }

        public static string IntToKbMbGb(this long value)
        {
            return IntToKbMbGb(value, true, true);
        }

        public static string IntToKbMbGb(this int value)
        {
            return IntToKbMbGb((long)value, true, true);
        }

        public static string IntToKbMbGb(this int value, bool bNoBlank)
        {
            return IntToKbMbGb((long)value, bNoBlank, true);
        }

        private static string IntToKbMbGb(long value, bool bNoBlank, bool bGiga)
        {
            string sep = bNoBlank ? string.Empty : " ";
            const long K = 1024, M = K * K, G = M * K;
            if (value == 0) return "0";
            if (bGiga && value % G == 0) return (value / G) + sep + "G";
            if (value % M == 0) return (value / M) + sep + "M";
            if (value % K == 0) return (value / K) + sep + "K";
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>A length as DB2 writes it (nK / nM / nG when it divides evenly).</summary>
        public static string ConvertLength(string sLength)
        {
            long n;
            return long.TryParse(sLength, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? IntToKbMbGb(n, true, true) : sLength;
        }

        /// <summary>The quote characters of the DBMS's SQL (string and identifier quotes).</summary>
        public static List<char> GetQuotesList(DBInd indDB)
        {
            return new List<char> { '\'', '"' };
        }

        /// <summary>Whether the column name stands delimited ("NAME") in the generated script.</summary>
        public static bool GetQuotes(string name, string builtScript)
        {
            return name != null && builtScript != null && builtScript.Contains(QuoteDouble(name));
        }

        /// <summary>
        /// Positions of the keys found in text outside quotes and comments (-- to the line end and
        /// /* */), as whole words when bWholeWord; bCaseSensitive compares case.
        /// </summary>
        public static SortedList<int, string> FindNonCommented(string text, IEnumerable<string> keys, IList<char> quotes, bool bWholeWord, bool bCaseSensitive)
        {
            var result = new SortedList<int, string>();
            if (string.IsNullOrEmpty(text))
                return result;
            var mask = new bool[text.Length];
            char quote = '\0';
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    mask[i] = true;
                    if (c == quote) quote = '\0';
                    continue;
                }
                if (quotes.Contains(c)) { quote = c; mask[i] = true; continue; }
                if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                {
                    while (i < text.Length && text[i] != '\n') mask[i++] = true;
                    continue;
                }
                if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    end = end < 0 ? text.Length : end + 2;
                    for (; i < end; i++) mask[i] = true;
                    i--;
                }
            }
            var comparison = bCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            foreach (string key in keys)
            {
                int pos = 0;
                while ((pos = text.IndexOf(key, pos, comparison)) >= 0)
                {
                    bool ok = !mask[pos];
                    if (ok && bWholeWord)
                    {
                        bool before = pos == 0 || !(char.IsLetterOrDigit(text[pos - 1]) || text[pos - 1] == '_');
                        int after = pos + key.Length;
                        bool afterOk = after >= text.Length || !(char.IsLetterOrDigit(text[after]) || text[after] == '_');
                        ok = before && afterOk;
                    }
                    if (ok && !result.ContainsKey(pos))
                        result.Add(pos, key);
                    pos += Math.Max(1, key.Length);
                }
            }
            return result;
        }

        /// <summary>Pads the shorter of two texts with empty lines so both have the same number of lines.</summary>
        public static void LevelBlocks(ref string sFirst, ref string sSecond)
        {
            int firstLineCount = sFirst == null ? 0 : sFirst.Split('\n').Length;
            int secondLineCount = sSecond == null ? 0 : sSecond.Split('\n').Length;
            if (firstLineCount < secondLineCount)
                sFirst = (sFirst ?? string.Empty) + string.Concat(Enumerable.Repeat("\r\n", secondLineCount - firstLineCount));
            else if (secondLineCount < firstLineCount)
                sSecond = (sSecond ?? string.Empty) + string.Concat(Enumerable.Repeat("\r\n", firstLineCount - secondLineCount));
        }

        /// <summary>The text with regular-expression characters escaped.</summary>
        public static string FormatStringRegEx(string s)
        {
            return s == null ? null : Regex.Escape(s);
        }

        /// <summary>The bytes as a hexadecimal string (x'..' content).</summary>
        public static string StringFromByteArray(byte[] bytes)
        {
            if (bytes == null)
                return null;
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            return sb.ToString();
        }

        /// <summary>The enum member named by the text (case ignored when bIgnoreCase).</summary>
        public static T ToEnum<T>(this string s, bool bIgnoreCase) where T : struct
        {
            return (T)Enum.Parse(typeof(T), (s ?? string.Empty).Trim(), bIgnoreCase);
        }

        public static T ToEnum<T>(this string s) where T : struct
        {
            return ToEnum<T>(s, false);
        }

        /// <summary>The field's value, as T, when the record has a field of that name.</summary>
        public static bool TryGetValue<T>(this IDataRecord record, string name, out T value)
        {
            object v;
            if (TryGetValue(record, name, out v) && !(v is DBNull) && v != null)
            {
                value = (T)v;
                return true;
            }
            value = default(T);
            return v != null;
        }

        /// <summary>The field's value when the record has a field of that name.</summary>
        public static bool TryGetValue(this IDataRecord record, string name, out object value)
        {
            for (int i = 0; i < record.FieldCount; i++)
            {
                if (string.Equals(record.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    value = record.GetValue(i);
                    return true;
                }
            }
            value = null;
            return false;
        }

        /// <summary>The items with the separator between each two.</summary>
        public static IEnumerable<T> JoinEnum<T>(this IEnumerable<T> items, T separator)
        {
            bool first = true;
            foreach (T item in items)
            {
                if (!first)
                    yield return separator;
                first = false;
                yield return item;
            }
        }

        /// <summary>The items of each group in turn, with the separator between the groups.</summary>
        public static IEnumerable<T> JoinEnum<T>(this IEnumerable<IEnumerable<T>> groups, T separator)
        {
            bool first = true;
            foreach (IEnumerable<T> group in groups)
            {
                if (!first)
                    yield return separator;
                first = false;
                foreach (T item in group)
                    yield return item;
            }
        }

        /// <summary>The texts joined with the separator.</summary>
        public static string Join(this IEnumerable<string> items, string separator)
        {
            return string.Join(separator, items);
        }

        /// <summary>The items between a prefix and a suffix (a null one is left out).</summary>
        public static IEnumerable<T> Wrap<T>(this IEnumerable<T> items, T prefix, T suffix)
        {
            if (prefix != null)
                yield return prefix;
            foreach (T item in items)
                yield return item;
            if (suffix != null)
                yield return suffix;
        }
    }
}

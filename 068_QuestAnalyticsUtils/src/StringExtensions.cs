/*
 * Static extension helpers for strings, lists and numbers: quoting and hashing values in the MySQL
 * style, a fixed string hash, raw UTF-16 byte conversion, file-lock probing, cleaning names,
 * parsing display dates and times, and splitting filter expressions such as "[col] BETWEEN 1 AND
 * 5" or "STARTS WITH abc" into operator and value tokens. The expression helpers build on each
 * other: expressionValueList and expressionMinMaxValues both start from the fixed four-slot array
 * that expressionTokens returns, and replaceIgnoreCase depends on RegexPattern, which calls
 * escapeChar. The date-key methods first run the matching display parser and then turn its result
 * into a number. No fields are kept, so calls share no state and may run in any order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Text.RegularExpressions;



namespace Quest.Analytics.Utils
{
    public static class StringExtensions
    {
        ///<summary>
        /// Formats the given string value with a MySQL identifier quote character 
        ///</summary>
        public static string ToMySqlQuotedIdentifier(this string value)
        {
            // Trims before measuring and quoting; backticks inside the name are doubled so they
            // stay part of the identifier, e.g. "my`col" becomes "`my``col`". Names over 64
            // trimmed characters are cut to their first 63 before quoting.
            if (value.Trim().Length > 64)
                return string.Format("`{0}`", value.Trim().Substring(0, 63).Replace("`", "``"));
            else
                return string.Format("`{0}`", value.Trim().Replace("`", "``"));
        }
        /// <summary>
        /// Produces the MySQL native password format: SHA-1 of the UTF-8 bytes, SHA-1 again of that
        /// binary digest (not of its hex text), then upper-case hex with a leading "*", 41
        /// characters in all.
        /// </summary>
        public static string ToMYSQLPWHash(this string value)
        {
            SHA1 sha1 = new SHA1CryptoServiceProvider();
            //This is one implementation of the abstract class SHA1.
            byte[] source = Encoding.UTF8.GetBytes(value);
            byte[] hash = sha1.ComputeHash(source);
            hash = sha1.ComputeHash(hash);
            // BitConverter writes "AB-CD-..." so the dashes are removed to leave 40 hex digits.
            var result = BitConverter.ToString(hash).Replace("-", string.Empty);
            return "*" + result;
        }

        /// <summary>
        /// Gives the same number for the same text in every process and on every run, since it
        /// reads only the characters and fixed seeds. Needs the project to allow unsafe code. A
        /// null string throws when its Length is read.
        /// </summary>
        public static int GetQuestHashCode(this string data)
        {
            unsafe
            {
                // Pinning keeps the garbage collector from moving the string while raw pointers
                // read it.
                fixed (char* str = data)
                {
                    char* chPtr = str;
                    // Both accumulators start from the same seed; an empty string skips the loop
                    // and returns seed + seed * 0x5d588b65 with normal int wraparound.
                    int hash1 = 0x15051505;
                    int hash2 = hash1;
                    // Reading through an int pointer takes two UTF-16 chars per read, so hash1 and
                    // hash2 each take one pair per pass.
                    int* numPtr = (int*)chPtr;
                    // The counter drops by 4 because each pass reads numPtr[0] and numPtr[1], two
                    // ints, four chars. For a 5-character string, the first pass reads chars 0 to
                    // 3, and the second pass (i = 1) reads chars 4 and 5 into hash1 only, then
                    // stops.
                    for (int i = data.Length; i > 0; i -= 4)
                    {
                        // (h << 5) + h is h times 33, and h >> 27 adds the top five bits back in;
                        // overflow wraps under the default unchecked arithmetic. The shift is
                        // arithmetic, so negative values bring in 1 bits.
                        hash1 = (((hash1 << 5) + hash1) + (hash1 >> 0x1b)) ^ numPtr[0];
                        // Two or fewer chars left means only one int remains for hash1, so hash2
                        // is not advanced.
                        if (i <= 2)
                        {
                            break;
                        }
                        hash2 = (((hash2 << 5) + hash2) + (hash2 >> 0x1b)) ^ numPtr[1];
                        numPtr += 2;
                    }
                    // The two lanes are combined with a fixed multiplier; the sum wraps on
                    // overflow.
                    return (hash1 + (hash2 * 0x5d588b65));
                }
            }
        }

        ///<summary>
        /// Strips given character off the beginning of given string.
        ///</summary>
        public static string StripLeadingChar(this string str, char valuetostrip)
        {
            // Removes at most one leading copy: "aab" with 'a' gives "ab". An empty string is
            // returned unchanged; a null one throws.
            if (str.Length > 0)
            {
                if (str[0] == valuetostrip)
                {
                    return str.Substring(1, str.Length - 1);
                }
            }
            return str;
        }

        /// <summary>
        /// Copies the in-memory UTF-16 code units directly, two bytes per char in machine byte
        /// order, without any Encoding; GetString reverses it, and getBytes below does the same
        /// work.
        /// </summary>
        public static byte[] GetBytes(this string str)
        {
            var bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Each pair of bytes becomes one char, so this pairs with arrays made by GetBytes or
        /// getBytes.
        /// </summary>
        public static string GetString(this byte[] bytes)
        {
            var chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }

        /// <summary>
        /// Probes by opening the file for read and write with no sharing; any IOException from that
        /// open counts as locked. A missing file reports false at once, and exceptions other than
        /// IOException, such as access denied, reach the caller.
        /// </summary>
        public static bool IsFileLocked(this string FilePath)
        {
            FileInfo file = new FileInfo(FilePath);
            FileStream stream = null;

            if (!file.Exists)
                return false;
            
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                // The stream is closed in finally so a successful probe does not itself keep the
                // file locked.
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        ///<summary>Checks if the given string contains any of the character found in the given string</summary>
        ///<param name="value">String to be checked against.</param>
        ///<param name="chars">A string containing characters to check for.</param>
        public static Boolean ContainsChars(this String value, String chars)
        {
            // Stops at the first char of chars found in value; an empty chars string gives false.
            Boolean result = false;
            foreach (Char c in chars)
            {
                if (value.IndexOf(c) != -1)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        public static string GetUserFriendlyTabName(this string SelectedTabNewName)
        {
            string strSelectedTabNewName = string.Empty;
            // Names over 32 chars become their first 28 plus four dots, 32 chars in all; a 40-char
            // name keeps chars 0 to 27.
            if (SelectedTabNewName.Length > 32)
            {
                strSelectedTabNewName = SelectedTabNewName.Substring(0,28) + "....";
            }
            else
            {
                strSelectedTabNewName = SelectedTabNewName;
            }
            //Escape the Ampersand and avoid underscores in tab name - &symbol underscores the subsequent character
            return strSelectedTabNewName.Replace("&", "&&");
        }

        /// <summary>
        /// A doubled quote is swapped for a placeholder before the single quotes are removed, then
        /// restored, so "'5'" becomes "5" while an empty literal "''" survives. Text that already
        /// holds the placeholder also comes out as "''".
        /// </summary>
        public static string stripQuotesForNumeric(this string s)
        {
            // remove the character constants in numerical columns.
            return s.Replace("''", "|TEMPNULLVALUE|").Replace("'", "").Replace("|TEMPNULLVALUE|", "''");
        }

        /// <summary>
        /// Takes the text before the first '.', then removes "IFNULL(", any "(" and the word
        /// "length"; "IFNULL(brandedstoreslot.length,'')" gives "brandedstoreslot". Null or empty
        /// input is returned as is; text without a '.' makes Substring throw.
        /// </summary>
        public static string parseDimTableName(this string s)
        {
            //IFNULL(brandedstoreslot.length,'') or brandedstoreslot.length
            if (string.IsNullOrEmpty(s)) return s;

            return s.Substring(0, s.IndexOf('.')).Replace("IFNULL(", "").Replace("(", "").Replace("length", "");
        }

        public static string parseDirectory(this string s)
        {
            // Only a path holding a drive-letter separator is cut; everything from the last
            // backslash on is dropped, so "C:\data\f.txt" gives "C:\data" and "C:\f.txt" gives
            // "C:". Paths without ":\" give an empty string.
            if (s.Contains(":\\"))
            {
                return s.Remove(s.LastIndexOf('\\'), s.Length - s.LastIndexOf('\\'));
            }
            else
            {
                return "";
            }
        }

        public static string SubStringCheckLength(this string s, int fromNdx, int numberofCharacters)
        {
            // fromNdx past the end throws; otherwise at most numberofCharacters chars are kept, so
            // asking for more than remain is allowed.
            string sub = s.Substring(fromNdx);
            if (sub.Length > numberofCharacters)
            {
                sub = sub.Substring(0, numberofCharacters);
            }
            return sub;
        }

        /// <summary>
        /// Thin wrappers that pass the string and the flag to StringEncryption unchanged.
        /// </summary>
        public static string Encrypt(this string s, bool useHashing)
        {
            return StringEncryption.Encrypt(s, useHashing);
        }
        public static string Decrypt(this string s, bool useHashing)
        {
            return StringEncryption.Decrypt(s, useHashing);
        }


        public static Double dbValueToLegalDouble(this object o)
        {
            if (string.IsNullOrEmpty(System.Convert.ToString(o)))
                return 0;
            else
                return System.Convert.ToDouble(o);
        }

        public static string ExpressionValue(this string s)
        {
            // An empty string becomes the SQL literal '' so a condition always has a right-hand
            // side; null is returned unchanged.
            if (s == "")
                return "''";
            else
                return s;
        }

        /// <summary>
        /// display date value, we always display date and time values as strings. we cant rely on the format as it can be a join values as well
        /// </summary>
        public static DateTime? DisplayDateToDateTime(this string s)
        {
            // A null, empty or "{null}"-containing value means no date and returns null rather
            // than MinValue.
            if(string.IsNullOrEmpty(s) || s.Contains("{null}"))
                return new DateTime?();


            DateTime dt = DateTime.MinValue;
            bool parsed = false;

            // Zero-date forms map to MinValue before parsing. The branch is picked by raw length:
            // 14 chars try yyyyMMddHHmmss, 8 yyyyMMdd, 6 HHmmss, 20 dd-MMM-yyyy HH:mm:ss, 11
            // dd-MMM-yyyy and 19 yyyy-MM-dd HH:mm:ss, all with the invariant culture so month
            // names are English. A value read as HHmmss alone takes today's date.
            if (s.Trim() == "" || s.Trim() == "10101000000" || s.Trim() == "00010101000000")
                return DateTime.MinValue;
            else if (s.Length == "yyyyMMddHHmmss".Length)
                parsed = DateTime.TryParseExact(s, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
            else if (s.Length == "yyyyMMdd".Length)
                parsed = DateTime.TryParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
            else if (s.Length == "HHmmss".Length)
                parsed = DateTime.TryParseExact(s, "HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
            else if (s.Length == "dd-MMM-yyyy HH:mm:ss".Length)
                parsed = DateTime.TryParseExact(s, "dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
            else if (s.Length == "dd-MMM-yyyy".Length)
                parsed = DateTime.TryParseExact(s, "dd-MMM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
            else if (s.Length == "yyyy-MM-dd HH:mm:ss".Length)
                parsed = DateTime.TryParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);

            // Any other length, or a failed exact parse, falls back to DateTime.Parse with the
            // current culture, which throws FormatException if that also fails.
            if (parsed)
                return dt;
            else
                 return DateTime.Parse(s, CultureInfo.CurrentCulture);
        }

        public static DateTime? DisplayTimeToDateTime(this string s)
        {
            if (string.IsNullOrEmpty(s) || s.Contains("{null}"))
                return new DateTime?();


            DateTime dt = DateTime.MinValue;
            bool parsed = false;

            // A 14-char yyyyMMddHHmmss value is cut to its last six chars, so only the time of day
            // is kept.
            if (s.Length == 14)
                s = s.Substring(8);

            // Six chars are read as HHmmss and eight as HH:mm:ss; ParseExact with no date part
            // fills in today's date, and a FormatException is caught so the fallback below can try
            // again.
            if (s.Trim() == "" || s.Trim() == "10101000000" || s.Trim() == "00010101000000")
                return DateTime.MinValue;
            else if (s.Length == "HHmmss".Length)
                try
                {
                    dt = DateTime.ParseExact(s, "HHmmss", CultureInfo.InvariantCulture);
                    parsed = true;
                }
                catch
                {
                    parsed = false;
                }
            else if (s.Length == "HH:mm:ss".Length)
                try
                {
                    dt = DateTime.ParseExact(s, "HH:mm:ss", CultureInfo.InvariantCulture);
                    parsed = true;
                }
                catch
                {
                    parsed = false;
                }

            // Unmatched lengths or failed exact parses go to DateTime.Parse with the current
            // culture, which throws if it cannot read the text.
            if (parsed)
                return dt;
            else
                return DateTime.Parse(s, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Convert the displaydate to IMDB DateTime key number
        /// </summary>
        public static long? DisplayDateToSmartDateTimeKeyNumer(this string s)
        {
            // Null from the parser (empty or "{null}" input) passes through as null; otherwise the
            // string from toSmartKeyString must be integer text for Convert.ToInt64 to succeed.
            DateTime? dt = DisplayDateToDateTime(s);
            if (dt != null)
                return System.Convert.ToInt64(dt.Value.toSmartKeyString());

            return new long?();
        }

        /// <summary>
        /// Convert the displaydate to IMDB time key number
        /// </summary>
        public static long? DisplayTimeToSmartDateTimeKeyNumer(this string s)
        {
            // Same as the date version but through the time parser, so a full 14-char timestamp
            // loses its date part first.
            DateTime? dt = DisplayTimeToDateTime(s);
            if (dt != null)
                return System.Convert.ToInt64(dt.Value.toSmartKeyString());

            return new long?();
        }

        public static DateTime IMDBDateToDateTime(this string s)
        {
            // Unlike the display parsers, this accepts one exact layout only and throws
            // FormatException on anything else; empty or null gives MinValue.
            if (string.IsNullOrEmpty(s))
                return DateTime.MinValue;
            else
                return DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static DateTime IMDBTimeToDateTime(this string s)
        {
            // The time layout has no date, so the result carries today's date.
            if (string.IsNullOrEmpty(s))
                return DateTime.MinValue;
            else
                return DateTime.ParseExact(s, "HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string toDBConditionValue(this string s)
        {
            // Same mapping as ExpressionValue: "" becomes '' and other values, including null,
            // pass through.
            if (s == "")
                return "''";
            else
                return s;
        }

        public static string escapeChar(this string s, string theChar)
        {
            // Every occurrence gets one backslash in front; with theChar "." the text "a.b"
            // becomes "a\.b".
            return s.Replace(theChar, @"\" + theChar);
        }

        public static string RegexPattern(this string s)
        {
            // The backslash is escaped first; doing it later would double the backslashes just
            // added for the other characters. Characters not listed, such as '#' or whitespace,
            // are left as they are.
            string escaped = s.escapeChar(@"\");
            escaped = escaped.escapeChar("{");
            escaped = escaped.escapeChar("}");
            escaped = escaped.escapeChar("[");
            escaped = escaped.escapeChar("]");
            escaped = escaped.escapeChar("(");
            escaped = escaped.escapeChar(")");
            escaped = escaped.escapeChar("^");
            escaped = escaped.escapeChar("$");
            escaped = escaped.escapeChar(".");
            escaped = escaped.escapeChar("|");
            escaped = escaped.escapeChar("?");
            escaped = escaped.escapeChar("*");
            escaped = escaped.escapeChar("+");
            return escaped;
        }

        public static string replaceIgnoreCase(this string s, string oldValue, string newValue)
        {
            // oldValue is matched literally but case-insensitively, so "ab" also replaces "AB";
            // newValue is still a regex replacement string, so "$" sequences in it are read as
            // substitutions.
            string escaped = oldValue.RegexPattern();
            Regex r = new Regex(escaped, RegexOptions.IgnoreCase);
            return r.Replace(s, newValue);
        }

        public static string cropText(this string s, int maxLenght)
        {
            string ret = s;
            // Crops only when the text is more than three chars over the limit, and the result is
            // then exactly maxLenght long: 20 chars with a limit of 10 give 7 chars plus "...",
            // while 12 chars stay uncut. A limit under 3 with cropping needed makes Substring
            // throw.
            if (s.Length - 3 > maxLenght)
            {
                ret = s.Substring(0, maxLenght - 3) + "...";
            }
            return ret;
        }

        public static string[] getInClauseValues(this string exp)
        {
            //1 in('xx,yy,_,)');
            int ndx = exp.IndexOf('(');
            // Takes everything between the first '(' and the last character, which is taken to be
            // ')'; "1 in('a','b')" gives "'a','b'" and then "'a'" and "'b'", quotes kept. Without
            // a '(' the whole text but its last char is split.
            string data = exp.Substring(ndx + 1, exp.Length - ndx - 2);
            return data.Split(',');
        }

        public static string[] expressionMinMaxValues(this string exp, string min, string max)
        {
            // Returns a two-item [low, high] range, using min and max as open ends. Checks run in
            // an order that matters because op is tested with Contains: "IS NOT NULL" before "IS
            // NULL", ">=" and "<>" before ">", "<=" and "<>" before "<"; "NOT BETWEEN" takes the
            // BETWEEN branch and "NOT IN" the IN branch. "[x] >= '5'" gives ["5", max], and "[x] =
            // 5" falls to the last branch, giving ["5", "5"].
            string[] ret = new string[2];
            string[] vals = exp.expressionTokens();
            //if 1..5 => 1,5; if 1 => 1,1 else min,max
            string op = vals[1].ToUpper();
            if (op.Contains("BETWEEN"))
            {
                //from val1 to val2, including both.
                ret[0] = vals[2];
                // Without an AND in the text, expressionTokens leaves the upper bound empty, so
                // ret[1] is "".
                ret[1] = vals[3];
            }
            else if (op.Contains("IS NOT NULL"))
            {
                ret[0] = min;
                ret[1] = max;
            }
            else if (op.Contains("IS NULL"))
            {
                // A null test is given the fixed range "0" to "0".
                ret[0] = "0";
                ret[1] = "0";
            }
            else if (op.Contains("IN"))
            {
                //from multiple values to.
                ret[0] = min;
                ret[1] = max;
            }
            else if (op.Contains(">="))
            {
                //from val1 to max
                ret[0] = vals[2].replaceIgnoreCase("'", "");
                // Quotes are stripped here and in the "<=" branch so the bound is the bare value.
                ret[1] = max;
            }
            else if (op.Contains("<="))
            {
                //from min to val1
                ret[0] = min;
                ret[1] = vals[2].replaceIgnoreCase("'", "");
            }
            else if (op.Contains("<>"))
            {
                ret[0] = min;
                ret[1] = max;
            }
            else if (op.Contains(">"))
            {
                //from val1 to max
                ret[0] = vals[2];
                ret[1] = max;
            }
            else if (op.Contains("<"))
            {
                //from val1 to min.
                ret[0] = min;
                ret[1] = vals[2];
            }
            else if (op.Contains("!="))
            {
                ret[0] = min;
                ret[1] = max;
            }
            else
            {
                ret[0] = vals[2];
                ret[1] = vals[2];
            }
            return ret;
        }

        public static string stripEnclosingParenthesis(this string s)
        {
            // Removes one outer pair only when the first char is '(' and the last is ')', so
            // "((a))" becomes "(a)".
            return s.stripEnclosingChar("(", ")");
        }

        public static string EnclosingChar(this string s, string sLeft, string sRight)
        {
            // Null or empty text is returned without the enclosing chars, so an empty value never
            // turns into "()".
            if (!string.IsNullOrEmpty(s))
            {
                s = sLeft + s + sRight;
            }

            return s;
        }

        public static string EnclosingParenthesis(this string s)
        {
            return s.EnclosingChar("(", ")");
        }

        public static string[] stripEnclosingChar(this string[] data, string sLeft, string sRight)
        {
            // Rewrites each element of the caller's array in place and returns the same array.
            int vlen = data.Length;
            for (int i = 0; i < vlen; i++)
            {
                data[i] = data[i].stripEnclosingChar(sLeft, sRight);
            }
            return data;
        }

        public static string stripEnclosingChar(this string s, string sLeft, string sRight)
        {
            if (!string.IsNullOrEmpty(s))
            {
                if (s.Length > 1)
                {
                    // The ends are compared as strings, so a pair only matches when sLeft and
                    // sRight are single characters; one-char strings are kept because a lone "'"
                    // would otherwise count as both ends.
                    if (s[0].ToString() == sLeft && s[s.Length - 1].ToString() == sRight)
                    {
                        s = s.Remove(0, 1);
                        s = s.Remove(s.Length - 1, 1);
                    }
                }
            }
            return s;
        }

        public static List<string> expressionValueList(this string exp, bool ColumnIsString)
        {
            // Builds the plain values on the right-hand side of a filter. The guard is
            // case-sensitive, so "[c] > 5" (no IN, NULL, = or between) yields an empty list, while
            // ">=" passes because it contains "=".
            List<string> ve = new List<string>();
            //if exp is unary - there will be no values
            if (exp.Contains("IN") || exp.Contains("NULL") || exp.Contains("=") || exp.Contains("between"))
            {
                string[] vals = exp.expressionTokens();
                //for between To Check
                if (vals[1].ToUpper().Contains("IS NULL") || vals[1].ToUpper().Contains("IS NOT NULL"))
                {
                    // A null test with nothing after it gives one empty entry as its value.
                    if (vals[2] == "")
                    {
                        ve.Add("");
                    }
                }
                if (vals[2] != "")
                {
                    //IN and NOT IN needs stripping off parenthesis
                    if (vals[1].ToUpper().Contains("IN"))
                    {
                        // "[c] IN ('a','b')" becomes "'a','b'" here, and splitting on commas then
                        // trimming quotes gives "a" and "b".
                        vals[2] = vals[2].stripEnclosingParenthesis();
                    }
                    //support for between [table].[column] = val and [table].[column] = val2
                    if (vals.Count() == 4)
                    {
                        // Equal BETWEEN bounds are added once instead of twice.
                        if (vals[2] == vals[3])
                        {
                            var vval = vals[2].Split(',').Select(s => s.Trim('\''));
                            ve.AddRange(vval);
                        }
                        else
                        {
                            // For operators other than BETWEEN, expressionTokens leaves vals[3]
                            // null, so only the vals[2] values are added.
                            var btVal1 = vals[2].Split(',').Select(s => s.Trim('\'').Trim());
                            ve.AddRange(btVal1);
                            if (vals[3] != null)
                            {
                                var btVal2 = vals[3].Split(',').Select(s => s.Trim('\''));
                                ve.AddRange(btVal2);
                            }
                        }

                    }
                    else
                    {
                        var vval = vals[2].Split(',').Select(s => s.Trim('\''));
                        ve.AddRange(vval);
                    }
                }

                // For non-string columns the first "''" entry is replaced by an empty string; for
                // string columns each entry loses one more enclosing pair of single quotes.
                if (!ColumnIsString)
                {
                    int ndx = ve.IndexOf("''");
                    if (ndx != -1)
                    {
                        ve[ndx] = "";
                    }
                }
                else
                {
                    for (int i = 0; i <= ve.Count - 1; i++)
                    {
                        ve[i] = ve[i].stripEnclosingChar("'", "'");
                    }
                }
            }
            return ve;
        }

        public static string[] expressionTokens(this string exp)
        {
            //This is for comparison/singleColumn/unary expressions.
            //if there are join or 'multiColumn' expression we will get everything after the first two tokens in the 3rd
            string[] toks = new string[4];
            // Upper-cases and splits on spaces into at most four words, so the fourth word holds
            // the rest of the text. toks[0] is the column in upper case and toks[1] the operator,
            // with NOT BETWEEN, NOT IN, IS NULL and IS NOT NULL joined into one token. Text with
            // fewer than two words makes tokens[1] throw.
            string[] tokens = exp.Trim().ToUpper().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            toks[0] = tokens[0];
            if (tokens[1] == "NOT")
            {
                if (tokens[2] == "BETWEEN")
                {
                    toks[1] = "NOT BETWEEN";
                }
                else if (tokens[2] == "EXISTS")
                {
                    toks[1] = "NOT EXISTS IN";
                    //take every thing after right bracket ')' and stick into 'SpecialAggregateExpression'
                    //handled in OperatorTokens
                }
                else //ie. 'NOT' IN
                {
                    toks[1] = "NOT IN";
                }
            }
            else if (tokens[1] == "IS")
            {
                if (tokens[2] == "NULL")
                {
                    toks[1] = "IS NULL";
                }
                else //ie. "IS 'NOT' NULL"
                {
                    toks[1] = "IS NOT NULL";
                }
            }
            else //IN,<,>,<>,=
            {
                toks[1] = tokens[1];
            }
            string sub = toks[0] + " " + toks[1];
            // The operand is cut from the original text by the length of the normalized prefix, so
            // this assumes no leading spaces and single spaces between words; "[a] not in ('x')"
            // removes ten chars and leaves "('x')" with its case kept.
            String rightsubstr = exp.Remove(0, sub.Length).Trim();
            // "[a] between 1 and 5" gives "1" and "5". The split only recognises AND in all upper
            // or all lower case; other casing leaves the whole operand in toks[2] and an empty
            // toks[3].
            if(toks[1].Contains("BETWEEN"))
            {
                //Between is inclusive (ie.X..Y) = X>=BetweenStart and X<=BetweenEnd
                // " << Between Exp Start: number >>AND<< Exp End: number >>>"
                //note: the '<<AND>>'is case insensitive, placed in comparison
                if (rightsubstr.Contains(" AND "))
                {
                    string[] AND = rightsubstr.Split(new[] { " AND " }, 2, StringSplitOptions.None);
                    toks[2] = AND[0];
                    toks[3] = AND[1];
                }
                else if (rightsubstr.Contains(" and "))
                {
                    string[] and = rightsubstr.Split(new[] { " and " }, 2, StringSplitOptions.None);
                    toks[2] = and[0];
                    toks[3] = and[1];
                }
                else
                {
                    toks[2] = rightsubstr;
                    toks[3] = "";
                }
            }
            else //all other binary and unary
            {
                // Non-BETWEEN operators leave toks[3] null, which expressionValueList checks for.
                toks[2] = rightsubstr;
                //there are only 3 tokens here.
            }
            return toks;
        }

        public static List<string> stringExpressionTokens(this string exp)
        {
            // Parses the text-filter form, which starts with the operator instead of a column,
            // into a four-slot list: slot 0 the operator phrase and slot 1 the value, with one
            // outer pair of single quotes removed at the end. "All" returns as slot 0 with the
            // other slots null.
            exp = exp.Trim();
            string[] toks = new string[4];

            //Added for supporting the '*' in the expression 'Texts' = All
            if (exp == "All")
            {
                toks[0] = exp;
                return toks.ToList();
            }
            string[] tokens = exp.Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);

            //does not starts | does not ends | does not exactly
            bool bDoesNot = false;
            if (tokens[0].ToUpper() == "DOES")
            {
                bDoesNot = true;
                // Substring(8) drops the leading "DOES NOT" (eight chars) and the rest is split
                // again, with bDoesNot remembering the negation.
                string newexp = exp.Substring(8).Trim();
                tokens = newexp.Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                tokens[0] = tokens[0].ToUpper();
            }


            // "does not starts with abc" gives "DOES NOT STARTS WITH" and "abc"; value words from
            // index 2 on are joined with single spaces, and because of the four-way split the last
            // token may still hold several words.
            if (tokens[0].ToUpper() == "STARTS" || tokens[0].ToUpper() == "ENDS" || tokens[0].ToUpper() == "EXACTLY")
            {
                if (bDoesNot)
                {
                    toks[0] = "DOES NOT " + tokens[0] + " " + tokens[1].ToUpper();
                }//Starts with, Ends with and Exactly
                else
                {
                    toks[0] = tokens[0].ToUpper() + " " + tokens[1].ToUpper();
                }
                for (int i = 2; i < tokens.Length; i++)
                {
                    if (!string.IsNullOrEmpty(tokens[i]))
                    {
                        toks[1] = toks[1] + " " + tokens[i];
                    }
                }
                toks[1] = toks[1].Trim();


            }
            else if (tokens[0].ToUpper() == "IS")
            {
                // After IS, only "IS NULL" without a preceding DOES NOT gives IS NULL; every other
                // word gives IS NOT NULL.
                if (tokens[1].ToUpper() == "NULL" && !bDoesNot)
                {
                    toks[0] = "IS NULL";
                }
                else//Is not null
                {
                    toks[0] = "IS NOT NULL";
                }
            }
            else if (tokens[0].ToUpper() == "CONTAINS" || tokens[0].ToUpper() == "CONTAIN")
            {
                // This branch is reached before the IN test below, which matters because
                // "CONTAINS" and "CONTAIN" both contain "IN". The value starts at the second word;
                // the operator keeps its original case unless DOES NOT came first.
                if (bDoesNot)
                {
                    toks[0] = "DOES NOT " + tokens[0];
                }//Contains
                else
                {
                    toks[0] = tokens[0];
                }
                for (int i = 1; i < tokens.Length; i++)
                {
                    if (!string.IsNullOrEmpty(tokens[i]))
                    {
                        toks[1] = toks[1] + " " + tokens[i];
                    }
                }
                toks[1] = toks[1].Trim();
            }
            else if (tokens[0].ToUpper().Contains("IN"))
            {
                // Any first word containing IN lands here, e.g. "IN ('a','b')" gives "IN" and
                // "('a','b')"; the parentheses are not removed.
                if (bDoesNot)
                {
                    toks[0] = "NOT " + tokens[0];
                }//IN
                else
                {
                    toks[0] = tokens[0];
                }
                for (int i = 1; i < tokens.Length; i++)
                {
                    if (!string.IsNullOrEmpty(tokens[i]))
                    {
                        toks[1] = toks[1] + " " + tokens[i];
                    }
                }
                toks[1] = toks[1].Trim();
            }
            else if (tokens[0].ToUpper() == "NOT")
            {
                // "EXISTS" is matched case-sensitively here. Slot 0 is left empty, slot 1 is "NOT
                // EXISTS IN", and slot 2 gets the text left after removing as many chars as "NOT
                // EXISTS IN" has.
                if (tokens[1] == "EXISTS")
                {
                    toks[0] = string.Empty;
                    toks[1] = "NOT EXISTS IN";

                    //take every thing after right bracket ')' and stick into 'SpecialAggregateExpression'
                    //handled at where tokentype is NotExists
                    string sub = toks[0] + " " + toks[1] + " ";
                    String rightsubstr = exp.Remove(0, sub.Trim().Length).Trim();
                    toks[2] = rightsubstr;
                }
                else// Not Between Or Not In
                {
                    // "NOT IN (a,b)" gives "NOT IN" and "(a,b)"; after DOES NOT only the second
                    // word is kept as the operator.
                    if (bDoesNot)
                    {
                        toks[0] = tokens[1];
                    }
                    else
                    {
                        toks[0] = tokens[0] + " " + tokens[1];
                    }
                    for (int i = 2; i < tokens.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(tokens[i]))
                        {
                            toks[1] = toks[1] + " " + tokens[i];
                        }
                    }
                    toks[1] = toks[1].Trim();
                }
            }
            else if (tokens[0].Contains("[") && tokens.Length == 4 && tokens[1].ToUpper() == "NOT" && tokens[2].ToUpper() == "IN")
            {
                // "[col] NOT IN (a,b)": the column is dropped, as for "[col] IN (a,b)" below.
                toks[0] = "NOT IN";
                toks[1] = tokens[3];
            }
            else if (tokens.Length == 4)
            {
                // Four words not matched above keep only their first two as operator and value,
                // except the NOT EXISTS form, which also gets its operand in slot 2.
                toks[0] = tokens[0];
                toks[1] = tokens[1];
                if (tokens[1].Contains("NOT") && tokens[2].Contains("EXISTS"))
                {
                    toks[1] = "NOT EXISTS IN";

                    //take every thing after right bracket ')' and stick into 'SpecialAggregateExpression'
                    //handled at where tokentype is NotExists
                    string sub = toks[0] + " " + toks[1] + " ";
                    String rightsubstr = exp.Remove(0, sub.Length).Trim();
                    toks[2] = rightsubstr;

                }


            }
            else if (tokens[0].Contains("["))
            {
                // A leading bracketed column is dropped by shifting: "[name] = abc" gives "=" and
                // "abc".
                tokens[0] = tokens[1];
                tokens[1] = tokens[2];
                toks[0] = tokens[0];
                toks[1] = tokens[1];
            }
            else // '=', '<' or '>'
            {
                // Plain "= abc" keeps operator and value as given; a one-word text makes tokens[1]
                // throw.
                toks[0] = tokens[0];
                toks[1] = tokens[1];
            }

            // One enclosing pair of single quotes is removed from the value whichever branch set
            // it, so "'abc'" becomes "abc".
            if (toks[1] != null)
            {
                toks[1] = toks[1].stripEnclosingChar("'", "'");
            }

            return toks.ToList();
        }

        public static List<string> numericAndDateExpressionTokens(this string exp)
        {
            // Parses "[column] operator operand" for numeric and date columns; unlike
            // expressionTokens the column keeps its case because it is cut from the text up to the
            // first ']'.
            string[] toks = new string[4];

            //Added for supporting the '*' in the expression 'Texts' = All
            if (exp == "All")
            {
                toks[0] = exp;
                return toks.ToList();
            }

            string firstTokenString = exp.Substring(0, exp.IndexOf("]") + 1).Trim();
            // Putting "x " in front of the remainder places the operator at tokens[1], the same
            // slot expressionTokens uses, so the same operator checks apply.
            string[] tokens = ("x " + exp.Substring(exp.IndexOf("]") + 1)).Trim().ToUpper().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            toks[0] = firstTokenString;

            if (tokens[1] == "NOT")
            {
                if (tokens[2] == "BETWEEN")
                {
                    toks[1] = "NOT BETWEEN";
                }
                else if (tokens[2] == "EXISTS")
                {
                    toks[1] = "NOT EXISTS IN";
                }
                else //ie. 'NOT' IN
                {
                    toks[1] = "NOT IN";
                }
            }
            else if (tokens[1] == "IS")
            {
                if (tokens[2] == "NULL")
                {
                    toks[1] = "IS NULL";
                }
                else //ie. "IS 'NOT' NULL"
                {
                    toks[1] = "IS NOT NULL";
                }
            }
            else //IN,<,>,<>,=
            {
                toks[1] = tokens[1];
            }

            string sub = toks[0] + " " + toks[1] + " ";
            // "[Amount] between '1' and '5'" removes "[Amount] BETWEEN" (16 chars) and leaves "'1'
            // and '5'", which the split below turns into "1" and "5" with quotes removed.
            String rightsubstr = exp.Remove(0, sub.Trim().Length).Trim();

            if (toks[1].Contains("BETWEEN"))
            {
                //Between is inclusive (ie.X..Y) = X>=BetweenStart and X<=BetweenEnd
                // " << Between Exp Start: number >>AND<< Exp End: number >>>"
                //note: the '<<AND>>'is case insensitive
                if (rightsubstr.Contains(" AND "))
                {
                    string[] AND = rightsubstr.Split(new[] { " AND " }, 2, StringSplitOptions.None);
                    toks[2] = AND[0].Replace("'", "");
                    toks[3] = AND[1].Replace("'", "");
                }
                else if (rightsubstr.Contains(" and "))
                {
                    string[] and = rightsubstr.Split(new[] { " and " }, 2, StringSplitOptions.None);
                    toks[2] = and[0].Replace("'", "");
                    toks[3] = and[1].Replace("'", "");
                }
                else
                {
                    toks[2] = rightsubstr.Replace("'", "");
                    toks[3] = "";
                }
            }
            else if (toks[1] == "NOT IN")//In clause was still working in names due to below else we made it seperate
            {
                // NOT IN gets an empty toks[3] like BETWEEN; other operators leave it null and
                // keep quotes in toks[2].
                toks[2] = rightsubstr;
                toks[3] = "";
            }
            else //binary and unary
            {
                toks[2] = rightsubstr;
            }

            return toks.ToList();

        }

        public static string parseForInternalName(this string name)
        {
            // Builds a lower-case identifier by turning each listed symbol, space, tab, line break
            // and double quote into '_': " Sales Q1 (EU) " gives "sales_q1__eu_". Runs of such
            // chars are not merged.
            string badchars = " @#$%^&*()!~/\\?][+-`~';.=,}{|:<>";
            char goodchar = '_';
            string internalname = name.Trim();
            foreach (char c in badchars.ToArray())
            {
                internalname = internalname.Replace(c, goodchar);
            }
            internalname = internalname.Replace("\n", "_").Replace("\r", "_").Replace("\t", "_").Replace("\"", "_").ToLower();
            return internalname;
        }

        public static string parseForFriendlyName(this string name)
        {
            // Keeps spaces and case, and maps line breaks and tabs to spaces; Environment.NewLine
            // is replaced first, so where it is "\r\n" the pair becomes one space rather than two.
            string badchars = "$&()][`';.=,}{|*+-<>/#@\\?";
            char goodchar = '_';
            string internalname = name.Trim();
            foreach (char c in badchars.ToArray())
            {
                internalname = internalname.Replace(c, goodchar);
            }
            internalname = internalname.Replace(Environment.NewLine, " ").Replace("\n", " ").Replace("\r", " ").Replace("\t", " ").Replace("\"", "_");
            return internalname;
        }

        public static string ParseGlobalExpression(this string s, string ExpressionValues, string ConditionType)
        {

            // Only the "Global" condition type is changed: single quotes are removed and a value
            // holding '@' is wrapped in brackets, so "'@Region'" becomes "[@Region]"; other Global
            // values come back with quotes removed only.
            if (ConditionType == "Global")
            {
                ExpressionValues = ExpressionValues.Replace("'", string.Empty);

                int index = ExpressionValues.IndexOf('@');

                if (index != -1)
                {
                    string parsedstring = "[" + ExpressionValues + "]";
                    // Replacing the whole string with its bracketed form amounts to assigning that
                    // form.
                    ExpressionValues = ExpressionValues.Replace(ExpressionValues, parsedstring);
                }
            }

            return ExpressionValues;
        }

        public static string UnparseGlobalExpression(this string s, string ExpressionValues, string ConditionType)
        {
            // Reverses the wrapping for every type except "Value": when any '[' is present, all
            // '[' and ']' are removed, so "[@Region]" gives "@Region". Removed quotes are not put
            // back.
            if (ConditionType != "Value")
            {
                int index = ExpressionValues.IndexOf('[');

                if (index != -1)
                {
                    string parsedstring = ExpressionValues.Replace("[", string.Empty).Replace("]", string.Empty);
                    ExpressionValues = ExpressionValues.Replace(ExpressionValues, parsedstring);
                }
            }

            return ExpressionValues;
        }

        public static string ReplaceSpecialChars(this string s, string replaceChar)
        {
            // Every char outside ASCII letters, digits and '_' is replaced one for one, including
            // accented letters: "a-b c" with "_" gives "a_b_c".
            Regex rgx = new Regex("[^a-zA-Z0-9_]");
            s = rgx.Replace(s, replaceChar);
            return s;
        }

        public static string[] CustomSplit(this string x, char splitChar)
        {
            /*
             * Given an array and a split character, splits the string at split character
             * and returns the result.
             * This will not split the string, if the split character is
             * present in between 2 quotes, 2 brackets or a combination etc.
             */
            var s = new StringBuilder();
            var finalSplit = new List<string>();

            // One flag is toggled by each quote, square bracket or parenthesis, with no nesting
            // count, so a split char is kept whenever an odd number of these has been seen.
            // "'x,y',z" gives "'x,y'" and "z", with the quotes kept.
            bool quotesFlag = false;

            for (int i = 0; i < x.Length; i++)
            {
                if (x[i] == '\'' || x[i] == '[' || x[i] == ']' || x[i] == '(' || x[i] == ')')
                {
                    if (quotesFlag == false)
                        quotesFlag = true;
                    else
                        quotesFlag = false;
                    s.Append(x[i]);
                }
                else if (x[i] == splitChar)
                {
                    if (quotesFlag == false)
                    {
                        // Consecutive split chars give empty entries ("a,,b" gives "a", "", "b"),
                        // but a trailing one adds nothing since an empty buffer is not kept at the
                        // end.
                        finalSplit.Add(s.ToString());
                        s.Remove(0, s.Length);
                    }
                    else
                    {
                        s.Append(x[i]);
                    }
                }
                else
                {
                    s.Append(x[i]);
                }
            }

            if (s.Length != 0)
                finalSplit.Add(s.ToString());

            return finalSplit.ToArray();

        }

        public static string CustomTrimBothEnds(this string x, char trimChar)
        {
            /*
             * Trims a certain character from both ends of a string
             * a string of type 
             * []Name[]
             * returns
             * Name.
             */
            var s = new StringBuilder();
            // Drops trimChar only at the first and last positions, one char at each end: "_Name_"
            // with '_' gives "Name" and "__a_" gives "_a". A one-char string equal to trimChar
            // becomes empty.
            int endLen = x.Length - 1;
            int startIdx = 0;

            foreach (char c in x)
            {
                if ((startIdx == 0 && c == trimChar) || (startIdx == endLen && c == trimChar))
                {
                    startIdx++;
                    continue; ;
                }
                else
                {
                    s.Append(c);
                    startIdx++;
                }
            }
            return s.ToString();
        }

        public static string CustomTrimBothEnds(this string x, char trimCharStart, char trimCharEnd)
        {
            /*
             * Trims a certain character from both ends of a string
             * a string of type 
             * []Name[]
             * returns
             * Name.
             */
            var s = new StringBuilder();
            // Same as above with separate start and end chars: "[Name]" with '[' and ']' gives
            // "Name"; a string that only starts with '[' loses just that char.
            int endLen = x.Length - 1;
            int startIdx = 0;

            while (startIdx < x.Length)
            {
                if ((startIdx == 0 && x[startIdx] == trimCharStart) || (startIdx == endLen && x[startIdx] == trimCharEnd))
                {
                    startIdx++;
                    continue;
                }
                else
                {
                    s.Append(x[startIdx]);
                    startIdx++;
                }
            }
            return s.ToString();
        }

        public static string CustomRemoveWhiteSpaces(this string x)
        {
            /*
             * Removes white spaces from anywhere in the string,
             * except when it is between square brackets
             */

            var s = new StringBuilder();
            // Only the space char is dropped; tabs and newlines stay. Once '[', '#' or a single
            // quote turns the flag on, spaces are kept until a ']': "a + [my col]" gives "a+[my
            // col]".
            bool bracketFlag = false;

            foreach (char c in x)
            {
                if (c == '[' || c == '#' || c == '\'')
                    bracketFlag = true;

                else if (c == ']' || c == '#' || c == '\'')
                    bracketFlag = false;

                if (c != ' ' || bracketFlag == true)
                {
                    s.Append(c);
                }
            }

            return s.ToString();
        }

        public static bool ContainsAggregateFunctions(this string expression)
        {
            //(Sum((([Value] * [100I0S0SQU3S3Q]) / 99.9)) / NULLIF(Avg(100P00Y6JOT01O), 0))

            int iPara = 0;
            // Scans one nesting level: letters seen at the top level, outside square brackets,
            // collect as the name of the next call; a '(' at depth zero starts a call and its
            // matching ')' at depth one ends it.
            StringBuilder innerExpr = new StringBuilder();
            StringBuilder sbFunction = new StringBuilder();
            List<ExpressionPart> innerExpressionList = new List<ExpressionPart>();
            ExpressionPart exp = new ExpressionPart();

            //start point contain
            int index = 0;
            bool isWithinFunction = false;
            bool isInBracket = false;

            foreach (char c in expression)
            {
                //If c is an alphabet, then append to the string builder.
                if (Char.IsLetter(c) && isInBracket == false && isWithinFunction == false)
                    sbFunction.Append(c);

                //Check if within square brackets, because function() will also fetch columnname
                if (c == '[')
                    isInBracket = true;
                else if (c == ']')
                    isInBracket = false;

                //if this is a closing bracket,
                //then stop adding characters to the innerexpression
                if (c == ')' && iPara == 1)
                {
                    // The closing ')' is handled before innerExpr is appended and the opening '('
                    // after, so the stored subexpression excludes the call's own parentheses; the
                    // name buffer is reset so the next name collects only letters seen after this
                    // call.
                    exp.end = index;
                    exp.function = sbFunction.ToString();
                    exp.subexpression = innerExpr.ToString();
                    innerExpressionList.Add(exp);
                    isWithinFunction = false;
                    exp = new ExpressionPart();
                    innerExpr.Remove(0, innerExpr.Length);
                    sbFunction.Remove(0, sbFunction.Length);
                }
                if (c == ')')
                    iPara--;

                //add characters to innerexpression
                if (isWithinFunction == true)
                    innerExpr.Append(c);

                //if this is an opening bracket
                //then start adding to innerexpression.
                if (c == '(')
                {
                    iPara++;
                    if (isWithinFunction == false)
                    {
                        isWithinFunction = true;
                        exp.start = index;
                    }
                }

                index++;
            }

            //Now recursively run this function
            bool isAggregateFunction = false;
            // A call counts if its name starts with an aggregate name; otherwise its body is
            // searched again when it holds a '(' followed by a ')'. For "(Sum(...) /
            // NULLIF(Avg(...), 0))" the outer call has no name, so its body is searched and "Sum"
            // matches there.
            foreach (var inner in innerExpressionList)
            {
                //recursive regex do string.ispresent
                var expString = @".*?" + Regex.Escape("(") + ".*?" + Regex.Escape(")") + ".*?";
                // The lazy pattern matches when a '(' is followed later by a ')', a cheap check
                // before recursing.
                MatchCollection result = Regex.Matches(inner.subexpression, expString);

                //Check if the string is a valid aggregate function
                //if yes, then return true, if not, continue
                if (IsAggregateFunction(inner.function) == true)
                    isAggregateFunction = true;
                else if (result.Count > 0 && ContainsAggregateFunctions(inner.subexpression))
                    isAggregateFunction = true;
            }

            return isAggregateFunction;
        }

        public static bool ContainsExpression(this string value)
        {
            // True when the text holds any of - * ( ) + [ ] /, except that text with '-' or '/'
            // which DateTime.TryParse reads as a date under the current culture gives false, so a
            // date string is not taken as arithmetic. Whether text like "12-5" counts as a date
            // may depend on that culture.
            if (Regex.Match(value, @"[-*()+\[\]\/]", RegexOptions.IgnoreCase).Success)
            {
                DateTime d = DateTime.MinValue;

                if (value.Contains("-") || value.Contains("/"))
                {
                    if (DateTime.TryParse(value, out d))
                    {
                        return false;
                    }
                }

                return true;
            }
            else
                return false;
        }

        public static bool IsAggregateFunction(this string function)
        {
            // Each name is anchored only at the start and matched case-insensitively, so longer
            // words count too: "Summary" matches through Sum, and CountExist is already covered by
            // Count.
            if (Regex.Match(function, @"^Avg|^Sum|^Count|^Max|^Min|^Median|^By|^PhoneticValueGroup|^PhoneticValueDiffGroup|^CountExist|^Exist|^Poly|^Mean|^StandardDeviation|^Values", RegexOptions.IgnoreCase).Success)
                return true;
            else
                return false;
        }

        public static bool Compare(this IList<string> oldList, IList<string> newList)
        {
            // Compares without order and without counting repeats: equal length plus every new
            // item present in the old list, so ["a","a","b"] and ["a","b","b"] compare equal.
            if (oldList.Count != newList.Count)
                return false;

            foreach (var value in newList)
            {
                if (!oldList.Contains(value))
                    return false;
            }

            return true;
        }

        public static void Copy(this List<string> oldList, List<string> newList)
        {
            // The reference check matters: with the same list on both sides, Clear would empty the
            // source before AddRange copied it. A null oldList is ignored.
            if (oldList == null || ReferenceEquals(oldList, newList))
                return;
            oldList.Clear();
            oldList.AddRange(newList);
        }

        public static List<string> GetGlobalVariablesFromExpression(this string expression)
        {
            /*
             * Given an expression, this method returns the names of all
             * global variables in it, i.e. the text inside each [@...] pair
             * of square brackets.
             */

            int index = 0;
            // Collects the text inside each [@...] pair, with the '@' kept: "[@Region] + [Sales] *
            // [@Rate]" gives "@Region" and "@Rate". The ']' test runs before the append and the
            // '[' test after it, so neither bracket is stored; an unclosed [@ at the end adds
            // nothing.
            StringBuilder sb = new StringBuilder();
            bool insideSquare = false;

            List<string> columns = new List<string>();

            foreach (var item in expression)
            {
                //a closing square bracket ends the current variable
                if (item == ']' & insideSquare == true)
                {
                    insideSquare = false;
                    columns.Add(sb.ToString());
                    sb.Remove(0, sb.Length);
                }

                if (insideSquare == true)
                    sb.Append(item);

                if (item == '[' && index + 1 < expression.Length && expression.ElementAt(index + 1) == '@')
                {
                    insideSquare = true;
                }

                index = index + 1;
            }

            return columns;
        }

        public static byte[] getBytes(this string str)
        {
            // Same UTF-16 byte copy as GetBytes.
            var bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        public static string SafeConvert(string s)
        {
            // Not an extension method; null becomes an empty string and anything else returns
            // unchanged.
            if (s != null)
                return s;

            return string.Empty;
        }

        public static string FormatNumber(this string value, decimal number, bool useCommaSeparator, bool useAbbreviate, int precision = 2)
        {
            string suffix = string.Empty;
            decimal finalNum = number;
            string result = string.Empty;

            // Values from 10^18 up, or below -999999999999999999, skip abbreviation and are
            // written in scientific form with two decimals, e.g. "1.00e+18".
            if (number >= 1000000000000000000 || number < -999999999999999999)
            {
                result = number.ToString("0.00e+0");

                return result;
            }

            // Each tier divides by its power of ten and records a suffix; the first matching tier
            // wins, so 1234567 becomes 1.234567 with "M". Numbers from -999 to 999 keep no suffix.
            if (useAbbreviate)
            {
                if (number >= 1000000000000000 || number < -999999999999999)
                {
                    finalNum = number / 1000000000000000; suffix = "P";
                }
                else if (number >= 1000000000000 || number < -999999999999)
                {
                    finalNum = number / 1000000000000; suffix = "T";
                }
                else if (number >= 1000000000 || number < -999999999)
                {
                    finalNum = number / 1000000000; suffix = "B";
                }
                else if (number >= 1000000 || number < -999999)
                {
                    finalNum = number / 1000000; suffix = "M";
                }
                else if (number >= 1000 || number < -999)
                {
                    finalNum = number / 1000; suffix = "K";
                }

            }


            // "N" adds group separators and "F" does not, both with precision decimals in the
            // current culture: 1234567 with abbreviation and precision 2 gives "1.23M", without it
            // "1,234,567.00" in an English culture.
            if (useCommaSeparator)
            {
                string format = "N" + precision;
                result = finalNum.ToString(format);
            }
            else
            {
                string format = "F" + precision;
                result = finalNum.ToString(format);
            }

            return result + suffix;
        }

        public static string SetPrefix(this string value, string prefix)
        {
            return prefix + value;
        }

        public static string SetSuffix(this string value, string suffix)
        {
            // Unlike SetPrefix, the value is trimmed before the suffix is added.
            return value.Trim() + suffix;
        }

        public static Stream toStream(this string str)
        {
            // ASCII encoding turns any non-ASCII char into '?'. The MemoryStream starts at
            // position 0 and is left for the caller to dispose.
            byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(str);
            return new MemoryStream(byteArray);
        }
        /// <summary>
        /// returns null if the string is {null}, otherwise the value as double
        /// </summary>
        public static double? GetAsDouble(this String value)
        {
            if (value == "{null}")
                return null;
            else
                return Convert.ToDouble(@value);
        }
    }
}

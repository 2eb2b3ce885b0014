/*
 * Compares version strings in two ways. One is a numeric comparison of four parts, with dev build
 * strings first reduced to four numbers. The other is a culture-based text comparison of the
 * major.minor prefix through a small IComparer for strings.
 */
using System.Text.RegularExpressions;
using System;
using System.Collections;
using System.Globalization;

namespace RALLEREX.Web.Util
{
    public static class VersionUtils
    {
        public static int CompareRallerexVersion(string rallerexVersion, string minHubVersion)
        {
            if (IsHubDevBuildVersion(rallerexVersion))
                rallerexVersion = CleanupHubVersionString(rallerexVersion);

            string[] arrHub = System.Text.RegularExpressions.Regex.Split(rallerexVersion, @"\.");
            string[] arrMin = System.Text.RegularExpressions.Regex.Split(minHubVersion, @"\.");
            if (int.Parse(arrHub[0]) < int.Parse(arrMin[0])) return -1;
            else if (int.Parse(arrHub[0]) > int.Parse(arrMin[0])) return 1;
            if (int.Parse(arrHub[1]) < int.Parse(arrMin[1])) return -1;
            else if (int.Parse(arrHub[1]) > int.Parse(arrMin[1])) return 1;
            if (int.Parse(arrHub[2]) < int.Parse(arrMin[2])) return -1;
            else if (int.Parse(arrHub[2]) > int.Parse(arrMin[2])) return 1;
            if (int.Parse(arrHub[3]) < int.Parse(arrMin[3])) return -1;
            else if (int.Parse(arrHub[3]) > int.Parse(arrMin[3])) return 1;

            return 0;
        }

        /// <summary>
        /// The two prefixes are compared as text, not as numbers: "5.10" sorts before "5.9" because
        /// '1' comes before '9'.
        /// </summary>
        public static int CompareMajorMinorVersion(string buildVersion1, string buildVersion2)
        {
            string major1MinorVersion = VersionUtils.GetMajorMinorVersion(buildVersion1);
            string major2MinorVersion = VersionUtils.GetMajorMinorVersion(buildVersion2);
            StringComparer comparer = new StringComparer(CompareOptions.None);

            int returnValue = comparer.Compare(major1MinorVersion, major2MinorVersion);
            return returnValue;
        }

        public static string GetMajorMinorVersion(string buildVersion)
        {
            string[] arr = System.Text.RegularExpressions.Regex.Split(buildVersion, @"\.");
            return arr[0] + "." + arr[1];
        }

        /// <summary>
        /// Any character other than a digit or a dot marks a dev build; an empty string gives
        /// false.
        /// </summary>
        private static bool IsHubDevBuildVersion(string buildVersion)
        {
            char [] chArray = buildVersion.ToCharArray();
            foreach (char ch in chArray)
                if (Char.IsDigit(ch) == false && ch != '.') return true;
            return false;
        }

        private static string CleanupHubVersionString(string hubVersion)
        {
            string pattern = @"(\d+)\.(\d+)\.(\d+)\..*\.(\d+)";
            Match match = Regex.Match(hubVersion, pattern);
            if (match.Success == false) return hubVersion;
            return match.Groups[1].Value + '.' + match.Groups[2].Value + '.' + match.Groups[3].Value + '.' + match.Groups[4].Value;
        }
    }
    
    public class StringComparer : IComparer
    {
        CompareOptions options;
        CompareInfo comp = CultureInfo.InvariantCulture.CompareInfo;
        
        /// <summary>
        /// The parameterless constructor switches to en-US with default options; the options
        /// constructor keeps the invariant culture's CompareInfo.
        /// </summary>
        public StringComparer()
        {
            comp = CompareInfo.GetCompareInfo("en-US");            
        }
        
        public StringComparer(CompareOptions options)
        {
            this.options = options;            
        }

        /// <summary>
        /// The same reference, including two nulls, returns 0, and null sorts first; two non-null
        /// arguments that are not both strings throw ArgumentException.
        /// </summary>
        public int Compare(Object x, Object y)
        {
            // shortcut, if both values are the same object return zero
            if (x == y)
            {
                return 0;
            }

            // if one of them is null then it is  less than the other
            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }
            string sx = x as string;
            string sy = y as string;

            if (sx != null && sy != null)
            {
                return comp.Compare(sx, sy, this.options);
            }
            else
            {
                throw new ArgumentException("x and y should be strings.");
            }
        }
    }
}

// Stand-in for DevExpress Utils (not served): string comparison helpers.
using System;

namespace DevExpress.Utils
{
    public static partial class StringExtensions
    {
        public static int CompareInvariantCultureIgnoreCase(string strA, string strB)
        {
            return String.Compare(strA, strB, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}

// Stand-in for the desktop program's text diff (Quest.Toad.Diff, not here): line and character differences of two
// texts, found from their longest common subsequence.
using System;
using System.Collections.Generic;

namespace Quest.Toad.Diff
{
    public partial class Diff
    {
        /// <summary>One difference: deletedA items from StartA of A are replaced by insertedB items from StartB of B.</summary>
        public struct Item
        {
            public int StartA;
            public int StartB;
            public int deletedA;
            public int insertedB;
        }

        /// <summary>The differing lines of two texts.</summary>
        public static Item[] DiffText(string textA, string textB, bool trimSpace, bool ignoreSpace, bool ignoreCase)
        {
            string[] a = SplitLines(textA);
            string[] b = SplitLines(textB);
            return DiffCodes(Normalize(a, trimSpace, ignoreSpace, ignoreCase), Normalize(b, trimSpace, ignoreSpace, ignoreCase));
        }

        /// <summary>The differing characters of two lines.</summary>
        public static Item[] DiffChars(string textA, string textB, bool ignoreCase)
        {
            textA = textA ?? string.Empty;
            textB = textB ?? string.Empty;
            if (ignoreCase)
            {
                textA = textA.ToLowerInvariant();
                textB = textB.ToLowerInvariant();
            }
            string[] a = new string[textA.Length];
            string[] b = new string[textB.Length];
            for (int i = 0; i < a.Length; i++) a[i] = textA[i].ToString();
            for (int i = 0; i < b.Length; i++) b[i] = textB[i].ToString();
            return DiffCodes(a, b);
        }

        public static string[] SplitLines(string text)
        {
            return (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        }

        private static string[] Normalize(string[] lines, bool trimSpace, bool ignoreSpace, bool ignoreCase)
        {
            string[] res = new string[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                string s = lines[i];
                if (trimSpace) s = s.Trim();
                if (ignoreSpace) s = System.Text.RegularExpressions.Regex.Replace(s, "\\s+", " ");
                if (ignoreCase) s = s.ToLowerInvariant();
                res[i] = s;
            }
            return res;
        }

        private static Item[] DiffCodes(string[] a, string[] b)
        {
            int n = a.Length, m = b.Length;
            // lcs[i, j] = length of the longest common subsequence of a[i..] and b[j..]
            int[,] lcs = new int[n + 1, m + 1];
            for (int i = n - 1; i >= 0; i--)
                for (int j = m - 1; j >= 0; j--)
                    lcs[i, j] = string.Equals(a[i], b[j], StringComparison.Ordinal) ? lcs[i + 1, j + 1] + 1 : Math.Max(lcs[i + 1, j], lcs[i, j + 1]);

            List<Item> items = new List<Item>();
            int ia = 0, ib = 0;
            Item cur = new Item();
            bool open = false;
            while (ia < n || ib < m)
            {
                if (ia < n && ib < m && string.Equals(a[ia], b[ib], StringComparison.Ordinal))
                {
                    if (open) { items.Add(cur); open = false; }
                    ia++;
                    ib++;
                    continue;
                }
                if (!open)
                {
                    cur = new Item { StartA = ia, StartB = ib };
                    open = true;
                }
                if (ib < m && (ia >= n || lcs[ia, ib + 1] >= lcs[ia + 1, ib]))
                {
                    cur.insertedB++;
                    ib++;
                }
                else
                {
                    cur.deletedA++;
                    ia++;
                }
            }
            if (open) items.Add(cur);
            return items.ToArray();
        }
    }
}

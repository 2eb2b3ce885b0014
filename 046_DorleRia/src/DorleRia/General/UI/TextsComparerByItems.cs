// Own code: compares two texts item by item: the longest common subsequence of their item ids, returned as the
// index in the other text each item is matched to (-1 when it is not).
using System;
using System.Collections;

namespace DorleRia.General.UI
{
    public class TextsComparerByItems
    {
        protected Hashtable m_htblDictionary;
        protected TextAdaptor m_txtadaptorFirst = new TextAdaptor();
        protected TextAdaptor m_txtadaptorSecond = new TextAdaptor();

        /// <summary>Returns the number of matched items.</summary>
        public int Compare(out int[] anLCSFirst, out int[] anLCSSecond)
        {
            int n = m_txtadaptorFirst.Count, m = m_txtadaptorSecond.Count;
            anLCSFirst = new int[n];
            anLCSSecond = new int[m];
            for (int i = 0; i < n; i++) anLCSFirst[i] = -1;
            for (int j = 0; j < m; j++) anLCSSecond[j] = -1;

            int[,] lcs = new int[n + 1, m + 1];
            for (int i = n - 1; i >= 0; i--)
                for (int j = m - 1; j >= 0; j--)
                    lcs[i, j] = m_txtadaptorFirst.GetID(i) == m_txtadaptorSecond.GetID(j)
                        ? lcs[i + 1, j + 1] + 1
                        : Math.Max(lcs[i + 1, j], lcs[i, j + 1]);

            int a = 0, b = 0;
            while (a < n && b < m)
            {
                if (m_txtadaptorFirst.GetID(a) == m_txtadaptorSecond.GetID(b))
                {
                    anLCSFirst[a] = b;
                    anLCSSecond[b] = a;
                    a++;
                    b++;
                }
                else if (lcs[a + 1, b] >= lcs[a, b + 1])
                    a++;
                else
                    b++;
            }
            return lcs[0, 0];
        }
    }
}

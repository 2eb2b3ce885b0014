using System.Collections.Generic;

namespace Quest.Analytics.DataStore
{
    /// <summary>
    /// Orders table keys by their values, or by the comparison given; used as an STSdb table's key
    /// comparer.
    /// </summary>
    public class Comparer<T> : IComparer<T>
    {
        private readonly System.Comparison<T> comparison;

        public Comparer(System.Comparison<T> comparison)
        {
            this.comparison = comparison;
        }

        public int Compare(T x, T y)
        {
            if (comparison != null)
                return comparison(x, y);
            return System.Collections.Comparer.Default.Compare(x, y);
        }
    }
}

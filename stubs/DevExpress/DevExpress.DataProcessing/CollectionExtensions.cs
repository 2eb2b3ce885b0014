// Stand-in for DevExpress DataProcessing (not served): adding several items to a list.
using System.Collections.Generic;

namespace DevExpress.DataProcessing
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            foreach (T item in items)
                list.Add(item);
        }
    }
}

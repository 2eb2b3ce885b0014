// Stand-in for DevExpress (not served): only the members the parts call.
using System.Collections;

namespace DevExpress.Data.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>Whether the index is one of the list's.</summary>
        public static bool IsValidIndex(this IList list, int index) { return list != null && index >= 0 && index < list.Count; }
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Toad.Util.Iterators
{
    /// <summary>Iterates over a copy, so the loop body may change the source collection.</summary>
    public static class IterIsolateExtensions
    {
        public static IterIsolate IterIsolate(this IEnumerable source)
        {
            return new IterIsolate(source);
        }

        public static IEnumerable<T> IterIsolate<T>(this IEnumerable<T> source)
        {
            return source == null ? new List<T>() : source.ToList();
        }
    }
}

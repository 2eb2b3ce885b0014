// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Cache
{
    public static partial class AuxillaryCache
    {
        /// <summary>The kept value of the node and kind (null when none is kept).</summary>
        public static object FetchExistingObject(ITrl trl, string kind) { return FetchExistingObject(trl == null ? null : trl.Location, kind); }

        public static object FetchExistingObject(string location, string kind)
        {
            object value;
            lock (_values) return _values.TryGetValue(kind + "|" + location, out value) ? value : null;
        }

        public static void Store(string location, string kind, object value) { lock (_values) _values[kind + "|" + location] = value; }

        public static void DeleteEntry(ITrl trl, string kind) { DeleteEntry(trl == null ? null : trl.Location, kind); }

        public static void DeleteEntry(string location, string kind) { lock (_values) _values.Remove(kind + "|" + location); }
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Trl;

namespace Quest.Toad.Cache
{
    /// <summary>Small values the browser keeps about a node besides its data (e.g. a service's state), by node and kind.</summary>
    public static partial class AuxillaryCache
    {
        /// <summary>Works a value of the node out.</summary>
        public delegate object AuxillaryCacheFetchHandler(ITrl trl, string type);

        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>The kept value of the node (worked out by the handler when not kept yet, or always with refresh).</summary>
        public static object FetchAuxillaryCache(ITrl trl, object type, AuxillaryCacheFetchHandler handler, bool refresh)
        {
            string kind = type == null ? string.Empty : type.ToString();
            string key = kind + "|" + (trl == null ? string.Empty : trl.Location);
            object value;
            lock (_values)
                if (!refresh && _values.TryGetValue(key, out value))
                    return value;
            value = handler(trl, kind);
            lock (_values)
                _values[key] = value;
            return value;
        }
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Trl;

namespace Quest.Toad.Util
{
    /// <summary>Values kept per node kind (its location) and context name.</summary>
    public class TypeContextSettings
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object this[ITrl trl, string context]
        {
            get { object v; return _values.TryGetValue(Key(trl, context), out v) ? v : null; }
            set { _values[Key(trl, context)] = value; }
        }

        private static string Key(ITrl trl, string context) { return (trl == null ? string.Empty : trl.Location) + "|" + context; }
    }
}

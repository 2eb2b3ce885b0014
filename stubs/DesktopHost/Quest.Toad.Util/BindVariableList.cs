// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Util
{
    /// <summary>The bind variable values the user entered (offered again the next time).</summary>
    public partial class BindVariableList
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The remembered values of the named parameters.</summary>
        public Dictionary<string, object> Filtered(IEnumerable<IDataParameter> parameters)
        {
            var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (parameters != null)
                foreach (var p in parameters)
                {
                    object v;
                    result[p.ParameterName] = _values.TryGetValue(p.ParameterName ?? string.Empty, out v) ? v : p.Value;
                }
            return result;
        }

        public void Update(Dictionary<string, object> values)
        {
            if (values == null) return;
            foreach (var kv in values) _values[kv.Key] = kv.Value;
        }
    }
}

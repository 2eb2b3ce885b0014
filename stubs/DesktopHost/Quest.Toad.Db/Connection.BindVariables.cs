// Stand-in for the desktop application host framework (not in the repository): the members the analytics parts call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        // A quoted literal (kept as it is) or a named bind variable (:name or @name).
        private static readonly Regex BindVariable = new Regex(@"'([^']|'')*'|(?<![\w:@])[:@](?<name>[A-Za-z_]\w*)", RegexOptions.Compiled);

        /// <summary>
        /// An adapter for the query on the given session, with its parameters bound: each named bind variable
        /// becomes a positional marker bound to the value of the parameter of that name.
        /// </summary>
        public virtual ToadDataAdapter AdapterSpecialExecute(IDbConnection connection, string sql, IDataParameter[] parameters)
        {
            if (parameters == null || parameters.Length == 0)
                return Adapter(connection, sql, new object[0]);
            var values = new List<object>();
            string positional = BindVariable.Replace(sql, m =>
            {
                if (!m.Groups["name"].Success)
                    return m.Value;
                IDataParameter p = parameters.FirstOrDefault(x => string.Equals(x.ParameterName.TrimStart(':', '@'), m.Groups["name"].Value, StringComparison.OrdinalIgnoreCase));
                if (p == null)
                    return m.Value;
                values.Add(p.Value);
                return "?";
            });
            return Adapter(connection, positional, values.ToArray());
        }
    }
}

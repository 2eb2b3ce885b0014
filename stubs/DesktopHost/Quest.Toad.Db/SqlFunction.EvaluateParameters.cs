// Stand-in for the desktop host's SQL functions: the bind parameters (:name or @name) a statement uses.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Quest.Toad.Db
{
    public abstract partial class SqlFunction
    {
        private static readonly Regex ParameterRegex = new Regex(@"(?<!['\w:@])[:@](?<name>[A-Za-z_]\w*)", RegexOptions.Compiled);

        public static IDataParameter[] EvaluateParameters(IConnection connection, string sql, bool includeDuplicates)
        {
            List<IDataParameter> result = new List<IDataParameter>();
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string text = Regex.Replace(sql ?? string.Empty, "'([^']|'')*'", string.Empty);
            foreach (Match m in ParameterRegex.Matches(text))
            {
                string name = m.Groups["name"].Value;
                if (!includeDuplicates && !seen.Add(name))
                    continue;
                IDataParameter p = new System.Data.Odbc.OdbcParameter { ParameterName = name, DbType = DbType.String };
                result.Add(p);
            }
            return result.ToArray();
        }
    }
}

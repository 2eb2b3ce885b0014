// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>The SQL with each parameter's name replaced by its value as a literal (strings quoted, NULL for no value).</summary>
        public static string SubstituteParameters(string sql, IDataParameter[] parameters)
        {
            if (sql == null || parameters == null) return sql;
            foreach (IDataParameter parameter in parameters)
            {
                if (parameter == null || string.IsNullOrEmpty(parameter.ParameterName)) continue;
                object value = parameter.Value;
                string literal = value == null || value == DBNull.Value ? "NULL"
                    : IsDbTypeStringType(parameter.DbType) || value is DateTime ? "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'"
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
                sql = Regex.Replace(sql, Regex.Escape(parameter.ParameterName) + @"\b", literal.Replace("$", "$$"));
            }
            return sql;
        }
    }
}

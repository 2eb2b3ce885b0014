// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Db
{
    public partial class SqlEngine
    {
        /// <summary>A date/time literal for a value shown in a given context (a result column, a filter).</summary>
        public virtual string FormatDateTime(IConnection connection, object dateTime, object context)
        {
            return dateTime is DateTime ? FormatDateTime(connection, (DateTime)dateTime) : "'" + Convert.ToString(dateTime) + "'";
        }

        /// <summary>The statement that creates a table from a query ({{Unquote(:Table_Name)}} names the table).</summary>
        public virtual string GetCreateTableAsStatement(IConnection connection, string query)
        {
            return "CREATE TABLE {{Unquote(:Table_Name)}} AS " + query;
        }

        public virtual bool IsCreateTableAsSupported(IConnection connection) { return false; }
    }
}

// Stand-in for the desktop host's bind variables: the remembered type and value of each named parameter.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;

namespace Quest.Toad.Util
{
    public partial class BindVariableList
    {
        /// <summary>One row per parameter: Name, DataTypeString (a DbType name) and Value.</summary>
        public DataTable Filtered(ITrl typeTrl, IDataParameter[] parameters)
        {
            DataTable table = new DataTable("BindVariables");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("DataTypeString", typeof(string));
            table.Columns.Add("Value", typeof(object));
            foreach (KeyValuePair<string, object> pair in Filtered((IEnumerable<IDataParameter>)parameters))
            {
                IDataParameter p = Array.Find(parameters, x => string.Equals(x.ParameterName, pair.Key, StringComparison.OrdinalIgnoreCase));
                table.Rows.Add(pair.Key, p == null ? DbType.String.ToString() : p.DbType.ToString(), pair.Value ?? DBNull.Value);
            }
            return table;
        }
    }
}

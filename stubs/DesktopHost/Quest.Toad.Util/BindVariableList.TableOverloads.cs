// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data;

namespace Quest.Toad.Util
{
    public partial class BindVariableList
    {
        /// <summary>One row per parameter (Name, DataTypeString, Value) with the remembered values.</summary>
        public DataTable Filtered(IDataParameter[] parameters) { return Filtered((Quest.Toad.Trl.ITrl)null, parameters ?? new IDataParameter[0]); }

        /// <summary>Remembers the values of a table made by Filtered.</summary>
        public void Update(DataTable variables)
        {
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow row in variables.Rows)
                values[Convert.ToString(row["Name"])] = row["Value"] is DBNull ? null : row["Value"];
            Update(values);
        }

        public void Update(Quest.Toad.Trl.ITrl typeTrl, DataTable variables) { Update(variables); }
    }
}

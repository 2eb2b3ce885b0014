// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Db
{
    /// <summary>The grid where the user types the values of a statement's bind variables (one row per variable).</summary>
    public partial class ParameterControl : UserControl
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, Name = "parameterGrid" };
        private DataTable variables;

        public ParameterControl() { Controls.Add(grid); }

        /// <summary>The variables: a table with Name, DataTypeString and Value columns.</summary>
        public DataTable Variables
        {
            get { return variables; }
            set { variables = value; grid.DataSource = value; }
        }

        public bool EditableDataType { get; set; } = true;
        public bool EditableDirection { get; set; } = true;

        /// <summary>Makes a command parameter for the connection's driver.</summary>
        public Func<IDbDataParameter> ParameterFactory { get; set; }

        /// <summary>The variables as command parameters, in the order of the rows.</summary>
        public IDataParameter[] GetParameters()
        {
            grid.EndEdit();
            var list = new List<IDataParameter>();
            if (variables == null) return list.ToArray();
            foreach (DataRow row in variables.Rows)
            {
                IDbDataParameter p = ParameterFactory != null ? ParameterFactory() : new System.Data.Odbc.OdbcParameter();
                p.ParameterName = Convert.ToString(row["Name"]);
                DbType type;
                if (variables.Columns.Contains("DataTypeString") && Enum.TryParse(Convert.ToString(row["DataTypeString"]), out type)) p.DbType = type;
                p.Value = row["Value"];
                list.Add(p);
            }
            return list.ToArray();
        }
    }
}

using System;
using System.Security.Policy;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.Utils;
using Quest.Toad.Teradata.Trl.Tables;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.FastData;

namespace Quest.Toad.Teradata.Trl.Functions {
    /// <summary>
    /// Provide a trl to show parameters for Functions.
    /// </summary>
    [InitStep(InitPriority.BelowNormal)]
    public class FunctionParamListTrl : TdShowListTrl {
        /// <summary>
        /// One shared statement object serves every instance and is filled once in Init.
        /// </summary>
        static Sql paramList = new Sql(typeof(FunctionParamListTrl), "ShowFunctionParamList",
            "Provide parameter list for a function.");

        /// <summary>
        /// columns to hide.
        /// </summary>
        static readonly string[] columnToHide = {
            "Type", "Nullable",
            "Max Length", "Decimal Total Digits",
            "Decimal Fractional Digits", "Table/View?",
            "Char Type", "Parameter Type", "UDT Name"
        };

        /// <summary>
        /// construct a function parameter list trl.
        /// </summary>
        /// <param name="location">Location.</param>
        /// <param name="connection">Connection.</param>
        public FunctionParamListTrl(string location, IConnection connection)
            : base(location, connection, CreateControl, CreateChildTrl)  {
            Sql = paramList;
            // The query takes two parameters, in this order: database name, then object name.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
            Name = Global.GetString("Parameters");
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Init() {
            paramList.Add(SelectStatements.FunctionParamsSql, "Teradata", "6.0");
        }

        /// <summary>
        /// query done event handler.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        protected override void OnQueryDone(object sender) {
            FastTable table = FastTable;
            table.BeginLoadData();
            try {
                CommonUtils.SetCaption(table, "Parameter Name", "Name");
                // Without a Type column none of the added columns can be placed, so the table is
                // left unchanged.
                int index = table.Columns.IndexOf("Type");
                if (index < 0) {
                    return;
                }

                // Type2 goes in before the hidden raw Type column and takes the caption Type, so
                // the grid shows the converted text where the raw value would have been.
                table.Columns.Insert(index, new FastColumn("Type2", typeof(string)));
                CommonUtils.SetCaption(table, "Type2", "Type");
                // The result is stored back into index, so Character Set lands just after Type2.
                table.Columns.Insert(index = index + 1, new FastColumn("Character Set", typeof(string)));
                index = table.Columns.IndexOf("Format");
                // Not Null is placed directly after Format.
                table.Columns.Insert(index = index + 1, new FastColumn("Not Null", typeof(bool)));
                index = table.Columns.IndexOf("Parameter Type");
                // In/Out goes in before the raw Parameter Type column, which is hidden later.
                table.Columns.Insert(index, new FastColumn("In/Out", typeof(string)));

                // The raw columns are hidden, not removed, because setValueForNewColumns still
                // reads them.
                CommonUtils.HideColumns(table, columnToHide);
                setValueForNewColumns(table);
            }
            finally {
                // Committing the filled values keeps the rows from showing up as pending edits.
                table.AcceptChanges();
                table.EndLoadData();
            }
        }

        /// <summary>
        /// set value for col.
        /// </summary>
        /// <param name="table">Result table.</param>
        private void setValueForNewColumns(FastTable table) {
            foreach (FastRow row in table.Rows) {
                // Trailing blanks from the catalog are trimmed so names display and encode without
                // padding.
                row["Parameter Name"] = row["Parameter Name"].ToString().TrimEnd();
                setType(row);
                setNull(row);
                row["Character Set"] = ConvertUtils.GetCharType(row["Char Type"].ToString());
                // The cast assumes Parameter Type is a non-null string; a DBNull would throw here.
                row["In/Out"] = ConvertUtils.GetParamTypeForFunction((string)row["Parameter Type"]);
            }
        }

        /// <summary>
        /// set "Allow null" value for Column Name.
        /// </summary>
        /// <param name="row">datarow.</param>
        private void setNull(FastRow row) {
            // N gives true and Y gives false; any other value, including blank, leaves Not Null
            // unknown.
            if (((string)row["Nullable"]).Equals("N")) {
                row["Not Null"] = true;
            }
            else {
                if (((string)row["Nullable"]).Equals("Y")) {
                    row["Not Null"] = false;
                }
                else {
                    row["Not Null"] = null;
                }
            }
        }

        /// <summary>
        /// Set Type for col.
        /// </summary>
        /// <param name="row">data row.</param>
        private void setType(FastRow row) {
            row["Type2"] = ConvertUtils.GetType(row);
        }

        /// <summary>
        /// Create dov control.
        /// </summary>
        /// <param name="trl"> Owner trl.</param>
        /// <param name="oldControl">Passed control.</param>
        public static Control CreateControl(ShowTrl trl, Control oldControl) {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, CreateChildTrl);
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Create child trl.
        /// </summary>
        /// <param name="parent">Owner trl.</param>
        /// <param name="row">Data row.</param>
        /// <returns>Child trl.</returns>
        private static ITrl CreateChildTrl(ITrl parent, FastRow row) {
            if (!row.Table.Columns.Contains("Parameter Name")) {
                return null;
            }

            string paramName = row["Parameter Name"].ToString();
            ColumnTrl.ColumnProperties properties = new ColumnTrl.ColumnProperties();
            properties.DataType = row["Type2"].ToString();
            properties.Key = false;
            // setNull stores null for flags other than Y or N, so only a stored true marks the
            // parameter as not null.
            properties.AllowNull = !(row["Not Null"] is bool && (bool)row["Not Null"]);
            properties.Comment = row["Comment"].ToString();

            // The child location is the parameter list path plus the encoded parameter name.
            ColumnTrl childTrl = new ColumnTrl(parent.Location + "/" + TrlParser.Encode(paramName),
                parent.Connection, properties);
            return childTrl;
        }
    }
}

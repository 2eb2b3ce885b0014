/*
 * Shows the column list of one view as a grid and creates a ColumnTrl for each row. The
 * constructor binds the shared columnList query to the view's schema and object name, and Init
 * supplies the query text. When the query finishes, OnQueryDone repairs the expected column names,
 * inserts display columns beside the raw ones, hides the raw code columns, and fills each row
 * through ConvertUtils and the local setters. CreateChildTrl then reads the Type2 and Not Null
 * cells that OnQueryDone filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.Trl.Tables;
using Quest.Toad.Teradata.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata.Trl.Views
{
     [InitStep(InitPriority.Low)]
     public class ViewColumnListTrl : TdShowListTrl
    {
        /// <summary>
        /// Static and shared by every instance. Init adds the view-column statement for Teradata
        /// 6.0 to it.
        /// </summary>
        private static Sql columnList = new Sql(typeof(ViewColumnListTrl), "ShowColumnList",
                                                  "Provide column list for a view.");

        /// <summary>
        /// Raw code columns that readable columns replace. UpperCase is hidden, while the inserted
        /// Uppercase2 column carries the Uppercase caption.
        /// </summary>
        private static readonly string[] columnToHide = {
                                            "Type",
                                            "Nullable",
                                            "Max Length",
                                            "Decimal Total Digits",
                                            "Decimal Fractional Digits",
                                            "Range Low",
                                            "Range High",
                                            "UpperCase",
                                            "Table/View?",
                                            "Indexed?",
                                            "Unique?",
                                            "Primary?",
                                            "Column Constraint",
                                            "Char Type",
                                            "Title",
                                            "IdCol Type",
                                            "UDT Name",
                                            "ColumnId",
                                            "Column Type"
                                           };
        /// <summary>
        /// Column names in the order the query result is expected to have. They are used only to
        /// repair names position by position, and only when the result has exactly this many
        /// columns.
        /// </summary>
        private string[] expectedColumns = new string[]{"Column Name",
                                                        "Type",
                                                        "Nullable",
                                                        "Format",
                                                        "Max Length",
                                                        "Decimal Total Digits",
                                                        "Decimal Fractional Digits",
                                                        "Range Low",
                                                        "Range High",
                                                        "UpperCase",
                                                        "Table/View?",
                                                        "Indexed?",
                                                        "Unique?",
                                                        "Primary?",
                                                        "Title",
                                                        "Column Constraint",
                                                        "Char Type",
                                                        "IdCol Type",
                                                        "UDT Name",
                                                        "Temporal Column",
                                                        "Current ValidTime Unique",
                                                        "Sequenced ValidTime Unique",
                                                        "NonSequenced ValidTime Unique",
                                                        "Current TransactionTime Unique",
                                                        "Partitioning Column",
                                                        "Column Partition Number",
                                                        "Column Partition Format",
                                                        "Column Partition AC",
                                                        "Security Constraint",
                                                        "Derived_UDT",
                                                        "Derived_UDTFieldID",
                                                        "Column Dictionary Name",
                                                        "Column SQL Name",
                                                        "Column Name UEscape",
                                                        "Dictionary Title",
                                                        "SQL Title",
                                                        "Title UEscape",
                                                        "UDT Database Dictionary Name",
                                                        "UDT Database SQL Name",
                                                        "UDT Database Name UEscape",
                                                        "UDT Dictionary Name",
                                                        "UDT SQL Name",
                                                        "UDT Name UEscape",
                                                        "Without Overlaps Unique"};


          /// <summary>
          /// CreateControl and CreateChildTrl go to the base so that the grid and its child nodes
          /// come from this class. The query parameters come from the parsed location.
          /// </summary>
          public ViewColumnListTrl(string location, IConnection connection)
            : base(location, connection, CreateControl, CreateChildTrl)
        {
            this.Sql = columnList;
            this.Parameters = new object[] { this.Parser.Schema, this.Parser.DatabaseObject };
            this.Name = Global.GetString("Columns");
        }

        public static void Init()
        {
            columnList.Add(SelectStatements.ViewColumnListSql, "Teradata", "6.0");
        }

          /// <summary>
          /// Names are repaired first so that the IndexOf lookups below find their columns. When an
          /// anchor column is missing, the method returns early and skips the remaining inserts,
          /// the hiding and the row values, but the finally block still commits and ends the load.
          /// </summary>
          protected override void OnQueryDone(object sender)
        {
               var fTable = this.Fix_QAT_10410(this.FastTable);
               fTable.BeginLoadData();

            try
            {
                CommonUtils.SetCaption(fTable, "Column Name", "Name");

                int itype = fTable.Columns.IndexOf("Type");
                if (itype < 0)
                    return;

                // Inserting at Type's index shifts Type to the right. With Type at 1, Type2 lands
                // at 1, Character Set at 2, and Type moves to 3.
                fTable.Columns.Insert(itype, new FastColumn("Type2", typeof(string)));
                CommonUtils.SetCaption(fTable, "Type2", "Type");

                fTable.Columns.Insert(++itype, new FastColumn("Character Set", typeof(string)));

                int iFormat = fTable.Columns.IndexOf("Format");
                if (iFormat < 0)
                    return;

                // Not Null goes right after Format. It is typed bool so that setNull can store
                // true, false or null.
                fTable.Columns.Insert(++iFormat, new FastColumn("Not Null", typeof(bool)));

                int iupper = fTable.Columns.IndexOf("UpperCase");
                if (iupper < 0)
                    return;

                // Case Specific takes UpperCase's index and Uppercase2 follows it, which leaves
                // the raw UpperCase column after both.
                fTable.Columns.Insert(iupper, new FastColumn("Case Specific", typeof(string)));
                fTable.Columns.Insert(++iupper, new FastColumn("Uppercase2", typeof(string)));
                CommonUtils.SetCaption(fTable, "Uppercase2", "Uppercase");

                // Hiding happens after all the inserts so the new columns stay visible. Row values
                // are filled last, once every target column exists.
                CommonUtils.HideColumns(fTable, columnToHide);

                setValueForNewColumns(fTable);
            }
            finally
            {
                fTable.AcceptChanges();
                fTable.EndLoadData();
            }
        }

        /// <summary>
        /// For each row, trims the name, fills Type2, Not Null, Case Specific and Uppercase2, and
        /// then Character Set. Each setter reads raw cells that are hidden but still present.
        /// </summary>
        private void setValueForNewColumns(FastTable table)
        {
            foreach (FastRow row in table.Rows)
            {
                string name = row["Column Name"] as string;
                
                if (!String.IsNullOrEmpty(name))
                {
                    row["Column Name"] = name.Trim();
                }

                setType(row);

                setNull(row);

                setCaseSpecificAndUppercase(row);
                row["Character Set"] = ConvertUtils.GetCharType(row["Char Type"].ToString());
            }
        }

        /// <summary>
        /// Maps the Nullable flag: "N" stores true, "Y" stores false, and anything else stores
        /// null. The string cast throws InvalidCastException if the cell holds DBNull.
        /// </summary>
        private void setNull(FastRow row)
        {
            if (((string) row["Nullable"]).Equals("N"))
            {
                row["Not Null"] = true;
                return;
            }

            if (((string) row["Nullable"]).Equals("Y"))
            {
                row["Not Null"] = false;
                return;
            }

            row["Not Null"] = null;
        }

        /// <summary>
        /// ConvertUtils.GetType reads Type, Max Length, Char Type and the digit columns of this
        /// row.
        /// </summary>
        private void setType(FastRow row)
        {
            row["Type2"] = ConvertUtils.GetType(row);
        }

        /// <summary>
        /// Also passes CreateChildTrl to CheckControl, then binds the returned grid to trl.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, CreateChildTrl);
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Returns null when the table has no Column Name column. The new node's location is the
        /// parent location plus the encoded column name. Key is true only when Primary? holds "P",
        /// and UniqueKey only when Unique? holds "Y"; a DBNull cell gives false for both.
        /// </summary>
        private static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            if (!row.Table.Columns.Contains("Column Name"))
                return null;

            string ColumnName = row["Column Name"].ToString();
            ColumnTrl.ColumnProperties prop = new ColumnTrl.ColumnProperties();
            var columnTrl = parent as ViewColumnListTrl;

            prop.DataType = row["Type2"].ToString();
            if (row["Primary?"] is DBNull)
            {
                prop.Key = false;
            }
            else
            {
                prop.Key = row["Primary?"].ToString().Equals("P");
            }

            if (row["Unique?"] is DBNull)
            {
                prop.UniqueKey = false;
            }
            else
            {
               prop.UniqueKey = row["Unique?"].ToString().Equals("Y");
            }

            // setNull leaves Not Null empty for flags other than "N" or "Y", so only a stored
            // true marks the column as not null.
            prop.AllowNull = !(row["Not Null"] is bool && (bool) row["Not Null"]);
            ColumnTrl t = new ColumnTrl(parent.Location + "/" + TrlParser.Encode(ColumnName), parent.Connection, prop);
            return t;
        }

        /// <summary>
        /// Uses the same flag mapping as ConvertUtils.SetCaseSpecificAndUppercase, but writes
        /// Uppercase2, the inserted column with the Uppercase caption, and reads the flag from the
        /// raw UpperCase column. Types other than CF and CV get both cells cleared.
        /// </summary>
        private static void setCaseSpecificAndUppercase(FastRow row)
        {
            if (((string) row["Type"]).Equals("CF") || ((string) row["Type"]).Equals("CV"))
            {
                switch ((string) row["UpperCase"])
                {
                    case "C":
                        row["Uppercase2"] = string.Empty;
                        row["Case Specific"] = "Specific";
                        return;
                    case "U":
                        row["Uppercase2"] = "Uppercase";
                        row["Case Specific"] = "Not Specific";
                        return;
                    case "N":
                        row["Uppercase2"] = string.Empty;
                        row["Case Specific"] = "Not Specific";
                        return;
                    case "B":
                        row["Uppercase2"] = "Uppercase";
                        row["Case Specific"] = "Specific";
                        return;
                    default:
                        row["Uppercase2"] = string.Format("Unknown UpperCaseFlag - {0}", (string) row["UpperCaseFlag"]);
                        row["Case Specific"] = string.Format("Unknown UpperCaseFlag - {0}", (string) row["UpperCaseFlag"]);
                        return;
                }
            }

            row["Uppercase2"] = string.Empty;
            row["Case Specific"] = string.Empty;
        }

          /// <summary>
          /// Acts only when the column count matches the expected list. At each position where the
          /// actual name differs from the expected name but is a leading part of it, the column is
          /// renamed to the full expected name. Example: a result column named "Current ValidTime"
          /// at the position of "Current ValidTime Unique" is renamed. Columns with any other name
          /// are left as they are.
          /// </summary>
          private FastTable Fix_QAT_10410(FastTable table)
          {
               if (table.Columns.Count != this.expectedColumns.Length)
               {
                    return table;
               }

               for (var i = 0; i < this.expectedColumns.Length; ++i)
               {
                    if (!this.expectedColumns[i].Equals(table.Columns[i].ColumnName) && this.expectedColumns[i].StartsWith(table.Columns[i].ColumnName))
                    {
                         table.Columns[i].ColumnName = this.expectedColumns[i];
                    }
               }

               return table;
          }
    }
}

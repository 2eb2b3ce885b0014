/*
 * Lists the columns a trigger references, in a grid, by binding the trigger's owner and name and a
 * table owner and name into a dictionary query. The shared listColumns entry holds no query text
 * until Init adds the DBA_ and ALL_ variants. CreateTrl turns each result row into a column node,
 * and Show puts the list in a grid view.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.Oracle.Trl.Triggers
{
    public sealed class TriggerColumnsTrl : SqlTrl, ITrlShowExtended
    {
        private static readonly Sql listColumns = new Sql(typeof(TriggerColumnsTrl), "listColumns", "Show columns");

        /// <summary>
        /// {0} is replaced by DBA or ALL in Init. The DECODE turns column_usage codes into display
        /// labels. The binds :f1 to :f4 take the Parameters array in order: trigger owner, trigger
        /// name, table owner, table name.
        /// </summary>
        private static string columns =
@"Select COLUMN_NAME ""Column"", " +
@"TABLE_NAME ""Table"", " +
@"TABLE_OWNER ""Table Owner"", " +
@"DECODE(column_usage, 'NEW IN', 'New', 'NEW OUT', 'New modified', 'OLD IN', 'Old', 'OLD OUT', 'Out modified') ""Usage"" " +
@"from sys.{0}_trigger_cols where trigger_owner = :f1 and trigger_name = :f2 and table_owner = :f3 and table_name = :f4";

        public TriggerColumnsTrl(string uri, string tableOwner, string tableName, IConnection conn)
            : base(uri, conn)
        {
            TrlParser parser = new TrlParser(uri);
            Sql = listColumns;
            Name = Global.GetString("Columns");
            Description = Global.GetString("{0} {1}", parser.Type, Name);
            Parameters = new object[] { parser.Schema, parser.DatabaseObject, tableOwner, tableName };
        }

        public static void Init()
        {
            listColumns.Add(String.Format(columns, "DBA"), "Oracle", "8.1", "DBA");
            listColumns.Add(String.Format(columns, "ALL"), "Oracle", "8.1", "NONDBA");
        }

        protected override ITrl CreateTrl(Quest.FastData.FastRow row)
        {
            bool usesAnchors = true;
            // Row 0 is the column name and row 1 the table name, with trailing blanks trimmed. A
            // row ("SAL", "EMP ") gives a child at this location plus "/" and the encoded SAL,
            // with the encoded EMP as its table.
            ColumnTrl tableTrl = new ColumnTrl(Location + "/" + TrlParser.Encode(row[0].ToString()), null, TrlParser.Encode(row[1].ToString().TrimEnd()), usesAnchors, Connection, null, null);
            return tableTrl;
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
        /// <summary>
        /// Reuses the previous control when it is already a grid view; otherwise it makes a new
        /// grid. The explicit ITrlShow.Show passes null, so it always gets a new grid.
        /// </summary>
        public Control Show(Control previous)
        {
            Quest.Toad.Dov.BaseGridViewControl control = previous as Quest.Toad.Dov.BaseGridViewControl;
            if (control == null)
            {
                control = new Quest.Toad.Dov.BaseGridViewControl();
            }
            control.Trl = this;
            return control;
        }
        Control ITrlShow.Show()
        {
            return Show(null);
        }
    }
}

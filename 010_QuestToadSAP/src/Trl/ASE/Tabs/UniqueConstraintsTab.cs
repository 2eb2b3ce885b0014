/*
 * Builds the Unique Constraints tab for a table as a grid whose rows open constraint objects. Two
 * factories run the same SQL with the same parameters (table name, then the first parser extra
 * value) under different location suffixes. Only the grouped variant hooks trl_QueryDone. That
 * handler reshapes the rows through TabsUtil.GroupTable and sets captions, so the plain variant
 * keeps the raw columns and captions.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.ASE.Constraints;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public class UniqueConstraintsTab
    {
        private static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // CreateConstraintTrl is the row factory the grid uses to open a constraint from a
            // row.
            BaseGridViewControl result = BaseGridViewControl.CheckControl(trl, oldControl, CreateConstraintTrl);

            result.Trl = trl;
            return result;
        }

        private static ITrl CreateConstraintTrl(ITrl parent, FastRow row)
        {
            string schema = parent.Parser.Schema;
            // A null index_name gives an empty constraint id. The table comes from the parent's
            // parser, not from the row.
            string constraintId = row["index_name"] != null ? row["index_name"].ToString() : string.Empty;
            string table = parent.Parser.DatabaseObject;

            return new ConstraintTrl(schema, constraintId, table, parent.Connection);
        }

        public static ITrl CreateUniqueConstraintTrl(Quest.Toad.SAP.Trl.ASE.Table.TableTrl tableTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/UNIQUECONSTRAINTS", conn, CreateControl);
            trl.Name = Global.GetString("Unique Constraints");
            trl.Sql = Quest.Toad.SAP.Trl.ASE.Table.TableTrl.SqlListUniqueConstraints;
            // This parameter order, name first, is the reverse of TableInfoTab's order for its own
            // query.
            trl.Parameters = new object[] { tableTrl.Name, tableTrl.Parser.Extra[0]};
            return trl;
        }

        public static ITrl CreateUniqueConstraintTrlGrouped(Quest.Toad.SAP.Trl.ASE.Table.TableTrl tableTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/UNIQUECONSTRAINTSGROUP", conn, CreateControl);
            // Subscribing here is the only difference from CreateUniqueConstraintTrl apart from
            // the location suffix.
            trl.QueryDone += trl_QueryDone;
            trl.Name = Global.GetString("Unique Constraints");
            trl.Sql = Quest.Toad.SAP.Trl.ASE.Table.TableTrl.SqlListUniqueConstraints;
            trl.Parameters = new object[] { tableTrl.Name,tableTrl.Parser.Extra[0] };
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = sender as ShowTrl;

            // GroupTable is given index_name and columns, plus a selector that returns each row's
            // column name quoted by the connection's scheme. The cast requires the connection's
            // Scheme to be a SybaseScheme, and throws otherwise.
            TabsUtil.GroupTable(trl.FastTable, "index_name", "columns", row => ((SybaseScheme)trl.Connection.Scheme).GetQuotedObjectName(trl.Connection, row["columns"].ToString()));

            FastUtil.RenameCaption(trl.FastTable, "index_name", Global.GetString("Name"));
            FastUtil.RenameCaption(trl.FastTable, "columns", Global.GetString("Columns"));
            FastUtil.RenameCaption(trl.FastTable, "table_name", Global.GetString("Table"));
            FastUtil.RenameCaption(trl.FastTable, "owner", Global.GetString("Table Owner"));
            FastUtil.RenameCaption(trl.FastTable, "create_date", Global.GetString("Create Date"));
			// The orders column stays in the data but is not shown.
			FastUtil.HideColumn(trl.FastTable, "orders");
        }
    }
}

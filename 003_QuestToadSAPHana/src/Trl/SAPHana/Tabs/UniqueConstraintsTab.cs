/*
 * Builds the unique-constraint tabs of a table. Both factories run the same constraint list query
 * for the table's schema and name. The plain one shows its rows as they come, while the grouped
 * one attaches a handler that merges rows per constraint, relabels columns and hides POSITION.
 * Both use a grid view whose row callback, CreateConstraintTrl, builds a ConstraintTrl from a row.
 */
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Constraints;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;
using Quest.Toad.SAPHana.Util.Tabs;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;


namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    public class UniqueConstraintsTab
    {
        private static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            var gridViewControl = BaseGridViewControl.CheckControl(
                trl, oldControl, new CreateTrlCallback(CreateConstraintTrl));
            gridViewControl.Trl = trl;

            return gridViewControl;
        }

        /// <summary>
        /// A null SCHEMA_NAME, CONSTRAINT_NAME or TABLE_NAME becomes an empty string, so a
        /// ConstraintTrl is still built; the connection comes from the parent tab.
        /// </summary>
        private static ITrl CreateConstraintTrl(ITrl parent, FastRow row)
        {
            var schemaName = (row["SCHEMA_NAME"] != null ? row["SCHEMA_NAME"].ToString() : string.Empty);
            var constraintName = (row["CONSTRAINT_NAME"] != null ? row["CONSTRAINT_NAME"].ToString() : string.Empty);
            var tableName = (row["TABLE_NAME"] != null ? row["TABLE_NAME"].ToString() : string.Empty);

            return new ConstraintTrl(schemaName, constraintName, tableName, parent.Connection);
        }

        public static ITrl CreateUniqueConstraintTrl(TableTrl tableTrl, IConnection conn)
        {
            // No QueryDone handler is attached, so this tab keeps the query's own column names and
            // leaves its rows ungrouped.
            var trl = new SAPHanaShowTrl(tableTrl.Location + "/UNIQUECONSTRAINTS", conn, new ShowTrlCallback(CreateControl))
            {
                Name = Global.GetString("Unique Constraints"),
                Sql = TableTrl.SqlListUniqueConstraints,
                Parameters = new object[] { tableTrl.Parser.Schema, tableTrl.Name }
            };

            return trl;
        }

        public static ITrl CreateUniqueConstraintTrlGrouped(TableTrl tableTrl, IConnection conn)
        {
            // The /UNIQUECONSTRAINTSGROUP suffix gives this tab a location different from the
            // ungrouped tab's, even though the query and parameters are the same.
            var trl = new SAPHanaShowTrl(tableTrl.Location + "/UNIQUECONSTRAINTSGROUP", conn,
                                    new ShowTrlCallback(CreateControl))
            {
                Name = Global.GetString("Unique Constraints"),
                Sql = TableTrl.SqlListUniqueConstraints,
                Parameters = new object[] { tableTrl.Parser.Schema, tableTrl.Name }
            };

            trl.QueryDone += new EventHandler(trlUniqueConstraint_QueryDone);

            return trl;
        }

        private static void trlUniqueConstraint_QueryDone(object sender, EventArgs e)
        {
            var trl = (BaseSqlTrl)sender;

            // GroupTable gets CONSTRAINT_NAME as the grouping column and COLUMN_NAME as the column
            // to combine. Its selector quotes each column name through the connection's
            // SAPHanaScheme. Grouping runs before the captions are changed.
            TabsUtil.GroupTable(trl.FastTable, "CONSTRAINT_NAME", "COLUMN_NAME", row =>
                ((SAPHanaScheme)trl.Connection.Scheme).GetQuotedObjectName(trl.Connection,
                                                                ((row["COLUMN_NAME"]).ToString()))
            );

            FastUtil.RenameCaption(trl.FastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(trl.FastTable, "TABLE_NAME", Global.GetString("Table Name"));
            FastUtil.RenameCaption(trl.FastTable, "COLUMN_NAME", Global.GetString("Column Names"));
            FastUtil.RenameCaption(trl.FastTable, "CONSTRAINT_NAME", Global.GetString("Constraint Name"));
            FastUtil.RenameCaption(trl.FastTable, "IS_PRIMARY_KEY", Global.GetString("Is Primary Key"));
            FastUtil.RenameCaption(trl.FastTable, "IS_UNIQUE_KEY", Global.GetString("Is Unique Key"));

            FastUtil.HideColumn(trl.FastTable, "POSITION");
        }
    }
}

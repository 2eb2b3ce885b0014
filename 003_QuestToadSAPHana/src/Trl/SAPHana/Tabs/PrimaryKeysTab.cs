/*
 * Builds the Primary Keys tab of a table node in two forms, a flat list and one grouped by
 * constraint. Both run InitSql.ListPrimaryKeys with the table's schema and name. Each shows its
 * result in a grid built by CreateControl, which hands the grid CreateConstraintTrl so that a
 * result row can become a ConstraintTrl. Only the grouped form attaches trl_QueryDone, which
 * reshapes the result after the query has filled it.
 */
using Quest.FastData;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Dov;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Util.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.SAPHana.Constraints;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.Util;

using System;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    #region Overview

    public static class PrimaryKeysTab
    {
        #region Control

        /// <summary>
        /// Binds the grid to this node by setting Trl after CheckControl returns it, and passes
        /// CreateConstraintTrl as the factory that turns a row into a child node.
        /// </summary>
        private static Control CreateControl(ShowTrl trl, Control oldControl) 
        {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, CreateConstraintTrl);
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Reads the schema, constraint and table names from the row. A null cell becomes an empty
        /// string instead of throwing. The new constraint node reuses the parent node's connection.
        /// </summary>
        private static ITrl CreateConstraintTrl(ITrl parent, FastRow row)
        {
            string schemaName;
            string constraintName;
            string tableName;
            schemaName = (row["SCHEMA_NAME"] != null) ? row["SCHEMA_NAME"].ToString() : string.Empty;
            constraintName = (row["CONSTRAINT_NAME"] != null) ? row["CONSTRAINT_NAME"].ToString() : string.Empty;
            tableName = (row["TABLE_NAME"] != null) ? row["TABLE_NAME"].ToString() : string.Empty;
            return new ConstraintTrl(schemaName, constraintName, tableName, parent.Connection);
        }

        #endregion

        public static ITrl CreateTrl(TableTrl tableTrl, IConnection conn)
        {
            // The PRIMARYKEYS suffix keeps this node's location apart from the grouped variant's
            // PRIMARYKEYSGROUP, although both run the same SQL with the same parameters.
            SAPHanaShowTrl showTrl = new SAPHanaShowTrl(tableTrl.Location + @"/PRIMARYKEYS", conn, CreateControl);
            showTrl.Name = Global.GetString("Primary Keys");
            showTrl.Sql = InitSql.ListPrimaryKeys;
            // Schema first, then table name. The other schema-scoped tabs in this folder use the
            // same order.
            showTrl.Parameters = new object[] { tableTrl.Parser.Schema, tableTrl.Name };
            return showTrl;
        }

        public static ITrl CreateTrlGrouped(TableTrl tableTrl, IConnection conn)
        {
            SAPHanaShowTrl showTrl = new SAPHanaShowTrl(tableTrl.Location + @"/PRIMARYKEYSGROUP", conn, CreateControl);
            showTrl.Name = Global.GetString("Primary Keys");
            showTrl.Sql = InitSql.ListPrimaryKeys;
            showTrl.Parameters = new object[] { tableTrl.Parser.Schema, tableTrl.Name };
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            return showTrl;
        }

        /// <summary>
        /// Runs after the query has filled FastTable. The sender must be a BaseSqlTrl, or the cast
        /// yields null and the first access throws.
        /// </summary>
        private static void trl_QueryDone(object sender, EventArgs e)
        {
            BaseSqlTrl trl = sender as BaseSqlTrl;
            // Groups rows on CONSTRAINT_NAME into a Columns value. Each row contributes its
            // COLUMN_NAME, quoted by the connection's SAPHanaScheme, so the per-column rows of one
            // key are gathered under that constraint.
            TabsUtil.GroupTable(trl.FastTable, "CONSTRAINT_NAME", "Columns", row =>
                ((SAPHanaScheme)trl.Connection.Scheme).GetQuotedObjectName(trl.Connection, row["COLUMN_NAME"].ToString()));
            FastUtil.RenameCaption(trl.FastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(trl.FastTable, "TABLE_NAME", Global.GetString("Table Name"));
            FastUtil.RenameCaption(trl.FastTable, "CONSTRAINT_NAME", Global.GetString("Constraint Name"));
            // The per-column fields are hidden only after GroupTable has read COLUMN_NAME.
            FastUtil.HideColumn(trl.FastTable, "COLUMN_NAME");
            FastUtil.HideColumn(trl.FastTable, "POSITION");
            FastUtil.HideColumn(trl.FastTable, "IS_PRIMARY_KEY");
            FastUtil.HideColumn(trl.FastTable, "IS_UNIQUE_KEY");
        }
    }

    #endregion

}

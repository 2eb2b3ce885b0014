/*
 * Builds the properties tab for a table. CreateTrl creates an SAPHanaShowTrl that runs the table
 * information query for the table's schema and name, and attaches trl_QueryDone. CreateControl
 * rebuilds the property view with General and Virtual Table categories, and adds a Series category
 * on servers from 1.0.90. When the query finishes, trl_QueryDone relabels the common columns and
 * reads the first row's IS_SERIES_TABLE and IS_VIRTUAL_TABLE flags. For each flag it then either
 * relabels or hides that flag's group of detail columns, so only the groups that apply to this
 * table show with captions.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.FastData;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;



namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    public static class TableInfoTab
    {
        #region Public Functions

        /// <summary>
        /// Categories and Fields are cleared before being filled so that, if CheckControl hands
        /// back oldControl, its earlier layout is not added to again.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            var propertyControl = BasePropertyViewControl.CheckControl(trl, oldControl);

            propertyControl.Categories.Clear();
            propertyControl.Fields.Clear();

            // Each field is tied to the category object returned by Categories.Add. Field names
            // are the query's column names, the same ones trl_QueryDone relabels.
            var general = propertyControl.Categories.Add(Global.GetString("General"));
            propertyControl.Fields.Add("SCHEMA_NAME", general);
            propertyControl.Fields.Add("TABLE_NAME", general);
            propertyControl.Fields.Add("TABLE_OID", general);
            propertyControl.Fields.Add("TABLE_TYPE", general);
            propertyControl.Fields.Add("OWNER_NAME", general);
            propertyControl.Fields.Add("IS_SYSTEM_TABLE", general);
            propertyControl.Fields.Add("TEMPORARY_TABLE_TYPE", general);
            propertyControl.Fields.Add("SESSION_TYPE", general);
            propertyControl.Fields.Add("COMMENTS", general);
            propertyControl.Fields.Add("IS_COLUMN_TABLE", general);

            var virtualTable = propertyControl.Categories.Add(Global.GetString("Virtual Table"));
            propertyControl.Fields.Add("IS_VIRTUAL_TABLE", virtualTable);
            propertyControl.Fields.Add("REMOTE_SOURCE_NAME", virtualTable);
            propertyControl.Fields.Add("REMOTE_DB_NAME", virtualTable);
            propertyControl.Fields.Add("REMOTE_OWNER_NAME", virtualTable);
            propertyControl.Fields.Add("REMOTE_OBJECT_NAME", virtualTable);


            // The Series fields are registered only when the connection's server version is at
            // least 1.0.90. For example, a 1.0.85 server gets only the General and Virtual Table
            // categories.
            if (trl.Connection.Version >= new DatabaseVersion("1.0.90"))
            {
                var series = propertyControl.Categories.Add(Global.GetString("Series"));
                propertyControl.Fields.Add("IS_SERIES_TABLE", series);
                propertyControl.Fields.Add("SE_KEY_COLS", series);
                propertyControl.Fields.Add("PERIOD_TYPE_NAME", series);
                propertyControl.Fields.Add("IS_EQUIDISTANT", series);
                propertyControl.Fields.Add("IS_INSTANT", series);
                propertyControl.Fields.Add("INCREMENT_BY", series);
                propertyControl.Fields.Add("IS_MISSING_ALLOWED", series);
                propertyControl.Fields.Add("PERIOD_START_COLUMN", series);
                propertyControl.Fields.Add("PERIOD_END_COLUMN", series);
                propertyControl.Fields.Add("PERIOD_INSTANT_COLUMN", series);
                propertyControl.Fields.Add("MIN_VALUE", series);
                propertyControl.Fields.Add("MAX_VALUE", series);
            }

            propertyControl.Trl = trl;

            return propertyControl;
        }

        public static ITrl CreateTrl(TableTrl tableTrl, IConnection conn)
        {
            // The location gets /TABLEINFO appended, and the parameters are the schema followed by
            // the table name.
            var property = new SAPHanaShowTrl(tableTrl.Location + "/TABLEINFO", conn, new ShowTrlCallback(CreateControl))
            {
                Name = Global.GetString("Properties"),
                Sql = InitSql.TableInformationSql,
                Parameters = new object[] { tableTrl.Parser.Schema, tableTrl.Name }
            };

            // The handler runs once the query result is in FastTable, and it reads that table to
            // decide which column groups to show.
            property.QueryDone += new EventHandler(trl_QueryDone);

            return property;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Captions for the common columns are set first, regardless of the flags below, including
        /// IS_SERIES_TABLE and IS_VIRTUAL_TABLE themselves.
        /// </summary>
        private static void trl_QueryDone(object sender, EventArgs e)
        {
            var trl = (SAPHanaShowTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(trl.FastTable, "TABLE_NAME", Global.GetString("Table Name"));
            FastUtil.RenameCaption(trl.FastTable, "TABLE_OID", Global.GetString("Table ID"));
            FastUtil.RenameCaption(trl.FastTable, "TABLE_TYPE", Global.GetString("Table Type"));
            FastUtil.RenameCaption(trl.FastTable, "OWNER_NAME", Global.GetString("Owner"));
            FastUtil.RenameCaption(trl.FastTable, "IS_SYSTEM_TABLE", Global.GetString("Is System Table"));
            FastUtil.RenameCaption(trl.FastTable, "TEMPORARY_TABLE_TYPE", Global.GetString("Temporary"));
            FastUtil.RenameCaption(trl.FastTable, "SESSION_TYPE", Global.GetString("Session"));
            FastUtil.RenameCaption(trl.FastTable, "COMMENTS", Global.GetString("Comments"));
            FastUtil.RenameCaption(trl.FastTable, "IS_SERIES_TABLE", Global.GetString("Is Series Table"));
            FastUtil.RenameCaption(trl.FastTable, "IS_VIRTUAL_TABLE", Global.GetString("Is Virtual Table"));

            // IS_COLUMN_TABLE is hidden here even though CreateControl lists it under General.
            FastUtil.HideColumn(trl.FastTable, "IS_COLUMN_TABLE");

            // isSeriesTable stays false when the column is absent, the result has no rows, or the
            // first row's value is null. Boolean.TryParse also leaves it false for any text other
            // than true or false in any letter case, so "TRUE" shows the group but "1" hides it.
            var isSeriesTable = false;
            if (trl.FastTable.Columns.Contains("IS_SERIES_TABLE"))
            {
                if (trl.FastTable.Rows.Count > 0 && trl.FastTable.Rows[0]["IS_SERIES_TABLE"] != null)
                {
                    Boolean.TryParse(trl.FastTable.Rows[0]["IS_SERIES_TABLE"].ToString(), out isSeriesTable);
                }
            }

            // Only the first row is consulted. A series table gets captions on all eleven series
            // columns; any other table has the same eleven hidden.
            if (isSeriesTable)
            {
                FastUtil.RenameCaption(trl.FastTable, "SE_KEY_COLS", Global.GetString("Series Key Columns"));
                FastUtil.RenameCaption(trl.FastTable, "PERIOD_TYPE_NAME", Global.GetString("Period Type Name"));
                FastUtil.RenameCaption(trl.FastTable, "IS_EQUIDISTANT", Global.GetString("Is Equidistant"));
                FastUtil.RenameCaption(trl.FastTable, "IS_INSTANT", Global.GetString("Is Instant"));
                FastUtil.RenameCaption(trl.FastTable, "INCREMENT_BY", Global.GetString("Increment By"));
                FastUtil.RenameCaption(trl.FastTable, "IS_MISSING_ALLOWED", Global.GetString("Is Missing Allowed"));
                FastUtil.RenameCaption(trl.FastTable, "PERIOD_START_COLUMN", Global.GetString("Period Start Column"));
                FastUtil.RenameCaption(trl.FastTable, "PERIOD_END_COLUMN", Global.GetString("Period End Column"));
                FastUtil.RenameCaption(trl.FastTable, "PERIOD_INSTANT_COLUMN", Global.GetString("Period Instant Column"));
                FastUtil.RenameCaption(trl.FastTable, "MIN_VALUE", Global.GetString("Minimal Value"));
                FastUtil.RenameCaption(trl.FastTable, "MAX_VALUE", Global.GetString("Maximal Value"));
            }
            else
            {
                FastUtil.HideColumn(trl.FastTable, "SE_KEY_COLS");
                FastUtil.HideColumn(trl.FastTable, "PERIOD_TYPE_NAME");
                FastUtil.HideColumn(trl.FastTable, "IS_EQUIDISTANT");
                FastUtil.HideColumn(trl.FastTable, "IS_INSTANT");
                FastUtil.HideColumn(trl.FastTable, "INCREMENT_BY");
                FastUtil.HideColumn(trl.FastTable, "IS_MISSING_ALLOWED");
                FastUtil.HideColumn(trl.FastTable, "PERIOD_START_COLUMN");
                FastUtil.HideColumn(trl.FastTable, "PERIOD_END_COLUMN");
                FastUtil.HideColumn(trl.FastTable, "PERIOD_INSTANT_COLUMN");
                FastUtil.HideColumn(trl.FastTable, "MIN_VALUE");
                FastUtil.HideColumn(trl.FastTable, "MAX_VALUE");
            }

            // The virtual-table flag is read the same way as the series flag, with the same false
            // default for a missing column, an empty result, a null value or unparseable text.
            var isVirtualTable = false;
            if (trl.FastTable.Columns.Contains("IS_VIRTUAL_TABLE"))
            {
                if (trl.FastTable.Rows.Count > 0 && trl.FastTable.Rows[0]["IS_VIRTUAL_TABLE"] != null)
                {
                    Boolean.TryParse(trl.FastTable.Rows[0]["IS_VIRTUAL_TABLE"].ToString(), out isVirtualTable);
                }
            }

            // For a virtual table the four remote columns get captions; for any other table they
            // are hidden, while IS_VIRTUAL_TABLE itself keeps its caption either way.
            if (isVirtualTable)
            {
                FastUtil.RenameCaption(trl.FastTable, "REMOTE_SOURCE_NAME", Global.GetString("Remote Source Name"));
                FastUtil.RenameCaption(trl.FastTable, "REMOTE_DB_NAME", Global.GetString("Remote Database Name"));
                FastUtil.RenameCaption(trl.FastTable, "REMOTE_OWNER_NAME", Global.GetString("Remote Owner Name"));
                FastUtil.RenameCaption(trl.FastTable, "REMOTE_OBJECT_NAME", Global.GetString("Remote Object Name"));
            }
            else
            {
                FastUtil.HideColumn(trl.FastTable, "REMOTE_SOURCE_NAME");
                FastUtil.HideColumn(trl.FastTable, "REMOTE_DB_NAME");
                FastUtil.HideColumn(trl.FastTable, "REMOTE_OWNER_NAME");
                FastUtil.HideColumn(trl.FastTable, "REMOTE_OBJECT_NAME");
            }
        }
        #endregion
    }
}

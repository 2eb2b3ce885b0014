/*
 * Builds the property tab for a synonym: CreateTrl creates an SAPHanaShowTrl that runs the synonym
 * information query for the synonym's schema and name, CreateControl supplies the property view
 * that displays it, and trl_QueryDone relabels the result columns with localized captions once the
 * query has finished.
 */
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Filter;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Synonym;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using System.Windows.Forms;
using System;



namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    public static class SynonymTab
    {
        public static ITrl CreateTrl(SynonymTrl trl)
        {
            var conn = trl.Connection;
            // The location is the synonym's own location with /SYNONYMINFO appended, and the two
            // parameters are passed in schema-then-name order.
            var property = new SAPHanaShowTrl(trl.Location + "/SYNONYMINFO", conn, new ShowTrlCallback(CreateControl))
            {
                Name = Global.GetString("Property"),
                Sql = InitSql.SynonymInformationSql,
                Parameters = new object[] { trl.Parser.Schema, trl.Name }
            };

            // Captions are set in the QueryDone handler, so they are applied to the table the
            // query produced rather than before any columns exist.
            property.QueryDone += new EventHandler(trl_QueryDone);

            return property;
        }

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            var propertyControl = BasePropertyViewControl.CheckControl(trl, oldControl);
            propertyControl.Trl = trl;

            return propertyControl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            var trl = (SAPHanaShowTrl)sender;

            FastUtil.RenameCaption(trl.FastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(trl.FastTable, "SYNONYM_NAME", Global.GetString("Synonym Name"));
            FastUtil.RenameCaption(trl.FastTable, "SYNONYM_OID", Global.GetString("Synonym ID"));
            FastUtil.RenameCaption(trl.FastTable, "OBJECT_DATABASE", Global.GetString("Object Database"));
            FastUtil.RenameCaption(trl.FastTable, "OBJECT_SCHEMA", Global.GetString("Object Schema"));
            FastUtil.RenameCaption(trl.FastTable, "OBJECT_NAME", Global.GetString("Object Name"));
            FastUtil.RenameCaption(trl.FastTable, "OBJECT_TYPE", Global.GetString("Object Type"));
            FastUtil.RenameCaption(trl.FastTable, "IS_VALID", Global.GetString("Is Valid"));

            // IS_COLUMN_OBJECT gets no caption and is passed to HideColumn instead.
            FastUtil.HideColumn(trl.FastTable, "IS_COLUMN_OBJECT");
        }
    }
}

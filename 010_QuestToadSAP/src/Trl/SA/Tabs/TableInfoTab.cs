/*
 * Builds the Properties tab for a table as a one-category property grid. CreateTrl runs
 * TableInformationSql with Extra[0] and the table name. CreateControl lists the result columns to
 * show by their raw names, and once the query finishes, trl_QueryDone gives those same columns
 * readable captions.
 */
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class TableInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // Clearing first stops a reused control from repeating its categories and fields.
            BasePropertyViewControl ctl = BasePropertyViewControl.CheckControl(trl, oldControl);
            ctl.Categories.Clear();
            ctl.Fields.Clear();

            VerticalGridCategory catGeneral = ctl.Categories.Add(Global.GetString("General"));
            ctl.DefaultCategory = catGeneral;
            // Each field name is a result column name, and the same five names are relabelled in
            // trl_QueryDone.
            ctl.Fields.Add("TableName", catGeneral);
            ctl.Fields.Add("TableOwner", catGeneral);
            ctl.Fields.Add("lastmod", catGeneral);
            ctl.Fields.Add("replicate", catGeneral);
            ctl.Fields.Add("encrypted", catGeneral);
            ctl.Trl = trl;
            return ctl;
        }

        public static ITrl CreateTrl(TableTrl tableTrl, Toad.Db.IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/TABLEINFO", conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new System.EventHandler(trl_QueryDone);

            trl.Name = Global.GetString("Properties");
            trl.Sql = Toad.SAP.SQL.InitSql.TableInformationSql;
            // Extra[0] comes before the table name here, the reverse of the order used by the
            // primary-keys tab.
            trl.Parameters = new object[] { tableTrl.Parser.Extra[0], tableTrl.Name };
            return trl;
        }

        private static void trl_QueryDone(object sender, System.EventArgs e)
        {
            BaseSqlTrl trl = (BaseSqlTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "TableName", Global.GetString("Table name"));
            FastUtil.RenameCaption(trl.FastTable, "TableOwner", Global.GetString("Table owner"));
            FastUtil.RenameCaption(trl.FastTable, "lastmod", Global.GetString("Last modified"));
            FastUtil.RenameCaption(trl.FastTable, "replicate", Global.GetString("Replicate"));
            FastUtil.RenameCaption(trl.FastTable, "encrypted", Global.GetString("Table is encrypted"));
        }
    }
}

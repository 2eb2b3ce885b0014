/*
 * Builds the properties tab of a view node. A SybaseShowTrl at the view's location plus
 * "/VIEWINFO" runs ViewInformationSql, shows the result in a property view with four fields, and
 * on QueryDone gives those columns readable captions. The field names in CreateControl and the
 * names renamed in trl_QueryDone must match the query's columns.
 */
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.View;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class ViewInfoTab
    {
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            // If CheckControl returns the old control, clearing first keeps the four rows from
            // being added twice.
            BasePropertyViewControl res = BasePropertyViewControl.CheckControl(trl, oldControl);

            res.Categories.Clear();
            res.Fields.Clear();

            VerticalGridCategory general = res.Categories.Add(Global.GetString("General"));
            res.DefaultCategory = general;

            res.Fields.Add("ViewName", general);
            res.Fields.Add("ViewOwner", general);
            res.Fields.Add("ViewType", general);
            res.Fields.Add("CreateDate", general);
            
            res.Trl = trl;

            return res;
        }

        public static ITrl CreateTrl(ViewTrl viewTrl, Db.IConnection conn)
        {
            var res = new SybaseShowTrl(viewTrl.Location + "/VIEWINFO",
                conn,
                CreateControl);

            res.QueryDone += trl_QueryDone;
            res.Name = Global.GetString("Properties");
            res.Sql = InitSql.ViewInformationSql;
            // The parameters are the view's name and the first Extra entry of its permissions
            // parser, in that order. The indexing fails if that parser has no Extra entries.
            res.Parameters = new object[] { viewTrl.Name, viewTrl.ViewPermissions.Parser.Extra[0] };

            return res;
        }

        private static void trl_QueryDone(object sender, System.EventArgs e)
        {
            var trl = (ShowTrl)sender;

            FastUtil.RenameCaption(trl.FastTable, "ViewName", Global.GetString("View name"));
            FastUtil.RenameCaption(trl.FastTable, "ViewOwner", Global.GetString("View owner"));
            FastUtil.RenameCaption(trl.FastTable, "ViewType", Global.GetString("View type"));
            FastUtil.RenameCaption(trl.FastTable, "CreateDate", Global.GetString("View creation date"));
        }
    }
}

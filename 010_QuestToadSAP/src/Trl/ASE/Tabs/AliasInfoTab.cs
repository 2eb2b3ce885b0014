/*
 * Builds the Properties tab for an alias. CreateTrl sets up a query trl over the alias information
 * SQL, with the alias name as its only parameter, and hooks QueryDone. CreateControl lays out a
 * property grid with Login, Database user and Objects owned under a General category. When the
 * query finishes, QueryDone gives the raw result columns localized captions.
 */
using System;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Trl.ASE.Alias;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Db;
namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class AliasInfoTab
    {
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);

            // Both collections are emptied first, so a control that already held a layout does not
            // keep its old categories or fields next to the new ones.
            control.Categories.Clear();
            control.Fields.Clear();

            VerticalGridCategory categoryGeneral = control.Categories.Add(Global.GetString("General"));
            control.DefaultCategory = categoryGeneral;
            control.Fields.Add("Login", categoryGeneral, new string[0]);
            control.Fields.Add("Database user", categoryGeneral, new string[0]);
            control.Fields.Add("Objects owned", categoryGeneral, new string[0]);

            control.Trl = trl;

            return control;
        }

        public static ITrl CreateTrl(AliasTrl userTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(userTrl.Location + "/AliasInfo", conn, new ShowTrlCallback(AliasInfoTab.CreateControl));
            // The handler is attached before the trl is returned, so it is in place for the first
            // query that runs.
            trl.QueryDone += new EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Properties");
            trl.Sql = InitSql.AliasInformationSql;
            trl.Parameters = new object[] { userTrl.Name };
            return trl;
        }

        static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "login", Global.GetString("Login"));
            FastUtil.RenameCaption(trl.FastTable, "databaseuser", Global.GetString("Database user"));
            FastUtil.RenameCaption(trl.FastTable, "ownedobjects", Global.GetString("Objects owned"));
        }
    }
}

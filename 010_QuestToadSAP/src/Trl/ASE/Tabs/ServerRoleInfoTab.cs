/*
 * Builds the Properties tab for a server role as a property grid. CreateControl lays out five
 * fields (name, password date, failed login count, and the locked and expired flags) under a
 * General category and binds the grid to the Trl. CreateTrl queries ServerRoleInformation with the
 * role name at the role's location plus /SERVERROLEINFO, and trl_QueryDone replaces the raw column
 * names with readable captions.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.ServerRole;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class ServerRoleInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl ctrl = BasePropertyViewControl.CheckControl(trl, oldControl);
            // This clears any categories and fields left on a control passed back by CheckControl,
            // so the layout holds only the five fields below.
            ctrl.Categories.Clear();
            ctrl.Fields.Clear();

            VerticalGridCategory gen = ctrl.Categories.Add(Global.GetString("General"));
            ctrl.DefaultCategory = gen;
            ctrl.Fields.Add("name", gen);
            ctrl.Fields.Add("pwdate", gen);
            ctrl.Fields.Add("logincount", gen);
            ctrl.Fields.Add("rolelocked", gen);
            ctrl.Fields.Add("roleexpired", gen);

            ctrl.Trl = trl;
            return ctrl;
        }

        public static ITrl CreateTrl(ServerRoleTrl serverRoleTrl, Db.IConnection conn)
        {
            var st = new ShowTrl(serverRoleTrl.Location + '/' + "SERVERROLEINFO", conn, CreateControl);
            st.QueryDone += trl_QueryDone;
            st.Name = Global.GetString("Properties");
            st.Sql = ServerRoleListTrl.ServerRoleInformation;
            // The role name is the only parameter passed to ServerRoleInformation.
            st.Parameters = new object[] { serverRoleTrl.Name };
            return st;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;

            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Server role name"));
            FastUtil.RenameCaption(trl.FastTable, "pwdate", Global.GetString("Date password last changed"));
            FastUtil.RenameCaption(trl.FastTable, "logincount", Global.GetString("Number of failed login attempts"));
            FastUtil.RenameCaption(trl.FastTable, "rolelocked", Global.GetString("Role locked"));
            FastUtil.RenameCaption(trl.FastTable, "roleexpired", Global.GetString("Role expired"));
        }

    }
}

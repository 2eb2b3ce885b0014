/*
 * Builds the Members tab for a server role. CreateTrl makes a SybaseShowTrl that runs
 * InitSql.ListServerRoleMembers with the role name at the role's location plus /MEMBERS.
 * CreateControl shows the result in a grid obtained from BaseGridViewControl.CheckControl, and
 * trl_QueryDone renames the name and active columns to Login and Active by default.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.ServerRole;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class ServerRoleMembersTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl ctrl = BaseGridViewControl.CheckControl(trl, oldControl, null);
            ctrl.Trl = trl;
            return ctrl;
        }

        public static ITrl CreateTrl(ServerRoleTrl serverRoleTrl, Db.IConnection conn)
        {
            SybaseShowTrl st = new SybaseShowTrl(serverRoleTrl.Location + '/' + "MEMBERS", conn, CreateControl);
            st.QueryDone += new EventHandler(trl_QueryDone);
            st.Name = Global.GetString("Members");
            st.Sql = InitSql.ListServerRoleMembers;
            st.Parameters = new object[] { serverRoleTrl.Name };
            return st;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            // This handler is attached only to the Trl made in CreateTrl, so the sender is that
            // Trl.
            ShowTrl trl = (ShowTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Login"));
            FastUtil.RenameCaption(trl.FastTable, "active", Global.GetString("Active by default"));
        }

    }
}

/*
 * Shows the members of a group in a plain grid. CreateTrl builds a SybaseShowTrl that queries
 * members by the group's GroupID, and the QueryDone handler retitles the name column as Members.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl.ASE.Group;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class GroupMembersTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(GroupTrl groupTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(groupTrl.Location + "/MEMBERS", conn, CreateControl);
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Members");
            trl.Sql = InitSql.ListGroupMembers;
            // Members are looked up by GroupID, not by the group's name.
            trl.Parameters = new object[] { groupTrl.GroupID };
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            // Only the name column is relabelled; any other column keeps the caption the query
            // gives it.
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Members"));
        }
    }
}

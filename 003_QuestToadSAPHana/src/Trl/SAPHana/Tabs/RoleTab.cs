/*
 * Creates the Properties tab of a role, taking the connection from the role node itself instead of
 * receiving it as an argument. The node runs InitSql.RoleInformationSql with the role name and is
 * shown by CreateControl as a property view. Once the query completes, trl_QueryDone relabels the
 * returned columns.
 */
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Role;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.FastData;

using System;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    #region Overview

    public static class RoleTab
    {
        #region Control/Trl

        public static ITrl CreateTrl(RoleTrl trl)
        {
            IConnection conn = trl.Connection;
            SAPHanaShowTrl showTrl = new SAPHanaShowTrl(trl.Location + @"/ROLEINFO",conn, CreateControl);
            showTrl.Name = Global.GetString("Properties");
            showTrl.Sql = InitSql.RoleInformationSql;
            // Roles are looked up by name alone, so the array holds a single value.
            showTrl.Parameters = new object[] { trl.Name };
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            return showTrl;
        }

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;
            return control;
        }

        #endregion

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            // Expects a SAPHanaShowTrl sender, which CreateTrl guarantees by subscribing this
            // handler only to its own node. Every rename targets the FastTable that the query just
            // filled.
            SAPHanaShowTrl trl = sender as SAPHanaShowTrl;
            FastUtil.RenameCaption(trl.FastTable, "ROLE_NAME", Global.GetString("Role Name"));
            FastUtil.RenameCaption(trl.FastTable, "ROLE_ID", Global.GetString("Role ID"));
            FastUtil.RenameCaption(trl.FastTable, "SEQUENCE_OID", Global.GetString("Sequence ID"));
            FastUtil.RenameCaption(trl.FastTable, "ROLE_MODE", Global.GetString("Mode"));
            FastUtil.RenameCaption(trl.FastTable, "GLOBAL_IDENTITY", Global.GetString("Global identity"));
            FastUtil.RenameCaption(trl.FastTable, "CREATOR", Global.GetString("Creator"));
            FastUtil.RenameCaption(trl.FastTable, "CREATE_TIME", Global.GetString("Create time"));
            FastUtil.RenameCaption(trl.FastTable, "CONTEXT", Global.GetString("CONTEXT"));
        }
    }

    #endregion
}

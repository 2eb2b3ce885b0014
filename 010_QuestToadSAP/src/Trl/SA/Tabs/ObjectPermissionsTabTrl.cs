/*
 * Builds an object permissions tab for any object. CreateTrl sets up a SybaseShowTrlNoCache with
 * the object's name and the first Extra value of its parser as query parameters. CreateControl
 * shows the result in a grid bound to that show object.
 */
using System;
using Quest.Toad.Db;
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.Toad.SAP.Dov;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.SA.Table;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class ObjectPermissionsTabTrl
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = null;
            control = (BaseGridViewControl)BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(ITrl trl, IConnection conn)
        {
            // This is the only tab here built on SybaseShowTrlNoCache rather than SybaseShowTrl.
            SybaseShowTrlNoCache showTrl = new SybaseShowTrlNoCache(trl.Location + "/OBJECTPERMISSIONS", conn, CreateControl);
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            showTrl.Name = Global.GetString("Properties");
            showTrl.Sql = Quest.Toad.SAP.SQL.InitSql.ObjectPermissionsSql;

            // Any ITrl passed in must have a parser with at least one Extra value, or the index
            // access throws.
            showTrl.Parameters = new Object[] { trl.Name, trl.Parser.Extra[0] };
            return showTrl;

        }

        public static void trl_QueryDone(object sender, EventArgs e)
        {
        }
    }
}

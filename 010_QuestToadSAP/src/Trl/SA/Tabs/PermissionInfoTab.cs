/*
 * Builds a Permissions tab for any object by running the permission information query with the
 * object's name as its only parameter. The result is shown in a grid bound to the show object. No
 * query-done handler is attached, so no captions are renamed here.
 */
using System;
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.SAP.Trl;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class PermissionInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = null;
            control = (BaseGridViewControl)BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(ITrl objectTrl, IConnection conn)
        {
            // Takes any ITrl, so the same tab works for every object that provides a Location and
            // a Name.
            SybaseShowTrl showTrl = new SybaseShowTrl(objectTrl.Location + "/PERMISSIONS", conn, CreateControl);
            showTrl.Name = Global.GetString("Permissions");
            showTrl.Sql = InitSql.PermissionInfoSql;
            showTrl.Parameters = new Object[] { objectTrl.Name};
            return showTrl;

        }
    }
}

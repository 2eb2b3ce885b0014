/*
 * Lists classes for the given object in a plain grid. CreateTrl accepts any ITrl and queries by
 * its Name. It subscribes no QueryDone handler, so the columns keep the captions the query
 * returns.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class JavaJarInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(ITrl objectTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(objectTrl.Location + "/JAVACLASSES", conn, CreateControl);
            trl.Name = Global.GetString("Classes");
            trl.Sql = InitSql.JarInfoSql;
            trl.Parameters = new object[] { objectTrl.Name };
            return trl;
        }
    }
}

/*
 * Adds a Graphical tab that shows a device as a chart. CreateTrl wraps a Trl in a SybaseShowTrl
 * keyed GRAPHICAL, and CreateControl builds a new chart control on every call.
 */
using System.Windows.Forms;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.Device;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class StackedBarTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseDovChartControl devTrl = new BaseDovChartControl();
            // Both casts throw InvalidCastException unless the Trl is a SybaseShowTrl wrapping a
            // DeviceTrl.
            devTrl.Trl = (DeviceTrl)((SybaseShowTrl)trl).InternalTrl;
            devTrl.Connection = trl.Connection;
            return devTrl;
        }
        public static ITrl CreateTrl(ITrl showTrl, Db.IConnection conn)
        {
            SybaseShowTrl st = new SybaseShowTrl(showTrl, conn, CreateControl, "GRAPHICAL");
            st.Name = Global.GetString("Graphical");
            return st;
        }

    }
}

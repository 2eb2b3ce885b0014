/*
 * Adds a Script tab to an object: CreateTrl wraps the given Trl in a SybaseShowTrl keyed SCRIPT,
 * and CreateControl hands display, along with the previous control, to GenericScriptViewControl.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Dov;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class SourceTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            return GenericScriptViewControl.CreateControl(trl, oldControl);
        }

        public static ITrl CreateTrl(ITrl showTrl, Db.IConnection conn)
        {
            SybaseShowTrl st = new SybaseShowTrl(showTrl, conn, CreateControl, "SCRIPT");
            st.Name = Global.GetString("Script");
            return st;
        }
    }
}

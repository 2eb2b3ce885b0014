/*
 * Creates a Script tab for any node. The new SAPHanaShowTrl wraps the given node with the SCRIPT
 * argument, sets no SQL or parameters of its own, and gets its control from
 * GenericScriptViewControl.
 */
using System.Windows.Forms;
using Quest.Toad.SAPHana.Dov;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;


namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    #region Overview

    public static class SourceTab
    {
        #region Control/Trl

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            return GenericScriptViewControl.CreateControl(trl, oldControl);
        }

        public static ITrl CreateTrl(ITrl showTrl, IConnection conn)
        {
            SAPHanaShowTrl trl = new SAPHanaShowTrl(showTrl, conn, CreateControl, "SCRIPT") { Name = Global.GetString("Script") };
            return trl;
        }

        #endregion
    }

    #endregion
}

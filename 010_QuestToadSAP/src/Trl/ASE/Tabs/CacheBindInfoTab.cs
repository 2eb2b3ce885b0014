using Quest.Toad.Db;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.Dov.ASE.CatchBind;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class CacheBindInfoTab
    {
        /// <summary>
        /// Creates a control which contains the object information
        /// </summary>
        /// <param name="trl"></param>
        /// The object trl to create the control from
        /// <param name="oldControl"></param>
        /// The old control can be used if we can nuke it and implant new information
        /// <returns>Control containing object information</returns>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            CatcheBindViewControl control = (CatcheBindViewControl)CatcheBindViewControl.CreateControl(trl, oldControl);

            control.Trl = trl;

            return control;
        }

        public static ITrl CreateTrl(ITrl objectTrl, IConnection conn)
        {
            // The tab's Tag holds the object name for the cache binding view, under location
            // suffix CACHEBINDINGS.
            SybaseShowTrl trl = new SybaseShowTrl(objectTrl, conn, new ShowTrlCallback(CreateControl), "CACHEBINDINGS") { Name = Global.GetString("Cache bindings"), Tag = objectTrl.Name };
            return trl;
        }

    }
}

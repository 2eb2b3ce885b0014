/*
 * Provides the Size Estimate tab: CreateTrl builds a trl from the object itself with the
 * SIZEESTIMATE suffix, and CreateControl hands it to a space-estimate control.
 */
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Grid;
using ActiproSoftware.SyntaxEditor;
using System.Drawing;
using Quest.Toad.Util;
using ActiproSoftware.Shared;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class EstimateSizeTab
    {
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            // The result is cast back to SpaceEstimateControl so that its Trl can be set.
            Quest.Toad.SAP.Dov.SpaceEstimateControl ctl = (Quest.Toad.SAP.Dov.SpaceEstimateControl)Quest.Toad.SAP.Dov.SpaceEstimateControl.CreateControl(trl, oldControl);
            ctl.Trl = trl;
            return ctl;
        }
        public static ITrl CreateTrl(ITrl objectTrl, Quest.Toad.Db.IConnection conn)
        {
            // Unlike the other tabs, no Sql or Parameters are set here.
            SybaseShowTrl trl = new SybaseShowTrl(objectTrl, conn, new ShowTrlCallback(CreateControl), "SIZEESTIMATE") { Name = Global.GetString("Size Estimate") };
            return trl;
        }
    }
}

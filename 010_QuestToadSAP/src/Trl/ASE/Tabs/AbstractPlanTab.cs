using System.Text;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.AbstractPlan;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;
namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public sealed class AbstractPlanTab
    {
        public static readonly Sql AbstractPlanByID = new Sql(typeof(InitSql), "Get abstract plan text by id", "Get abstract plan text for a given id");

        public static void Init()
        {
            // Rows are ordered by type and then sequence, so plan text pieces join in the right
            // order.
            AbstractPlanByID.Add("select type, text from sysqueryplans where id = ? order by type, sequence", "ASE", "11.0.0");
        }



        public static ITrl CreateTrl(AbstractPlanTrl apTrl, IConnection conn)
        {
            int key = 0;
            // The node name is the numeric plan id; a name that is not a number gives id 0.
            int.TryParse(apTrl.Name, out key);
            ShowListTrl abstractPlanTrl = new ShowListTrl(apTrl.Location + "/ABSTRACTPLANTEXT", conn, (ShowTrlCallback)CreateControl, (CreateTrlCallback)null) { Name = Global.GetString("Abstract plan"), Sql = AbstractPlanByID, Parameters = new object[] { key } };

            return abstractPlanTrl;
        }


        /// <summary>
        /// Creates a control which contains the object information
        /// </summary>
        /// <param name="trl"></param>
        /// The object trl to create the control from
        /// <param name="oldControl"></param>
        /// The old control can be used if we can nuke it and implant new information
        /// <returns>Control containing object information</returns>
        private static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            AbstractPlanViewControl control = (AbstractPlanViewControl)AbstractPlanViewControl.CreateControl(trl, oldControl);

            control.Trl = trl;

            return control;
        }
    }
}

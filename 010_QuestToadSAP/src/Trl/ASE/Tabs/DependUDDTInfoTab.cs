/*
 * Builds the UDDT Dependencies tab: CreateTrl picks the query and parameter by object type, and
 * CreateControl binds the resulting trl to a reused or new grid control.
 */
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Grid;
using Quest.FastData;
using System.Data;
using Quest.Toad.Util;
using Sybase.Data.AseClient;
using Quest.Toad.Dov;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class DependUDDTInfoTab
    {
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl);
            ctl.Trl = trl;
            return ctl;
        }
        public static ITrl CreateTrl(ITrl objectTrl, IConnection conn)
        {
            // The location ends in UDDTDEPENDS, the same suffix
            // DependInfoTab.CreateDependsTrlForUDDT uses.
            SybaseShowTrl trl = new SybaseShowTrl(string.Format("{0}/{1}", objectTrl.Location, "UDDTDEPENDS"), conn, new ShowTrlCallback(CreateControl));
            trl.Name = Global.GetString("UDDT Dependencies");
            // Rules are identified by the ID parsed from their extra data and use
            // ListUDDTDependsForRule; any other object uses DependsUDDTInfoSql keyed by its bare
            // name, without owner.
            if (objectTrl is Quest.Toad.SAP.Trl.ASE.Rule.RuleTrl)
            {
                SybaseTrlParser parser = new SybaseTrlParser(objectTrl);
                Quest.Toad.SAP.Trl.ASE.Rule.RuleData data = parser.ExtraData<Quest.Toad.SAP.Trl.ASE.Rule.RuleData>();
                trl.Sql = Quest.Toad.SAP.Trl.ASE.Rule.RuleTrl.ListUDDTDependsForRule;
                trl.Parameters = new object[] { data.ID };
            }
            else
            {
                trl.Sql = Quest.Toad.SAP.SQL.InitSql.DependsUDDTInfoSql;
                trl.Parameters = new object[] { objectTrl.Name };
            }
            return trl;
        }
    }
}

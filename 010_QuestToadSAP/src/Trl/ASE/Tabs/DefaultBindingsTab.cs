/*
 * Builds the Default Bindings tab for two kinds of ASE object. Each CreateTrl overload wraps a
 * query and its parameters in a SybaseShowTrl whose callback is CreateControl. CreateControl
 * reuses or creates a grid control and hands it that trl to display.
 */
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    internal sealed class DefaultBindingsTab
    {
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl);
            ctl.Trl = trl;
            return ctl;
        }
        public static ITrl CreateTrl(SAP.Trl.ASE.Default.DefaultTrl objectTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(string.Format("{0}/{1}", objectTrl.Location, "DEFAULTBINDINGS"), conn, new ShowTrlCallback(CreateControl));
            trl.Name = Global.GetString("Default Bindings");
            trl.Sql = SQL.InitSql.DefaultBindingSql;
            // Name and Extra[0] appear twice, in this order; keep the array aligned with
            // DefaultBindingSql if that query changes.
            trl.Parameters = new object[] { objectTrl.Name, objectTrl.Parser.Extra[0], objectTrl.Name, objectTrl.Parser.Extra[0] };
            return trl;
        }
        public static ITrl CreateTrl(SAP.Trl.ASE.Table.TableTrl objectTrl, IConnection conn)
        {
            // Same location scheme with the DEFAULTBINDINGSTABLE suffix, but DefaultForTableSql
            // gets only one name and Extra[0] pair.
            SybaseShowTrl trl = new SybaseShowTrl(string.Format("{0}/{1}", objectTrl.Location, "DEFAULTBINDINGSTABLE"), conn, new ShowTrlCallback(CreateControl));
            trl.Name = Global.GetString("Default Bindings");
            trl.Sql = SQL.InitSql.DefaultForTableSql;
            trl.Parameters = new object[] { objectTrl.Name, objectTrl.Parser.Extra[0] };
            return trl;
        }
    }
}

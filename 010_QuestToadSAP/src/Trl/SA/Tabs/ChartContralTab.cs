/*
 * Supplies a DB space's graphical tab. CreateTrl wraps the DB space in a SybaseShowTrl and passes
 * CreateControl as the factory for its stacked-bar view.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.DBSpaces;
namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public sealed class ChartContralTab
    {

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // Two casts unwrap the DB space node, so trl must be a SybaseShowTrl that holds a
            // DBSpaceTrl. Otherwise this throws InvalidCastException.
            var ctrl = new BaseDovStackedBarControl { Trl = (DBSpaceTrl)((SybaseShowTrl)trl).InternalTrl, Connection = trl.Connection };
            return ctrl;
        }

        public static ITrl CreateTrl(DBSpaceTrl dbspaceTrl, IConnection conn)
        {
            var tmp = new SybaseShowTrl(dbspaceTrl, conn, CreateControl, "GRAPHICAL") { Name = Global.GetString("Graphical") };
            return tmp;
        }

    }

}

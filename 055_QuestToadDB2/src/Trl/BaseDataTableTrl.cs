/*
 * Abstract base for nodes that display a DataTable given at construction. Both Show overloads
 * route to the subclass's getControl, and the parameterless one passes null so that no previous
 * control is reused.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Cache;

namespace Quest.Toad.DB2.Trl
{
    public abstract class BaseDataTableTrl : BackgroundCachedTrl, ITrlShowExtended
    {
        public BaseDataTableTrl(DataTable dataTable, string trl, IConnection conn) : base(trl, conn)
        {
            DataTable = dataTable;
        }

        public Control Show(Control previous)
        {
            return getControl(previous);
        }

        public Control Show()
        {
            return getControl(null);
        }

        public DataTable DataTable { get; set; }

        protected abstract Control getControl(Control previous);
    }
}

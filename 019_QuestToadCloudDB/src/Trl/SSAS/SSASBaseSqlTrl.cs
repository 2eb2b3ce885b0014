// The hub client's own code, missing from the sources; written from its callers.
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.SSAS
{
    /// <summary>A node of an SSAS hub data source whose rows come from the hub's SQL.</summary>
    public class SSASBaseSqlTrl : SqlTrl
    {
        public SSASBaseSqlTrl(string location, IConnection conn) : base(location, conn) { }

        public virtual int ImageIndex { get { return -1; } }

        /// <summary>Shows a message in place of the rows: one column "Message" with one row.</summary>
        public static void ReplaceDataWithMessage(FastTable table, string message)
        {
            table.Rows.Clear();
            table.Columns.Clear();
            table.Columns.Add("Message", typeof(string));
            table.Rows.Add(new object[] { message });
        }
    }
}

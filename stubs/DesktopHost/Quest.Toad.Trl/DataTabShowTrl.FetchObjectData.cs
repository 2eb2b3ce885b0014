// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastData;

namespace Quest.Toad.Trl
{
    public partial class DataTabShowTrl
    {
        /// <summary>The rows of an object (at most maxRows; 0 = all) as its Data tab reads them (for one of its columns: code completion of column values).</summary>
        public static FastTable FetchObjectdata(ITrl trl, int maxRows, ITrl columnTrl, bool countOnly)
        {
            var parser = new TrlParser(trl);
            string sql = "SELECT * FROM " + trl.Connection.Scheme.Quote(trl.Connection, parser.Schema, true) + "." + trl.Connection.Scheme.Quote(trl.Connection, parser.DatabaseObject, true)
                + (maxRows > 0 ? " LIMIT " + maxRows : string.Empty);
            return ((Quest.Toad.Db.Connection)trl.Connection).QueryTable(sql);
        }
    }
}

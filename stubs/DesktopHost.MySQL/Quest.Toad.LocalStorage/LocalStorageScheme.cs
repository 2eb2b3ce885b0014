// Stand-in for the desktop host's Local Storage provider (its bundled MySQL-family database): the nodes of its scheme localdb.
using System;
using Quest.Toad.Db;
using Quest.Toad.MySQL;
using Quest.Toad.Trl;

namespace Quest.Toad.LocalStorage
{
    /// <summary>The Local Storage nodes: the list of its tables, and (MySQLScheme) a table (database.table); names are quoted as MySQL quotes them.</summary>
    public class LocalStorageScheme : MySQLScheme
    {
        /// <summary>The list of its tables.</summary>
        protected override ITrl TypeList(string trl, IConnection conn) { return new LocalStorageTableListTrl(trl, conn); }

        /// <summary>A table node exists when the server's catalog lists its table.</summary>
        public override bool ExistsTrl(ITrl trl)
        {
            if (trl == null)
                return false;
            object count = ((Connection)trl.Connection).QueryScalar("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = ? AND table_name = ?",
                trl.Parser.Schema, trl.Parser.DatabaseObject);
            return Convert.ToInt64(count) > 0;
        }
    }
}

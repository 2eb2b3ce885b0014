// Stand-in for the desktop host's Local Storage provider (its bundled MySQL-family database): the nodes of its scheme localdb.
using System;
using Quest.Toad.Db;
using Quest.Toad.MySQL.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.LocalStorage
{
    /// <summary>The Local Storage nodes: the list of its tables and a table (database.table); names are quoted as MySQL quotes them.</summary>
    public class LocalStorageScheme : TrlScheme
    {
        public override ITrl ImplementTrl(string trl, IConnection conn)
        {
            var parser = new TrlParser(trl);
            if (string.IsNullOrEmpty(parser.Type))
                return new LocalStorageTableListTrl(trl, conn);
            if (parser.Type == TrlScheme.Type.Table && !string.IsNullOrEmpty(parser.DatabaseObject))
                return new TableTrl(trl, conn);
            return null;
        }

        /// <summary>A table node exists when the server's catalog lists its table.</summary>
        public override bool ExistsTrl(ITrl trl)
        {
            if (trl == null)
                return false;
            object count = ((Connection)trl.Connection).QueryScalar("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = ? AND table_name = ?",
                trl.Parser.Schema, trl.Parser.DatabaseObject);
            return Convert.ToInt64(count) > 0;
        }

        public override string Quote(IConnection conn, string name, bool objectName)
        {
            if (name == null) return null;
            if (name.Length > 1 && name.StartsWith("`") && name.EndsWith("`")) return name;
            return "`" + name.Replace("`", "``") + "`";
        }

        public override string Unquote(IConnection conn, string name, bool objectName)
        {
            if (name != null && name.Length > 1 && name.StartsWith("`") && name.EndsWith("`"))
                return name.Substring(1, name.Length - 2).Replace("``", "`");
            return name;
        }
    }
}

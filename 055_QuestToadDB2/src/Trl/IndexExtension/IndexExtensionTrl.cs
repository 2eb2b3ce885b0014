/*
 * Represents one DB2 index extension node that has a properties child and a script history child,
 * and builds its DROP INDEX EXTENSION statement.
 */
using Quest.Toad.DB2.Common;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.IndexExtension
{
    public sealed class IndexExtensionTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {
        public IndexExtensionTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 752;
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection collection = new TrlCollection();
            // The properties child lives at this node's location plus "/PROPERTIES".
            collection.Add(new IndexExtensionPropertyTrl(Location + "/PROPERTIES", Connection));
            collection.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
            return collection;
        }

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            // Schema and name are trimmed on both sides, quoted and joined by a dot, and the
            // configured statement terminator is appended. The options argument is not read.
            return "DROP INDEX EXTENSION " + DB2TrlParser.DoubleQuote(Parser.Schema.Trim()) + "." + DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
        }

        #endregion
    }
}

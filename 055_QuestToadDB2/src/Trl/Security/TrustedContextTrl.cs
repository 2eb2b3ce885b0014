/*
 * Represents one trusted context in the object tree. It has the same four child nodes on every
 * platform and a description built from the object name. GetDropSql returns DROP TRUSTED CONTEXT
 * SQL for the trimmed, quoted name.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security
{
    public sealed class TrustedContextTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {
        public TrustedContextTrl(string trl, IConnection conn) : base(trl, conn)
        {
            ImageIndex = 739;
        }

        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        public override string Description
        {
            get
            {
                return Global.GetString("Trusted Context {0}", Parser.DatabaseObject);
            }
            // The setter is empty, so assigned descriptions are discarded and the getter always
            // formats the parsed object name.
            set
            {
            }
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            return new TrlCollection(
                new TrustedContextPropertyTrl(Location + "/PROPERTIES", Connection),
                new TrustedContextAttributesTrl(Location + "/ATTRIBUTES", Connection),
                new TrustedContextUsersTrl(Location + "/USERS", Connection),
                DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
            );
        }

        public override bool InSchema => false;

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            // options is unused; the trimmed name goes through DoubleQuote and is followed by the
            // configured statement terminator.
            return "DROP TRUSTED CONTEXT " + DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
        }

        #endregion
    }
}

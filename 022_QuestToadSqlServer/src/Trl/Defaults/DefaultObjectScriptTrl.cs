using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Defaults
{
    /// <summary>Script tab of a default: its CREATE DEFAULT text as the server keeps it.</summary>
    public sealed class DefaultObjectScriptTrl : ModuleScriptTrl
    {
        public DefaultObjectScriptTrl(string trlPath, IConnection conn)
            : base(trlPath, conn, null)
        {
        }

        public override ITrl BaseTrl
        {
            get { return DefaultTrl.GetDefaultTrl(Connection, Parser.Schema, Owner, Parser.DatabaseObject); }
        }

        /// <summary>The script tab of the default at the location.</summary>
        public static DefaultObjectScriptTrl GetDefaultObjectScriptTrl(string baseTrlLocation, IConnection connection)
        {
            return new DefaultObjectScriptTrl(GetObjectScriptTrlLocation(baseTrlLocation), connection);
        }
    }
}

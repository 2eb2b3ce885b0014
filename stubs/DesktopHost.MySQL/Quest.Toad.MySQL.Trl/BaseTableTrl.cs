// Stand-in for the desktop application host framework (not in the repository): its MySQL provider, which the hub client derives from; sessions hand on to MySql.Data.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.MySQL.Trl
{
    /// <summary>A MySQL table node: its drop SQL and the node of a table it references.</summary>
    public partial class BaseTableTrl : ObjectTrl
    {
        private readonly int typeIndex = -1;

        public BaseTableTrl(string trl, IConnection conn) : base(trl, conn) { }

        public BaseTableTrl(int typeIndex, string trl, string comment, IConnection conn) : base(trl, conn)
        {
            this.typeIndex = typeIndex;
            CachedComment = comment;
        }

        public override int ImageIndex { get { return typeIndex; } }
        public virtual bool InSchema { get { return true; } }

        public virtual string GetDropSql(object options)
        {
            return "DROP TABLE " + Connection.Scheme.Quote(Connection, Parser.Schema, true) + "." + Connection.Scheme.Quote(Connection, Parser.DatabaseObject, true);
        }

        /// <summary>The node of a table this one references.</summary>
        protected virtual ITrl OtherTableTrl(string refLocation) { return new BaseTableTrl(refLocation, Connection); }
    }
}

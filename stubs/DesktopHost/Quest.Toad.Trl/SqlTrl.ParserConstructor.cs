// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    public partial class SqlTrl
    {
        public SqlTrl(ITrlParser parser, IConnection conn) : base(parser == null ? null : parser.Trl, conn) { }
    }
}

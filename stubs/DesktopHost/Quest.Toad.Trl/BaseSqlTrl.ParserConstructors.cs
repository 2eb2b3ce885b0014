// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    public partial class BaseSqlTrl
    {
        public BaseSqlTrl(ITrlParser parser) : this(parser == null ? null : parser.Trl) { }

        public BaseSqlTrl(ITrlParser parser, IConnection conn) : this(parser == null ? null : parser.Trl, conn) { }
    }
}

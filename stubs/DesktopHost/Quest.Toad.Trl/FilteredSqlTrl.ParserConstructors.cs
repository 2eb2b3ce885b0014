// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    public abstract partial class FilteredSqlTrl
    {
        protected FilteredSqlTrl(ITrlParser parser) : base(parser == null ? null : parser.Trl) { }

        protected FilteredSqlTrl(ITrlParser parser, IConnection conn) : base(parser == null ? null : parser.Trl, conn) { }

        /// <summary>Whether the list may be read in ranges of rows (a list whose query cannot be paged turns it off).</summary>
        public bool SupportRangeAvailable { get; set; } = true;
    }
}

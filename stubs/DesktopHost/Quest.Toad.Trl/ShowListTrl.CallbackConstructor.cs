// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    public partial class ShowListTrl
    {
        /// <summary>A list node whose view the callback makes (its children are not made by a callback).</summary>
        public ShowListTrl(string location, IConnection conn, ShowTrlCallback showCallback) : this(location, conn, showCallback, null) { }
    }
}

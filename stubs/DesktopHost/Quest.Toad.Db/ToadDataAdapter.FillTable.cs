// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastData;

namespace Quest.Toad.Db
{
    public partial class ToadDataAdapter
    {
        /// <summary>Reads the first result into the table given.</summary>
        public void Fill(IFastTable table) { Fill((FastTable)table); }
    }
}

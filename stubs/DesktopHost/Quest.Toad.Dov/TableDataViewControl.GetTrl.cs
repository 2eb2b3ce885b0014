// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    public partial class TableDataViewControl
    {
        /// <summary>The node whose data the view shows.</summary>
        public ITrl GetTrl { get { return Trl; } }
    }
}

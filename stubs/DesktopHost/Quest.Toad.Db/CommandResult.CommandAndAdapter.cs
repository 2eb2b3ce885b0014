// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastData;

namespace Quest.Toad.Db
{
    public partial class CommandResult
    {
        /// <summary>The statement as sent to the server (it may differ from Statement, e.g. with a plan hint).</summary>
        public string Command { get; set; }

        /// <summary>The adapter that read the rows, for fetching more or saving edits.</summary>
        public IFastDataAdapter Adapter { get; set; }
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastData;

namespace Quest.Toad.Db
{
    public partial class CommandResult
    {
        /// <summary>A result set read over the connection by the adapter.</summary>
        public CommandResult(IConnection connection, ToadDataAdapter adapter, FastTable result)
        {
            Connection = connection;
            Adapter = adapter;
            Result = result;
        }
    }
}

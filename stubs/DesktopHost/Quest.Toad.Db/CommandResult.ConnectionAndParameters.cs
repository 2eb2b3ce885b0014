// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastData;

namespace Quest.Toad.Db
{
    public partial class CommandResult
    {
        /// <summary>The result of a command an adapter ran on a connection.</summary>
        public CommandResult(IConnection connection, IFastDataAdapter adapter) { Connection = connection; Adapter = adapter; }
        public IConnection Connection { get; set; }
        /// <summary>The values of the command's output parameters.</summary>
        public System.Data.IDataParameter[] OutputParameters { get; set; }
    }
}

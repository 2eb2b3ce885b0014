// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.DataCompare
{
    /// <summary>The data compare of two connections (the desktop program's compare engine is not here).</summary>
    public class DataCompareEngine
    {
        public ConnectMediator SourceServerConnectMediator { get; set; }
        public ConnectMediator TargetServerConnectMediator { get; set; }
    }
}

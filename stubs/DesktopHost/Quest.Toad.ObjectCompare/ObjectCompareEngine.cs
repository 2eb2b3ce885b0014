// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.ObjectCompare
{
    /// <summary>The object compare of two connections (the desktop program's compare engine is not here).</summary>
    public class ObjectCompareEngine
    {
        public ConnectMediator SourceServerConnectMediator { get; set; }
        public ConnectMediator TargetServerConnectMediator { get; set; }

        public void ExecuteCompare()
        {
            throw new NotSupportedException("The object compare engine of the desktop program is not available.");
        }
    }
}

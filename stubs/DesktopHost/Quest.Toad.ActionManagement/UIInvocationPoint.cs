// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.ActionManagement
{
    /// <summary>Where a command was invoked from: the connection and the selected nodes.</summary>
    public partial class UIInvocationPoint
    {
        public UIInvocationPoint(IConnection connection, ITrl[] trls) { Connection = connection; Trls = trls ?? new ITrl[0]; }
        public IConnection Connection { get; private set; }
        public ITrl[] Trls { get; private set; }
        /// <summary>The connection the command works on (the point's, else its first node's).</summary>
        public IActionConnection GetConnection() { return new ActionConnection(Connection ?? (Trls.Length > 0 ? Trls[0].Connection : null)); }
        public ITrl[] GetDataTrls() { return Trls; }
    }
}

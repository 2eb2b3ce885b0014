// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>What a connection supports (set by the provider's connection).</summary>
    public partial class ConnectionCapabilities
    {
        public bool Heterogeneous { get; set; }
        public bool Transactions { get; set; }
        public bool Explain { get; set; }
        public bool Schemas { get; set; }
        public bool Databases { get; set; }
        public bool MultipleResultSets { get; set; }
        public bool Cancel { get; set; }
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.CodeInsight
{
    /// <summary>The dialect of heterogeneous (cross-connection) statements.</summary>
    public partial class HeterogeneousLanguageDialect : LanguageDialect
    {
        protected virtual bool IsHubConnection(IConnection connection) { return false; }
    }
}

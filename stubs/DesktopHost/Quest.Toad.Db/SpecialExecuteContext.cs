// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>A statement the editor hands to the connection before running it (cross-connection queries).</summary>
    public partial class SpecialExecuteContext
    {
        public string Sql { get; set; }
        public bool Handled { get; set; }
    }
}

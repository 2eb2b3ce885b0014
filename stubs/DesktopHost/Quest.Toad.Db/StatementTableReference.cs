// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>A table named in a statement that may belong to another connection.</summary>
    public partial class StatementTableReference
    {
        public string Connection { get; set; }
        public string Schema { get; set; }
        public string Table { get; set; }
        public string Alias { get; set; }
    }
}

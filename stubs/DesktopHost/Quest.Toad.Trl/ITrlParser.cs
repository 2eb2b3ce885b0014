// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    /// <summary>The parts of a TRL.</summary>
    public partial interface ITrlParser
    {
        string BaseTrl { get; set; }
        string Type { get; set; }
        string Schema { get; set; }
        string DatabaseObject { get; set; }
        string[] Extra { get; set; }
        string Trl { get; }
    }
}

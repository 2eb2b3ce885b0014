// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>
    /// A node of the database browser, addressed by its TRL ("scheme://user@host/TYPE/SCHEMA/OBJECT/...").
    /// </summary>
    public partial interface ITrl
    {
        string Location { get; }
        string Name { get; }
        string Description { get; }
        IConnection Connection { get; }
        TrlParser Parser { get; }
        TrlCollection GetTrls();
    }
}

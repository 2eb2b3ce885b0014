// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.ETL
{
    /// <summary>Creates the import/export (ETL) provider of a connection.</summary>
    public partial interface IETLFactory
    {
    }
}

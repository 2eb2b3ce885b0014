// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Security
{
    /// <summary>The application features a user may use on a connection.</summary>
    public partial interface ISecurityProvider
    {
        SecurityClassCollection GetSecurityClasses(string facilityType, IConnection connection);
    }
}

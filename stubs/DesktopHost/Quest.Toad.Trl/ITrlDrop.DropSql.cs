// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    public partial interface ITrlDrop
    {
        string GetDropSql(object options);
    }
}

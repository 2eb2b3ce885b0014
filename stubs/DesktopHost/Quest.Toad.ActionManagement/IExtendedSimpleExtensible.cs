// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.ActionManagement
{
    /// <summary>A control whose menu and toolbar the application can extend.</summary>
    public partial interface IExtendedSimpleExtensible
    {
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.ActionManagement
{
    /// <summary>Menu and toolbar items a plug-in adds to a control.</summary>
    public partial class SimpleExtensible
    {
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Settings
{
    /// <summary>An options page without settings of its own.</summary>
    public partial class BaseConfigControl : ConfigControl
    {
    }
}

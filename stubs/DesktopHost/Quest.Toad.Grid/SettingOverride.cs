// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Grid
{
    /// <summary>A grid option: the user's setting, or forced on or off.</summary>
    public enum SettingOverride { Default, True, False, Yes = True, No = False, Inherit = Default, Use = Default, On = True, Off = False, Enable = True, Enabled = True, Disable = False, Disabled = False, Hide = False, Show = True, ForceFalse = False, ForceOff = False, OFF = False, Allow = True, FullEditing = True, Auto = Default,
        // Oracle part (052):
        Unspecified = Default,
        // DB2 part (055):
        Override = True, Disallow = False }
}

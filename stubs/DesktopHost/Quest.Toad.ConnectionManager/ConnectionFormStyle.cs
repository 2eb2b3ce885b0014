// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>How the connection panel is shown.</summary>
    public enum ConnectionFormStyle
    {
        Normal,
        Compact,
        Edit,
        New,
    ChangePassword,
    ConnectWithEmptyPassword,
    ConnectWithPasswordMask, Savable, EditCredentialsOnly,
    NewConnection,
    Preferences,
    MandatoryPassword,
    ForcedConnectWindow,
    EditProperties,
    ConnectWindow,
    DatabaseBrowser, EditorNoProvider, Clone, AddNewConnection,
    // names the DB2 plug-in uses
    ViewOnly,
    }
}

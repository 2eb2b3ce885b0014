// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.Generic;

namespace Quest.Toad.Db
{
    /// <summary>A connection provider or one of its sub-providers (a database kind offered in the connection dialog).</summary>
    public partial interface IProvider
    {
        string Type { get; }
        string DisplayName { get; }
        int ImageIndex { get; }
        int ImageOverlayIndex { get; }
        string ConnectionCategory { get; }
        Provider BaseProvider { get; }
    }
}

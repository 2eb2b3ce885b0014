// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>The host's property grid (a WinForms PropertyGrid).</summary>
    public partial class LivePropertyGrid : PropertyGrid
    {
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.DatabaseBrowser
{
    /// <summary>The object palette (a docked list of a connection's objects).</summary>
    public partial class ObjectPaletteControl : UserControl
    {
        public virtual IConnection Connection { get; set; }
        public string CurrentSchema { get; set; }
    }
}

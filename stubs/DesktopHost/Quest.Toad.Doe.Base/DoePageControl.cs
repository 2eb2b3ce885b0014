// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Doe.Base
{
    /// <summary>A page of an object editor.</summary>
    public partial class DoePageControl : UserControl
    {
        public string PageName { get; set; }
        public int ImageIndex { get; set; }
        public string Description { get; set; }
        public bool ShowLabel { get; set; }
        public bool ShowPage { get; set; } = true;
    }
}

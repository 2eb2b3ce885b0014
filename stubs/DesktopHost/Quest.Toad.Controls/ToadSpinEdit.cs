// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors;

namespace Quest.Toad.Controls
{
    /// <summary>The host's number editor.</summary>
    public partial class ToadSpinEdit : SpinEdit
    {
        public bool SelectAllOnFocus { get; set; }
    }
}

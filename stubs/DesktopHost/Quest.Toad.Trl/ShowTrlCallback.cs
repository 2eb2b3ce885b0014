// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Trl
{
    /// <summary>Makes (or reuses) the control that shows a node.</summary>
    public delegate Control ShowTrlCallback(ShowTrl trl, Control oldControl);
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Trl
{
    /// <summary>A node shown as a control (an object's detail tab).</summary>
    public partial interface ITrlShow
    {
        Control Show();
    }
}

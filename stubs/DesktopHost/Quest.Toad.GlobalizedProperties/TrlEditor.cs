// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Property grid editor of a TRL-valued property.</summary>
    public partial class TrlEditor : UITypeEditor
    {
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;

namespace Quest.Toad.GlobalizedProperties
{
    public partial class RequiredEditor : UITypeEditor
    {
    }
}

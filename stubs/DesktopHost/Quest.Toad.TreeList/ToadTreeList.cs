// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraTreeList;

namespace Quest.Toad.TreeList
{
    /// <summary>The application's tree list.</summary>
    public partial class ToadTreeList : DevExpress.XtraTreeList.TreeList
    {
    }
}

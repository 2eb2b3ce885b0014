// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace Quest.Toad.Controls
{
    /// <summary>The buttons of a ButtonPanelControl, left to right.</summary>
    public partial class SimpleButtonCollection : List<SimpleButton>
    {
    }
}

// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraBars;

namespace Quest.Toad.ActionManagement
{
    /// <summary>A command of the user interface and where it was invoked from.</summary>
    public partial class UIActionEntry
    {
        public UIActionEntry(string name, UIInvocationPoint point) { Name = name; UIInvocationPoint = point; }
        public string Name { get; private set; }
        public UIInvocationPoint UIInvocationPoint { get; set; }

        /// <summary>The entry a bar item carries (in its Tag).</summary>
        public static UIActionEntry GetUIActionEntry(BarItem item) { return item == null ? null : item.Tag as UIActionEntry; }
    }
}

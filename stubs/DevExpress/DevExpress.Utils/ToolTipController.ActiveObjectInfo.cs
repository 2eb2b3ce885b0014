// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.Utils
{
    public partial class ToolTipController
    {
        /// <summary>Asked which object is under the pointer, to show its tooltip.</summary>
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        /// <summary>Hides the tooltip shown.</summary>
        public void HideHint() { }

        protected void OnGetActiveObjectInfo(ToolTipControllerGetActiveObjectInfoEventArgs e) { GetActiveObjectInfo?.Invoke(this, e); }
    }
}

// Stand-in for DevExpress (not served): only the members the parts call.
using System;

namespace DevExpress.XtraEditors.Mask
{
    public partial class MaskProperties
    {
        /// <summary>Raised after a mask setting changed.</summary>
        public event EventHandler AfterChange;

        protected void OnAfterChange() { if (AfterChange != null) AfterChange(this, EventArgs.Empty); }
    }
}

// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System;

namespace DevExpress.XtraBars
{
    public partial class BarSubItem
    {
        public Guid CategoryGuid { get; set; }
        public event EventHandler CloseUp;
        public void RaiseCloseUp() { if (CloseUp != null) CloseUp(this, EventArgs.Empty); }
    }
}

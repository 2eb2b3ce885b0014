// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraEditors
{
    public partial class CheckButton
    {
        public bool AllowFocus { get; set; } = true;
        public DevExpress.XtraEditors.Controls.BorderStyles ButtonStyle { get; set; }
    }
}

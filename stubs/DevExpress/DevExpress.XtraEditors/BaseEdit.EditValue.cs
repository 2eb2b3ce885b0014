// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraEditors
{
    public partial class BaseEdit
    {
        public virtual object EditValue { get; set; }
    }
}

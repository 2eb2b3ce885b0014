// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class MarqueeProgressBarControl
    {
        public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();
        public object EditValue { get; set; }
    }
}

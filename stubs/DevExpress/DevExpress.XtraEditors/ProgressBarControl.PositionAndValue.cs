// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class ProgressBarControl
    {
        public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();
        public int Position { get { return Value; } set { Value = System.Math.Max(Minimum, System.Math.Min(Maximum, value)); } }
        public object EditValue { get { return Value; } set { Position = System.Convert.ToInt32(value); } }
    }
}

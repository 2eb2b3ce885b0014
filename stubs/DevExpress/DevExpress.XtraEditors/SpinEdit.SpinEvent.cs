// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class SpinEdit
    {
        /// <summary>Raised when the value is spun up or down.</summary>
        public event SpinEventHandler Spin;

        public override void UpButton() { if (!RaiseSpin(true)) base.UpButton(); }
        public override void DownButton() { if (!RaiseSpin(false)) base.DownButton(); }

        private bool RaiseSpin(bool up)
        {
            if (Spin == null) return false;
            SpinEventArgs e = new SpinEventArgs(up);
            Spin(this, e);
            return e.Handled;
        }
    }
}

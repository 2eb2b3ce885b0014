// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    /// <summary>A captioned place for one control.</summary>
    public partial class LayoutControlItem : BaseLayoutItem
    {
        private Control control;

        public Control Control
        {
            get { return control; }
            set
            {
                control = value;
                OnVisibilityChanged();
            }
        }

        protected override void OnVisibilityChanged()
        {
            if (control != null)
                control.Visible = Visible;
            base.OnVisibilityChanged();
        }
    }
}

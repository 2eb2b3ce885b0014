// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit
    {
        /// <summary>Raised before the value changes; the handler may cancel it.</summary>
        public event DevExpress.XtraEditors.Controls.ChangingEventHandler EditValueChanging;

        protected bool RaiseEditValueChanging(object oldValue, object newValue)
        {
            if (EditValueChanging == null) return true;
            DevExpress.XtraEditors.Controls.ChangingEventArgs e = new DevExpress.XtraEditors.Controls.ChangingEventArgs(oldValue, newValue);
            EditValueChanging(this, e);
            return !e.Cancel;
        }
    }
}

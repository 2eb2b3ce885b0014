// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        /// <summary>Lets the owner change the text shown for a value.</summary>
        public event DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler CustomDisplayText;
        public event System.ComponentModel.CancelEventHandler Validating;
        /// <summary>How values are shown (items with their own display format hide this one).</summary>
        public DevExpress.Utils.FormatInfo DisplayFormat { get { return _displayFormat ?? (_displayFormat = new DevExpress.Utils.FormatInfo()); } }
        private DevExpress.Utils.FormatInfo _displayFormat;
        public void RaiseCustomDisplayText(DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e) { CustomDisplayText?.Invoke(this, e); }
        public void RaiseValidating(System.ComponentModel.CancelEventArgs e) { Validating?.Invoke(this, e); }
    }
}

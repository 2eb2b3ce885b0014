// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        /// <summary>Lets a handler turn the typed text into the editor's value.</summary>
        public event DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler ParseEditValue;

        protected void RaiseParseEditValue(DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) { ParseEditValue?.Invoke(this, e); }
    }
}

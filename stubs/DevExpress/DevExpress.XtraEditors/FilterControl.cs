// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    /// <summary>The editor of a filter criteria, shown as its text.</summary>
    public partial class FilterControl : TextBox
    {
        public event DevExpress.XtraEditors.Filtering.ShowValueEditorEventHandler BeforeShowValueEditor;

        public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria
        {
            get { return DevExpress.Data.Filtering.CriteriaOperator.Parse(string.IsNullOrWhiteSpace(Text) ? null : Text); }
            set { Text = ReferenceEquals(value, null) ? string.Empty : value.Text; }
        }

        protected virtual void OnBeforeShowValueEditor(DevExpress.XtraEditors.Filtering.ShowValueEditorEventArgs e)
        {
            BeforeShowValueEditor?.Invoke(this, e);
        }
    }
}

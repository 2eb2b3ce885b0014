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

        /// <summary>The value editor of a condition "[column] = value": the values the handlers give; a pick writes the condition.</summary>
        internal ComboBox ShowValueEditor(string fieldName)
        {
            var e = new DevExpress.XtraEditors.Filtering.ShowValueEditorEventArgs(new DevExpress.XtraEditors.Filtering.ClauseNode(new DevExpress.Data.Filtering.OperandProperty(fieldName)));
            OnBeforeShowValueEditor(e);
            var values = e.CustomRepositoryItem as DevExpress.XtraEditors.Repository.RepositoryItemComboBox;
            var box = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, Sorted = values != null && values.Sorted };
            if (values != null) foreach (object v in values.Items) box.Items.Add(v);
            box.SelectedIndexChanged += (s, a) => Text = new DevExpress.Data.Filtering.BinaryOperator(fieldName, box.SelectedItem).ToString();
            return box;
        }

        protected virtual void OnBeforeShowValueEditor(DevExpress.XtraEditors.Filtering.ShowValueEditorEventArgs e)
        {
            BeforeShowValueEditor?.Invoke(this, e);
        }
    }
}

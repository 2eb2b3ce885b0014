// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>What a row shows: caption, field, value and its editor.</summary>
    public partial class RowProperties
    {
        public string Caption { get; set; } = string.Empty;
        public string FieldName { get; set; }
        public object Value { get; set; }
        public bool? ReadOnly { get; set; }
        public RepositoryItem RowEdit { get; set; }
        public string ToolTip { get; set; }
    }
}

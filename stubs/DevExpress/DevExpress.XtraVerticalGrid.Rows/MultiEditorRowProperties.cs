// Stand-in for DevExpress XtraVerticalGrid (not served): the settings of one editor of a multi-editor row.
namespace DevExpress.XtraVerticalGrid.Rows
{
    public partial class MultiEditorRowProperties : RowProperties
    {
    }
}

// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraVerticalGrid.Rows
{
    public partial class EditorRow
    {
        public bool Enabled { get; set; } = true;
        public VGridOptionsRow OptionsRow { get; } = new VGridOptionsRow();
    }
}

// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>What the user may do with a vertical grid row.</summary>
    public class VGridOptionsRow
    {
        public bool AllowSize { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
    }
}

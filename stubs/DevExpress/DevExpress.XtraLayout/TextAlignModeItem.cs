// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraLayout
{
    /// <summary>How an item's caption width is chosen.</summary>
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, UseContainerOptions }
}

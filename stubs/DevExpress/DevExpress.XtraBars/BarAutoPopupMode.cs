// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    /// <summary>Which sub-menus of a bar open when the mouse rests on them.</summary>
    public enum BarAutoPopupMode { Default, All, OnlyMenu, None }
}

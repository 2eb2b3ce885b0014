// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarManager
    {
        /// <summary>Whether menus show all their items at once.</summary>
        public bool ShowFullMenus { get; set; }
    }
}

// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class PopupMenu
    {
        /// <summary>Removes every item of the menu.</summary>
        public void ClearLinks() { ItemLinks.Clear(); }
    }
}

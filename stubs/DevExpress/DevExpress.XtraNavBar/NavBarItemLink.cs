// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraNavBar
{
    /// <summary>A link to an item in a navigation bar group (dragged as data).</summary>
    public class NavBarItemLink
    {
        public NavBarItemLink() { }
        public NavBarItemLink(object item) { Item = item; }
        public object Item { get; set; }
        public string Caption { get; set; }
    }
}

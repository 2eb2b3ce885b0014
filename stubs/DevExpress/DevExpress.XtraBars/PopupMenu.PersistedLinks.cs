// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class PopupMenu
    {
        public PopupMenu(BarManager manager) { Manager = manager; }

        /// <summary>The menu's links as persisted entries (inserting one adds its item to the menu).</summary>
        public LinksPersistInfoCollection LinksPersistInfo { get { return new LinksPersistInfoCollection(ItemLinks); } }
    }
}

// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    /// <summary>A bar button shown with a large image.</summary>
    public class BarLargeButtonItem : BarButtonItem
    {
        public BarLargeButtonItem() { }
        public BarLargeButtonItem(BarManager manager, string caption) : base(manager, caption) { }
        public BarLargeButtonItem(BarManager manager, string caption, int imageIndex) : base(manager, caption, imageIndex) { }

        /// <summary>Index of the large image in the manager's large images.</summary>
        public int LargeImageIndex { get; set; } = -1;
    }
}

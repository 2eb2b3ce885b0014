// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
namespace DevExpress.Utils.Menu
{
    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
    }
}

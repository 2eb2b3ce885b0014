// Own code: what a recent-files list is built from: the files, how many to show, the bar item that holds them,
// and how a pick is opened (through the invoking control).
using System;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace DorleRia.General.UI
{
    public class RecentEventArgs : EventArgs
    {
        public Control InvokedControl { get; set; }
        public bool ShowRecent { get; set; }
        public IList RecentList { get; set; }
        public int RecentLimitCount { get; set; }
        public BarLinkContainerItem Container { get; set; }
        public RecentOpenType RecentType { get; set; }
    }
}

// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
namespace DevExpress.Utils
{
    public partial class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
        public void Setup(SuperToolTipSetupArgs info) { Items.Clear(); Items.Add(info.Title); Items.Add(info.Contents); }
    }
}

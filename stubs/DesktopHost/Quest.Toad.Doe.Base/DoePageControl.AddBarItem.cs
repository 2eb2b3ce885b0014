// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Linq;
using DevExpress.XtraBars;

namespace Quest.Toad.Doe.Base
{
    public partial class DoePageControl
    {
        /// <summary>Adds a command to the page's toolbar (BarItems).</summary>
        public void AddBarItem(BarItem item)
        {
            if (item != null && !BarItems.Contains(item)) BarItems = BarItems.Concat(new[] { item }).ToArray();
        }
    }
}

// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
using System.Linq;
namespace DevExpress.XtraBars
{
    public static class BarItemListExtensions
    {
        public static BarItem FindById(this List<BarItem> items, int id) { return items.FirstOrDefault(i => i.Id == id); }
    }
}

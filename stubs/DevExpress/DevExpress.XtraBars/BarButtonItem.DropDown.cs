// Stand-in for DevExpress (not served): only the members the parts call.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public partial class BarButtonItem
    {
        /// <summary>Whether a click opens the drop-down control rather than running the item.</summary>
        public bool ActAsDropDown { get; set; }
        public Control DropDownControl { get; set; }
    }
}

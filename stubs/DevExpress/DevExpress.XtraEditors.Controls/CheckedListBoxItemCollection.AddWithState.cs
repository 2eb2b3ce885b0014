// Stand-in for DevExpress (not served): only the members the parts call.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public partial class CheckedListBoxItemCollection
    {
        public CheckedListBoxItem Add(object value, string description, CheckState state, bool enabled)
        {
            var item = new CheckedListBoxItem(value, state == CheckState.Checked) { Description = description, CheckState = state, Enabled = enabled };
            Add(item);
            OnListChanged();
            return item;
        }
    }
}

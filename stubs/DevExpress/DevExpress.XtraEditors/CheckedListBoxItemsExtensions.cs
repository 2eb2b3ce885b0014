// Stand-in for DevExpress (not served): only the members the parts call.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>Adding an item with its text and check state to a checked list box.</summary>
    public static class CheckedListBoxItemsExtensions
    {
        public static int Add(this CheckedListBox.ObjectCollection items, object value, string description, CheckState state, bool enabled)
        {
            return items.Add(value, state);
        }
    }
}

// Stand-in for DevExpress (not served): only the members the parts call.
using System.Collections;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>The common part of the list box editors (a WinForms list box).</summary>
    public class BaseListBoxControl : ListBox
    {
        /// <summary>The selected items.</summary>
        public new SelectedItemCollection SelectedItems { get { return new SelectedItemCollection(base.SelectedItems); } }

        public class SelectedItemCollection : IEnumerable
        {
            private readonly ListBox.SelectedObjectCollection _items;
            public SelectedItemCollection(ListBox.SelectedObjectCollection items) { _items = items; }
            public int Count { get { return _items.Count; } }
            public object this[int index] { get { return _items[index]; } }
            public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        }
    }
}

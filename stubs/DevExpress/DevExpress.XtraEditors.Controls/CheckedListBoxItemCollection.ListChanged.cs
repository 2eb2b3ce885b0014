// Stand-in for DevExpress (not served): only the members the parts call.
using System;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.XtraEditors.Controls
{
    public partial class CheckedListBoxItemCollection
    {
        /// <summary>The item holding a value, or null.</summary>
        public CheckedListBoxItem this[object value] { get { return this.FirstOrDefault(i => Equals(i.Value, value)); } }

        /// <summary>Raised when items are added or removed through the collection's own methods.</summary>
        public event ListChangedEventHandler ListChanged;

        protected void OnListChanged() { if (ListChanged != null) ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1)); }
    }
}

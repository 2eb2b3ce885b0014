// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraEditors.Controls
{
    public partial class CheckedListBoxItemCollection : List<CheckedListBoxItem>
    {
        public CheckedListBoxItem Add(object value) { return Add(value, false); }

        public CheckedListBoxItem Add(object value, bool isChecked)
        {
            var item = new CheckedListBoxItem(value, isChecked);
            base.Add(item);
            return item;
        }

        public bool Contains(object value) { return this.Any(i => Equals(i.Value, value)); }
    }
}

// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class ImageComboBoxEdit
    {
        /// <summary>Selects the item with the text (none when there is no such item).</summary>
        public void SelectItemByDescription(string description)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                ImageComboBoxItem item = Items[i] as ImageComboBoxItem;
                if (item != null && item.Description == description) { SelectedIndex = i; return; }
            }
        }
    }
}

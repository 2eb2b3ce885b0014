// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A combo box of ImageComboBoxItems; EditValue is the chosen item's Value.</summary>
    public partial class ImageComboBoxEdit : ComboBoxEdit
    {
        public ImageComboBoxEdit() { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList; }

        public new object EditValue
        {
            get { ImageComboBoxItem item = SelectedItem as ImageComboBoxItem; return item != null ? item.Value : base.EditValue; }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    ImageComboBoxItem item = Items[i] as ImageComboBoxItem;
                    if (item != null && Equals(item.Value, value)) { SelectedIndex = i; return; }
                }
                base.EditValue = value;
            }
        }
    }
}

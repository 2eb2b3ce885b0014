/*
 * Provides an image combo box that lists each object of an ITrlList under an "owner.name" label
 * built from Parser.Extra[0] and the object's Name, with the object itself as the item value.
 * Assigning Trl reloads the items or clears them on null, and SelectItemByName selects an item by
 * that label.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Trl;

using ConnectionPair=System.Collections.Generic.KeyValuePair<string,string>;

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    public sealed class TrlListComboBoxWithOwnerPrefix : DevExpress.XtraEditors.ImageComboBoxEdit
    {
        public TrlListComboBoxWithOwnerPrefix()
        {
            // Both image lists use the shared global list so each Trl's ImageIndex resolves.
            Properties.LargeImages = Properties.SmallImages = Quest.Toad.Controls.GlobalImageListManager.ImageList;
        }

        ITrlList _internalTrl;
        /// <summary>
        /// Clears and refills the items; selection moves to index 0 after each add, so a non-empty
        /// list ends on its first item.
        /// </summary>
        void LoadComboBox()
        {
            Properties.Items.Clear();
            // find all instances for this. Since this combobox only deals with one type, we don't need to 
            // track the instances. Also, you get the ajustability for free
            foreach (ITrl trl in _internalTrl.GetTrls())
            {
                Properties.Items.BeginUpdate();
                try
                {
                    Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(trl.Parser.Extra[0] + "." + trl.Name, trl, trl.ImageIndex()));
                }
                finally
                {
                    Properties.Items.EndUpdate();
                }
                if (Properties.Items.Count > 0)
                {
                    SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Needs the full label, e.g. "dbo.v1", matched exactly and case-sensitively; with no
        /// match, the selection stays as it was.
        /// </summary>
        public void SelectItemByName(string text)
        {
            foreach (DevExpress.XtraEditors.Controls.ImageComboBoxItem item in Properties.Items)
            {
                if (item.Description.Equals(text))
                {
                    SelectedItem = item;
                    return;
                }
            }
        }



        /// <summary>
        /// The setter reloads the items immediately, or clears them when given null.
        /// </summary>
        public ITrlList Trl
        {
            get { return _internalTrl; }
            set
            {
                _internalTrl = value;
                if (value != null)
                {
                    LoadComboBox();
                }
                else
                {
                    Properties.Items.Clear();
                }
            }
        }
    
    
    }
}

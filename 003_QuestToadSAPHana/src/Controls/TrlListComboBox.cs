/*
 * Fills a DevExpress image combo box with the nodes an ITrlList returns, each item carrying its
 * ITrl as value and its image index. Setting Trl loads plain names; setting TrlWithOwner loads
 * "owner.name" texts built from the parser's first Extra value. Both setters store the same list,
 * so both getters return whichever was set last. Setting either to null empties the items.
 * SelectItemByName matches the shown text, and SelectedTrl reads the node back from the selected
 * item.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Trl;

using ConnectionPair=System.Collections.Generic.KeyValuePair<string,string>;

namespace Quest.Toad.SAPHana.Controls
{
    public sealed class TrlListComboBox : DevExpress.XtraEditors.ImageComboBoxEdit
    {
        public TrlListComboBox()
        {
            // Both image lists point at the shared global list, so the index from trl.ImageIndex()
            // is looked up there.
            Properties.LargeImages = Properties.SmallImages = Quest.Toad.Controls.GlobalImageListManager.ImageList;
        }

        /// <summary>
        /// Written by both Trl and TrlWithOwner; the last setter called decides what the two
        /// getters return.
        /// </summary>
        ITrlList _internalTrl;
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
                    Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(trl.Name, trl, trl.ImageIndex()));
                }
                finally
                {
                    Properties.Items.EndUpdate();
                }
                if (Properties.Items.Count > 0)
                {
                    // Once an item has been added, the first one is selected, so loading a
                    // non-empty list leaves the first node selected.
                    SelectedIndex = 0;
                }
             }
        }

        void  LoadComboBoxWithOwner()
        {
            Properties.Items.Clear();
            // find all instances for this. Since this combobox only deals with one type, we don't need to 
            // track the instances. Also, you get the ajustability for free
            foreach (ITrl trl in _internalTrl.GetTrls())
            {
                Properties.Items.BeginUpdate();
                try
                {
                    // For example, Extra[0] "SYS" and name "T1" give "SYS.T1"; Extra must hold at
                    // least one element here.
                    Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(string.Format("{0}.{1}", trl.Parser.Extra[0], trl.Name)
                        , trl, trl.ImageIndex()));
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

        public void SelectItemByName(string text)
        {
            foreach (DevExpress.XtraEditors.Controls.ImageComboBoxItem item in Properties.Items)
            {
                // Equals compares exactly and is case-sensitive, so for owner-loaded items the
                // caller must pass "owner.name"; with no match the selection is unchanged.
                if (item.Description.Equals(text))
                {
                    SelectedItem = item;
                    return;
                }
            }
        }

        public ITrl SelectedTrl
        {
            get
            {
                if (SelectedItem != null)
                {
                    // Value is the ITrl stored when the item was loaded.
                    return (ITrl)((DevExpress.XtraEditors.Controls.ImageComboBoxItem)SelectedItem).Value;
                }
                return null;
            }
        }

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

        public ITrlList TrlWithOwner
        {
            get { return _internalTrl; }
            set
            {
                _internalTrl = value;
                if (value != null)
                {
                    LoadComboBoxWithOwner();
                }
                else
                {
                    Properties.Items.Clear();
                }
            }
        }
    }
}

/*
 * Drop-down editor for a property grid that lists choices from an EditorData value and returns the
 * one the user picks. EditValue builds and sizes a list box and opens it through the editor
 * service, which blocks until the list closes. It then checks _clicked and the list's selected
 * index, both set by the click, Enter and Space handlers. A current value missing from the choices
 * is inserted at index 0, and picking it counts as a cancel. Callers read the outcome from
 * DialogResult after EditValue returns, because the instance fields carry each call's state to the
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quest.Toad.Oracle.Doe.Common.Editors
{
    public sealed class DropDownEditor : UITypeEditor
    {
        // [ Class Variables ]

        /// <summary> Provides a pop-up window. </summary>
        IWindowsFormsEditorService wfes;

        // Required for rollback
        private object _oldValue;

        /// <summary> List box shows the values to pick from. </summary>
        private ListBox listBox;
        /// <summary>
        /// Set only by the handlers when the user confirms a choice. Closing the list any other way
        /// leaves it false, and EditValue then treats the edit as cancelled.
        /// </summary>
        private bool _clicked;
        private System.Windows.Forms.DialogResult _dialogResult = DialogResult.Cancel;

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider,
           object value)
        {

            // [ Local Variables ]
            EditorData clData;
            bool RetainLastValue;
            int selectedIndex;
            bool cancedClicked;

            // Reset on every call because the instance fields keep the previous call's state.
            _returnAsIs = false;
            zeroIndexIsCancel = false;

            clData = value as EditorData;
            if (clData == null)
            {
                _returnAsIs = true;
                clData = new EditorData();
            }

            // With no choices and a blank current value there is nothing to pick, so the edit is a
            // no-op.
            if (clData.ValuesList == null || clData.ValuesList.Count < 1)
            {
                if (clData.ObjectValue == null || String.IsNullOrEmpty(clData.ObjectValue.ToString().Trim()))
                {
                    _returnAsIs = true;
                }
            }

            // Hold actual data to set back if nothing happens
            _oldValue = clData.ObjectValue;
            // Replaced by "" so the ToString calls below always have an object.
            if (_oldValue == null)
                _oldValue = "";

            // Get a handle to the window service
            wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            _clicked = false;

            // Create a listbox to hold the items in the property
            listBox = new ListBox();

            // In the no-op case the list shows a single blank entry; whatever the user does there
            // is ignored later.
            if (_returnAsIs)
            {
                listBox.Items.Add("");
                listBox.SelectedIndex = 0;
            }
            else
            {
                if (clData.ValuesList == null || clData.ValuesList.Count < 1)
                {
                    // With no choices but a non-blank current value, the list holds only that
                    // value.
                    listBox.Items.Add(_oldValue);
                }
                else
                {
                    for (int i = 0; i < clData.ValuesList.Count; i++)
                    {
                        listBox.Items.Add(clData.ValuesList[i]);
                    }
                }
                // FindString does a case-insensitive prefix search and returns -1 when nothing
                // matches, which leaves no item selected.
                listBox.SelectedIndex = listBox.FindString(_oldValue.ToString());
            }

            // True when some item equals the current value once both are trimmed and upper-cased.
            RetainLastValue = false;
            if (_oldValue != null && !String.IsNullOrEmpty(_oldValue.ToString().Trim()))
            {
                foreach (object item in listBox.Items)
                {
                    string itemStr = "";
                    if (item != null)
                    {
                        itemStr = item.ToString().ToUpper().Trim();
                    }
                    if (_oldValue.ToString().ToUpper().Trim() == itemStr)
                    {
                        RetainLastValue = true;
                    }
                }
            }

            // Example: choices "A" and "B" with current value "C" become the list "C", "A", "B"
            // with zeroIndexIsCancel set. Picking "C" then returns the original value with Cancel.
            if (!RetainLastValue && _oldValue != null && !String.IsNullOrEmpty(_oldValue.ToString().Trim()))
            {
                listBox.Items.Insert(0, _oldValue);
                zeroIndexIsCancel = true;
            }


            int hgt;
            // Allows 13 pixels per item, clamped to between 13 and 300. For example, 5 items give
            // 65 and 30 items give 390, which is cut to 300. The width is fixed at 80.
            hgt = listBox.Items.Count * 13;
            if (hgt > 300)
                hgt = 300;
            if (hgt < 13)
                hgt = 13;

            listBox.Size = new System.Drawing.Size(80, hgt);
            listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;

            // Pick the selected one.
            listBox.Click += new System.EventHandler(this.tbText_Click);
            listBox.KeyDown += new KeyEventHandler(listBox_KeyDown);
            // Enter only marks the choice as confirmed and does not call CloseDropDown itself,
            // unlike Space and click.
            listBox.PreviewKeyDown += new PreviewKeyDownEventHandler(listBox_PreviewKeyDown);

            // Pop up the list box for selection
            wfes.DropDownControl(listBox);

            // In the no-op case the input is returned unchanged regardless of clicks.
            if (_returnAsIs)
            {
                _dialogResult = DialogResult.Cancel;
                return value;
            }

            selectedIndex = -1;
            cancedClicked = false;
            // The index is read only after a confirmed choice; cancedClicked records that the read
            // succeeded.
            if (_clicked)
            {
                try
                {
                    selectedIndex = listBox.SelectedIndex;
                    cancedClicked = true;
                }
                catch { }
            }

            if (cancedClicked && selectedIndex >= 0)
            {
                // Index 0 is the inserted current value, so choosing it is the same as cancelling.
                if (zeroIndexIsCancel && selectedIndex == 0)
                {
                    _dialogResult = DialogResult.Cancel;
                    return value;
                }

                // Updates the incoming EditorData in place and also builds a new one whose
                // ToString is the item's text.
                clData.ObjectValue = listBox.Items[selectedIndex];
                EditorData res = new EditorData(listBox.Items[selectedIndex].ToString());
                res.ObjectValue = listBox.Items[selectedIndex];
                _dialogResult = DialogResult.OK;

                // Writes the pick back through the property descriptor when the property's current
                // type matches either the raw item or EditorData. In every case it returns the new
                // EditorData.
                object tmp = context.PropertyDescriptor.GetValue(context.Instance);
                if (tmp.GetType() == res.ObjectValue.GetType())
                {
                    context.PropertyDescriptor.SetValue(context.Instance, res.ObjectValue);
                }
                else if (tmp.GetType() == res.GetType())
                {
                    context.PropertyDescriptor.SetValue(context.Instance, res);
                }

                return res;
            }
            else
            {
                _dialogResult = DialogResult.Cancel;
                return value;
            }
        }

        private bool zeroIndexIsCancel = false;
        private bool _returnAsIs = false;

        private void listBox_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _clicked = true;
            }
        }

        /// <summary>
        /// Space confirms the selected item and closes the list.
        /// </summary>
        private void listBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                _clicked = true;
                wfes.CloseDropDown();
            }
        }

        /// <summary>
        /// A click confirms the item under the selection and closes the list; this needs the editor
        /// service obtained in EditValue.
        /// </summary>
        private void tbText_Click(object sender, System.EventArgs e)
        {
            if (wfes != null)
            {
                _clicked = true;
                wfes.CloseDropDown();
            }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Reports the outcome of the last EditValue call; SmartEnumEditor reads it to decide
        /// whether to unwrap the result.
        /// </summary>
        public System.Windows.Forms.DialogResult DialogResult
        {
            get
            {
                return _dialogResult;
            }
        }

    }
}

/*
 * Edits a ViewAttributes instance with two panels of editors and a property grid. Setting the
 * ViewAttributes property copies the object's values into the editors, and the grid shows the same
 * instance. The change handlers wired in the designer write each edit back into that object
 * whenever one is attached. Every handler ends in validateFields, which moves and resizes the
 * panels and enables the alias buttons to match the current state. The lookup buttons fill their
 * query tables through the attribute object's ITrl connection and put the chosen row into a text
 * box, so the text handlers then store it. The alias list box and ColumnAliases are kept in the
 * same order after each add, edit, delete, clear or reload.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Gui.Confirmations;
using DevExpress.Utils;

namespace Quest.Toad.Oracle.Doe.View
{
    public sealed partial class ViewControlViewInfoLpg : BaseUserControl
    {
        public ViewControlViewInfoLpg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigns the field before ReReadData, so the change events raised while the editors load
        /// write the same values back into the new object. A null value skips loading, enabling and
        /// validation, which leaves the editors as they were, but the grid still receives null.
        /// </summary>
        public ViewAttributes ViewAttributes
        {
            get => _viewAttributes;
            set
            {
                _viewAttributes = value;
                if (_viewAttributes != null)
                {
                    ReReadData();
                    Enabled = true;
                    validateFields();
                }

                // The grid and the editors share one instance, but grid edits reach the editors
                // only when ReReadData is called again.
                withOptionLpg.SelectedObject = _viewAttributes;
            }
        }

        /// <summary>
        /// Public so callers can refresh the editors after the attributes change elsewhere. A null
        /// or empty ColumnAliases list leaves the list box empty after the Clear.
        /// </summary>
        public void ReReadData()
        {
            if (_viewAttributes != null)
            {
                checkBoxObjectView.Checked = _viewAttributes.ObjectIdentifier;
                textBoxTypeOwner.Text = _viewAttributes.TypeOwner;
                textBoxTypeName.Text = _viewAttributes.TypeName;
                textBoxUnder.Text = _viewAttributes.Under;

                listBoxColumnAliases.Items.Clear();
                if (_viewAttributes.ColumnAliases != null && _viewAttributes.ColumnAliases.Count > 0)
                {
                    listBoxColumnAliases.Items.AddRange(_viewAttributes.ColumnAliases.ToArray());
                }
            }
            else
            {
                // This branch resets the controls only. The change handlers skip the write-back
                // while _viewAttributes is null.
                checkBoxObjectView.Checked = false;
                textBoxTypeOwner.Text = "";
                textBoxTypeName.Text = "";
                textBoxUnder.Text = "";
                listBoxColumnAliases.Items.Clear();
            }
        }

        // This is a very interesting situation.
        // There is no fixed design for this dialog. Everything is based on panel size.
        // Therefore, please be careful in whatever to do with control sizes.
        // 
        // Let's describe this:
        // 
        // There is panel1 control which is visible only if checkBoxObjectView is checked.
        // There is panel2 control which has always same height, but changes is top position.
        //
        //
        // Now when the part of the dialog is invisible, the panel should stretch to ocuupy open space.
        // That is done in two ways:
        // 
        // PART 1:
        // We need new panel2 top and panel1 must be hidden when it is not visible.
        // That way, space is open, but panel2 does not know that space is open.
        // If we would make panel2 higher, it would enter space below that is 'protected' by panel2.
        // 
        // Therefore, 'panel2TopNormalPosition' variable is introduced, which stores original position of panel2.
        // When panel1 is visible, panel2 must be moved down to original position.
        // When panel1 is invisible, panel2 must be moved up.
        //
        // PART 2:
        // Then when panel2 tries to stretch, it will not be able, because it thinks there is no space.
        // Hence, we need to manually increase/decrease by height difference.
        // 
        // This is (height before modifications) - (height after modification).

        private void validateFields()
        {
            // Both locals hold panel2's Top, not a height; their difference is how far the panel
            // moved. Example: normal top 120, panel1 height 80, box unchecked. Top becomes 40 and
            // Height grows by 120 - 40 = 80. Checking the box again moves Top from 40 back to 120,
            // and Height shrinks by 80.
            int previousHeight = panel2.Top;
            int afterHeight = panel2.Top;

            // The -1 sentinel means the first call records the layout position, and every later
            // move is measured from that stored value rather than from the panel's current Top.
            if (panel2TopNormalPosition < 0)
            {
                // store it only first time
                panel2TopNormalPosition = panel2.Top;
            }

            if (checkBoxObjectView.Checked)
            {
                panel1.Visible = true;
                panel2.Top = panel2TopNormalPosition;
            }
            else
            {
                panel1.Visible = false;
                panel2.Top = panel2TopNormalPosition - panel1.Height;
            }

            afterHeight = panel2.Top;
            panel2.Height += (previousHeight - afterHeight);

            // Only the caption changes here. The same group holds the alias list and buttons in
            // both modes.
            if (checkBoxObjectView.Checked)
            {
                groupBoxWithObjectIdentifier.Text = Global.GetString("With Object Identifier");
            }
            else
            {
                groupBoxWithObjectIdentifier.Text = Global.GetString("Column Aliases");
            }

            // The group is disabled only when object-identifier mode is on and Under has text.
            // With the mode off, or Under empty, it stays usable.
            if (checkBoxObjectView.Checked == false)
            {
                // object identifier is off
                groupBoxWithObjectIdentifier.Enabled = true;
            }
            else
            {
                // object identifier is on
                if (string.IsNullOrEmpty(textBoxUnder.Text))
                {
                    groupBoxWithObjectIdentifier.Enabled = true;
                }
                else
                {
                    groupBoxWithObjectIdentifier.Enabled = false;
                }
            }

            // Selecting the first item gives Edit and Delete a target, so the block below can
            // enable them.
            if (listBoxColumnAliases.Items.Count > 0 && listBoxColumnAliases.SelectedIndex < 0)
            {
                listBoxColumnAliases.SelectedIndex = 0;
            }

            if (listBoxColumnAliases.Items.Count > 0 && listBoxColumnAliases.SelectedIndex >= 0)
            {
                // In object-identifier mode an existing alias can be deleted but not edited;
                // Delete is enabled whenever an item is selected.
                if (checkBoxObjectView.Checked)
                {
                    buttonEdit.Enabled = false;
                }
                else
                {
                    buttonEdit.Enabled = true;
                }
                buttonDelete.Enabled = true;
            }
            else
            {
                buttonEdit.Enabled = false;
                buttonDelete.Enabled = false;
            }
        }

        /// <summary>
        /// The owner list comes from a query built on the attribute object's location and
        /// connection. With no attributes set, the resulting exception is caught and reported like
        /// any other failure. validateFields runs whatever the outcome.
        /// </summary>
        private void buttonTypeOwner_Click(object sender, EventArgs e)
        {
            try
            {
                SelectTypeOwnerTrl stot = new SelectTypeOwnerTrl(_viewAttributes.ITrl.Location + "/SelectTypeOwnerTrl", _viewAttributes.ITrl.Connection);

                SelectObjectsForm sof = new SelectObjectsForm();
                sof.StartShow(stot.FastTable);
                if (sof.DialogResult == DialogResult.OK)
                {
                    // Setting Text raises EditValueChanged, whose handler stores TypeOwner, so no
                    // direct assignment to the attributes is needed here.
                    textBoxTypeOwner.Text = sof.GetValueFromSelectedRow("OWNER").ToString();
                }
            }
            catch (Exception ex)
            {
                NotificationManager.Exception(this, ex, true);
            }
            validateFields();
        }

        private void buttonTypeName_Click(object sender, EventArgs e)
        {
            try
            {
                FastTable ft;

                // An empty owner lists all types. Otherwise a TrlParser built from the
                // connection's TypeTrl, with the owner as schema, forms the key, and the owner is
                // also passed to the query as its filter.
                if (string.IsNullOrEmpty(textBoxTypeOwner.Text))
                {
                    SelectTypeNameTrl stnt = new SelectTypeNameTrl(_viewAttributes.ITrl.Location + "SelectTypeNameTrl", _viewAttributes.ITrl.Connection);
                    ft = stnt.FastTable;
                }
                else
                {
                    TrlParser selectTypeNameByOwnerTrlParser = new TrlParser(_viewAttributes.ITrl.Connection.TypeTrl);
                    selectTypeNameByOwnerTrlParser.Schema = textBoxTypeOwner.Text;
                    selectTypeNameByOwnerTrlParser.DatabaseObject = "SelectTypeNameByOwnerTrl";

                    SelectTypeNameByOwnerTrl stnfot = new SelectTypeNameByOwnerTrl(selectTypeNameByOwnerTrlParser.ToString() + textBoxTypeOwner.Text + "/SelectTypeNameByOwnerTrl", _viewAttributes.ITrl.Connection, textBoxTypeOwner.Text);
                    ft = stnfot.FastTable;
                }

                SelectObjectsForm sof = new SelectObjectsForm();
                sof.StartShow(ft);
                if (sof.DialogResult == DialogResult.OK)
                {
                    // Both columns come from the chosen row, so picking a type also overwrites the
                    // owner box with that type's owner.
                    textBoxTypeOwner.Text = sof.GetValueFromSelectedRow("OWNER").ToString();
                    textBoxTypeName.Text = sof.GetValueFromSelectedRow("TYPE_NAME").ToString();
                }
            }
            catch (Exception ex)
            {
                NotificationManager.Exception(this, ex, true);
            }
            validateFields();
        }

        private void buttonUnder_Click(object sender, EventArgs e)
        {
            try
            {
                // Falls back to the view's own owner when no type owner is entered, so the lookup
                // always has a schema.
                string schema = textBoxTypeOwner.Text;
                if (string.IsNullOrEmpty(schema))
                {
                    schema = _viewAttributes.ViewOwner;
                }

                TrlParser selectUnderTrlParser = new TrlParser(_viewAttributes.ITrl.Connection.TypeTrl);
                selectUnderTrlParser.Schema = schema;
                selectUnderTrlParser.DatabaseObject = "SelectUnderTrl";

                SelectUnderTrl sut = new SelectUnderTrl(selectUnderTrlParser.ToString() + "SelectUnderTrl/" + schema,
                                                                  _viewAttributes.ITrl.Connection, schema);
                SelectObjectsForm sof = new SelectObjectsForm();
                sof.StartShow(sut.FastTable);
                if (sof.DialogResult == DialogResult.OK)
                {
                    // A non-empty Under, in object-identifier mode, makes validateFields disable
                    // the alias group.
                    textBoxUnder.Text = sof.GetValueFromSelectedRow("VIEW_NAME").ToString();
                }
            }
            catch (Exception ex)
            {
                NotificationManager.Exception(this, ex, true);
            }
            validateFields();
        }

        private void buttonAutoAdd_Click(object sender, EventArgs e)
        {
            // dr starts at Yes, so reloading proceeds without a prompt when the list is empty with
            // the mode off, or when the mode is on and both type fields are filled. A non-empty
            // list with the mode off asks first. The mode on with either field empty shows a note
            // and stops.
            DialogResult dr = DialogResult.Yes;

            if (listBoxColumnAliases.Items.Count > 0 && checkBoxObjectView.Checked == false)
            {
                dr = ConfirmationForm.Show(ConfirmationButtons.YesNo, Global.GetString("Confirm"), Global.GetString("This will clear all aliases and reload them based on the query. Continue?"));
            }
            else if (checkBoxObjectView.Checked)
            {
                // do nothing if type owner/name does not exist
                if (string.IsNullOrEmpty(textBoxTypeOwner.Text) || string.IsNullOrEmpty(textBoxTypeName.Text))
                {
                    dr = DialogResult.No;
                    ConfirmationForm.Show(ConfirmationButtons.OK, Global.GetString("Information"), Global.GetString("Enter type owner and type name first."));
                }
            }

            if (dr == DialogResult.Yes)
            {
                // The loaded list replaces ColumnAliases entirely, and the list box is rebuilt
                // from it, so the two stay identical.
                _viewAttributes.ColumnAliases = _viewAttributes.LoadColumnAliases();

                listBoxColumnAliases.Items.Clear();
                if (_viewAttributes.ColumnAliases != null && _viewAttributes.ColumnAliases.Count > 0)
                {
                    listBoxColumnAliases.Items.AddRange(_viewAttributes.ColumnAliases.ToArray());
                }

                validateFields();
            }
        }

        /// <summary>
        /// Adds the alias to both the list box and ColumnAliases, creating the ArrayList when none
        /// exists. Duplicates are not checked. With no selection, validateFields then selects index
        /// 0.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                AliasFieldForm aff = new AliasFieldForm();
                aff.ShowDialogAdd();
                if (aff.DialogResult == DialogResult.OK)
                {
                    listBoxColumnAliases.Items.Add(aff.Alias);

                    if (_viewAttributes.ColumnAliases == null)
                    {
                        _viewAttributes.ColumnAliases = new ArrayList();
                    }

                    _viewAttributes.ColumnAliases.Add(aff.Alias);
                }
                validateFields();
            }
            catch (Exception ex)
            {
                NotificationManager.Exception(this, ex, true);
            }
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                int idx = listBoxColumnAliases.SelectedIndex;
                if (idx >= 0)
                {
                    AliasFieldForm aff = new AliasFieldForm();
                    aff.ShowDialogEdit(listBoxColumnAliases.Items[idx].ToString());
                    if (aff.DialogResult == DialogResult.OK)
                    {
                        // Removing and inserting at the same index keeps the edited alias in its
                        // old position; reselecting it keeps Edit and Delete enabled.
                        listBoxColumnAliases.Items.RemoveAt(idx);
                        listBoxColumnAliases.Items.Insert(idx, aff.Alias);
                        listBoxColumnAliases.SelectedIndex = idx;
                        validateFields();

                        // ColumnAliases is rebuilt from the list box rather than patched, so both
                        // hold the same order after the edit.
                        _viewAttributes.ColumnAliases.Clear();
                        for (int i = 0; i < listBoxColumnAliases.Items.Count; i++)
                        {
                            _viewAttributes.ColumnAliases.Add(listBoxColumnAliases.Items[i]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NotificationManager.Exception(this, ex, true);
            }
            validateFields();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                int idx = listBoxColumnAliases.SelectedIndex;
                if (idx >= 0)
                {
                    listBoxColumnAliases.Items.RemoveAt(idx);

                    // The selection moves to the item that slid into the freed index, or to the
                    // new last item when the last one was removed. Example: with three items,
                    // deleting index 2 selects index 1; deleting the only item leaves nothing
                    // selected.
                    if (idx < listBoxColumnAliases.Items.Count)
                    {
                        listBoxColumnAliases.SelectedIndex = idx;
                    }
                    else if (listBoxColumnAliases.Items.Count > 0)
                    {
                        listBoxColumnAliases.SelectedIndex = listBoxColumnAliases.Items.Count - 1;
                    }

                    validateFields();

                    // The list box is the source of truth after the removal, and ColumnAliases is
                    // refilled from it in order.
                    _viewAttributes.ColumnAliases.Clear();
                    for (int i = 0; i < listBoxColumnAliases.Items.Count; i++)
                    {
                        _viewAttributes.ColumnAliases.Add(listBoxColumnAliases.Items[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                NotificationManager.Exception(this, ex, true);
            }
            validateFields();
        }

        /// <summary>
        /// After both lists are emptied, validateFields sees zero items and disables Edit and
        /// Delete.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            try
            {
                if (listBoxColumnAliases.Items != null)
                {
                    listBoxColumnAliases.Items.Clear();
                }
                if (_viewAttributes.ColumnAliases != null)
                {
                    _viewAttributes.ColumnAliases.Clear();
                }
                validateFields();
            }
            catch (Exception ex)
            {
                NotificationManager.Exception(this, ex, true);
            }
        }

        /// <summary>
        /// Re-runs validateFields on key events so the Edit and Delete states are recomputed when
        /// the selection changes from the keyboard.
        /// </summary>
        private void listBoxColumnAliases_KeyUp(object sender, KeyEventArgs e)
        {
            validateFields();
        }

        private void listBoxColumnAliases_KeyDown(object sender, KeyEventArgs e)
        {
            validateFields();
        }

        /// <summary>
        /// The layout is updated before the write-back. The null check keeps the reset in
        /// ReReadData from writing into a detached object.
        /// </summary>
        private void checkBoxObjectView_CheckedChanged(object sender, EventArgs e)
        {
            validateFields();
            if (_viewAttributes != null)
            {
                _viewAttributes.ObjectIdentifier = checkBoxObjectView.Checked;
            }
        }

        /// <summary>
        /// Each text handler stores its value before validating, and validateFields reads the text
        /// box directly for the alias group's enabled state.
        /// </summary>
        private void textBoxUnder_TextChanged(object sender, EventArgs e)
        {
            if (_viewAttributes != null)
            {
                _viewAttributes.Under = textBoxUnder.Text;
            }
            validateFields();
        }

        private void textBoxTypeOwner_TextChanged(object sender, EventArgs e)
        {
            if (_viewAttributes != null)
            {
                _viewAttributes.TypeOwner = textBoxTypeOwner.Text;
            }
            validateFields();
        }

        private void textBoxTypeName_TextChanged(object sender, EventArgs e)
        {
            if (_viewAttributes != null)
            {
                _viewAttributes.TypeName = textBoxTypeName.Text;
            }
            validateFields();
        }
    }
}

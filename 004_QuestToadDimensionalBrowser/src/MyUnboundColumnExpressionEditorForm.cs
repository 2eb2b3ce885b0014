/*
 * Extends the DevExpress unbound-column expression editor form by reaching into its child controls
 * by position. It appends extra categories to the category list, hides the original selection
 * combo box behind a new one filled with function groups, and adds a hidden Remove Expression
 * button. Choosing a category in lsOptions_SelectedIndexChanged only records _flag and _fieldflag
 * and moves or hides controls; the item list is filled later, in lsOption_Paint, when the category
 * list repaints. Choosing an item stores a pending _description, which the description control's
 * Paint handler then copies into its text. The public lists and maps are read at paint time, so
 * they must be filled before their category is painted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;

namespace Quest.Toad.DimensionalBrowser
{
    /// <summary>
    /// Every child control is reached by its index in Controls, so any change in how many controls
    /// the base form or this class adds, or in their order, changes which control each index refers
    /// to.
    /// </summary>
    public class MyUnboundColumnExpressionEditorForm : DevExpress.XtraEditors.Design.UnboundColumnExpressionEditorForm
    {
        #region

        /// <summary>
        /// Set in lsOptions_SelectedIndexChanged: 1 fields, 2 functions, 3 aggregate functions, 4
        /// datasets, 5 saved expressions, 0 otherwise. It decides how a selected item becomes a
        /// description and how a combo selection refills the list.
        /// </summary>
        private int _fieldflag = 0; // to differentiate the folders Functions and Field and datasets

        /// <summary>
        /// Starts as Functions, so the first paint of the category list selects the (All) group and
        /// shows every function.
        /// </summary>
        private Options _flag = Options.Functions; // to show for which option which types of functions will be shown

        #endregion

        #region comboxchecklist

        /// <summary>
        /// Dataset chosen in the dataset combo box. It prefixes field names in non-parameterized
        /// mode and is reselected when the Fields category is painted again.
        /// </summary>
        public string DSname = string.Empty;
        /// <summary>
        /// Shown under Saved Expressions after blank and whitespace-only entries are dropped and
        /// the rest sorted.
        /// </summary>
        public List<string> ExpressionList = new List<string>();

        /// <summary>
        /// Collects the text of the new combo box's items at construction, before those items are
        /// replaced with the function groups.
        /// </summary>
        private readonly List<string> funclist = new List<string>();

        /// <summary>
        /// A selected field item is matched by wrapping FriendlyName in brackets; for example,
        /// FriendlyName Sales matches the item [Sales].
        /// </summary>
        public List<FactColumn> fields = new List<FactColumn>();

        /// <summary>
        /// Maps a dataset name to its column names. The keys fill the dataset combo box in sorted
        /// order, and the values fill the field list.
        /// </summary>
        public Dictionary<string, List<string>> factSchema = new Dictionary<string, List<string>>();

        #endregion

        #region checklist

        private int _descriptionFlag; // to check whether the description is set or not

        private string _description;

        #endregion


        /// <summary>
        /// Set through HideOptions; hideDatasets also filters dataset-dependent functions out of a
        /// single function group in Updatefunctionlist.
        /// </summary>
        public bool hideDatasets = false;
        public bool hideAgregates = false;
        public ExpressionMode mode = ExpressionMode.PArameterized;
        /// <summary>
        /// One-shot value: it is selected in the saved-expression list on the next Saved
        /// Expressions paint and then cleared.
        /// </summary>
        public string addedExpression = null;

        /// <summary>
        /// Forwards subscriptions to the Click event of the control at index 27, which the rest of
        /// the class shows and enables as the Remove Expression button.
        /// </summary>
        public event System.EventHandler ClickRemoveExpression
        {
            add
            {
                Controls[27].Click += value;
            }
            remove
            {
                Controls[27].Click -= value;
            }
        }

        /// <summary>
        /// Sorted in place and listed, each name wrapped in brackets, under the Datasets category.
        /// </summary>
        public List<string> DataSets = new List<string>();

        /// <summary>
        /// Runs after the base constructor has built the form, so the fixed indexes below refer to
        /// the base form's controls plus the ones added here.
        /// </summary>
        public MyUnboundColumnExpressionEditorForm(object contextInstance,
            System.ComponentModel.Design.IDesignerHost designerHost) : base(contextInstance, designerHost)
        {
            var lsOption = Controls[3] as ListBoxControl;
            lsOption.Items.Add("Saved Expressions");
            // Field initializers have already set both hide flags to false at this point, so both
            // categories are added here; HideOptions removes them afterwards.
            if (!hideAgregates)
            {
                lsOption.Items.Add("Aggregate functions");
            }
            if (!hideDatasets)
            {
                lsOption.Items.Add("Datasets");
            }
            lsOption.HighlightedItemStyle = HighlightStyle.Standard;
            lsOption.HotTrackItems = false;
            lsOption.SelectedIndexChanged += lsOptions_SelectedIndexChanged;
            lsOption.Paint += lsOption_Paint;


            #region TO ADD COMBOX FOR CHECK LIST

            var combox = new ComboBoxEdit(); // extra combox to show the Count() and other functions
            // The original combo box at index 5 is hidden and replaced by a new combo box at the
            // same position.
            var lsSelectionOrig = Controls[5] as ComboBoxEdit;
            lsSelectionOrig.VisibleChanged += lsSelectionOrig_VisibleChanged;
            combox.Left = lsSelectionOrig.Left;
            combox.Top = lsSelectionOrig.Top;
            combox.Size = lsSelectionOrig.Size;
            lsSelectionOrig.Visible = false;
            Controls.Add(combox);

            foreach (var l in combox.Properties.Items)
            {
                funclist.Add(l.ToString());
            }
            combox.Width = (lsSelectionOrig.Width) + 75; // to adjust the width which gets hidden with the label
            combox.SelectedIndexChanged += lsSelection_SelectedIndexChanged;
            combox.Properties.Items.Clear();
            // (All) is item 0. Updatefunctionlist and lsOption_Paint read index 0 as "show every
            // function" and treat any other item's text as a key into FunctionGroups.
            combox.Properties.Items.Add("(All)");
            foreach (var VARIABLE in FunctionDescriptions.FunctionGroups)
            {
                combox.Properties.Items.Add(VARIABLE.Key);
            }

            var lsFields = Controls[4] as ListBoxControl;
            _fieldflag = 2; // by default it shows functions
            lsFields.SelectedIndexChanged += lsfielddList_SelectedIndexChanged;
            lsFields.HighlightedItemStyle = HighlightStyle.Standard;
            lsFields.HotTrackItems = false;

            // CHANGE THE FORMAT OF DESCRIPTION
            var description = Controls[6];
            // Descriptions are applied only when this control paints, after
            // lsfielddList_SelectedIndexChanged invalidates it.
            description.Paint += MyUnboundColumnExpressionEditorForm_Paint;
            // Moving the description 25 pixels left and widening it by 25 uses the 25 pixels taken
            // from the field list below.
            description.Left -= 25;
            description.Width += 25;
            lsFields.Items.Clear();
            lsFields.Width -= 25;
            // Replaces the width set earlier, making the combo box 110 pixels wider than the
            // already narrowed field list.
            combox.Width = lsFields.Width + 110;
            Controls[4].Resize += MyUnboundColumnExpressionEditorForm_Resize;


            foreach (var item in FunctionDescriptions.GetSortedFunctionList())
            {
                lsFields.Items.Add(item);

            }

            // ADD NEW BUTTON
            var btnExpression = new SimpleButton(); ;
            // The button covers the bottom 25 pixels of the field list and stays hidden until
            // Saved Expressions is chosen; that category shortens the list to make room for it.
            btnExpression.Left = Controls[4].Left;
            btnExpression.Top = Controls[4].Top + Controls[4].Height - 25;
            btnExpression.Size = Controls[4].Size;
            btnExpression.Height = 25;
            btnExpression.Width = Controls[4].Width;
            btnExpression.Text = "Remove Expression";
            btnExpression.Visible = false;
            Controls.Add(btnExpression);

            #endregion

            #region make controls invisible

            // Collapses the control at index 0 to zero size, so it takes no visible space.
            Controls[0].Height = 0;
            Controls[0].Width = 0;

            // align them from left and hide them
            Controls[23].Left = 10; // Label1
            Controls[22].Left = 42; // DataType
            Controls[21].Left = 74; // ExpType
            Controls[20].Left = 106; // CheckBox
            Controls[19].Left = 140; // TextBox
            Controls[2].Left = 178; // Validate
            Controls[1].Left = 193; // Clear
            Controls[18].Left = 233; // CmbBox

            #endregion
        }

        public Control GetExpressionEditor()
        {
            // Inserting the panel at child index 1 shifts every control previously at index 1 or
            // higher up by one before index 0 is returned.
            Control panel = new Panel();
            Controls.Add(panel);
            Controls.SetChildIndex(panel, 1);
            return Controls[0];
        }

        private void MyUnboundColumnExpressionEditorForm_Resize(object sender, System.EventArgs e)
        {
            // Keeps the combo box and the Remove Expression button as wide as the field list
            // whenever the list resizes.
            Controls[27].Width = Controls[26].Width = (sender as ListBoxControl).Width;
        }

        private void lsSelectionOrig_VisibleChanged(object sender, System.EventArgs e)
        {
            // Whenever the base form shows the original combo box again, it is hidden at once and
            // the replacement at index 26 is shown instead.
            if (Controls[5].Visible)
            {
                Controls[5].Visible = false;
                Controls[26].Visible = true;
            }
        }

        private void MyUnboundColumnExpressionEditorForm_Paint(object sender, PaintEventArgs e)
        {
            // A pending description is applied once. A null or empty text leaves the flag set and
            // keeps the control's current text.
            if (_descriptionFlag == 1)
            {
                if (!string.IsNullOrEmpty(_description))
                {
                    Controls[6].Text = _description;
                    _descriptionFlag = 0;
                }
            }
        }

        private void lsfielddList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var tempList = sender as ListBoxControl;

            // Functions and aggregate functions both look up a description by the item's text.
            if (_fieldflag == 2 || _fieldflag == 3)
            {
                if (tempList.SelectedIndex > -1)
                {
                    _description =
                        FunctionDescriptions.GetDescription(tempList.Items[tempList.SelectedIndex].ToString());
                }
                else
                {
                    // A run of spaces is not empty, so the Paint handler still replaces the
                    // previous description when nothing is selected.
                    _description = "   ";
                }
                _descriptionFlag = 1;
            }

            else if (_fieldflag == 1)
            {
                // Unlike the other branches, this one sets the flag only when a field matches.
                // Deselecting stores the spaces without setting the flag, so they wait until a
                // later selection sets it.
                if (tempList.SelectedIndex > -1)
                {
                    foreach (var fl in fields)
                    {
                        if ("[" + fl.FriendlyName + "]" == tempList.Items[tempList.SelectedIndex].ToString())
                        {
                            _description = FunctionDescriptions.GetFieldDescription(fl);
                            _descriptionFlag = 1;
                            break;
                        }
                    }
                }
                else
                {
                    _description = "   ";
                }
            }

            else if (_fieldflag == 4)
            {
                _descriptionFlag = 1;
                if (tempList.SelectedIndex > -1)
                {
                    _description = FunctionDescriptions.GetDatasetDescription(tempList.Items[tempList.SelectedIndex].ToString());
                }
                else
                {
                    _description = "   ";
                }

            }

            // Forces the description control to repaint, which is where the pending text is
            // applied.
            Controls[6].Invalidate();
        }

        private void lsSelection_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var tempList = sender as ComboBoxEdit;
            Updatefunctionlist(tempList);
        }

        private void Updatefunctionlist(ComboBoxEdit cmb)
        {
            // An index of -1 occurs when the combo box is reset or cleared, and then the list is
            // left as it is.
            if (cmb.SelectedIndex != -1)
            {
                if (_fieldflag == 1)
                {
                    var lsFields = Controls[4] as ListBoxControl;
                    DSname = (cmb.Properties.Items[cmb.SelectedIndex]).ToString();
                    lsFields.Items.Clear();
                    // The selected text is used as a key, so every item in the dataset combo box
                    // must be a key of factSchema.
                    foreach (var c in factSchema[(cmb.Properties.Items[cmb.SelectedIndex]).ToString()])
                    {
                        // For example, with DSname Sales and column Amount, parameterized mode
                        // lists [Amount] and the other mode lists [Sales].[Amount].
                        if (mode == ExpressionMode.PArameterized)
                        {
                            lsFields.Items.Add("[" + c + "]");
                        }
                        else
                        {
                            lsFields.Items.Add($"[{DSname}].[{c}]");
                        }
                    }
                }

                else if (_fieldflag == 2)
                {
                    var lsFields = Controls[4] as ListBoxControl;
                    if (cmb.SelectedIndex == 0)
                    {
                        lsFields.Items.Clear();
                        foreach(var item in FunctionDescriptions.GetSortedFunctionList())
                        {
                            lsFields.Items.Add(item);
                        }
                    }
                    else
                    {
                        lsFields.Items.Clear();
                        foreach (var t in FunctionDescriptions.FunctionGroups[(cmb.Properties.Items[cmb.SelectedIndex])
                            .ToString()])
                        {
                            // Only a single group is filtered here; the (All) list at index 0 is
                            // added unfiltered.
                            if (!(hideDatasets && FunctionDescriptions.IsDatasetDependentFunction(t)))
                            {
                                lsFields.Items.Add(t);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists are filled lazily on the category list's Paint according to _flag. Branches that
        /// reset _flag to None run once per selection; the Functions branch runs again on every
        /// repaint.
        /// </summary>
        public void lsOption_Paint(object sender, System.EventArgs e)
        {
            if (_flag == Options.SavedExpressions)
            {
                var lsFields = Controls[4] as ListBoxControl;
                lsFields.Items.Clear();
                // Copying into tmpList means the sort does not reorder the caller's
                // ExpressionList.
                var tmpList = new List<string>(ExpressionList.Where(el => !string.IsNullOrWhiteSpace(el)));

                // The remove button is enabled only when at least one non-blank saved expression
                // remains.
                Controls[27].Enabled = tmpList.Count > 0;
                tmpList.Sort();
                foreach (var t in tmpList)
                {
                    lsFields.Items.Add(t);
                }

                if (!string.IsNullOrEmpty(addedExpression))
                {
                    // Selects the newly added expression once, then clears it so later repaints do
                    // not select it again.
                    lsFields.SelectedValue = addedExpression;
                    addedExpression = null;
                }

                _flag = Options.None;
            }


            // This branch keeps _flag, so it runs on every repaint. When no group is selected it
            // sets (All), and the combo box's change handler then fills the list through
            // Updatefunctionlist.
            if (_flag == Options.Functions)
            {
                var combox = Controls[26] as ComboBoxEdit;
                var tmpIdx = combox.SelectedIndex;

                combox.SelectedIndex = tmpIdx == -1 ? 0 : tmpIdx;
            }

            if (_flag == Options.Fields)
            {
                // Moves the list down 24 pixels and shortens it by the same amount to make room
                // for the dataset combo box above it.
                Controls[4].Top = Controls[4].Top + 24;
                Controls[4].Height = Controls[4].Height - 24;
                Controls[26].Visible = true;
                var combox = Controls[26] as ComboBoxEdit;
                // The index is reset to -1 before the items are cleared, so Updatefunctionlist
                // ignores the change.
                combox.SelectedIndex = -1;
                combox.Properties.Items.Clear();
                var lsFields = Controls[4] as ListBoxControl;
                lsFields.Items.Clear();
                var sourceClearName = factSchema.Select(v => v.Key).ToList();
                sourceClearName.Sort();
                combox.Properties.Items.AddRange(sourceClearName);

                // Fields from every dataset are listed first in bracketed form.
                foreach (var a11 in factSchema.Keys)
                {
                    foreach (var c in factSchema[a11])
                    {
                        lsFields.Items.Add("[" + c + "]");
                    }
                }
                // If DSname is a known dataset, selecting it refills the list with that dataset's
                // fields only. IndexOf returns -1 for an unknown or empty name, which leaves the
                // full list.
                combox.SelectedIndex = combox.Properties.Items.IndexOf(DSname);
                _flag = Options.None;
            }

            if (_flag == Options.AggregateFunctions)
            {
                var lsFields = Controls[4] as ListBoxControl;
                lsFields.Items.Clear();
                lsFields.Items.Add("Avg()");
                lsFields.Items.Add("Count()");
                lsFields.Items.Add("Max()");

                lsFields.Items.Add("Max(,)");

                lsFields.Items.Add("Median()");
                lsFields.Items.Add("Min()");

                lsFields.Items.Add("Min(,)");

                lsFields.Items.Add("Sum()");
                lsFields.Items.Add("CountDistinct()");
                lsFields.Items.Add("Mean()");
                lsFields.Items.Add("Standard Deviation()");
                _flag = Options.None;
            }

            // Like Functions, this branch keeps _flag, so the list is rebuilt on every repaint.
            // Group entries here are not filtered by hideDatasets.
            if (_flag == Options.Operators)
            {
                var lsFields = Controls[4] as ListBoxControl;
                var combox = Controls[26] as ComboBoxEdit;

                if (combox.SelectedIndex == 0 || combox.SelectedIndex == -1)
                {
                    lsFields.Items.Clear();
                    foreach (var item in FunctionDescriptions.GetSortedFunctionList())
                    {
                        lsFields.Items.Add(item);
                    }
                }
                else
                {
                    lsFields.Items.Clear();
                    foreach (var t in FunctionDescriptions.FunctionGroups[(combox.Properties.Items[combox.SelectedIndex])
                        .ToString()])
                    {
                        lsFields.Items.Add(t);
                    }
                }
            }

            if (_flag == Options.Datasets)
            {
                var lsFields = Controls[4] as ListBoxControl;
                lsFields.Items.Clear();
                // Sorting is done in place, so the order of the caller's DataSets list changes
                // too.
                DataSets.Sort();
                foreach (var nm in DataSets)
                {
                    lsFields.Items.Add($"[{nm}]");
                }
                _flag = Options.None;
            }

            // Blanks the description on every paint of the category list while no item is
            // selected.
            NewPaint();
        }

        public void NewPaint()
        {
            var lsFields = Controls[4] as ListBoxControl;
            if (lsFields.SelectedIndex == -1)
            {
                Controls[6].Text = " ";
            }
        }

        /// <summary>
        /// Resets both flags and hides the original combo box and the remove button, then records
        /// the chosen category. The item list itself is filled by the next lsOption_Paint.
        /// </summary>
        public void lsOptions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var lsSelect = sender as ListBoxControl;
            _flag = Options.None;
            _fieldflag = 0;
            Controls[5].Visible = false;
            Controls[27].Visible = false;

            // Index 4 is saved expressions, appended first in the constructor; aggregates and
            // datasets are matched by their text because HideOptions may remove either.
            if (lsSelect.SelectedIndex == 4) // will choose which list to populate
            {
                _flag = Options.SavedExpressions;
                _fieldflag = 5;
                // make the list visible and make combox checklist invisible if previously seleced
                Controls[4].Height = Controls[3].Height - 30;
                Controls[27].Visible = true;
            }
            // Index 2 is treated as the fields category.
            if (lsSelect.SelectedIndex == 2)
            {
                _fieldflag = 1; // used for fields list
                _flag = Options.Fields;
            }
            if (Equals(lsSelect.SelectedItem, "Aggregate functions"))
            {
                _fieldflag = 3;
                _flag = Options.AggregateFunctions;
            }
            if (Equals(lsSelect.SelectedItem, "Datasets"))
            {
                _fieldflag = 4;
                _flag = Options.Datasets;
            }
            // Index 0 is Functions: the list uses the category list's full height and keeps the
            // group combo box. Every other category hides the combo box, and all except Saved
            // Expressions also use the full height.
            if (lsSelect.SelectedIndex != 0)
            {
                Controls[4].Top = Controls[3].Top;
                if (lsSelect.SelectedIndex != 4) // for saved expressions no need to chnge height
                {
                    Controls[4].Height = Controls[3].Height;
                }
                Controls[26].Visible = false;
            }
            else
            {
                _fieldflag = 2;
                Controls[4].Top = Controls[3].Top;
                Controls[4].Height = Controls[3].Height;
                _flag = Options.Functions;
            }

            // For every category except Fields, the combo box is rebuilt with (All) and the
            // function groups and set to (All), so returning to Functions starts from all
            // functions.
            if (_flag != Options.Fields)
            {
                var combox = Controls[26] as ComboBoxEdit;
                combox.Properties.Items.Clear();
                combox.Properties.Items.Add("(All)");
                foreach (var VARIABLE in FunctionDescriptions.FunctionGroups)
                {
                    combox.Properties.Items.Add(VARIABLE.Key);
                }
                combox.SelectedItem = combox.Properties.Items[0];
            }
        }

		/// <summary>
		/// Returns the stored UnboundExpression when the editor's context is a GridColumn, and an
		/// empty string for any other context.
		/// </summary>
		private string GetExpressionMemoEditText()
        {
            if (ContextInstance is DevExpress.XtraGrid.Columns.GridColumn gridColumn)
            {
                return gridColumn.UnboundExpression;
            }
            return string.Empty;
        }

        public string GetExpression()
        {
            return ExpressionMemoEdit.Text;
        }


        /// <summary>
        /// Discards edits in the memo by reloading the grid column's stored expression.
        /// </summary>
        public void ResetMemoText()
        {
            ExpressionMemoEdit.Text = GetExpressionMemoEditText();
        }

        public void ResetMemoText(string displayExpression)
        {
            ExpressionMemoEdit.Text = displayExpression;
            // Refresh repaints the form at once, which also runs the Paint handlers that fill the
            // lists.
            this.Refresh();
        }


        /// <summary>
        /// Categories are removed by their text and only if present, so repeated calls do no harm.
        /// Passing false never adds a removed category back.
        /// </summary>
        public void HideOptions(bool hideAgregates, bool hideDatasets)
        {
            this.hideDatasets = hideDatasets;
            this.hideAgregates = hideAgregates;

            var lsCategories = Controls[3] as ListBoxControl;
            if (hideAgregates && lsCategories.Items.Contains("Aggregate functions"))
            {
                lsCategories.Items.Remove("Aggregate functions");
            }
            if (hideDatasets && lsCategories.Items.Contains("Datasets"))
            {
                lsCategories.Items.Remove("Datasets");
            }
        }
    }
}

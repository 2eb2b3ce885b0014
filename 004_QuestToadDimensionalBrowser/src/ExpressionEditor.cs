/*
 * Provides a dialog for adding, editing and deleting calculated columns. Calculated columns are
 * listed on the left, and a name box and formula editor sit on the right. The editor control is
 * taken from the form of an UnboundExpressionPanel and placed inside pnlFormula. The constructors
 * store the dataset, workbook and global variables, and InitDialog fills the list and picks Add or
 * Edit mode. ExpressionEditor_Load then picks the current column, binds a hidden preview grid and
 * starts the panel on calColumn. When the panel reports completion, expPanel_exp_edit_done checks
 * the name with checkExist, evaluates the formula through GetCalcValue (which sets isValidExp and
 * errMsg), checks for circular references, then writes the column and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using Quest.Analytics.StringResources;
using Quest.Talsaro.IMDDB.Expressions;
using Quest.Toad.Exceptions;
using Quest.Toad.Util;
using System.Xml;
using System.Windows.Forms.VisualStyles;
using Quest.Talsaro.IMDDB;
using System.IO;
using System.Net;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using Quest.Analytics.Model.Enums;

namespace Quest.Toad.DimensionalBrowser
{
    using Parser = Quest.Talsaro.IMDDB.Expressions.Parser;
    public partial class ExpressionEditor : XtraForm
    {
        /// <summary>
        /// Global variables handed to the expression panel by UpdateExpPanel. Every constructor
        /// replaces this initial empty list, with either the list passed in or the workbook's own.
        /// </summary>
        readonly List<GlobalVariable> _globalVarList = new List<GlobalVariable>();
        /// <summary>
        /// Backing list for the list box. AddNewDefaultCalculatedColumn appends to it and the
        /// delete handler removes from it. Its count is compared with the list box item count to
        /// decide the apply mode and whether delete is enabled.
        /// </summary>
        private List<FactColumn> _calculatedColumnsList;
        /// <summary>
        /// checkExist compares names against these columns first, ignoring case, in every context
        /// and whether or not calcNameUsed is set.
        /// </summary>
        private List<FactColumn> _otherCalculatedColumnsList;
        /// <summary>
        /// Selects the delete path. When false, the column is unregistered from its dataset and the
        /// catalog. When true, it is removed from DatasetFact and, if DimensionalView is set, from
        /// that view.
        /// </summary>
        private bool _isCalColumnRelatedToView;
        /// <summary>
        /// While false, lstCalculatedColumns_SelectedIndexChanged ignores selection changes. The
        /// selections made while InitDialog fills the list therefore do not copy a column's name
        /// and expression into the editor, except for the one match PopulateCalculatedColumnsList
        /// selects.
        /// </summary>
        private bool _isListBoxPopulated;
        /// <summary>
        /// Holds the message from the last failed GetCalcValue call. expPanel_exp_edit_done appends
        /// it to the error box when isValidExp is false.
        /// </summary>
        string errMsg = "";
        private readonly Workbook CurrentWorkBook;
        /// <summary>
        /// Set only through ExpContext. It decides which columns FactColumns returns, which
        /// duplicate checks apply, and whether failed evaluations get a second try.
        /// </summary>
        private ExpressionContext _context;
        /// <summary>
        /// Copied to the panel form's mode on every UpdateExpPanel call.
        /// </summary>
        public ExpressionMode expmode;
        /// <summary>
        /// A saved expression waiting to be shown. UpdateExpPanel reads it once: it switches the
        /// panel's category list to index 4, passes the expression on, and then clears it.
        /// </summary>
        private string newExpression;

        /// <summary>
        /// Raised with CalculatedColumn after a successful apply, but only when EditType is not
        /// Edit.
        /// </summary>
        public event CalcDone calculation_Done;

        private DataSetFact DatasetFact { get; }

        /// <summary>
        /// Table the preview grid is bound to and GetCalcValue evaluates against. It is built in
        /// Load and can be replaced by the rebuilt table in GetCalcValue's fallback path.
        /// </summary>
        private DataTable Data { get; set; }

        /// <summary>
        /// Builds a new list on every read, so each access repeats the work below and returns a
        /// separate list. Some branches also write DatasetFact.Name or DatasetFact.FriendlyName as
        /// a side effect.
        /// </summary>
        private MirandaList<FactColumn> FactColumns
        {
            get
            {
                var currentFactColumns = new MirandaList<FactColumn>();
                // Query context: every column of every workbook dataset, each followed by that
                // dataset's CountOfRows column.
                if (_context == ExpressionContext.Query)
                {
                    foreach (var d in CurrentWorkBook.DataSheet.DataSets.Keys)
                    {
                        currentFactColumns.AddRange(d.FactColumns);
                        currentFactColumns.Add(d.CountOfRows);
                    }
                }
                else if (_context == ExpressionContext.CalculatedColumn)
                {
                    // CalculatedColumn context: only this dataset's columns. The dataset takes its
                    // name from the first column's parent fact name, and stays unchanged when
                    // there are no columns.
                    currentFactColumns.AddRange(DatasetFact.FactColumns);
                    if (DatasetFact.FactColumns.Count != 0)
                        DatasetFact.Name = DatasetFact.FactColumns[0].ParentFactName;
                }
                else if (_context == ExpressionContext.UnboundExpression)
                {
                    // Unbound context: the dataset's columns with duplicate friendly names
                    // dropped, keeping the first. For example, two columns both called "Sales"
                    // yield one entry. unboundcolumns is then appended.
                    foreach (var fc in DatasetFact.FactColumns)
                    {
                        var factcol = currentFactColumns.Find(f => f.FriendlyName == fc.FriendlyName);
                        if (factcol == null)
                            currentFactColumns.Add(fc);
                    }
                    currentFactColumns.AddRange(unboundcolumns);
                }
                else if (_context != ExpressionContext.ConditionalFormatting)
                {
                    // This dataset's columns come first, then the pre-refresh configured columns
                    // of every other workbook dataset. The dataset with the same name only passes
                    // its friendly name to DatasetFact.
                    currentFactColumns.AddRange(DatasetFact.FactColumns);
                    if (DatasetFact.FactColumns.Count != 0)
                        DatasetFact.Name = DatasetFact.FactColumns[0].ParentFactName;
                    foreach (var d in CurrentWorkBook.DataSheet.DataSets.Keys)
                    {
                        if (d.Name != DatasetFact.Name)
                            currentFactColumns.AddRange(d.GetConfiguredFactColumnsPriorRefresh());
                        else
                            DatasetFact.FriendlyName = d.FriendlyName;
                    }
                }
                return currentFactColumns;
            }
        }

        /// <summary>
        /// Current formula text. UpdateExpPanel pushes it into the panel memo, and Load seeds both
        /// calColumn and the embedded editor with it.
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// Set this before the form loads, because Load reads _context to choose the preview data.
        /// Only two contexts change the caption; the rest keep the designer's "Calculations".
        /// </summary>
        public ExpressionContext ExpContext
        {
            get { return _context; }
            set
            {
                _context = value;
                switch (value)
                {
                    case ExpressionContext.CalculatedColumn:
                        Text = "Business column expression";
                        break;
                    case ExpressionContext.UnboundExpression:
                        Text = Res.Exp_Builder_Caption_Calculated;
                        break;
                }
            }
        }

        /// <summary>
        /// Extra columns that FactColumns appends in the UnboundExpression context, after the
        /// deduplicated dataset columns.
        /// </summary>
        public List<FactColumn> unboundcolumns { get; set; }

        /// <summary>
        /// Uses the workbook's own global variables and forwards everything else to the constructor
        /// below.
        /// </summary>
        public ExpressionEditor(DataSetFact dataSetfact, Workbook currentWB, List<FactColumn> calculatedColumnList = null, List<FactColumn> otherCalculatedColumnList = null, FactColumn factColumnToBeEdited = null, bool isCalColumnRelatedToView = true) 
            : this(dataSetfact, currentWB, currentWB.GlobalVariables, calculatedColumnList, otherCalculatedColumnList, factColumnToBeEdited, isCalColumnRelatedToView)
        {
        }

        /// <summary>
        /// InitializeComponent must run before InitDialog, because InitDialog reads and fills the
        /// designer controls.
        /// </summary>
        public ExpressionEditor(DataSetFact dataSetfact, Workbook currentWB, List<GlobalVariable> globalVariableList, List<FactColumn> calculatedColumnList = null, List<FactColumn> otherCalculatedColumnList = null, FactColumn factColumnToBeEdited = null, bool isCalColumnRelatedToView = true) 
        {
            InitializeComponent();
            DatasetFact = dataSetfact;
            CurrentWorkBook = currentWB;
            _globalVarList = globalVariableList;
            InitDialog(calculatedColumnList, otherCalculatedColumnList, isCalColumnRelatedToView, factColumnToBeEdited);
        }

        /// <summary>
        /// Builds a DataSetFact around a bare column list. It is named after the first column's
        /// parent fact; an empty list leaves the name unset, which UpdateExpPanel then treats as
        /// having no dataset name.
        /// </summary>
        public ExpressionEditor(MirandaList<FactColumn> factColumns, Workbook currentWB,  List<FactColumn> calculatedColumnList, List<FactColumn> otherCalculatedColumnList, bool isCalColumnRelatedToView = true, FactColumn factColumnToBeEdited = null)
        {
            InitializeComponent();
            CurrentWorkBook = currentWB;
            _globalVarList = currentWB.GlobalVariables;
            DatasetFact = new DataSetFact();
            if (factColumns.Count != 0)
                DatasetFact.Name = factColumns[0].ParentFactName;
            DatasetFact.FactColumnsConfigured = factColumns;
            InitDialog(calculatedColumnList, otherCalculatedColumnList, isCalColumnRelatedToView, factColumnToBeEdited);
        }

        /// <summary>
        /// A non-empty calculated column list starts the dialog in Edit mode, and an empty one in
        /// Add mode. Load acts on that choice.
        /// </summary>
        private void InitDialog(List<FactColumn> calculatedColumnList, List<FactColumn> otherCalculatedColumnList, bool isCalColumnRelatedToView, FactColumn factColumnToBeEdited)
        {
            EditType = calculatedColumnList.Any() ? EditType.Edit : EditType.Add;
            expPanel.exp_edit_done += expPanel_exp_edit_done;
            // Runs before the list box is filled, so it sees no items and always yields
            // "calculation1".
            txtCalcName.Text = GetNewCalculationColumnName();
            // Each time focus leaves the name box, the typed name is copied into the selected list
            // entry.
            txtCalcName.Leave += TxtCalcName_Leave;

            _calculatedColumnsList = calculatedColumnList;
            _otherCalculatedColumnsList = otherCalculatedColumnList;
            _isCalColumnRelatedToView = isCalColumnRelatedToView;

            // Runs while _isListBoxPopulated is still false, so the default selection does not
            // trigger loading a column into the editor. The flag is turned on only afterwards.
            PopulateCalculatedColumnsList(factColumnToBeEdited);
            _isListBoxPopulated = true;
            // The menu starts empty. ContextMenu_Popup rebuilds its items every time it opens.
            ContextMenu = new ContextMenu();
            this.ContextMenu.Popup += ContextMenu_Popup;
        }

        /// <summary>
        /// Renames the selected list entry at once, and Refresh repaints its text. A list item must
        /// be selected, since SelectedItem is cast directly.
        /// </summary>
        private void TxtCalcName_Leave(object sender, EventArgs e)
        {
           ((FactColumn)lstCalculatedColumns.SelectedItem).FriendlyName= txtCalcName.Text;
            lstCalculatedColumns.Refresh();
        }

        /// <summary>
        /// Called by the panel when editing finishes. With isApplied false the dialog just closes;
        /// with true the name and formula are validated and written into CalculatedColumn. Nothing
        /// happens at all when CalculatedColumn is null. Column events are suppressed for the whole
        /// update and turned back on in finally, even after an early return.
        /// </summary>
        void expPanel_exp_edit_done(string expression,bool isApplied)
        {


            // Both tests mean the same thing. An empty name with an empty formula closes the
            // dialog unchanged; an empty name with a formula goes on to checkExist, which reports
            // the empty name.
            if (string.IsNullOrEmpty(txtCalcName.Text) || txtCalcName.Text == "")
            {

                if (expression == null || expression.Trim() == "")
                {
                    Close();
                    return;
                }
            }
                    if (CalculatedColumn != null)
                    {
                        // Events are cleared here and re-subscribed in finally, so the partial
                        // edits below raise no change notifications.
                        CalculatedColumn.SuppressEvents = true;
                        CalculatedColumn.ClearAllEvents();
                        try
                        {
                            if (isApplied)
                            {
                   
                                // The trimmed name is written back so that checkExist and the
                                // saved names all use the same text.
                                txtCalcName.Text = txtCalcName.Text.Trim();

                                // A true result means the name is empty or already taken. The else
                                // branch below tells the two cases apart.
                                if (!checkExist())
                                {
                                    // A true result is handled as a name containing reserved
                                    // keywords: the error is shown and nothing is saved.
                                    if (DatasetFact.FactColumns.IsColumnNameValid(txtCalcName.Text.Trim(), DataType.Expression))
                                    {
                                        MessageBox.Show(Res.AddEditDomainColumns_err_add_domain_column_contains_keywords, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                   
                                   

                                    if (expression == null || expression.Trim() == "")
                                    {
                                        MessageBox.Show(Res.ExpressionEditor_ExpressionEmpty_error, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                    // GetCalcValue also sets isValidExp and errMsg. Its first
                                    // preview value becomes the sample data.
                                    CalculatedColumn.SampleData = GetCalcValue(expression);

                                      if (isValidExp)
                                    {
                                        // The unbound context records an undo entry before the
                                        // column changes. Other contexts clear the undo history
                                        // further down instead.
                                        if (_context == ExpressionContext.UnboundExpression && CurrentWorkBook.ActiveDisplayView != null)
                                            CurrentWorkBook.ActiveDisplayView.AddToUndoLog(false);

                                        // A snapshot taken before the new formula is written, for
                                        // callers comparing old and new states.
                                        OldFactColumn = (FactColumn)CalculatedColumn.Clone();
                                        CalculatedColumn.EditableName = string.Empty;
                                        OldFactColumn.Expression = CalculatedColumn.Expression;
                                        OldFactColumn.FriendlyName = CalculatedColumn.FriendlyName;
                                        // Kept so a circular reference found below can restore the
                                        // previous formula.
                                        var oldValidExpression = CalculatedColumn.Expression;
                                        var oldNestedExpression = CalculatedColumn.NestedCalculationExpression;

                                        CalculatedColumn.Expression = expression;
                                       
                                        CalculatedColumn.NestedCalculationExpression = expression;
                                        CalculatedColumn.Properties.SourceExpression = expression;

                                        // Each column the new formula references is checked for a
                                        // cycle back to this column. Only in Edit mode does a
                                        // cycle restore the old formula and stop; in Add mode the
                                        // loop continues and the apply goes ahead.
                                        if (_context != ExpressionContext.UnboundExpression)
                                        {
                                            foreach (var fc in DatasetFact.GetReferencedFactColumnsByExpression(CalculatedColumn))
                                            {
                                                if (CurrentWorkBook != null && CurrentWorkBook.CheckCircularDependency(DatasetFact.FactColumns, CalculatedColumn, fc))
                                                {
                                                    if (EditType == EditType.Edit)
                                                    {
                                                        MessageBox.Show(Res.ExpressionEditor_circulardependency_error, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                        CalculatedColumn.Expression = oldValidExpression;
                                                        CalculatedColumn.NestedCalculationExpression = oldNestedExpression;
                                                        CalculatedColumn.Properties.SourceExpression = oldValidExpression;
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A temporary dataset over the full FactColumns list,
                                            // which includes the unbound columns, so references to
                                            // those columns can be resolved.
                                            var dataSetFact = new DataSetFact();
                                            dataSetFact.FactColumnsConfigured = FactColumns;
                                      
                                            foreach (var fc in dataSetFact.GetReferencedFactColumnsByExpression(CalculatedColumn))
                                            {
                                                if (this.FactColumns.CheckCircularDependencyForUnboundColumns(CalculatedColumn, fc))
                                                {
                                                    if (EditType == EditType.Edit)
                                                    {
                                                        MessageBox.Show(Res.ExpressionEditor_circulardependency_error, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                        CalculatedColumn.Expression = oldValidExpression;
                                                        CalculatedColumn.NestedCalculationExpression = oldNestedExpression;
                                                        CalculatedColumn.Properties.SourceExpression = oldValidExpression;
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                        // Outside the unbound context the active view's undo and
                                        // redo histories are cleared and further undo is turned
                                        // off.
                                        if (_context != ExpressionContext.UnboundExpression)
                                        {
                                            if (CurrentWorkBook.ActiveDisplayView != null)
                                            {
                                                CurrentWorkBook.ActiveDisplayView.IsActionUndoable = false;
                                                CurrentWorkBook.ActiveDisplayView.ViewUndoLogs.Clear();
                                                CurrentWorkBook.ActiveDisplayView.ViewRedoLogs.Clear();
                                            }
                                        }
                                        CalculatedColumn.Name = txtCalcName.Text.Trim();
                                        CalculatedColumn.FriendlyName = txtCalcName.Text.Trim();
                                        // -1 means no rounding applies. Any other value turns on
                                        // formatting with that value as the precision; a result of
                                        // 2, for example, shows two decimals.
                                        if (ExpressionFactColumnExtensions.RoundValue(CalculatedColumn) != -1)
                                        {
                                            CalculatedColumn.DisplayProperties.ApplyFormatting = true;
                                            CalculatedColumn.DisplayProperties.Precision = ExpressionFactColumnExtensions.RoundValue(CalculatedColumn);
                                        }
                                        if (_context == ExpressionContext.UnboundExpression)
                                        {
                                            var friendlyName = CalculatedColumn.FriendlyName;
                                            CalculatedColumn.FriendlyName = friendlyName;
                                            CalculatedColumn.Name = friendlyName;
                                        }
                                        // The internal name comes from the catalog's name check
                                        // rather than straight from the typed text.
                                        CalculatedColumn.InternalName = CurrentWorkBook.IMDDB.CatalogGetValidName(txtCalcName.Text.Trim());
                                        CalculatedColumn.IsCalculatedColumn = true;
                                        CalculatedColumn.ColumnType = ColumnType.Calculated;
                                        CalculatedColumn.hasValidExpression = true;
                                     
                                        // Runs after the column is marked calculated and holds the
                                        // new formula, so the aggregation is set from the final
                                        // state.
                                        Parser.SetAggType(CalculatedColumn);

                                        // The list box holds more entries than the backing list
                                        // only after a delete that removed a column from the list
                                        // but not from the box. The apply is then treated as an
                                        // add so calculation_Done fires.
                                        if (_calculatedColumnsList != null && _calculatedColumnsList.Count < lstCalculatedColumns.Items.Count)
                                           EditType = EditType.Add;

                                        if ((calculation_Done != null) && EditType != EditType.Edit)
                                        {
                                            calculation_Done(CalculatedColumn);
                                        }

                                        // Success path: the formula is kept for the caller and the
                                        // dialog closes with OK.
                                        Expression = expression;
                                        DialogResult = DialogResult.OK;
                                        Close();
                                        return;
                                    }
                                    else
                                    {
                                        // Invalid formula: the text is put back into calColumn and
                                        // the panel so the user can correct it, and the evaluation
                                        // error is shown.
                                        calColumn.UnboundExpression = expression;
                                        Expression = expression;
                                        UpdateExpPanel();
                                        MessageBox.Show(Res.ExpressionEditor_err_calculated_value + "\n" + errMsg
                                            , Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                }
                                else
                                {
                                    // Both rejected-name cases keep the formula in the panel, so
                                    // only the name needs correcting.
                                    if (string.IsNullOrEmpty(txtCalcName.Text.Trim()))
                                    {
                                        MessageBox.Show(Res.ExpressionEditor_info_empty_column_name, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        MessageBox.Show(Res.ExpressionEditor_info_duplicate_column_name, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    calColumn.UnboundExpression = expression;
                                    Expression = expression;
                                    UpdateExpPanel();
                                    return;
                                   
                                }
                            }
                            // Reached only when isApplied is false. The dialog closes without
                            // setting DialogResult.
                            Close();
                        }
                        finally
                        {
                            // Always runs, whether the apply succeeded, failed validation or
                            // closed.
                            CalculatedColumn.SuppressEvents = false;
                            CalculatedColumn.SubcribeAllEvents();
                        }
                    }
        }

        /// <summary>
        /// The column that the apply writes into. Load, list selection and
        /// AddNewDefaultCalculatedColumn each point it at a column.
        /// </summary>
        public FactColumn CalculatedColumn { get; set; }
        /// <summary>
        /// The column loaded for editing. Together with oldName it lets an edited column keep its
        /// own name in checkExist.
        /// </summary>
        public FactColumn factColumn { get; set; }
        /// <summary>
        /// Clone of CalculatedColumn taken just before a successful apply rewrites it.
        /// </summary>
        public FactColumn OldFactColumn { get; set; }
        public EditType EditType { get; set; }
        /// <summary>
        /// When set, deleting a view-related column also removes it from this grid and from the
        /// list box.
        /// </summary>
        public ResizeableToadGridControl DimensionalView;
        /// <summary>
        /// In Add mode this selects the first existing list entry, if there is one, instead of
        /// creating a new default column.
        /// </summary>
        public bool IsInvokedFromRibbonBar;
        /// <summary>
        /// Set by EnableNameTextBox. Only then does checkExist compare the name with workbook and
        /// dataset columns.
        /// </summary>
        private bool calcNameUsed=false;
        /// <summary>
        /// Result of the last GetCalcValue call that reached a verdict. A null formula returns
        /// early without changing it.
        /// </summary>
        private bool isValidExp = false;

        /// <summary>
        /// Returns true when the typed name must be rejected. All comparisons ignore case. Order of
        /// checks: the other calculated columns; then, unless in ConditionalFormattingForColumn, an
        /// empty name; an edit keeping its old name (for example "Profit" renamed to "profit" is
        /// allowed); and, only with calcNameUsed, the current columns, the other list entries, and
        /// the workbook-wide names for the current context.
        /// </summary>
        private bool checkExist()
        {
            foreach (FactColumn fc in _otherCalculatedColumnsList)
            {
                if (fc.FriendlyName.ToLower() == txtCalcName.Text.ToLower())
                {
                    return true;
                }
            }
            // ConditionalFormattingForColumn checks only the other calculated columns above.
            if (ExpContext != ExpressionContext.ConditionalFormattingForColumn)
            {
                if (string.IsNullOrEmpty(txtCalcName.Text.Trim()))
                    return true;

                if (EditType == EditType.Edit && factColumn != null)
                {
                    if (txtCalcName.Text.ToLower() == oldName.ToLower())
                        return false;
                }

                if (calcNameUsed == true)
                {
                    foreach (FactColumn fc in this.FactColumns)
                    {
                        if (fc.FriendlyName.ToLower() == txtCalcName.Text.ToLower())
                        {
                            return true;
                        }
                    }
                    foreach (FactColumn fc in _calculatedColumnsList)
                    {
                        // The GUID test keeps the column from matching its own list entry.
                        if (fc.FriendlyName.ToLower() == txtCalcName.Text.ToLower() && fc.GUID != CalculatedColumn.GUID)
                        {
                            return true;
                        }
                    }

                    // A non-null result means a workbook unbound column already has this name.
                    // That counts as a duplicate only outside the unbound context.
                    if (CurrentWorkBook != null && CurrentWorkBook.CheckIfDuplicateUnboundColumnName(txtCalcName.Text.Trim(), string.Empty) != null)
                    {
                        if (_context != ExpressionContext.UnboundExpression)
                        {
                            return true;
                        }
                    }

                    // Checks the names of columns in the datasets listed in DatasetsInview. This
                    // counts only in the unbound context.
                    if (CurrentWorkBook != null && CurrentWorkBook.CheckIfDuplicateColumnordisplayName(DatasetsInview, txtCalcName.Text.Trim()) != null)
                    {
                        if (_context == ExpressionContext.UnboundExpression)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Friendly name of the column when editing began. checkExist uses it to let the column
        /// keep its name, and GetCalcValue uses it to detect self-references.
        /// </summary>
        private string oldName = string.Empty;
        /// <summary>
        /// Dataset names that checkExist passes to the workbook's column-name check in the unbound
        /// context.
        /// </summary>
        public List<string> DatasetsInview = new List<string>();

        /// <summary>
        /// Chooses the current column by EditType, builds the preview grid for any mode except
        /// Delete, and embeds the panel's editor control in pnlFormula. Edit without a given column
        /// relies on the list selection made by PopulateCalculatedColumnsList.
        /// </summary>
        private void ExpressionEditor_Load(object sender, EventArgs e)
        {
            if ((EditType == EditType.Edit) && (factColumn != null))
            {
                // An editable name, if set, is shown instead of the friendly name. oldName still
                // takes the friendly name.
                string nameToDisplay = (!string.IsNullOrEmpty(factColumn.EditableName) ? factColumn.EditableName : factColumn.FriendlyName);

                txtCalcName.Text = nameToDisplay;
                CalculatedColumn = factColumn;
                oldName = factColumn.FriendlyName;
            }
            else if ((EditType == EditType.Edit) && (factColumn == null))
            {
                CalculatedColumn = (FactColumn)lstCalculatedColumns.SelectedItem;
                txtCalcName.Text = CalculatedColumn.Name;
                Expression = CalculatedColumn.Expression;
            }
            else if (EditType == EditType.Add)
            {
                if (IsInvokedFromRibbonBar)
                {
                    if (lstCalculatedColumns.Items.Count > 0)
                    {
                        factColumn = (FactColumn)lstCalculatedColumns.Items[0];
                        txtCalcName.Text = factColumn.FriendlyName;
                        CalculatedColumn = factColumn;
                        oldName = factColumn.FriendlyName;
                        lstCalculatedColumns.SelectedIndex = 0;
                    }
                    else
                    {
                        AddNewDefaultCalculatedColumn();
                    }
                }
                else
                    AddNewDefaultCalculatedColumn();
            }
            else if (EditType == EditType.Delete)
            {
                // Delete mode shows the selected column, or blanks the fields when the list is
                // empty or nothing is selected. It also resets the panel's category list to its
                // first entry.
                if (lstCalculatedColumns.Items.Count == 0)
                {
                    txtCalcName.Text = string.Empty;
                    Expression = string.Empty;
                    factColumn = null;
                }
                else
                {
                    if (lstCalculatedColumns.SelectedItem != null)
                    {
                        CalculatedColumn = null;
                        txtCalcName.Text = ((FactColumn)lstCalculatedColumns.SelectedItem).FriendlyName;
                        Expression = ((FactColumn)lstCalculatedColumns.SelectedItem).Expression;
                        factColumn = (FactColumn)lstCalculatedColumns.SelectedItem;
                        CalculatedColumn = factColumn;
                        oldName = ((FactColumn)lstCalculatedColumns.SelectedItem).FriendlyName;
                    }
                    else
                    {
                        txtCalcName.Text = string.Empty;
                        Expression = string.Empty;
                        factColumn = null;
                    }
                }
                UpdateExpPanel();
                (expPanel.Form.Controls[3] as ListBoxControl).SelectedIndex = 0;
            }
            if (EditType != EditType.Delete)
            {
                if (_context == ExpressionContext.UnboundExpression)
                {
                    // The unbound context previews a typed table of all unbound columns. Other
                    // contexts use the configured columns of this dataset.
                    Data = FactColumns.GetTypedDataTableUnboundCols();
                }
                else
                {
                    Data = DatasetFact.FactColumnsConfigured.GetDataTable(true);
                }
                // A column with the name " " is added so the preview grid never binds to a table
                // without columns.
                if (Data.Columns.Count == 0)
                    Data.Columns.Add(new DataColumn(" "));
                // One grid column per data column, in table order. For example, three data columns
                // get visible indices 0, 1 and 2.
                int i = 0;
                foreach (DataColumn dc in Data.Columns)
                {
                    var gridColumn = new GridColumn();
                    gridColumn.Name = dc.ColumnName;
                    gridColumn.FieldName = dc.ColumnName;
                    gridColumn.Visible = true;
                    gridColumn.VisibleIndex = i;
                    grdvwData.Columns.Add(gridColumn);
                    ++i;

                }

                grdData.DataSource = Data;
                grdData.RefreshDataSource();
                grdvwData.RefreshData();

                // calColumn, the unbound column defined in the designer, is the column the panel
                // edits. It is seeded with the current formula.
                expPanel.UnboundColumn = calColumn;
                calColumn.UnboundExpression = Expression;
                // Removing the handler before adding it keeps item_Click attached only once to the
                // form's remove-expression event.
                expPanel.Form.ClickRemoveExpression -= item_Click;
                expPanel.StartEdit(grdvwData.Columns["calColumn"]);
                expPanel.Form.ClickRemoveExpression += item_Click;
                UpdateExpPanel();
               
            }
            // The panel form's editor control is moved into pnlFormula and fills it. The
            // designer's text box is then hidden, so this control is where the formula is typed.
            var Ctr = (expPanel.Form.GetExpressionEditor());
            Ctr.Leave += CtrOnLeave;
            pnlFormula.Controls.Add(Ctr);
            Ctr.Dock = DockStyle.Fill;
            Ctr.Visible = true;
            // Kept so the list selection handler can detach and reattach its Leave handler.
            expControl = Ctr;

            expControl.Text = Expression;
            ExpressionMemoEdit1.Visible = false;
        }

        /// <summary>
        /// When focus leaves the editor with a valid formula, the formula is written to the
        /// selected list entry, the panel memo and Expression. A join formula that fails validation
        /// pulls focus back into the editor. Any formula that is not a join always passes.
        /// </summary>
        private void CtrOnLeave(object sender, EventArgs eventArgs)
        {
            if (ValidateJoinExpression(expControl.Text).Key)
            {
                ((FactColumn)lstCalculatedColumns.SelectedItem).Expression = expControl.Text;
                expPanel.Form.ResetMemoText(expControl.Text);
                Expression = expControl.Text;
            }
            else
            {
                ((Control) sender).Focus();
            }
        }

        /// <summary>
        /// True when any column in the dataset has a formula referencing fc. The delete handler
        /// uses this to refuse removing a column that others use.
        /// </summary>
        public bool DetectDependencies(DataSetFact dsf, FactColumn fc)
        {
            var calcColumns = dsf.FactColumns.GetFactColumnsWithExpressionsThatReferenceThisColumn(fc);
            if (calcColumns.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Fills the list box from the backing list and selects the entry equal to
        /// selectedFactColumn. The flag is set just before that selection so the handler loads the
        /// entry's name and formula. With no column given, index 0 is selected while the flag is
        /// still false.
        /// </summary>
        private void PopulateCalculatedColumnsList(FactColumn selectedFactColumn)
        {
            if (_calculatedColumnsList != null)
            {
                if (_calculatedColumnsList.Count > 0)
                {
                    int index = 0;
                    lstCalculatedColumns.SelectedIndex = -1;

                    foreach (FactColumn fc in _calculatedColumnsList)
                    {
                        lstCalculatedColumns.Items.Add(fc);
                        if ((selectedFactColumn != null) && (selectedFactColumn == fc))
                        {
                            _isListBoxPopulated = true;
                            lstCalculatedColumns.SelectedIndex = index;
                        }
                        index++;
                    }
                }
            }
            if (selectedFactColumn == null)
            {
                lstCalculatedColumns.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Rescans all list entries until a full pass finds no match, increasing the suffix on each
        /// match. With "calculation1" and "calculation2" in that order, one pass moves 1 to 3 and
        /// the next pass returns "calculation3". The comparison is case-sensitive.
        /// </summary>
        private string GetNewCalculationColumnName()
        {
            int i = 1;
            string newName = "calculation";
            bool bFound;
            do
            {
                bFound = false;
                foreach (FactColumn fc in lstCalculatedColumns.Items)
                {
                    if (fc.FriendlyName == (newName + (i)))
                    {
                        i = i + 1;
                        bFound = true;
                    }
                }
            } while (bFound);
            return newName + i;
        }

   


        /// <summary>
        /// Evaluates the formula against Data and returns the first preview value as text, setting
        /// isValidExp and errMsg on the way. It checks for self-references, then for the
        /// source-column placeholder, then join validity. Outside the unbound context, a failed
        /// evaluation is retried once on a rebuilt table before an error message is produced.
        /// </summary>
        private string GetCalcValue(string exp)
        {
            // The array is sized to the hidden preview grid's row count. With zero rows,
            // the preview text is empty.
            object[] ResultSet = new object[grdvwData.RowCount];
         
            // Returns before isValidExp is touched, so the previous verdict stays in place.
            if (exp == null)
                return string.Empty;
              // When oldName is known, only it is checked, as the literal text "[name]". For
              // example, oldName "Margin" and the formula "[Margin]*2" are rejected. Otherwise the
              // typed name is checked instead.
              if (!string.IsNullOrEmpty(oldName))
            {
                if (exp.Contains("[" + oldName + "]"))
                {
                    isValidExp = false;
                    errMsg = "Can not use a column name in its own expression for calculated columns";
                    return string.Empty;
                }
            }
            else if (!string.IsNullOrEmpty(txtCalcName.Text) && exp.Contains("[" + txtCalcName.Text + "]"))
            {
                isValidExp = false;
                errMsg = "Can not use a column name in its own expression for calculated columns";
                return string.Empty;
            }

            // Business-column formulas must contain the literal placeholder "[source column
            // value]"; without it they are rejected before any evaluation.
            var exp_eval = new ExpressionEvaluator(ExpContext);
            if (ExpContext == ExpressionContext.CalculatedColumn)
            {
                if (!exp.Contains("[source column value]"))
                {
                    isValidExp = false;
                    errMsg = "Expression must contain [source column value]";
                    return string.Empty;
                }
            }
            try
            {
                // Join formulas are validated before evaluation, and a failure skips evaluation
                // and keeps the join error message. Other formulas always pass this step.
                KeyValuePair<bool, string> joinResult = ValidateJoinExpression(exp);

                if (joinResult.Key)
                {
                    IEnumerable<GlobalVariable> globalVars = CurrentWorkBook.GlobalVariables;
                    IEnumerable<DataSetFact> datasetFacts = CurrentWorkBook.DataSheet.DataSets.Keys;

                    var newDataset = exp_eval.GetCalculatedData(DatasetFact, exp, Data, CurrentWorkBook.IMDDB);

                    // Only the first RowCount results are copied, matching the size of the preview
                    // array.
                    for (int i = 0; i < grdvwData.RowCount; i++)
                    {
                        ResultSet[i] = newDataset[i];
                    }
                    // A formula made only of spaces counts as invalid even after it evaluates.
                    if (string.IsNullOrEmpty(exp.Trim()))
                        isValidExp = false;
                    else
                        isValidExp = true;
                }
                else
                {
                    isValidExp = false;
                    errMsg = joinResult.Value;


                }

            }
            catch (Exception ex)
            {
                // The unbound context gets no retry; the exception text is turned into a user
                // message straight away.
                if (_context == ExpressionContext.UnboundExpression)
                {
                    isValidExp = false;
                    errMsg = Parser.ConvertToCustomMessage(ex.Message);

                    return "";
                }
                else
                {
                    // Retries on a table rebuilt from the current columns of this dataset. The
                    // rebuilt table replaces Data, so later evaluations also use it.
                    try
                    {
                        //added the below to reconstruct a new datatable in case factcolumns are partially configured
                        using (var dsf = new DataSetFact())
                        {
                            dsf.Name = DatasetFact.Name;
                            dsf.FriendlyName = DatasetFact.FriendlyName;
                            var newfactcolumns = this.FactColumns.Where(f => f.ParentFactName == DatasetFact.Name);
                            foreach (var column in newfactcolumns)
                            {
                                dsf.FactColumnsConfigured.Add(column);
                            }
                            Data = dsf.GetDataTable();
                            IEnumerable < GlobalVariable > globalVars = CurrentWorkBook.GlobalVariables;

                            var newDataset = exp_eval.GetCalculatedData(DatasetFact, exp, Data,  CurrentWorkBook.IMDDB);
                            for (int i = 0; i < grdvwData.RowCount; i++)
                            {
                                ResultSet[i] = newDataset[i];
                            }
                            if (string.IsNullOrEmpty(exp))
                                isValidExp = false;
                            else
                                isValidExp = true;
                        }
                    }
                    catch (Exception e)
                    {

                        // The raw exception text is the default message. The steps below may
                        // replace it or convert it.
                        errMsg = e.Message;
                      


                        // Takes the text between the first '[' and the first ']' of the message.
                        // For example, "Can't find property [Sales]" gives "Sales". If a column
                        // with that friendly name exists, the message becomes a hint to prefix the
                        // column name with its dataset name.
                        if (e.Message.IndexOf("Can't find property") != -1)
                        {
                            int start = e.Message.IndexOf('[');

                            int end = e.Message.IndexOf(']');

                            if (start != -1 && end != -1)
                            {
                                string misisngCol = e.Message.Substring(start + 1, end - start - 1);
                                if (FactColumns.FindByFriendlyName(misisngCol) != null)
                                {
                                    var missingsyscol = FactColumns.FindByFriendlyName(misisngCol) as FactColumn;
                                    errMsg = "If you are using columns from different datasets please prefix the column names with their respective dataset names";
                                    errMsg += $"\nFor example: [{this.CurrentWorkBook.DataSheet.getDatasetFriendlyNameByName(missingsyscol.ParentFactName)}].[{missingsyscol.FriendlyName}]";
                                }

                            }
                        }

                        // A temporary column exists only so IsJoinCalcualtedColumn can classify
                        // the formula. A join formula that passes join validation is counted valid
                        // even though evaluation failed.
                        FactColumn fc = new FactColumn { Expression = exp };

                        if (fc.IsJoinCalcualtedColumn)
                        {
                            KeyValuePair<bool, string> joinResult = ValidateJoinExpression(exp);

                            if (joinResult.Key)
                            {
                                isValidExp = true;
                            }
                            else
                            {
                                isValidExp = false;
                                errMsg = Parser.ConvertToCustomMessage(joinResult.Value);
                            }
                        }
                        else
                        {
                            isValidExp = false;
                            errMsg = Parser.ConvertToCustomMessage(errMsg);
                        }


                    }
                }
            }
            // A null first value also gives an empty string. Otherwise the first value's ToString
            // is returned.
            return ResultSet.Length == 0 || ResultSet[0] == null ? "" : ResultSet[0].ToString();
        }

        /// <summary>
        /// Shows the name box, list panel and delete button, and makes the form 23 pixels taller
        /// for them. It also turns on the full duplicate-name checks. Each call adds another 23
        /// pixels.
        /// </summary>
        public void EnableNameTextBox()
        {
            txtCalcName.Visible = true;
            lblName.Visible = true;
            pnlLeft.Visible = true;
            btnDeleteCalculation.Visible = true;
            Height = Height + 23;
            calcNameUsed = true;
        }
        /// <summary>
        /// Fixed layout that places the right panel at the form's top left, 660 wide, and widens
        /// the formula area to 630 by 100.
        /// </summary>
        public void ReArrangeFormulaControl()
        {
            pnlRight.Left = 0;
            pnlRight.Height = 150;
            pnlRight.Location = new Point(0, 0);
            pnlRight.Width = 660;

            pnlRightTopMiddle.Left = 10;
            pnlRightTopMiddle.Top = 0;
            pnlRightTopMiddle.Width = 650;
            pnlRightTopMiddle.Height = 150;
            pnlFormulaLabel.Left = 5;

            lblFormula.Left = 0;
            pnlFormula.Left = 0;
            pnlFormula.Width = 630;
            pnlFormula.Height = 100;


        }
        /// <summary>
        /// Pushes the dialog's state into the panel form: memo text, global variables, saved
        /// expressions, mode, a map from dataset friendly names to column names, and the dataset
        /// names. Afterwards the category list is reset to its first entry, or to index 4 when a
        /// saved expression was just added or removed.
        /// </summary>
        private void UpdateExpPanel()
        {
            if (_context == ExpressionContext.UnboundExpression)
            {
                expPanel.Form.HideOptions(false, true);
            }
            expPanel.Form.ResetMemoText(Expression);

            expPanel.GlobalVariables = _globalVarList;
            expPanel.Form.ExpressionList = CurrentWorkBook.SavedExpressions;
            expPanel.Form.mode = expmode;

            Dictionary<string, List<string>> tableColumns = new Dictionary<string, List<string>>();
            // Builds the map from dataset to columns. For example, Sales and Cost in dataset
            // "Orders" give {"Orders": ["Sales", "Cost"]}. Columns with hierarchy children are
            // left out.
            foreach (FactColumn fc in FactColumns)
            {
                if (fc.HasHierarchyChieldren)
                {
                   
                }
                else
                {
                    var datasetfriendlyname = CurrentWorkBook.GetDatasetFriendlyNameByName(fc.ParentFactName);
                    // The workbook lookup gives an empty name for a dataset it does not hold, so
                    // this dataset's own friendly name is used in that case.
                    if(datasetfriendlyname == "" && fc.ParentFactName == DatasetFact.Name)

                    {
                        datasetfriendlyname = DatasetFact.FriendlyName;
                    }
                    if (tableColumns.ContainsKey(datasetfriendlyname))
                    {
                        tableColumns[datasetfriendlyname].Add(fc.FriendlyName);
                    }
                    else
                    {
                        List<string> columns = new List<string>();
                        columns.Add(fc.FriendlyName);
                        tableColumns.Add(datasetfriendlyname, columns);
                    }
                }

              
            }
            expPanel.Form.factSchema = tableColumns;
            expPanel.Form.fields = FactColumns;
            // Rebuilt from scratch each call. This dataset's name is added as well when the
            // workbook does not contain it and it has a name.
            expPanel.Form.DataSets.Clear();
            if (CurrentWorkBook != null)
            {
                foreach (DataSetFact df in CurrentWorkBook.DataSheet.DataSets.Keys)
                {
                    expPanel.Form.DataSets.Add(df.FriendlyName);
                }
                if (!CurrentWorkBook.DataSheet.DataSets.Keys.Any(ds => ds.Name == DatasetFact.Name) && DatasetFact.Name != string.Empty && DatasetFact.Name != null)
                {
                    expPanel.Form.DataSets.Add(DatasetFact.FriendlyName);
                }

            }
            if (DatasetFact.Name != string.Empty && DatasetFact.Name != null)
            {
                expPanel.Form.DSname = DatasetFact.FriendlyName;

            }
            (expPanel.Form.Controls[3] as ListBoxControl).SelectedIndex = 0;
            if (!string.IsNullOrEmpty(newExpression))
            {
                (expPanel.Form.Controls[3] as ListBoxControl).SelectedIndex = 4;
                expPanel.Form.addedExpression = newExpression;
                newExpression = null;
            }
                
          
        }

        /// <summary>
        /// Key is true for any formula that is not a join. Join formulas are checked by
        /// QuickCalculations, and its message is returned on failure. A join formula needs
        /// CalculatedColumn to be set, since its friendly name is read.
        /// </summary>
        private KeyValuePair<bool, string> ValidateJoinExpression(string exp)
        {
            bool isJoin = true;
            string message=string.Empty;

            FactColumn fc = new FactColumn {Expression = exp};

            if (fc.IsJoinCalcualtedColumn)
            {
                using (QuickCalculations qc = new QuickCalculations(CalculatedColumn.FriendlyName))
                {
                    qc.CurrentWorkBook = this.CurrentWorkBook;
                    qc.sourceFactColumn = this.CalculatedColumn;

                    if (qc.ValidateExpression(fc.Expression))
                        isJoin = true;

                    else
                    {
                        isJoin = false;
                        message = qc.msg;
                    }
                }
            }

            return new KeyValuePair<bool, string>(isJoin, message);
        }
   

        private Control expControl;

        /// <summary>
        /// The editor's Leave handler is detached while switching, because CtrOnLeave writes the
        /// editor text into whatever entry is selected at that moment. Delete stays enabled only
        /// while the backing list and the list box have the same count.
        /// </summary>
        private void lstCalculatedColumns_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (expControl != null)
            {
                expControl.Leave -= CtrOnLeave;
            }
            if (_isListBoxPopulated)
            {
                ListBoxControl listbox = sender as ListBoxControl;
                if (listbox.SelectedIndex != -1)
                {
                    FactColumn fc = (FactColumn)listbox.SelectedItem;

                    txtCalcName.Text = fc.FriendlyName;
                    Expression = fc.Expression;
                    factColumn = fc;
                    CalculatedColumn = fc;
                    oldName = fc.FriendlyName;
                    if (_calculatedColumnsList.Count == lstCalculatedColumns.Items.Count)
                        btnDeleteCalculation.Enabled = true;
                    else
                        btnDeleteCalculation.Enabled = false;
                }

                UpdateExpPanel();
            }
            if (expControl != null)
            {
                expControl.Leave += CtrOnLeave;
            }
            
        }

        private void btnNewCalculation_Click(object sender, System.EventArgs e)
        {
            AddNewDefaultCalculatedColumn();
        }

        /// <summary>
        /// Creates a blank calculated column with the next free "calculationN" name, linked to this
        /// dataset. When a backing list exists, a clone is added to the list and the list box and
        /// then selected. The selection handler then points CalculatedColumn at that clone, and
        /// editing and the OK button are enabled again.
        /// </summary>
        private void AddNewDefaultCalculatedColumn()
        {
            CalculatedColumn = null;
            txtCalcName.Text = GetNewCalculationColumnName();
            CalculatedColumn = new FactColumn(); 
            CalculatedColumn.IsCalculatedColumn = true;
            CalculatedColumn.ParentFactName = DatasetFact.Name;
            CalculatedColumn.Properties.ColumnName = txtCalcName.Text;
            CalculatedColumn.Name = txtCalcName.Text;
            CalculatedColumn.Expression = string.Empty;
            CalculatedColumn.FriendlyName = txtCalcName.Text;
            CalculatedColumn.DataType = Analytics.Model.Enums.DataType.Calculation;

            if (_calculatedColumnsList != null)
            {
                FactColumn newColumn = (FactColumn)CalculatedColumn.Clone();
                Expression = string.Empty;
                EditType = EditType.Add;
                _calculatedColumnsList.Add(newColumn);
                lstCalculatedColumns.Items.Add(newColumn);
                lstCalculatedColumns.SelectedIndex = lstCalculatedColumns.Items.Count - 1;

                pnlFormula.Enabled = true;
                (expPanel.Form as Quest.Toad.DimensionalBrowser.UnboundExpressionForm).buttonOK.Enabled = true;
                if (pnlFormula.Controls.Count > 0)
                {
                    pnlFormula.Controls[0].Enabled = true;
                }
                UpdateExpPanel();
            }
        }

        /// <summary>
        /// Deletes the selected list entry after confirmation, matching it by GUID and display
        /// name. Unrelated columns are refused if another formula references them; otherwise they
        /// are unregistered from their dataset and the catalog. View-related columns leave the list
        /// box only when DimensionalView is set.
        /// </summary>
        private void btnDeleteCalculation_Click(object sender, System.EventArgs e)
        {
            // The formula label is made visible each time the delete button is clicked, whether or
            // not anything is then deleted.
            lblFormula.Visible = true;
            if (lstCalculatedColumns.SelectedIndex > -1)
            {
                foreach (FactColumn fc in _calculatedColumnsList)
                {
                    if (fc.GUID == ((FactColumn)lstCalculatedColumns.SelectedItem).GUID && fc.DisplayName == ((FactColumn)lstCalculatedColumns.SelectedItem).DisplayName)
                    {
                        if (!_isCalColumnRelatedToView)
                        {
                            DialogResult toDelete = MessageBox.Show(this, string.Format(Res.DimensionTreeUC_info_Delete_field, fc.FriendlyName), Res.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (toDelete == DialogResult.Yes)
                            {
                                DataSetFact dsf = CurrentWorkBook.DataSheet.GetDataSetFactByName(fc.ParentFactName);

                                if (DetectDependencies(dsf, fc))
                                {
                                    MessageBox.Show(this, Res.DimensionTreeUC_info_Delete_referenced_field, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                                FactColumn existingColumnFromFullColList = dsf.FactColumns.FindByGUID(fc.GUID);
                                if (existingColumnFromFullColList != null)
                                {
                                    dsf.FactColumnsViewConfigured.Remove(existingColumnFromFullColList);
                                    CurrentWorkBook.IMDDB.UnregisterFactColumn(existingColumnFromFullColList);
                                }

                                EditType = EditType.Delete;
                                _calculatedColumnsList.Remove(fc);
                                lstCalculatedColumns.Items.Remove(fc);
                            }
                        }
                        else
                        {
                            DialogResult toDelete = MessageBox.Show(this, string.Format(Res.DimensionTreeUC_info_Delete_field, fc.FriendlyName), Res.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (toDelete == DialogResult.Yes)
                            {
                                DatasetFact.FactColumnsViewConfigured.Remove(fc);
                                _calculatedColumnsList.Remove(fc);

                                if (DimensionalView != null)
                                {
                                    EditType = EditType.Delete;
                                    DimensionalView.RemoveColumn(fc);
                                    lstCalculatedColumns.Items.Remove(fc);
                                }
                            }
                        }
                        if (lstCalculatedColumns.Items.Count == 0)
                        {
                            txtCalcName.Text = string.Empty;
                            Expression = string.Empty;
                            factColumn = null;
                            UpdateExpPanel();
                            ((expPanel.Form.Controls[3] as ListBoxControl)).SelectedIndex = 0;
                        }
                        // Stops after the first match. The backing list may have just been
                        // changed, and continuing to enumerate it would throw.
                        break;
                    }
                }
            }

        }
        /// <summary>
        /// Adds the panel's current formula to the workbook's saved expressions and to
        /// SavedExpressions.xml in the application data directory. The file is created with an
        /// Expressions root element when missing. A blank formula is ignored, and an exact
        /// duplicate raises an InformationException.
        /// </summary>
        private void addGlobalButton_Click(object sender, EventArgs e)
        {
            string expression = expPanel.Form.GetExpression();
            if (string.IsNullOrEmpty(expression.Trim()))
            {
                return;
            }

            if (CurrentWorkBook.SavedExpressions.Any(x => x == expression))
            {
                throw new InformationException("This saved expression already exists.");
            }

            CurrentWorkBook.SavedExpressions.Add(expression);

            XmlDocument doc = new XmlDocument();
            string path = Path.Combine(Global.ApplicationDataDirectory, "SavedExpressions.xml");
            if (File.Exists(path))
            {
                doc.Load(path);
            }
            else
            {
                XmlElement expressionsDocRoot = doc.CreateElement("Expressions");
                doc.AppendChild(expressionsDocRoot);
            }

            XmlNode node = doc.SelectSingleNode("/Expressions");
            XmlElement elem = doc.CreateElement("Expression");
            // Stored HTML-encoded in the Value attribute. RemoveSavedExpression encodes the same
            // way, and because an apostrophe becomes &#39;, the value cannot break its
            // single-quoted XPath literal.
            var encodeValue = WebUtility.HtmlEncode(expression);
            elem.SetAttribute("Value", encodeValue);
            node.AppendChild(elem);

            doc.Save(path);

            // Marks the new expression so UpdateExpPanel opens the saved-expression list with it.
            newExpression = expression;
            Expression = expression;
            UpdateExpPanel();

        }
        /// <summary>
        /// Removes the expression from the workbook list, then removes the first matching node from
        /// the XML file. If the file does not exist, the method returns before the panel is
        /// refreshed.
        /// </summary>
        private void RemoveSavedExpression(string expression)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return;
            }

            CurrentWorkBook.SavedExpressions.Remove(expression);
          
            XmlDocument doc = new XmlDocument();
            string path = Path.Combine(Global.ApplicationDataDirectory, "SavedExpressions.xml");
            if (File.Exists(path))
            {
                doc.Load(path);
            }
            else
            {
                return;
            }

            XmlNode node = doc.SelectSingleNode("/Expressions");
            var encodeValue = WebUtility.HtmlEncode(expression);
            XmlNode removingnode = doc.SelectSingleNode(string.Format("//Expression[@Value='{0}']", encodeValue));
            if (removingnode != null)
            {
                node.RemoveChild(removingnode);
            }
            doc.Save(path);
            newExpression = expression;
          
            UpdateExpPanel();

        }

        /// <summary>
        /// Rebuilds the menu on each popup. The remove item is offered only when the panel's
        /// category list shows "Saved Expressions", its item list has a selection, and the mouse is
        /// over that list. The item under the cursor is selected first, so the removal acts on it.
        /// This relies on child controls 3 and 4 of the panel form being those two lists.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            var item = new MenuItem("Remove Saved Expression");
            item.Click += item_Click;
            this.ContextMenu.MenuItems.Clear();
            if ((string)(expPanel.Form.Controls[3] as ListBoxControl).SelectedValue == "Saved Expressions")
            {
                if ((expPanel.Form.Controls[4] as ListBoxControl).SelectedValue != null)
                {
                    if((expPanel.Form.Controls[4] as ListBoxControl).ClientRectangle.Contains((expPanel.Form.Controls[4] as ListBoxControl).PointToClient(MousePosition)))
                    {
                        var listbox = (ListBoxControl) (expPanel.Form.Controls[4]);
                        object oPoint = listbox.GetViewInfo();
                        var info = oPoint as DevExpress.XtraEditors.ViewInfo.BaseListBoxViewInfo;
                        DevExpress.XtraEditors.ViewInfo.BaseListBoxViewInfo.ItemInfo itemInfo = info.GetItemInfoByPoint(listbox.PointToClient(MousePosition));
                        if(itemInfo !=null)
                            listbox.SelectedIndex = itemInfo.Index ;
                        this.ContextMenu.MenuItems.Add(item);
                    }
                   
                }
            }
           
        }

        /// <summary>
        /// Removes the saved expression selected in the panel form's item list. Load also attaches
        /// this handler to the form's own remove-expression event.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            RemoveSavedExpression((string)(expPanel.Form.Controls[4] as ListBoxControl).SelectedValue);
        }
    }
}

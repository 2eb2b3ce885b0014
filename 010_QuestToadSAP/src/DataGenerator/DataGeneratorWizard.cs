/*
 * Builds a script of optional delete statements and then insert statements filled with random,
 * constant or null values for a set of tables, and opens the script in a new editor document.
 * Assigning TableTrls fills the tree and creates one TableOptions per table and one ColumnOptions
 * per column, keyed by the ITrl objects. The editors on the column page read and write whichever
 * of those entries belongs to the focused tree node. When the result page closes with Next, each
 * table gets its column list, then InitTableConstraint loads foreign key value lists into m_fk and
 * parsed check conditions into m_check, and GenerateColumnValues builds one value list per
 * requested row. Each random value passes through CheckGenerateColumnValue, which may swap it for
 * a referenced key value or draw a new one inside a check bound, so both dictionaries must be
 * rebuilt for the current table before its rows are generated.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;
using Quest.FastData;
using Quest.Common.Util.Extensions;
using Quest.Toad.Exceptions;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SA = Quest.Toad.SAP.Trl.SA;
using SATabs = Quest.Toad.SAP.Trl.SA.Tabs;
using SATableTrl = Quest.Toad.SAP.Trl.SA.Table.TableTrl;
using SAColumnTrl = Quest.Toad.SAP.Trl.SA.Column.ColumnTrl;

namespace Quest.Toad.SAP.DataGenerator
{
    public partial class DataGeneratorWizard : Toad.Gui.BaseDialogForm
    {
        /// <summary>
        /// Tables set through TableTrls; null until the first non-null assignment.
        /// </summary>
        ITrl[] _tableTrls;
        /// <summary>
        /// Default options edited in the property grid on the first page; its RowCount seeds each
        /// table's count when tables are assigned, and DeleteBeforeInsert and DateFormat shape the
        /// script.
        /// </summary>
        private DataGeneratorOptions _options = new DataGeneratorOptions();
        /// <summary>
        /// Per-table settings keyed by the table's ITrl; enumerating this dictionary sets the order
        /// of tables in the script.
        /// </summary>
        private Dictionary<ITrl, TableOptions> _tableOptions = new Dictionary<ITrl, TableOptions>();
        /// <summary>
        /// Per-column settings keyed by the column's ITrl. GenerateColumnValues reads it with the
        /// indexer, so a column returned by GetColumnTrls without an entry here raises
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<ITrl, ColumnOptions> _columnOptions = new Dictionary<ITrl, ColumnOptions>();
        /// <summary>
        /// Column name to the list of values allowed by a foreign key; a null entry means no
        /// referenced values were loaded. Replaced for each table while the script is built.
        /// </summary>
        private Dictionary<string, List<object>> m_fk;
        /// <summary>
        /// Lower-cased left side of a check condition mapped to a pair of operator and right-hand
        /// text, e.g. "qty" to { "&gt;", "0" }. Rebuilt by InitTableConstraint for each table.
        /// </summary>
        private Dictionary<string, object[]> m_check;


        /// <summary>
        /// Binds the property grid to the same _options instance that the script builder reads
        /// later, so grid edits apply without any copying.
        /// </summary>
        public DataGeneratorWizard()
        {
            InitializeComponent();
            this.lpgOptions.SelectedObject = _options;
        }
               

        /// <summary>
        /// Tables whose data is generated; assigning a new array resets the tree and every stored
        /// table and column option.
        /// </summary>
        public ITrl[] TableTrls
        {
            get
            {
                return _tableTrls;
            }
            set
            {
                // A null assignment is ignored, so the previous tables and their options stay in
                // place.
                if (value != null)
                {
                    _tableTrls = value;
                    // The tree is cleared before refilling so nodes from an earlier assignment do
                    // not remain alongside the new ones.
                    tableTree.Clear();
                    foreach (ITrl trl in _tableTrls)
                        tableTree.Add(trl);

                    // Options are rebuilt from the tree nodes, so every table starts with the
                    // RowCount that _options holds at this moment; later changes to the grid's
                    // RowCount do not reach tables already listed.
                    _tableOptions.Clear();
                    _columnOptions.Clear();
                    GenerateTableOptions();
                    // Focus is cleared first so that moving it to the first node is a real change,
                    // which fills the option panels for that node.
                    tableTree.FocusedNode = null;
                    tableTree.FocusedNode = tableTree.Nodes.FirstNode;
                }
            }
        }

        /// <summary>
        /// Walks the top-level nodes as tables and gives each one a TableOptions seeded with the
        /// default row count, then creates options for its child nodes as columns. Dictionary.Add
        /// throws if two nodes carry the same ITrl.
        /// </summary>
        private void GenerateTableOptions()
        {
            _tableOptions.Clear();
            foreach (TreeListNode node in tableTree.Nodes)
            {
                TableOptions tableOpt = new TableOptions();
                tableOpt.RowCount = _options.RowCount;
                _tableOptions.Add((ITrl)node.Tag, tableOpt);

                if (node.HasChildren)
                    GenerateColumnOptions(node.Nodes);
            }
        }

        /// <summary>
        /// Creates one ColumnOptions per child node, seeded with that column's Datatype(); only one
        /// level below the table is visited.
        /// </summary>
        private void GenerateColumnOptions(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                _columnOptions.Add((ITrl)node.Tag, new ColumnOptions(((ITrl)node.Tag).Datatype()));
            }
        }

        /// <summary>
        /// Switches the right-hand panel between table and column settings for the focused node and
        /// loads the stored values into the editors. Any tagged node that is neither TableTrl nor
        /// SATableTrl is treated as a column.
        /// </summary>
        private void tableTree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null && e.Node.Tag != null)
            {
                if (e.Node.Tag is TableTrl || e.Node.Tag is SATableTrl)
                {
                    // table
                    tableGroup.Visible = true;
                    columnGroup.Visible = false;
                    if (_tableOptions.ContainsKey((ITrl)e.Node.Tag))
                    {
                        TableOptions tableOpt = _tableOptions[(ITrl)e.Node.Tag];

                        // Shows the stored row count; assigning the text raises
                        // teRowCount_EditValueChanged, which writes the same number back.
                        teRowCount.Text = tableOpt.RowCount.ToString();
                    }
                }
                else
                {
                    // column
                    tableGroup.Visible = false;
                    columnGroup.Visible = true;

                    if (_columnOptions.ContainsKey((ITrl)e.Node.Tag))
                    {
                        ColumnOptions columnOpt = _columnOptions[(ITrl)e.Node.Tag];

                        // teConstant's handler stays attached, so this assignment can run
                        // minMaxConst_EditValueChanged for the newly focused column while the
                        // combo box still shows the previous column's action.
                        teConstant.Text = columnOpt.Constant.ToString();
                        // Handlers are detached while loading; otherwise setting teMin first would
                        // parse teMax, which still shows the previous column's maximum, and store
                        // it as this column's MaxValue.
                        teMin.EditValueChanged -= minMaxConst_EditValueChanged;
                        teMax.EditValueChanged -= minMaxConst_EditValueChanged;
                        teMin.Text = columnOpt.MinValue.ToString();
                        teMax.Text = columnOpt.MaxValue.ToString();
                        // Bit columns always draw from 0 to 1 in GenerateColumnValues, so the
                        // range editors are disabled for them.
                        teMin.Enabled = columnOpt.Datatype != "bit";
                        teMax.Enabled = columnOpt.Datatype != "bit";
                        teMin.EditValueChanged += minMaxConst_EditValueChanged;
                        teMax.EditValueChanged += minMaxConst_EditValueChanged;

                        // Setting the text can change the selected index, which runs
                        // comboBoxEdit1_SelectedIndexChanged to show the matching panel and store
                        // the action.
                        actionComboBox.Text = columnOpt.Action;

                        // Re-validates both range editors so the error icons reflect this column's
                        // range rather than the previous one.
                        DoMinMaxValidation();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the panel that fits the chosen action and stores the action on the focused column.
        /// Any index other than 0 or 1, including -1 when nothing is selected, hides both panels.
        /// </summary>
        private void comboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Random generate
            if (actionComboBox.SelectedIndex == 0)
            {
                randomPanel.Visible = true;
                constantPanel.Visible = false;
            }
            else if (actionComboBox.SelectedIndex == 1) // Constant value
            {
                randomPanel.Visible = false;
                constantPanel.Visible = true;
            }
            else // Null
            {
                randomPanel.Visible = false;
                constantPanel.Visible = false;
            }

            // Focused node
            if (tableTree.FocusedNode != null && tableTree.FocusedNode.Tag != null &&
                _columnOptions.ContainsKey((ITrl)tableTree.FocusedNode.Tag))
            {
                ColumnOptions columnOpt = _columnOptions[(ITrl)tableTree.FocusedNode.Tag];

                // The item text is stored rather than the index, and GenerateColumnValues compares
                // against these exact strings, so renaming a combo item changes which branch a
                // column takes.
                columnOpt.Action = actionComboBox.Text;
            }
        }

        /// <summary>
        /// Copies the editor values into the focused column's options according to the current
        /// action: the constant text for index 1, both parsed bounds for index 0, and nothing for
        /// the null action.
        /// </summary>
        private void minMaxConst_EditValueChanged(object sender, EventArgs e)
        {
            if (tableTree.FocusedNode != null && tableTree.FocusedNode.Tag != null &&
                _columnOptions.ContainsKey((ITrl)tableTree.FocusedNode.Tag))
            {
                teMin.EditValueChanged -= minMaxConst_EditValueChanged;
                teMax.EditValueChanged -= minMaxConst_EditValueChanged;

                // int.TryParse sets its output to 0 on failure, so these starting values never
                // survive a failed parse; text "abc" in teMax stores MaxValue 0, not 100.
                int min = 0, max = 100;
                ColumnOptions columnOpt = _columnOptions[(ITrl)tableTree.FocusedNode.Tag];

                if (actionComboBox.SelectedIndex == 1)
                    columnOpt.Constant = teConstant.Text;
                else if (actionComboBox.SelectedIndex == 0)
                {
                    int.TryParse(teMin.Text, out min);
                    columnOpt.MinValue = min;
                    int.TryParse(teMax.Text, out max);
                    columnOpt.MaxValue = max;
                }

                teMin.EditValueChanged += minMaxConst_EditValueChanged;
                teMax.EditValueChanged += minMaxConst_EditValueChanged;
            }
        }

        /// <summary>
        /// Stores the typed row count on the focused table; text that does not parse becomes 0,
        /// which makes the insert loop emit no rows for that table.
        /// </summary>
        private void teRowCount_EditValueChanged(object sender, EventArgs e)
        {
            if (tableTree.FocusedNode != null && tableTree.FocusedNode.Tag != null &&
                _tableOptions.ContainsKey((ITrl)tableTree.FocusedNode.Tag))
            {
                int rowCount = 0;
                TableOptions tableOpt = _tableOptions[(ITrl)tableTree.FocusedNode.Tag];

                int.TryParse(teRowCount.Text, out rowCount);
                tableOpt.RowCount = rowCount;
            }
        }       

        private void wizard1_CloseFromFinish(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the wizard on the column page while any column has MinValue above MaxValue, e.g.
        /// Min 50 and Max 10, by focusing that column's node and setting e.Page back to this page.
        /// With several such columns the last one checked keeps the focus.
        /// </summary>
        private void columnsPage_CloseFromNext(object sender, Toad.Controls.Wizard.PageEventArgs e)
        {
            foreach (KeyValuePair<ITrl, ColumnOptions> item in _columnOptions)
            {
                if (item.Value.MinValue > item.Value.MaxValue)
                {
                    // The predicate casts every visited node's Tag to ITrl and matches it with
                    // Equals against the dictionary key.
                    TreeListNode node = tableTree.FindNode((n) =>
                            {
                                return ((ITrl)(n.Tag)).Equals(item.Key);
                            });

                    tableTree.SetFocusedNode(node);
                    e.Page = columnsPage;
                }
            }
        }

        /// <summary>
        /// Builds the whole script when the result page closes with Next: all delete statements
        /// first, then each table's inserts with a batch terminator after each table, and finally
        /// hands the text to a new editor document.
        /// </summary>
        private void resultPage_CloseFromNext(object sender, Toad.Controls.Wizard.PageEventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            // delete from
            if (_options.DeleteBeforeInsert)
            {
                sb.AppendLine("/* Delete from Tables */").AppendLine();
                // The first table's connection supplies the batch terminator written once after
                // all the delete statements.
                ITrl connection = null;
                foreach (KeyValuePair<ITrl, TableOptions> item in _tableOptions)
                {
                    if (connection == null)
                        connection = item.Key;

                    // The first element of Parser.Extra serves as the owner qualifier here and in
                    // the insert statements.
                    sb.AppendLine(String.Format("delete from {0}.{1}", item.Key.Parser.Extra[0], item.Key.Name));
                }

                if (connection != null)
                    sb.AppendLine(connection.Connection.BatchTerminator).AppendLine();
            }

            // insert into
            foreach (KeyValuePair<ITrl, TableOptions> item in _tableOptions)
            {
                // Every column of the table is entered with a null list before InitTableConstraint
                // runs; a list stays null unless a foreign key is found, and
                // CheckGenerateColumnValue skips null lists.
                m_fk = new Dictionary<string, List<object>>();
                int rowCount = item.Value.RowCount;
                
                sb.AppendLine(String.Format("/* Insert into {0}.{1} */", item.Key.Parser.Extra[0], item.Key.Name)).AppendLine();

                StringBuilder start = new StringBuilder();
                start.Append(String.Format("insert into {0}.{1} (", item.Key.Parser.Extra[0], item.Key.Name));

                ITrlColumnList trl = (ITrlColumnList)item.Key;
                CommaDelimitedStringCollection columns = new CommaDelimitedStringCollection();
                foreach (ITrl columnTrl in trl.GetColumnTrls())
                {
                    // Dictionary.Add throws if the column list holds the same name twice.
                    m_fk.Add(columnTrl.Name, null);
                    columns.Add(columnTrl.Name);
                }
                // Must run after m_fk is seeded and before any row is generated, because it fills
                // the foreign key lists and rebuilds m_check for this table.
                InitTableConstraint(item.Key);
                // The header is shared by every row, e.g. "insert into o.t (a,b) values (" later
                // completed as "insert into o.t (a,b) values (1,'x')".
                start.Append(String.Format("{0}) values (", columns.ToString()));

                // Each row becomes its own insert statement; a row count of 0 leaves only the
                // comment and the terminator for this table.
                for (int i = 0; i < rowCount; i++)
                {
                    string values = GenerateColumnValues(trl);

                    sb.AppendLine(String.Format("{0}{1})", start.ToString(), values));
                }

                sb.AppendLine(item.Key.Connection.BatchTerminator);
            }

            // send to editor
            Toad.Editor.EditorForm form = new Quest.Toad.Editor.EditorForm();
            // The finished script is loaded into a new editor form, which is then added to the
            // main form as a document.
            form.ReceiveSql(sb.ToString());
            Global.MainForm.AddDocument(form);
        }

        /// <summary>
        /// Cancels validation when the minimum exceeds the maximum; the InvalidValue handler below
        /// supplies the message shown to the user.
        /// </summary>
        private void minMax_Validating(object sender, CancelEventArgs e)
        {
            // check if min is less or equal than max value
            e.Cancel = !ValidMinMax();
        }

        /// <summary>
        /// Displays the error beside the editor instead of raising an exception.
        /// </summary>
        private void minMax_InvalidValue(object sender, InvalidValueExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError;
            e.ErrorText = "Minimum value must be equal or lower than maximum value";
        }

        /// <summary>
        /// Both range editors have CausesValidation set to false, so validation is triggered here
        /// when either loses focus. Any sender other than teMin validates teMax.
        /// </summary>
        private void minMax_LostFocus(object sender, EventArgs e)
        {
            if (sender == teMin)
                this.teMin.DoValidate();
            else
                this.teMax.DoValidate();
        }

        /// <summary>
        /// Text that does not parse counts as 0, so empty boxes are valid, while an empty minimum
        /// with a maximum of -5 fails because 0 &gt; -5.
        /// </summary>
        private bool ValidMinMax()
        {
            int min, max;

            int.TryParse(teMin.Text, out min);
            int.TryParse(teMax.Text, out max);

            if (min > max)
            { 
                return false;
            }

            return true;
        }

        /// <summary>
        /// Forces both range editors to re-validate and then returns focus to the control that held
        /// it before. Clearing and restoring each text raises EditValueChanged twice with the
        /// handlers attached, so a column's MinValue briefly becomes 0 and is then set back to the
        /// shown value.
        /// </summary>
        private void DoMinMaxValidation()
        {
            Control control = GetFocusedControl(this);

            this.teMin.Focus();
            string value = this.teMin.Text;
            this.teMin.Text = "";
            this.teMin.Text = value;
            this.teMin.DoValidate();
            this.teMax.Focus();
            value = this.teMax.Text;
            this.teMax.Text = "";
            this.teMax.Text = value;
            this.teMax.DoValidate();

            // The saved control is null when nothing inside the form had focus, and focus then
            // stays on teMax.
            if (control != null)
            {
                control.Focus();
            }
        }

        /// <summary>
        /// Descends through child controls that contain focus until it finds the one that is itself
        /// focused; returns null if no branch contains focus. A null argument restarts the search
        /// from the form.
        /// </summary>
        private Control GetFocusedControl(Control control)
        {
            if (control == null)
                return GetFocusedControl(this);

            if (control.Focused)
                return control;

            foreach (Control ctrl in control.Controls)
            {
                if (ctrl.ContainsFocus)
                    return GetFocusedControl(ctrl);
            }

            return null;
        }

        /// <summary>
        /// Builds one comma-separated value list for a row, one entry per column in the order
        /// GetColumnTrls returns them, the same enumeration used for the insert header.
        /// </summary>
        private string GenerateColumnValues(ITrlColumnList columnList)
        {
            // RandomGenerate reads its settings from a static property, so it is pointed at the
            // current options before each row.
            RandomGenerate.Options = _options;
            CommaDelimitedStringCollection sa = new CommaDelimitedStringCollection();
            string datatype = String.Empty;

            foreach (ITrl itrl in columnList.GetColumnTrls())
            {
                ColumnOptions columnOpt = _columnOptions[itrl];
                // The lower-cased type is replaced by RawDatatype for the two known column kinds,
                // and that raw text is not lower-cased here; the In checks below ignore case,
                // while the StartsWith and Equals checks do not.
                datatype = itrl.Datatype().ToLower();

                if (itrl is ColumnTrl)
                    datatype = ((ColumnTrl)itrl).RawDatatype;
                else if (itrl is SAColumnTrl)
                    datatype = ((SAColumnTrl)itrl).RawDatatype;

                if (columnOpt.Action.Equals("Random generate"))
                {
                    // search datatype
                    if (datatype.StartsWith("varchar") || datatype.StartsWith("univarchar") || datatype.StartsWith("char"))
                    {
                        sa.Add("'" + CheckStringColumnValue(itrl.Name,
                                                            RandomGenerate.GenerateString(columnOpt.MinValue, columnOpt.MaxValue),
                                                            datatype, columnOpt.MinValue, columnOpt.MaxValue) + "'");
                    }
                    else if (datatype.In(new string[] { "bigint", "int", "integer", "smallint", "tinyint", "ubigint",
                                          "uint", "usmallint" }, StringComparison.InvariantCultureIgnoreCase)) // int
                    {
                        sa.Add(CheckIntColumnValue(itrl.Name,
                                                   RandomGenerate.GenerateInt(columnOpt.MinValue, columnOpt.MaxValue),
                                                   datatype, columnOpt.MinValue, columnOpt.MaxValue).ToString());
                    }
                    else if (datatype.In(new string[] { "numeric", "decimal", "float", "money", "smallmoney", "real" },
                                          StringComparison.InvariantCultureIgnoreCase)) // simple and decimal
                    {
                        // Precision 18 and scale 0 are used when the column reports none.
                        int precision = 18, scale = 0;
                        if (itrl is ColumnTrl)
                        {
                            if (((ColumnTrl)itrl).Precision.HasValue)
                                precision = ((ColumnTrl)itrl).Precision.Value;
                            if (((ColumnTrl)itrl).Scale.HasValue)
                                scale = ((ColumnTrl)itrl).Scale.Value;
                        }
                        else if (itrl is SAColumnTrl)
                        {
                            if (((SAColumnTrl)itrl).Precision.HasValue)
                                precision = ((SAColumnTrl)itrl).Precision.Value;
                            if (((SAColumnTrl)itrl).Scale.HasValue)
                                scale = ((SAColumnTrl)itrl).Scale.Value;
                        }
                        // The column's bounds go to GenerateDecimal as strings; the value is not
                        // quoted in the script.
                        sa.Add(CheckDecimalColumnValue(itrl.Name,
                                                   RandomGenerate.GenerateDecimal(precision, scale, columnOpt.MinValue.ToString(), columnOpt.MaxValue.ToString()),
                                                   datatype, precision, scale, columnOpt.MinValue, columnOpt.MaxValue));
                    }
                    else if (datatype.Equals("date")) // date
                    {
                        // The default DateTime, its minimum value, is the lower bound, and only
                        // the date part is written.
                        sa.Add("'" + CheckDateTimeColumnValue(itrl.Name,
                                                              RandomGenerate.GenerateDate(new DateTime(), DateTime.Now),
                                                              datatype, true) + "'");
                    }
                    else if (datatype.Equals("time") || datatype.Equals("smalltime")) // time
                    {
                        sa.Add("'" + CheckDateTimeColumnValue(itrl.Name,
                                                              RandomGenerate.GenerateDate(new DateTime(), DateTime.Now),
                                                              datatype, false) + "'");
                    }
                    else if (datatype.Equals("datetime") || datatype.Equals("bigdatetime")) // datetime
                    {
                        // Date and time come from two separate random draws joined by a space, so
                        // they need not belong to the same instant.
                        sa.Add("'" + CheckDateTimeColumnValue(itrl.Name,
                                                              RandomGenerate.GenerateDate(new DateTime(1753, 1, 1), DateTime.Now),
                                                              datatype, true) + " " + CheckDateTimeColumnValue(itrl.Name,
                                                              RandomGenerate.GenerateDate(new DateTime(1753, 1, 1), DateTime.Now),
                                                              datatype, false) + "'");
                    }
                    else if (datatype.Equals("smalldatetime")) // smalldatetime
                    {
                        sa.Add("'" + CheckDateTimeColumnValue(itrl.Name,
                                                              RandomGenerate.GenerateDate(new DateTime(1900, 1, 1), DateTime.Now),
                                                              datatype, true) + " " + CheckDateTimeColumnValue(itrl.Name,
                                                              RandomGenerate.GenerateDate(new DateTime(1900, 1, 1), DateTime.Now),
                                                              datatype, false) + "'");
                    }
                    else if (datatype.StartsWith("bit"))
                    {
                        // Bit values are always drawn from 0 to 1, whatever the stored range.
                        sa.Add(CheckIntColumnValue(itrl.Name,
                                                   RandomGenerate.GenerateInt(0, 1),
                                                   datatype, columnOpt.MinValue, columnOpt.MaxValue).ToString());
                    }
                    else
                        sa.Add("'" + CheckStringColumnValue(itrl.Name, 
                                                            RandomGenerate.GenerateString(columnOpt.MinValue, columnOpt.MaxValue),
                                                            datatype, columnOpt.MinValue, columnOpt.MaxValue).ToString() + "'");
                }
                else if (columnOpt.Action.Equals("Constant value"))
                {
                    // The constant goes into the statement exactly as typed, so a text constant
                    // must carry its own quotes, e.g. 'abc'.
                    sa.Add(columnOpt.Constant);
                }
                else // Null
                    sa.Add("null");
            }

            // CommaDelimitedStringCollection joins the entries with commas, giving the part
            // between the parentheses of the values clause.
            return sa.ToString();
        }

        /// <summary>
        /// Rebuilds m_check and fills m_fk for one table from its foreign key and check constraint
        /// listings. Tables of any other kind leave m_check empty and m_fk as seeded.
        /// </summary>
        private void InitTableConstraint(ITrl tableTrl)
        {
            // check constraint
            m_check = new Dictionary<string, object[]>();

            if (tableTrl is TableTrl)
            {
                #region CreateForeignKeyTrl
                // Each row of this listing describes one foreign key of the table, with
                // referencing and referenced column, owner, table and database.
                ITrl itrl = ForeignKeysTab.CreateReferenceToTrl(tableTrl as TableTrl, tableTrl.Connection);

                FastData.FastTable fastTable = (itrl as ShowTrl).FastTable;
                foreach (FastRow row in fastTable)
                {
                    // Values are loaded only for columns without a list yet, so when two keys name
                    // the same referencing column the first one found wins.
                    if (!m_fk.ContainsKey(row["referencing_columns"].ToString()) ||
                        m_fk[row["referencing_columns"].ToString()] == null)
                    {
                        // The referenced table is located among all tables of the referenced
                        // database by matching owner and name; when it is not found the column
                        // keeps its null list.
                        TableListTrl listTrl = new TableListTrl(row["referenced_database"].ToString(), tableTrl.Connection);
                        ITrl referenceTrl = listTrl.GetTrls().Find(table => table.Parser.Extra[0] == row["referenced_owner"].ToString() &&
                                                table.Name == row["referenced_table"].ToString());
                        if (referenceTrl != null)
                        {
                            // Reads every data row of the referenced table and keeps the
                            // referenced column's raw values as allowed choices.
                            DataTabShowTrl tableDataShowTrl = TableDataTab.CreateTrl(referenceTrl as TableTrl, referenceTrl.Connection) as DataTabShowTrl;
                            if (tableDataShowTrl != null)
                            {
                                // store all values from referenced table
                                List<object> values = new List<object>();
                                foreach (FastRow frow in tableDataShowTrl.FastTable)
                                {
                                    values.Add(frow[row["referenced_columns"].ToString()]);
                                }

                                // add to collection
                                m_fk[row["referencing_columns"].ToString()] = values;
                            }

                        }
                    }
                }
                #endregion

                // check_condition
                #region CreateCheckConstraintTrl
                itrl = CheckConstraintsTab.CreateCheckConstraintTrl(tableTrl as TableTrl, tableTrl.Connection);
                FastData.FastTable checkFastTable = (itrl as ShowTrl).FastTable;
                foreach (FastRow row in checkFastTable)
                {
                    // Strips the constraint prefix and every parenthesis, e.g. "CONSTRAINT ck
                    // CHECK (qty > 0 and qty <= 100)" becomes "qty > 0 and qty <= 100".
                    string sqlCheck = row["text"].ToString().Replace(String.Format("CONSTRAINT {0} CHECK ", row[0].ToString()), "").Replace("(", "").Replace(")", "");

                    // Lower-casing matches the lookup in CheckGenerateColumnValue; splitting the
                    // example gives "qty > 0 " and " qty <= 100".
                    string[] mConditions = sqlCheck.ToLower().Split(new string[] { "and" }, StringSplitOptions.None);
                    foreach (string cond in mConditions)
                    {
                        // The two-character operators come first among the alternatives, so "<="
                        // is matched as one operator rather than as "<".
                        Regex r = new Regex(@"(<=)|(>=)|(<>)|[=<>]", RegexOptions.IgnoreCase);
                        Match mRegEx = r.Match(cond);

                        if (mRegEx.Success)
                        {
                            // Splitting on the matched operator gives the left side as key and the
                            // right side as bound, so "qty > 0 " yields "qty" and "0".
                            string[] condValues = cond.Split(new string[] { mRegEx.Groups[0].Value }, StringSplitOptions.None);

                            // Only the first condition per column is kept; in the example "qty <=
                            // 100" is skipped because "qty" is already present.
                            if (!m_check.ContainsKey(condValues[0].Trim()))
                            {
                                m_check.Add(condValues[0].Trim(), new object[] { mRegEx.Groups[0].Value, condValues[1].Trim() });
                            }
                        }
                    }
                }
                #endregion
            }
            else if (tableTrl is SATableTrl)
            {
                #region CreateForeignKeyTrl
                // In this listing the primary_column field is used both as the m_fk key and as the
                // column read from the referenced table.
                ITrl itrl = SATabs.ForeignKeysTab.CreateTrl(tableTrl as SATableTrl, tableTrl.Connection);

                FastData.FastTable fastTable = (itrl as ShowTrl).FastTable;
                foreach (FastRow row in fastTable)
                {
                    if (!m_fk.ContainsKey(row["primary_column"].ToString()) ||
                        m_fk[row["primary_column"].ToString()] == null)
                    {
                        // Referenced tables are searched within the current table's schema and
                        // matched by creator and name.
                        SA.Table.TableListTrl listTrl = new SA.Table.TableListTrl(tableTrl.Parser.Schema, tableTrl.Connection);
                        SATableTrl referenceTrl = listTrl.GetTrls().Find(table => table.Parser.Extra[0] == row["primary_creator"].ToString() &&
                                                table.Name == row["primary_tname"].ToString()) as SATableTrl;
                        if (referenceTrl != null)
                        {
                            DataTabShowTrl tableDataShowTrl = SATabs.TableDataTab.CreateTrl(referenceTrl, referenceTrl.Connection) as DataTabShowTrl;
                            if (tableDataShowTrl != null)
                            {
                                // store all values from referenced table
                                List<object> values = new List<object>();
                                foreach (FastRow frow in tableDataShowTrl.FastTable)
                                {
                                    values.Add(frow[row["primary_column"].ToString()]);
                                }

                                // add to collection
                                m_fk[row["primary_column"].ToString()] = values;
                            }
                        }
                    }
                }
                #endregion

                // check_condition
                #region CreateCheckConstraintTrl
                itrl = SATabs.CheckConstraintsTab.CreateTrl(tableTrl as SATableTrl, tableTrl.Connection);
                // Same check constraint parsing as above, so the same first-condition-per-column
                // rule applies.
                FastData.FastTable checkFastTable = (itrl as ShowTrl).FastTable;
                foreach (FastRow row in checkFastTable)
                {
                    string sqlCheck = row["text"].ToString().Replace(String.Format("CONSTRAINT {0} CHECK ", row[0].ToString()), "").Replace("(", "").Replace(")", "");

                    string[] mConditions = sqlCheck.ToLower().Split(new string[] { "and" }, StringSplitOptions.None);
                    foreach (string cond in mConditions)
                    {
                        Regex r = new Regex(@"(<=)|(>=)|(<>)|[=<>]", RegexOptions.IgnoreCase);
                        Match mRegEx = r.Match(cond);

                        if (mRegEx.Success)
                        {
                            string[] condValues = cond.Split(new string[] { mRegEx.Groups[0].Value }, StringSplitOptions.None);

                            if (!m_check.ContainsKey(condValues[0].Trim()))
                            {
                                m_check.Add(condValues[0].Trim(), new object[] { mRegEx.Groups[0].Value, condValues[1].Trim() });
                            }
                        }
                    }
                }
                #endregion
            }
        }


        /// <summary>
        /// Runs the shared constraint check with precision and scale 0 and returns the result as
        /// text, or an empty string when the result is null.
        /// </summary>
        private string CheckIntColumnValue(string column, object value, string type, int min, int max)
        {
            object result = null;

            result = CheckGenerateColumnValue(column, value, type, 0, 0, min, max);

            if (result != null)
                return result.ToString();

            return String.Empty;
        }

        /// <summary>
        /// Same as the integer helper but passes precision and scale so a regenerated decimal keeps
        /// the column's shape.
        /// </summary>
        private string CheckDecimalColumnValue(string column, object value, string type, int precision, int scale, int min, int max)
        {
            object result = null;

            result = CheckGenerateColumnValue(column, value, type, precision, scale, min, max);

            if (result != null)
                return result.ToString();

            return String.Empty;
        }

        private string CheckStringColumnValue(string column, object value, string type, int min, int max)
        {
            object result = null;

            result = CheckGenerateColumnValue(column, value, type, 0, 0, min, max);

            if (result != null)
                return result.ToString();

            return String.Empty;
        }

        /// <summary>
        /// Checks a generated date or time against the column's constraints using type-specific
        /// lower bounds and the current time as upper bound, then formats it as a date with
        /// DateFormat or as a short time.
        /// </summary>
        private string CheckDateTimeColumnValue(string column, object value, string type, bool returnDate)
        {
            object result = null;

            if (type.Equals("date"))
            {
                result = CheckGenerateColumnValue(column, value, type, 0, 0, new DateTime(), DateTime.Now);
            }
            else if (type.Equals("time") || type.Equals("smalltime"))
            {
                result = CheckGenerateColumnValue(column, value, type, 0, 0, new DateTime(), DateTime.Now);
            }
            else if (type.Equals("datetime") || type.Equals("bigdatetime"))
            {
                result = CheckGenerateColumnValue(column, value, type, 0, 0, new DateTime(1753, 1, 1), DateTime.Now);
            }
            else if (type.Equals("smalldatetime"))
            {
                result = CheckGenerateColumnValue(column, value, type, 0, 0, new DateTime(1900, 1, 1), DateTime.Now);
            }

            if (result != null)
            {
                if (returnDate)
                    return ((DateTime)result).ToString(_options.DateFormat);
                else
                    return ((DateTime)result).ToShortTimeString();
            }

            // A null result, for example when the type matched none of the branches above, falls
            // back to the current date or time.
            if (returnDate)
                return DateTime.Now.ToString(_options.DateFormat);
            else
                return DateTime.Now.ToShortTimeString();
        }

        /// <summary>
        /// Applies the foreign key rule first and the check condition second. A value missing from
        /// a non-empty referenced list is replaced by a random element of that list; an empty list
        /// throws InformationException. For a check like "qty &gt; 0", an int value of 0 with max
        /// 100 is replaced by GenerateInt(1, 100), and "&gt;=" keeps the bound itself as the lowest
        /// choice.
        /// </summary>
        private object CheckGenerateColumnValue(string column, object value, string type, int precision, int scale, object min, object max)
        {
            if (m_fk != null && m_fk.ContainsKey(column))
            {
                List<object> lFK = m_fk[column];
                if (lFK != null)
                {
                    if (lFK.Count > 0)
                    {
                        if (!lFK.Contains(value))
                        {
                            Random random = new Random();
                            // Random.Next treats its upper bound as exclusive, so any index from 0
                            // to Count - 1 can be chosen.
                            return(m_fk[column][random.Next(0, m_fk[column].Count)]);
                        }
                    }
                    else
                        throw new InformationException(System.Windows.Forms.MessageBoxIcon.Hand, String.Format("Unable to generate values for column '{0}'. There are no values in the referenced table.", column));
                }
            }

            if (m_check != null && m_check.ContainsKey(column.ToLower()))
            {
                object[] cond = m_check[column.ToLower()];

                if (cond[0].ToString() == ">" || cond[0].ToString() == ">=")
                {
                    if (type.In(new string[] { "bigint", "int", "integer", "smallint", "tinyint", "ubigint",
                                          "uint", "usmallint" }, StringComparison.InvariantCultureIgnoreCase)) // int
                    {
                        if (Convert.ToInt32(cond[1]) >= Convert.ToInt32(value))
                        {
                            if(cond[0].ToString() == ">")
                                return RandomGenerate.GenerateInt(Convert.ToInt32(cond[1])+1, Convert.ToInt32(max));
                            else
                                return RandomGenerate.GenerateInt(Convert.ToInt32(cond[1]), Convert.ToInt32(max));
                        }
                    }
                    else if (type.In(new string[] { "numeric", "decimal", "float", "money", "smallmoney", "real" },
                                          StringComparison.InvariantCultureIgnoreCase)) // simple and decimal
                    {
                        // Decimal and date branches regenerate from the bound only when it exceeds
                        // the value, and use the bound itself as the new lower end.
                        if (Convert.ToDecimal(cond[1]) > Convert.ToDecimal(value))
                            return RandomGenerate.GenerateDecimal(precision, scale, cond[1].ToString(), max.ToString());
                    }
                    else if (type.In(new string[] { "date", "time", "smalltime", "datetime", "bigdatetime", "smalldatetime" },
                                              StringComparison.InvariantCultureIgnoreCase)) // time
                    {
                        if (Convert.ToDateTime(cond[1]) > Convert.ToDateTime(value))
                            return RandomGenerate.GenerateDate(Convert.ToDateTime(cond[1]), Convert.ToDateTime(max));
                    }
                }
                else if (cond[0].ToString() == "<" || cond[0].ToString() == "<=")
                {
                    if (type.In(new string[] { "bigint", "int", "integer", "smallint", "tinyint", "ubigint",
                                          "uint", "usmallint" }, StringComparison.InvariantCultureIgnoreCase)) // int
                    {
                        // Mirrors the lower-bound case: "qty < 10" with value 12 and min 0 draws
                        // from GenerateInt(0, 9), and "<=" keeps 10 in range.
                        if (Convert.ToInt32(cond[1]) <= Convert.ToInt32(value))
                        {
                            if (cond[0].ToString() == "<")
                                return RandomGenerate.GenerateInt(Convert.ToInt32(min), Convert.ToInt32(cond[1])-1);
                            else
                                return RandomGenerate.GenerateInt(Convert.ToInt32(min), Convert.ToInt32(cond[1]));
                        }
                    }
                    else if (type.In(new string[] { "numeric", "decimal", "float", "money", "smallmoney", "real" },
                                          StringComparison.InvariantCultureIgnoreCase)) // simple and decimal
                    {
                        if (Convert.ToDecimal(cond[1]) < Convert.ToDecimal(value))
                            return RandomGenerate.GenerateDecimal(precision, scale, min.ToString(), cond[1].ToString());
                    }
                    else if (type.In(new string[] { "date", "time", "smalltime", "datetime", "bigdatetime", "smalldatetime" },
                                              StringComparison.InvariantCultureIgnoreCase)) // time
                    {
                        if (Convert.ToDateTime(cond[1]) < Convert.ToDateTime(value))
                            return RandomGenerate.GenerateDate(Convert.ToDateTime(min), Convert.ToDateTime(cond[1]));
                    }
                }
                else if (cond[0].ToString() == "=")
                {
                    // For an equality condition the condition's right-hand text replaces any
                    // different value, e.g. "flag = 1" makes every row get 1.
                    if (!value.ToString().Equals(cond[1]))
                    {
                        return cond[1];
                    }   
                }
            }


            // Values that no foreign key or check condition touched are returned unchanged,
            // including those under "<>" conditions.
            return value;
        }
    }
}

/*
 * Edits a DB2 trigger definition on two pages. The properties page holds the trigger name and
 * schema, the target table, the timing, the events, the referencing names, a comment and an UPDATE
 * OF column list; the body page holds the body, a WHEN clause, the for-each level and a secured
 * flag. Initialize sets up the controls for the connection kind and version,
 * MapOriginalCnsObjectToControls copies a loaded CNS2Trigger into the controls, and
 * MapControlsToTargetCnsObject copies them back into a target node made by the controller.
 * GetScript validates the inputs and, only when there are no errors, builds change notifications
 * carrying the generated script. Picking a table reloads the column grid from the database, and
 * the timing choice decides which object type can be picked and whether statement-level triggers
 * are allowed.
 */
using DorleRia.Schema.Common.PlInterfaces;
namespace Quest.Toad.DB2.Doe.Trigger
{
    using DevExpress.LookAndFeel;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using DorleRia.Schema.DB2.DBModel;
    using Quest.Toad.Db;
    using Quest.Toad.DB2;
    using Quest.Toad.DB2.Trl.Trigger;
    using Quest.Toad.Doe;
    using Quest.Toad.Formatting;
    using Quest.Toad.Gui.Confirmations;
    using Quest.Toad.Notification;
    using Quest.Toad.Parser;
    using Quest.Toad.Processing;
    using Quest.Toad.Shortcuts;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Shortcut = Quest.Toad.Shortcuts.Shortcut;

    /// <summary>
    /// The controller of the base form holds the original and target trigger nodes, which the two
    /// Map methods read and write.
    /// </summary>
    public sealed class TriggerEditorForm : Quest.Toad.DB2.Doe.DB2DoeFormWithControllerSupport
    {
        /// <summary>
        /// Copied from the main form in Initialize and may be null, so editorControl_KeyDown checks
        /// each one before use.
        /// </summary>
        private Shortcut _findNextShortcut;
        private Shortcut _findShortcut;
        private Shortcut _printShortcut;
        /// <summary>
        /// Checked next to the main form's print shortcut, so Ctrl+P prints the focused editor even
        /// when that shortcut is null or bound to other keys.
        /// </summary>
        private static readonly Shortcut TriggerPrintShortcut = new Shortcut("TriggerEditorForm.Print", Quest.Toad.Util.Global.GetString("Print Trigger information..."), new BarShortcut(Keys.P | Keys.Control));

        private IContainer components;
        private global::Quest.Toad.Doe.Base.DoePageControl pageProperties;
        private global::Quest.Toad.Doe.Base.DoePageControl pageBody;
        private Panel panelTop;
        private TextEdit edtTriggerName;
        private Label lblTriggerSchema;
        private Label lblTriggerName;
        private SchemaListControl schemaListControl;
        private GroupControl grpTable;
        private Label lblTableName;
        private Label lblTableSchema;
        private GroupControl grpReferencing;
        private TextEdit edtNewTable;
        private TextEdit edtOldTable;
        private TextEdit edtNewRow;
        private TextEdit edtOldRow;
        private Label lblNewTable;
        private Label lblOldTable;
        private Label lblNewRows;
        private Label lblOldRows;
        private GroupControl grpComment;
        private TextEdit edtComment;
        private PanelControl actionAndEventPanelControl;
        private GroupControl actionGroupControl;
        /// <summary>
        /// rbInsteadOf, rbAfter and rbBefore share RadioGroupIndex 1, so only one timing can be
        /// checked at a time.
        /// </summary>
        private CheckEdit rbInsteadOf;
        private CheckEdit rbAfter;
        private CheckEdit rbBefore;
        private PanelControl panelControl2;
        private GroupControl groupBoxColumns;
        private SchemaTableControl schemaTableControl;
        private GroupControl grpTriggerBody;
        private Quest.Toad.Editor.EditorControl bodyEditorControl;
        private GroupControl grpWhenClause;
        private Quest.Toad.Editor.EditorControl whenClauseEditorControl;
        private GroupControl grpForEach;
        /// <summary>
        /// rbStatement and rbRow share RadioGroupIndex 2, so exactly one for-each level is shown as
        /// chosen.
        /// </summary>
        private CheckEdit rbStatement;
        private CheckEdit rbRow;
        private GroupControl eventGroupControl;
        /// <summary>
        /// The three event boxes start in radio style with RadioGroupIndex 3, and Initialize turns
        /// them into independent checkboxes only on LUW 9.7.4 and later.
        /// </summary>
        private CheckEdit updateCheckEdit;
        private CheckEdit deleteCheckEdit;
        private CheckEdit insertCheckEdit;
        private Panel pnlButtons;
        private SimpleButton btnTuneQuery;
        private SimpleButton btnFormatQuery;
        private SimpleButton btnValidateQuery;
        /// <summary>
        /// Each node holds four cells in the order selected flag, column name, data type and null,
        /// matching the object arrays passed to AppendNode.
        /// </summary>
        private Quest.Toad.TreeList.ToadTreeList treelistColumns;
        private TreeListColumn colSelected;
        private RepositoryItemCheckEdit riSelected;
        private TreeListColumn colColumn;
        private TreeListColumn colDataType;
        private TreeListColumn colNull;
        private PanelControl referencingRowsPanelControl;
        private PanelControl referencingTablesPanelControl;
        private GroupControl grpSecured;
        private CheckEdit ceSecured;
        private Panel pnlSearchBody;

        public TriggerEditorForm()
        {
            this.InitializeComponent();
            // InitializeComponent runs first, so every control exists before the controller is set
            // up with the TriggerTrl type and SQLObject.Trigger.
            this.InitController(typeof(TriggerTrl), SQLObject.Trigger);
        }

        /// <summary>
        /// Fills every control from the controller's original trigger node; it relies on Initialize
        /// having already set the connection-specific check styles and visibility.
        /// </summary>
        internal override void MapOriginalCnsObjectToControls()
        {
            CNS2Trigger node = this.Controller.GetOriginalNode<CNS2Trigger>();
            edtTriggerName.Text = NameToUI(node.Name);
            // The trigger schema comes from the Schema-level parent of the node's full ID; when
            // there is none, the schema list keeps its current value.
            var parentNodeId = node.FullID.GetParent(SQLObject.Schema);
            if (parentNodeId != null)
            {
                schemaListControl.SchemaName = parentNodeId.Name;
            }
            // On alter, the schema and name identify the existing trigger, so both are locked.
            schemaListControl.Enabled = edtTriggerName.Enabled = !this.IsAlter;

            if (node.Table != null)
            {
                schemaTableControl.SchemaName = node.Table.Owner;
                schemaTableControl.ObjectName = node.Table.Name;
            }

            // Runs before the timing is loaded: it shows the referencing-tables panel, re-runs the
            // timing handler and the resize logic, and sets the secured controls.
            this.SetTriggerType(false);
            // A new trigger with no events starts with INSERT checked, so at least one event is
            // selected.
            if (this.IsCreate && (node.Events.Count == 0))
            {
                insertCheckEdit.Checked = true;
            }
            else
            {
                // Only rbInsteadOf's handler is detached. Checking rbAfter or rbBefore still runs
                // TriggerTiming_Changed, and SetTimingRelation is applied explicitly further down
                // anyway.
                rbInsteadOf.CheckedChanged -= new EventHandler(this.TriggerTiming_Changed);
                switch (node.Timing)
                {
                    case CNS2Trigger.TimingInd.AFTER:
                        rbAfter.Checked = true;
                        break;

                    case CNS2Trigger.TimingInd.BEFORE:
                        rbBefore.Checked = true;
                        break;

                    case CNS2Trigger.TimingInd.INSTEAD_OF:
                        rbInsteadOf.Checked = true;
                        break;
                }
                rbInsteadOf.CheckedChanged += new EventHandler(this.TriggerTiming_Changed);
                // With the radio-style boxes of non-LUW or older connections, checking a later
                // event unchecks the earlier one, so only the last event listed stays checked. On
                // LUW 9.7.4 and later all listed events stay checked.
                foreach (CNS2Trigger.EventInd triggerEvent in node.Events)
                {
                    switch (triggerEvent)
                    {
                        case CNS2Trigger.EventInd.INSERT:
                            insertCheckEdit.Checked = true;
                            break;

                        case CNS2Trigger.EventInd.DELETE:
                            deleteCheckEdit.Checked = true;
                            break;

                        case CNS2Trigger.EventInd.UPDATE:
                            updateCheckEdit.Checked = true;
                            break;
                    }
                }
            }

            // ForEachStatement true means FOR EACH STATEMENT; false selects the row level.
            if (node.ForEachStatement)
            {
                rbStatement.Checked = true;
            }
            else
            {
                rbRow.Checked = true;
            }
            // Applied after the for-each level is loaded, so any timing other than AFTER overrides
            // it. For example, a BEFORE trigger stored with ForEachStatement true is shown as FOR
            // EACH ROW, with rbStatement disabled.
            this.SetTimingRelation();

            edtNewRow.Text =node.RefNewAs;
            edtOldRow.Text = node.RefOldAs;
            edtNewTable.Text = node.RefNewTableAs;
            edtOldTable.Text = node.RefOldTableAs;
            whenClauseEditorControl.Editor.Text = node.SearchCondition;
            bodyEditorControl.Editor.Text = node.Body;
            edtComment.Text = node.Comments;

            // Ticks grid rows whose name matches a stored UPDATE OF column after double quotes are
            // trimmed from both ends of the stored name. For example, the stored name "COL1" in
            // quotes matches the grid row COL1.
            foreach (TreeListNode columnNode in treelistColumns.Nodes)
            {
                string columnName = columnNode["colColumn"].ToString();
                foreach (string update in node.ColumnsUpdate)
                {

                    if (update.Trim(new Char[] { '"' }) == columnName)
                    {
                        columnNode["colSelected"] = true;
                    }
                }
            }

            // Any stored column that has no grid row is appended as a ticked row with empty type
            // and null cells, keeping its untrimmed name, so no stored column is lost from the
            // list.
            foreach (string update in node.ColumnsUpdate)
            {
                bool addColumn = true;
                foreach (TreeListNode columnNode in treelistColumns.Nodes)
                {
                    if (columnNode["colColumn"].ToString() == update.Trim(new Char[] { '"' }))
                    {
                        addColumn = false;
                        break;
                    }
                }
                if (addColumn)
                {
                    treelistColumns.AppendNode(new object[] { true, update, null, null }, null);
                }
            }
            // The column grid is usable only when UPDATE is among the events;
            // rbUpdate_CheckedChanged keeps this in step afterwards.
            groupBoxColumns.Enabled = updateCheckEdit.Checked;
            treelistColumns.Enabled = updateCheckEdit.Checked;
            // Shown as secured only when the node is secured and the connection version is at
            // least 10.0.0.
            ceSecured.Checked = node.Secured && IsSecureEnabled();
        }

        /// <summary>
        /// Statement-level triggers are offered only with AFTER timing; any other timing disables
        /// rbStatement and forces the row level.
        /// </summary>
        private void SetTimingRelation()
        {
            rbStatement.Enabled = rbAfter.Checked;
            if (!rbAfter.Checked)
            {
                rbRow.Checked = true;
            }
        }

        /// <summary>
        /// Builds a fresh target node from the controls. The trigger schema and name go through
        /// NameToModel, while the table schema and name are taken from the table control as they
        /// are.
        /// </summary>
        internal override void MapControlsToTargetCnsObject()
        {
            string schema = NameToModel(schemaListControl.SchemaName);
            string tabSchema = schemaTableControl.SchemaName;
            string tabName = schemaTableControl.ObjectName;
            var trigger = Controller.CreateAddTargetNode<CNS2Trigger>(
                NodeId.Create(schema, SQLObject.Schema, NameToModel(edtTriggerName.Text), SQLObject.Trigger, null));
            trigger.Table = NodeId.Create(tabSchema, SQLObject.Schema, tabName, SQLObject.Table, null); ;

            // AFTER wins over BEFORE, and a checked rbInsteadOf then overrides either. If no
            // timing box is checked, Timing is not assigned here.
            if (rbAfter.Checked)
            {
                trigger.Timing = CNS2Trigger.TimingInd.AFTER;
            }
            else if (rbBefore.Checked)
            {
                trigger.Timing = CNS2Trigger.TimingInd.BEFORE;
            }
            if (rbInsteadOf.Checked)
            {
                trigger.Timing = CNS2Trigger.TimingInd.INSTEAD_OF;
            }

            // The events are rebuilt from scratch in the order INSERT, DELETE, UPDATE, so
            // unchecked events never carry over from the node.
            trigger.Events.Clear();
            if (insertCheckEdit.Checked)
            {
                trigger.Events.Add(CNS2Trigger.EventInd.INSERT);
            }
            if (deleteCheckEdit.Checked)
            {
                trigger.Events.Add(CNS2Trigger.EventInd.DELETE);
            }
            if (updateCheckEdit.Checked)
            {
                trigger.Events.Add(CNS2Trigger.EventInd.UPDATE);
            }

            // If neither for-each radio is checked, ForEachStatement is left as the new node has
            // it.
            if (rbRow.Checked)
            {
                trigger.ForEachStatement = false;
            }
            else if (rbStatement.Checked)
            {
                trigger.ForEachStatement = true;
            }

            trigger.RefOldAs = edtOldRow.Text;
            trigger.RefNewAs = edtNewRow.Text;
            trigger.RefOldTableAs= edtOldTable.Text;
            trigger.RefNewTableAs = edtNewTable.Text;
            trigger.Body = bodyEditorControl.Editor.Text;
            // Trailing whitespace is trimmed and a blank result becomes null. For example, "NEW.X
            // > 0  " is stored as "NEW.X > 0", and a WHEN text of only spaces and newlines is
            // stored as null. Leading whitespace is kept.
            trigger.SearchCondition = whenClauseEditorControl.Editor.Text.TrimEnd().Length == 0 ? null : whenClauseEditorControl.Editor.Text.TrimEnd();
            trigger.ColumnsUpdate.Clear();
            // Columns are written only for UPDATE triggers that are not INSTEAD OF and have at
            // least one ticked row; otherwise ColumnsUpdate stays empty after the Clear above.
            if (updateCheckEdit.Checked && IsColumnSelected() && !rbInsteadOf.Checked)
            {
                foreach (TreeListNode node in treelistColumns.Nodes)
                {
                    if ((bool) node["colSelected"])
                    {
                        string column = node["colColumn"].ToString();
                        trigger.ColumnsUpdate.Add(column);
                    }
                }
            }
            // Secured is written only when the connection version is at least 10.0.0; otherwise it
            // is false whatever the checkbox shows.
            trigger.Secured = ceSecured.Checked && IsSecureEnabled();
            trigger.Comments = edtComment.Text;
        }

        /// <summary>
        /// Sets up the controls for the connection kind, version and the location the form was
        /// opened from, then calls base.Initialize as the last step.
        /// </summary>
        protected override void Initialize()
        {
            base.AddQualifierControl(DB2BaseDoeForm.QualifierTypeEnum.SchemaName, schemaListControl);
            base.AddQualifierControl(DB2BaseDoeForm.QualifierTypeEnum.ObjectName, edtTriggerName);
            this.SetUpHelp();
            this.schemaTableControl.Connection = base.Connection;
            // Several events can be chosen at once only on LUW at version 9.7.4 or later.
            // RadioGroupIndex -1 takes the boxes out of their shared group there; on other
            // connections they stay in group 3 as radios, allowing one event.
            bool isLuw = base.Connection.IsLuw() && (base.Connection.Version >= new DatabaseVersion(9, 7, 4));
            if (isLuw)
            {
                updateCheckEdit.Properties.CheckStyle = deleteCheckEdit.Properties.CheckStyle = insertCheckEdit.Properties.CheckStyle = CheckStyles.Standard;
                updateCheckEdit.Properties.RadioGroupIndex =deleteCheckEdit.Properties.RadioGroupIndex = insertCheckEdit.Properties.RadioGroupIndex = -1;
            }
            else
            {
                updateCheckEdit.Properties.CheckStyle = deleteCheckEdit.Properties.CheckStyle = insertCheckEdit.Properties.CheckStyle = CheckStyles.Radio;
            }
            // The table qualifier is labelled Schema on LUW and Creator on z/OS.
            if (base.Connection.IsLuw())
            {
                this.lblTableSchema.Text = Quest.Toad.Util.Global.GetString("Schema:");
            }
            else if (base.Connection.IsZos())
            {
                // On z/OS below V91 the INSTEAD OF option is hidden, leaving BEFORE and AFTER.
                if (base.Connection.Version < Constants.Versions.V91)
                {
                    this.rbInsteadOf.Visible = false;
                }
                this.lblTableSchema.Text = Quest.Toad.Util.Global.GetString("Creator:");
            }
            // When the form is opened from a view or a view list, INSTEAD OF is preselected
            // without running the timing handler.
            if ((this.Trl is global::Quest.Toad.DB2.Trl.View.ViewListTrl) || (this.Trl is global::Quest.Toad.DB2.Trl.View.ViewTrl))
            {
                this.rbInsteadOf.CheckedChanged -= new EventHandler(this.TriggerTiming_Changed);
                this.rbInsteadOf.Checked = true;
                this.rbInsteadOf.CheckedChanged += new EventHandler(this.TriggerTiming_Changed);
            }
            // This overrides the Table type set in InitializeComponent; TriggerTiming_Changed
            // later switches between TriggerObject and View as the timing changes.
            schemaTableControl.ObjectType = ObjectType.TriggerObject;
            if (this.IsCreate)
            {
                this.SetDefaultSchema();
                if (this.Trl != null)
                {
                    // When opened on a filtered list or a schema, the first entry of Trls becomes
                    // the working Trl, so a table, view or CGT table selected there can be
                    // recognised below.
                    if (((this.Trl is global::Quest.Toad.Trl.FilteredSqlTrl) || (this.Trl is global::Quest.Toad.DB2.Trl.Schema.SchemaTrl)) && (this.Trls.Count > 0))
                    {
                        this.Trl = this.Trls[0];
                    }
                    if ((this.Trl is global::Quest.Toad.DB2.Trl.Table.TableTrl) || (this.Trl is global::Quest.Toad.DB2.Trl.View.ViewTrl) ||
                        (this.Trl is global::Quest.Toad.DB2.Trl.CGTTable.CGTTableTrl))
                    {
                        // The table picker is prefilled from the parsed location and marked as
                        // preselected.
                        this.SetTableForTrigger(this.Trl);
                    }
                }
                // New triggers start with the column grid disabled; it is enabled once UPDATE is
                // checked.
                this.groupBoxColumns.Enabled = false;
                treelistColumns.Enabled = false;
            }
            else
            {
                // Any non-create mode expects a TriggerTrl here; the cast throws if the Trl is of
                // another type.
                var triggerTrl = (TriggerTrl)this.Trl;
                if (triggerTrl != null)
                {
                    if (this.IsCreateLike)
                    {
                        // For create-like editing, the schema and table values already loaded are
                        // marked as preselected.
                        this.schemaListControl.SchemaControl.IsPreExistedSelect = true;
                        this.schemaTableControl.IsSchemaPreExistedSelect = this.schemaTableControl.IsNamePreExistedSelect = true;
                    }
                }
            }
            // Hooked here and removed again in Dispose.
            base.RefreshClicked += new EventHandler(this.RefreshTrls);
            // Focus goes to the trigger name only when it can take focus; on alter it is disabled
            // by MapOriginalCnsObjectToControls.
            if (this.edtTriggerName.CanFocus)
            {
                this.edtTriggerName.Focus();
            }
            if (base.Connection.IsZos())
            {
                this.btnTuneQuery.Image = Global.ImageList.Images[894];
            }
            else
            {
                this.btnTuneQuery.Image = Global.ImageList.Images[0x79];
            }
            this.btnFormatQuery.Image = Global.ImageList.Images[200];
            this.btnValidateQuery.Image = Global.ImageList.Images[0x1a9];
            this._findShortcut = Global.MainForm.FindShortcut;
            this._findNextShortcut = Global.MainForm.FindNextShortcut;
            this._printShortcut = Global.MainForm.PrintShortcut;
            this.bodyEditorControl.Connection = base.Connection;
            // Both editors share one KeyDown handler, which decides from focus which editor to act
            // on.
            this.bodyEditorControl.Editor.KeyDown += new KeyEventHandler(this.editorControl_KeyDown);
            this.whenClauseEditorControl.Editor.KeyDown += new KeyEventHandler(this.editorControl_KeyDown);
            base.Initialize();
        }

        /// <summary>
        /// Builds a column-list location as the type location plus TABLE, the encoded schema, the
        /// encoded table and COLUMNS, joined by slashes, and loads it as a table of rows. Trailing
        /// spaces are trimmed from the schema and table before they are encoded.
        /// </summary>
        public void RetrieveColumns(IConnection conn, string tableName, string tableSchema)
        {
            ITrl typeTrl = conn.TypeTrl;
            string newTrl = typeTrl.Location + "TABLE";
            newTrl = (((newTrl + "/" + TrlParser.Encode(tableSchema.TrimEnd())) + "/" + TrlParser.Encode(tableName.TrimEnd())) + "/COLUMNS");
            BaseSqlTrl columnsTrl = (BaseSqlTrl)global::Quest.Toad.DB2.Trl.Table.TableTrl.TableColumnsTrl(newTrl, conn, null);
            global::Quest.FastData.FastTable fastTable = columnsTrl.FastTable;
            // Clearing drops all ticks, so picking another table resets the UPDATE OF selection.
            treelistColumns.ClearNodes();
            foreach (global::Quest.FastData.FastRow row in (global::Quest.FastData.BaseRowCollection<global::Quest.FastData.FastTable>)fastTable.Rows)
            {
                // Fields 0, 2 and 3 of each row fill the name, data type and null cells, and each
                // new row starts unticked.
                treelistColumns.AppendNode(new object[] { false, row[0], row[2], row[3] }, null);
            }
        }

        private void SetDefaultSchema()
        {
            // Sets the table schema, not the trigger schema, to the connection's DOE default; this
            // needs a DB2ToadConnection.
            schemaTableControl.SchemaName = ((DB2ToadConnection) base.Connection).DefaultSchemaForDOE;
        }
        
        private void SetTableForTrigger(ITrl trl)
        {
            global::Quest.Toad.Trl.TrlParser parser = new TrlParser(trl);
            schemaTableControl.SchemaName = parser.Schema;
            schemaTableControl.IsSchemaPreExistedSelect = true;
            schemaTableControl.ObjectName = parser.DatabaseObject;
            schemaTableControl.IsNamePreExistedSelect = true;
        }

        /// <summary>
        /// Accepts only trigger locations on the same connection as this form.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            return ((trl is Quest.Toad.DB2.Trl.Trigger.TriggerTrl) && (trl.Connection == base.Connection));
        }

        /// <summary>
        /// Each check adds a ScriptError naming the page and control to show. The script is
        /// generated only when no errors were found.
        /// </summary>
        public override Quest.Toad.Doe.ScriptInfo GetScript()
        {
            Quest.Toad.Doe.ScriptInfo script = new Quest.Toad.Doe.ScriptInfo();
            if (DB2BaseDoeForm.IsNullOrWhiteSpace(this.schemaListControl.SchemaName))
            {
                script.Errors.Add(new Quest.Toad.Doe.ScriptError(Global.GetString("Missing Trigger Schema"), Global.GetString("Please select Trigger Schema"),
                                       this.pageProperties, this.schemaListControl, null));
            }
            if (DB2BaseDoeForm.IsNullOrWhiteSpace(this.edtTriggerName.Text))
            {
                script.Errors.Add(new Quest.Toad.Doe.ScriptError(Global.GetString("Missing Trigger Name"), Global.GetString("Please specify Trigger Name"), 
                                       this.pageProperties, this.edtTriggerName, null));
            }
            if (DB2BaseDoeForm.IsNullOrWhiteSpace(this.schemaTableControl.SchemaName))
            {
                script.Errors.Add(new Quest.Toad.Doe.ScriptError(Global.GetString("Missing Table Schema"), Global.GetString("Please select Table Schema"),
                                       this.pageProperties, this.schemaTableControl, null));
            }
            if (DB2BaseDoeForm.IsNullOrWhiteSpace(this.schemaTableControl.ObjectName))
            {
                script.Errors.Add(new ScriptError(Global.GetString("Missing Table Name"), Global.GetString("Please select Table"),
                                       this.pageProperties, this.schemaTableControl, null));
            }
            if (DB2BaseDoeForm.IsNullOrWhiteSpace(this.bodyEditorControl.Editor.Text))
            {
                script.Errors.Add(new ScriptError(Global.GetString("Missing Trigger Body"), Global.GetString("Please specify Trigger body"), 
                                       this.pageProperties, this.bodyEditorControl, null));
            }
            // At least one event is required; the error points at the INSERT box.
            if (!insertCheckEdit.Checked && !deleteCheckEdit.Checked && !updateCheckEdit.Checked)
            {
                script.Errors.Add(new ScriptError(Global.GetString("Missing Trigger Event"), Global.GetString("Please specify Trigger event"), 
                                       this.pageProperties, insertCheckEdit, null));
            }
            // INSTEAD OF triggers must be row-level, must have no UPDATE OF columns and, with
            // UPDATE, must have no WHEN clause.
            if( rbInsteadOf.Checked )
            {
                if( rbStatement.Checked )
                {
                    script.Errors.Add(new ScriptError(Global.GetString("For Each Statement not allowed with Instead Of Triggers"), Global.GetString("Please specify For Each Row"), 
                                           this.pageBody, rbRow, null));
                }
                // Besides reporting the error, this unticks every column row, so the same check
                // passes on the next attempt.
                if (updateCheckEdit.Checked && IsColumnSelected())
                {
                    foreach (TreeListNode node in treelistColumns.Nodes)
                    {
                        node["colSelected"] = false;
                    }
                    script.Errors.Add(new ScriptError(Global.GetString("Selected Update Of Columns not allowed with Instead Of Triggers"), Global.GetString("All Update Of Columns have been unselected"), 
                                           this.pageProperties, treelistColumns, null));
                }
                // The untrimmed text length is tested here.
                if (updateCheckEdit.Checked && (whenClauseEditorControl.Editor.Text.Length > 0))
                {
                    script.Errors.Add(new ScriptError(Global.GetString("When Clause not allowed with Instead Of Triggers"), Global.GetString("Please remove the When Clause text"), 
                                           this.pageBody, this.whenClauseEditorControl, null));
                }
            }
            if (script.Errors.Count == 0)
            {
                NotificationInfo triggerNotification;

                // Create and create-like both announce a new trigger at a location built from the
                // TRIGGER type, the model schema and the model name. The location the form was
                // opened from, if any, is announced as altered.
                if (this.IsCreate || this.IsCreateLike)
                {
                    TrlParser parser = new TrlParser(base.Connection.TypeTrl)
                    {
                        Type = "TRIGGER",
                        Schema = NameToModel(this.schemaListControl.SchemaName),
                        DatabaseObject = NameToModel(this.edtTriggerName.Text)
                    };
                    triggerNotification = new NotificationInfo(ObjectActivity.Create, new TriggerTrl(parser.Trl, base.Connection));
                    if (this.Trl != null)
                    {
                        NotificationInfo sourceNotification = new NotificationInfo(ObjectActivity.Altered, this.Trl);
                        script.NotificationInfo.Add(sourceNotification);
                    }
                }
                else
                {
                    // On alter, both a TABLE and a VIEW location with the table control's schema
                    // and name are announced as altered; the same parser is reused with only its
                    // Type changed.
                    triggerNotification = new NotificationInfo(ObjectActivity.Altered, this.Trl);
                    TrlParser ownerParser = new TrlParser(base.Connection.TypeTrl)
                    {
                        Type = "TABLE",
                        Schema = NameToModel(this.schemaTableControl.SchemaName),
                        DatabaseObject = NameToModel(this.schemaTableControl.ObjectName)
                    };
                    ITrl tableTrl = new Quest.Toad.DB2.Trl.Table.TableTrl(ownerParser.Trl, base.Connection);
                    NotificationInfo tableNotification = new NotificationInfo(ObjectActivity.Altered, tableTrl);
                    script.NotificationInfo.Add(tableNotification);
                    ownerParser.Type = "VIEW";
                    ITrl viewTrl = new Quest.Toad.DB2.Trl.View.ViewTrl(ownerParser.Trl, base.Connection);
                    NotificationInfo viewNotification = new NotificationInfo(ObjectActivity.Altered, viewTrl);
                    script.NotificationInfo.Add(viewNotification);
                }
                // The generated script travels with the trigger notification, which is added after
                // the owner notifications.
                triggerNotification.Append(this.GenerateScript());
                script.NotificationInfo.Add(triggerNotification);
            }
            return script;
        }
        

        /// <summary>
        /// Returns true at the first ticked row and false for an empty grid; every row's selected
        /// cell is expected to hold a bool.
        /// </summary>
        private bool IsColumnSelected()
        {
            foreach (TreeListNode node in treelistColumns.Nodes)
            {
                if ((bool) node["colSelected"])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks that the body is a single SELECT by splitting it into parser chunks, then runs it
        /// on a connection outside the transaction, with the default schema applied when there is
        /// one.
        /// </summary>
        private void ValidateQuery()
        {
            if (bodyEditorControl.Editor.Text.Length == 0)
            {
                ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OK, Global.ApplicationTitle, 
                                      Global.GetString("Please enter a valid SQL statement"));
                return;
            }
            string sqlTxt = bodyEditorControl.Editor.Text.Trim();
            IDbConnection connection = base.Connection.DbWithoutTransaction();
            try
            {
                string defaultSchema = base.Connection.DefaultSchema;
                if (!string.IsNullOrEmpty(defaultSchema) && (connection != null))
                {
                    base.Connection.ChangeSchema(connection, defaultSchema);
                }
                var scripteng = new ScriptEngine(base.Connection, connection);
                CommandResult result = new CommandResult();
                bool queryInvalid = false;
                short statementCount = 0;
                using (new Busy())
                {
                    try
                    {
                        // Every chunk must be a SELECT, and a second chunk aborts. For example,
                        // "SELECT 1 FROM T; SELECT 2 FROM T" raises statementCount to 2 on the
                        // second chunk and shows the single-statement message.
                        foreach (IParserChunk chunk in scripteng.Connection.Parser.Chunks(sqlTxt))
                        {
                            if (chunk.ChunkType != Quest.QP5.ChunkTypes.SelectStatement)
                            {
                                string notSelectMessage = Quest.Toad.Util.Global.GetString("The query is not a valid SELECT statement");
                                ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, notSelectMessage);
                                return;
                            }
                            if (++statementCount > 1)
                            {
                                string singleStatementMessage = Quest.Toad.Util.Global.GetString("Only a single statement can be specified in the query");
                                ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, singleStatementMessage);
                                return;
                            }
                        }
                        // Rolls back the connection before running the statement text as given;
                        // the reader is closed without reading rows, so only the execution itself
                        // is checked.
                        base.Connection.RollbackConnection(connection);
                        IBM.Data.DB2.DB2Command command = new IBM.Data.DB2.DB2Command(sqlTxt, (IBM.Data.DB2.DB2Connection) connection);
                        IBM.Data.DB2.DB2DataReader reader = command.ExecuteReader();
                        reader.Close();
                    }
                    catch (Exception exception)
                    {
                        // Any exception from parsing or execution is shown to the user with its
                        // message as the text.
                        string txt = Global.GetString("{0}", new object[] { exception.Message });
                        ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, txt);
                        base.Connection.Release(connection);
                        return;
                    }
                    if ((result.Exception != null) && !result.Exception.InnerException.Message.Contains("SQL0540N"))
                    {
                        queryInvalid = true;
                    }
                    if (!queryInvalid)
                    {
                        ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("Query validated successfully"));
                    }
                    else
                    {
                        string invalidQueryMessage = Global.GetString("Invalid query.  Check the syntax and re-validate.");
                        ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, invalidQueryMessage);
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try, including the early returns for a non-SELECT or
                // extra statement.
                base.Connection.Release(connection);
            }
        }

        private void FormatQuery()
        {
            if (bodyEditorControl.Editor.Text.Length == 0)
            {
                ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("Statement not available."));
            }
            else
            {
                // Formats with the connection's parser, removes tag lines from the result and
                // trims it before putting it back into the editor.
                string sql = SqlFormatter.FormatText(((Connection)base.Connection).Parser, bodyEditorControl.Editor.Text);
                sql = Quest.Toad.DB2.DB.DBUtil.RemoveTagLines(sql);
                bodyEditorControl.Editor.Text = sql.Trim();
            }
        }

        private void TuneQuery()
        {
            if (bodyEditorControl.Editor.Text.Length == 0)
            {
                ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("Statement not available."));
                return;
            }
            // Picks the optimizer by the connection's Type string; types other than DB2 and DB2ZOS
            // do nothing.
            if (base.Connection.Type == "DB2")
            {
                Quest.Toad.DB2.SQLOptimizer.SQLOptimizer.LaunchDB2UDBOptimizerWStmt(bodyEditorControl.Editor.Text, "");
            }
            else if (base.Connection.Type == "DB2ZOS")
            {
                Quest.Toad.DB2.SQLOptimizer.SQLOptimizer.LaunchDB2ZOSOptimizerWStmt(bodyEditorControl.Editor.Text, "");
            }
        }

        private void schemaTableControl_TableChanged(object sender, EventArgs e)
        {
            // TrimEnd(null) removes trailing whitespace; the table name is passed before the
            // schema, matching the parameter order of RetrieveColumns.
            this.RetrieveColumns(base.Connection, this.schemaTableControl.ObjectName.TrimEnd(null), this.schemaTableControl.SchemaName.TrimEnd(null));
        }

        private void rbUpdate_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxColumns.Enabled = updateCheckEdit.Checked;
            treelistColumns.Enabled = updateCheckEdit.Checked;
        }

        /// <summary>
        /// Does nothing while the form is hidden. Otherwise INSTEAD OF restricts the table picker
        /// to views, any other timing uses the trigger object type, and the for-each rules are
        /// reapplied.
        /// </summary>
        private void TriggerTiming_Changed(object sender, EventArgs e)
        {
            if( this.Visible )
            {
                if (rbInsteadOf.Checked)
                {
                    schemaTableControl.ObjectType = ObjectType.View;
                }
                else
                {
                    schemaTableControl.ObjectType = ObjectType.TriggerObject;
                }
                SetTimingRelation();
            }
        }

        private void edtTriggerName_TextChanged(object sender, EventArgs e)
        {
            // Keeps the base form's DatabaseObject in step with the name being typed, converted by
            // NameToModel.
            base.DatabaseObject = DB2BaseDoeForm.NameToModel(edtTriggerName.Text);
        }

        /// <summary>
        /// On refresh, tells the schema list's location to drop its cache when it supports caching.
        /// </summary>
        private void RefreshTrls(object sender, EventArgs args)
        {
            ITrl trl;
            if ((trl = schemaListControl.SchemaControl.Trl) != null)
            {
                global::Quest.Toad.Trl.ITrlCache cache;
                if ((cache = trl as global::Quest.Toad.Trl.ITrlCache) != null)
                {
                    cache.InvalidateCache();
                }
            }
        }

        private void TriggerEditorForm_Shown(object sender, EventArgs e)
        {
            // Gives the action group grpForEach's top and height and starts it 2 pixels to the
            // right of grpForEach's right edge; its width is set by the resize handler.
            actionGroupControl.Top= grpForEach.Top;
            actionGroupControl.Left = grpForEach.Right + 2;
            actionGroupControl.Height = grpForEach.Height;
        }

        private void btnValidateQuery_Click(object sender, EventArgs e)
        {
            ValidateQuery();
        }
        private void btnFormatQuery_Click(object sender, EventArgs e)
        {
            this.FormatQuery();
        }

        private void btnTuneQuery_Click(object sender, EventArgs e)
        {
            this.TuneQuery();
        }

        private void editorControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts on the body editor when it holds focus, otherwise on the WHEN clause editor.
            Quest.Toad.Editor.EditorControl editor = this.bodyEditorControl.ContainsFocus ? this.bodyEditorControl : this.whenClauseEditorControl;
            if ((this._findShortcut != null) && this._findShortcut.CheckKey(Scope.None, e))
            {
                editor.DoFind();
            }
            else if ((this._findNextShortcut != null) && this._findNextShortcut.CheckKey(Scope.None, e))
            {
                editor.DoFindNext();
            }
            else if (((this._printShortcut != null) && this._printShortcut.CheckKey(Scope.None, e)) || TriggerPrintShortcut.CheckKey(Scope.None, e))
            {
                // Printing goes ahead only when the editor supplies a document and the print
                // dialog returns OK.
                PrintDocument printDocument = editor.GetPrintDocument();
                if ((printDocument != null) && (Quest.Toad.Plugin.PrintServices.InvokePrintDialog(printDocument) == DialogResult.OK))
                {
                    printDocument.Print();
                }
            }
        }

        /// <summary>
        /// Replaces the help topics that InitializeComponent set on pageProperties and pageBody,
        /// and adds one for the SQL page.
        /// </summary>
        private void SetUpHelp()
        {
            helpTopicProvider.SetHelpFile(pageProperties, @"TS90.chm");
            helpTopicProvider.SetHelpFile(pageBody, @"TS90.chm");
            helpTopicProvider.SetHelpFile(SqlPageControl, @"Toad.chm");

            helpTopicProvider.SetHelpTopic(SqlPageControl, "1010");
            helpTopicProvider.SetHelpTopic(pageProperties, @"145");
            helpTopicProvider.SetHelpTopic(pageBody, @"144");
        }

        private void plSqlCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            SetTriggerType(true);
        }

        private void sqlTypeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            SetTriggerType(false);
        }

        /// <summary>
        /// Passing true hides the referencing-tables panel. The timing handler and resize logic are
        /// re-run so the pickers and widths match, and the secured controls are refreshed from the
        /// connection version.
        /// </summary>
        private void SetTriggerType(bool isPlSql)
        {
            referencingTablesPanelControl.Visible = !isPlSql;
            TriggerTiming_Changed(this, EventArgs.Empty);
            TriggerEditorForm_Resize(this, EventArgs.Empty);
            ceSecured.Enabled = IsSecureEnabled();
            grpSecured.Visible = IsSecureVisible();
        }

        private bool IsSecureEnabled()
        {
            // Uses the same version test as visibility, so the checkbox is enabled exactly when
            // its group is shown.
            return IsSecureVisible();
        }

        private bool IsSecureVisible()
        {
            // True for connection versions 10.0.0 and later.
            return base.Connection.Version >= new DatabaseVersion(10, 0, 0);
        }

        /// <summary>
        /// Each half-width rule follows its container. For example, a grpReferencing 600 pixels
        /// wide gives the tables panel 300, and only while that panel is visible.
        /// </summary>
        private void TriggerEditorForm_Resize(object sender, EventArgs e)
        {
            if (referencingTablesPanelControl.Visible)
            {
                referencingTablesPanelControl.Width = grpReferencing.Width / 2;
            }
            actionGroupControl.Width = actionAndEventPanelControl.Width / 2;
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is removed first, so the base form no longer holds a callback into this
            // form once it is disposed.
            base.RefreshClicked -= new EventHandler(this.RefreshTrls);
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both pages and their controls, wires the handlers (the UPDATE box, all three
        /// timing radios, table change, name text, the three buttons, Shown and Resize) and starts
        /// the table picker on the Table type. Every BeginInit and SuspendLayout near the top is
        /// matched by an EndInit or ResumeLayout at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TriggerEditorForm));
            this.pageProperties = new Quest.Toad.Doe.Base.DoePageControl();
            this.panelControl2 = new PanelControl();
            this.groupBoxColumns = new GroupControl();
            this.treelistColumns = new Quest.Toad.TreeList.ToadTreeList();
            this.colSelected = new TreeListColumn();
            this.riSelected = new RepositoryItemCheckEdit();
            this.colColumn = new TreeListColumn();
            this.colDataType = new TreeListColumn();
            this.colNull = new TreeListColumn();
            this.actionAndEventPanelControl = new PanelControl();
            this.eventGroupControl = new GroupControl();
            this.updateCheckEdit = new CheckEdit();
            this.deleteCheckEdit = new CheckEdit();
            this.insertCheckEdit = new CheckEdit();
            this.actionGroupControl = new GroupControl();
            this.rbInsteadOf = new CheckEdit();
            this.rbAfter = new CheckEdit();
            this.rbBefore = new CheckEdit();
            this.grpReferencing = new GroupControl();
            this.referencingRowsPanelControl = new PanelControl();
            this.edtOldRow = new TextEdit();
            this.lblOldRows = new Label();
            this.lblNewRows = new Label();
            this.edtNewRow = new TextEdit();
            this.referencingTablesPanelControl = new PanelControl();
            this.lblNewTable = new Label();
            this.lblOldTable = new Label();
            this.edtNewTable = new TextEdit();
            this.edtOldTable = new TextEdit();
            this.grpComment = new GroupControl();
            this.edtComment = new TextEdit();
            this.grpTable = new GroupControl();
            this.schemaTableControl = new SchemaTableControl();
            this.lblTableName = new Label();
            this.lblTableSchema = new Label();
            this.panelTop = new Panel();
            this.edtTriggerName = new TextEdit();
            this.lblTriggerSchema = new Label();
            this.lblTriggerName = new Label();
            this.schemaListControl = new SchemaListControl();
            this.pageBody = new Quest.Toad.Doe.Base.DoePageControl();
            this.pnlSearchBody = new Panel();
            this.grpTriggerBody = new GroupControl();
            this.bodyEditorControl = new Quest.Toad.Editor.EditorControl();
            this.pnlButtons = new Panel();
            this.btnTuneQuery = new SimpleButton();
            this.btnFormatQuery = new SimpleButton();
            this.btnValidateQuery = new SimpleButton();
            this.grpWhenClause = new GroupControl();
            this.whenClauseEditorControl = new Quest.Toad.Editor.EditorControl();
            this.grpSecured = new GroupControl();
            this.ceSecured = new CheckEdit();
            this.grpForEach = new GroupControl();
            this.rbStatement = new CheckEdit();
            this.rbRow = new CheckEdit();
            this.pageProperties.SuspendLayout();
            ((ISupportInitialize) (this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((ISupportInitialize) (this.groupBoxColumns)).BeginInit();
            this.groupBoxColumns.SuspendLayout();
            ((ISupportInitialize) (this.treelistColumns)).BeginInit();
            ((ISupportInitialize) (this.riSelected)).BeginInit();
            ((ISupportInitialize) (this.actionAndEventPanelControl)).BeginInit();
            this.actionAndEventPanelControl.SuspendLayout();
            ((ISupportInitialize) (this.eventGroupControl)).BeginInit();
            this.eventGroupControl.SuspendLayout();
            ((ISupportInitialize) (this.updateCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize) (this.deleteCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize) (this.insertCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize) (this.actionGroupControl)).BeginInit();
            this.actionGroupControl.SuspendLayout();
            ((ISupportInitialize) (this.rbInsteadOf.Properties)).BeginInit();
            ((ISupportInitialize) (this.rbAfter.Properties)).BeginInit();
            ((ISupportInitialize) (this.rbBefore.Properties)).BeginInit();
            ((ISupportInitialize) (this.grpReferencing)).BeginInit();
            this.grpReferencing.SuspendLayout();
            ((ISupportInitialize) (this.referencingRowsPanelControl)).BeginInit();
            this.referencingRowsPanelControl.SuspendLayout();
            ((ISupportInitialize) (this.edtOldRow.Properties)).BeginInit();
            ((ISupportInitialize) (this.edtNewRow.Properties)).BeginInit();
            ((ISupportInitialize) (this.referencingTablesPanelControl)).BeginInit();
            this.referencingTablesPanelControl.SuspendLayout();
            ((ISupportInitialize) (this.edtNewTable.Properties)).BeginInit();
            ((ISupportInitialize) (this.edtOldTable.Properties)).BeginInit();
            ((ISupportInitialize) (this.grpComment)).BeginInit();
            this.grpComment.SuspendLayout();
            ((ISupportInitialize) (this.edtComment.Properties)).BeginInit();
            ((ISupportInitialize) (this.grpTable)).BeginInit();
            this.grpTable.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((ISupportInitialize) (this.edtTriggerName.Properties)).BeginInit();
            this.pageBody.SuspendLayout();
            this.pnlSearchBody.SuspendLayout();
            ((ISupportInitialize) (this.grpTriggerBody)).BeginInit();
            this.grpTriggerBody.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((ISupportInitialize) (this.grpWhenClause)).BeginInit();
            this.grpWhenClause.SuspendLayout();
            ((ISupportInitialize) (this.grpSecured)).BeginInit();
            this.grpSecured.SuspendLayout();
            ((ISupportInitialize) (this.ceSecured.Properties)).BeginInit();
            ((ISupportInitialize) (this.grpForEach)).BeginInit();
            this.grpForEach.SuspendLayout();
            ((ISupportInitialize) (this.rbStatement.Properties)).BeginInit();
            ((ISupportInitialize) (this.rbRow.Properties)).BeginInit();
            ((ISupportInitialize) (this)).BeginInit();
            base.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            //
            // pageProperties
            //
            this.pageProperties.Controls.Add(this.panelControl2);
            this.pageProperties.Controls.Add(this.actionAndEventPanelControl);
            this.pageProperties.Controls.Add(this.grpReferencing);
            this.pageProperties.Controls.Add(this.grpComment);
            this.pageProperties.Controls.Add(this.grpTable);
            this.pageProperties.Controls.Add(this.panelTop);
            this.pageProperties.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageProperties, "TS90.chm");
            this.helpTopicProvider.SetHelpTopic(this.pageProperties, "Triggers\\Defining_Trigger_Properties.htm");
            this.pageProperties.ImageIndex = 44;
            resources.ApplyResources(this.pageProperties, "pageProperties");
            this.pageProperties.Name = "pageProperties";
            this.pageProperties.ShowLabel = false;
            this.pageProperties.ShowPage = true;
            //
            // panelControl2
            //
            this.panelControl2.BorderStyle = BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.groupBoxColumns);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.TabStop = true;
            //
            // groupBoxColumns
            //
            this.groupBoxColumns.Controls.Add(this.treelistColumns);
            resources.ApplyResources(this.groupBoxColumns, "groupBoxColumns");
            this.helpTopicProvider.SetHelpFile(this.groupBoxColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.groupBoxColumns, "");
            this.groupBoxColumns.Name = "groupBoxColumns";
            this.groupBoxColumns.TabStop = true;
            //
            // treelistColumns
            //
            this.treelistColumns.Columns.AddRange(new TreeListColumn[]
                {
                    this.colSelected,
                    this.colColumn,
                    this.colDataType,
                    this.colNull
                });
            resources.ApplyResources(this.treelistColumns, "treelistColumns");
            this.globalImageListManager.SetGlobalImages(this.treelistColumns, null);
            this.helpTopicProvider.SetHelpFile(this.treelistColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.treelistColumns, "");
            this.treelistColumns.Name = "treelistColumns";
            this.treelistColumns.OptionsBehavior.AllowIncrementalSearch = true;
            this.treelistColumns.OptionsBehavior.AutoNodeHeight = false;
            this.treelistColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treelistColumns.OptionsView.ShowIndicator = false;
            this.treelistColumns.OptionsView.ShowRoot = false;
            this.treelistColumns.RepositoryItems.AddRange(new RepositoryItem[] { this.riSelected });
            this.treelistColumns.TreeLineStyle = LineStyle.Solid;
            //
            // colSelected
            //
            resources.ApplyResources(this.colSelected, "colSelected");
            this.colSelected.ColumnEdit = this.riSelected;
            this.colSelected.FieldName = "colSelected";
            this.colSelected.Name = "colSelected";
            //
            // riSelected
            //
            resources.ApplyResources(this.riSelected, "riSelected");
            this.globalImageListManager.SetGlobalImages(this.riSelected, null);
            this.riSelected.Name = "riSelected";
            //
            // colColumn
            //
            resources.ApplyResources(this.colColumn, "colColumn");
            this.colColumn.FieldName = "colColumn";
            this.colColumn.Name = "colColumn";
            this.colColumn.OptionsColumn.ReadOnly = true;
            //
            // colDataType
            //
            resources.ApplyResources(this.colDataType, "colDataType");
            this.colDataType.FieldName = "colDataType";
            this.colDataType.Name = "colDataType";
            this.colDataType.OptionsColumn.ReadOnly = true;
            //
            // colNull
            //
            resources.ApplyResources(this.colNull, "colNull");
            this.colNull.FieldName = "colNull";
            this.colNull.Name = "colNull";
            this.colNull.OptionsColumn.ReadOnly = true;
            //
            // actionAndEventPanelControl
            //
            this.actionAndEventPanelControl.BorderStyle = BorderStyles.NoBorder;
            this.actionAndEventPanelControl.Controls.Add(this.eventGroupControl);
            this.actionAndEventPanelControl.Controls.Add(this.actionGroupControl);
            resources.ApplyResources(this.actionAndEventPanelControl, "actionAndEventPanelControl");
            this.helpTopicProvider.SetHelpFile(this.actionAndEventPanelControl, "");
            this.helpTopicProvider.SetHelpTopic(this.actionAndEventPanelControl, "");
            this.actionAndEventPanelControl.Name = "actionAndEventPanelControl";
            this.actionAndEventPanelControl.TabStop = true;
            //
            // eventGroupControl
            //
            resources.ApplyResources(this.eventGroupControl, "eventGroupControl");
            this.eventGroupControl.Controls.Add(this.updateCheckEdit);
            this.eventGroupControl.Controls.Add(this.deleteCheckEdit);
            this.eventGroupControl.Controls.Add(this.insertCheckEdit);
            this.helpTopicProvider.SetHelpFile(this.eventGroupControl, "");
            this.helpTopicProvider.SetHelpTopic(this.eventGroupControl, "");
            this.eventGroupControl.Name = "eventGroupControl";
            this.eventGroupControl.TabStop = true;
            //
            // updateCheckEdit
            //
            this.helpTopicProvider.SetHelpFile(this.updateCheckEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.updateCheckEdit, "");
            resources.ApplyResources(this.updateCheckEdit, "updateCheckEdit");
            this.updateCheckEdit.Name = "updateCheckEdit";
            this.updateCheckEdit.Properties.Caption = resources.GetString("updateCheckEdit.Properties.Caption");
            this.updateCheckEdit.Properties.CheckStyle = CheckStyles.Radio;
            this.updateCheckEdit.Properties.RadioGroupIndex = 3;
            this.updateCheckEdit.TabStop = false;
            this.updateCheckEdit.CheckedChanged += new EventHandler(this.rbUpdate_CheckedChanged);
            //
            // deleteCheckEdit
            //
            this.helpTopicProvider.SetHelpFile(this.deleteCheckEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.deleteCheckEdit, "");
            resources.ApplyResources(this.deleteCheckEdit, "deleteCheckEdit");
            this.deleteCheckEdit.Name = "deleteCheckEdit";
            this.deleteCheckEdit.Properties.Caption = resources.GetString("deleteCheckEdit.Properties.Caption");
            this.deleteCheckEdit.Properties.CheckStyle = CheckStyles.Radio;
            this.deleteCheckEdit.Properties.RadioGroupIndex = 3;
            this.deleteCheckEdit.TabStop = false;
            //
            // insertCheckEdit
            //
            this.helpTopicProvider.SetHelpFile(this.insertCheckEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.insertCheckEdit, "");
            resources.ApplyResources(this.insertCheckEdit, "insertCheckEdit");
            this.insertCheckEdit.Name = "insertCheckEdit";
            this.insertCheckEdit.Properties.Caption = resources.GetString("insertCheckEdit.Properties.Caption");
            this.insertCheckEdit.Properties.CheckStyle = CheckStyles.Radio;
            this.insertCheckEdit.Properties.RadioGroupIndex = 3;
            this.insertCheckEdit.TabStop = false;
            //
            // actionGroupControl
            //
            this.actionGroupControl.Controls.Add(this.rbInsteadOf);
            this.actionGroupControl.Controls.Add(this.rbAfter);
            this.actionGroupControl.Controls.Add(this.rbBefore);
            resources.ApplyResources(this.actionGroupControl, "actionGroupControl");
            this.helpTopicProvider.SetHelpFile(this.actionGroupControl, "");
            this.helpTopicProvider.SetHelpTopic(this.actionGroupControl, "");
            this.actionGroupControl.Name = "actionGroupControl";
            this.actionGroupControl.TabStop = true;
            //
            // rbInsteadOf
            //
            this.helpTopicProvider.SetHelpFile(this.rbInsteadOf, "");
            this.helpTopicProvider.SetHelpTopic(this.rbInsteadOf, "");
            resources.ApplyResources(this.rbInsteadOf, "rbInsteadOf");
            this.rbInsteadOf.Name = "rbInsteadOf";
            this.rbInsteadOf.Properties.Caption = resources.GetString("rbInsteadOf.Properties.Caption");
            this.rbInsteadOf.Properties.CheckStyle = CheckStyles.Radio;
            this.rbInsteadOf.Properties.RadioGroupIndex = 1;
            this.rbInsteadOf.TabStop = false;
            this.rbInsteadOf.CheckedChanged += new EventHandler(this.TriggerTiming_Changed);
            //
            // rbAfter
            //
            this.helpTopicProvider.SetHelpFile(this.rbAfter, "");
            this.helpTopicProvider.SetHelpTopic(this.rbAfter, "");
            resources.ApplyResources(this.rbAfter, "rbAfter");
            this.rbAfter.Name = "rbAfter";
            this.rbAfter.Properties.Caption = resources.GetString("rbAfter.Properties.Caption");
            this.rbAfter.Properties.CheckStyle = CheckStyles.Radio;
            this.rbAfter.Properties.RadioGroupIndex = 1;
            this.rbAfter.TabStop = false;
            this.rbAfter.CheckedChanged += new EventHandler(this.TriggerTiming_Changed);
            //
            // rbBefore
            //
            resources.ApplyResources(this.rbBefore, "rbBefore");
            this.helpTopicProvider.SetHelpFile(this.rbBefore, "");
            this.helpTopicProvider.SetHelpTopic(this.rbBefore, "");
            this.rbBefore.Name = "rbBefore";
            this.rbBefore.Properties.Caption = resources.GetString("rbBefore.Properties.Caption");
            this.rbBefore.Properties.CheckStyle = CheckStyles.Radio;
            this.rbBefore.Properties.RadioGroupIndex = 1;
            this.rbBefore.CheckedChanged += new EventHandler(this.TriggerTiming_Changed);
            //
            // grpReferencing
            //
            this.grpReferencing.Controls.Add(this.referencingRowsPanelControl);
            this.grpReferencing.Controls.Add(this.referencingTablesPanelControl);
            resources.ApplyResources(this.grpReferencing, "grpReferencing");
            this.helpTopicProvider.SetHelpFile(this.grpReferencing, "");
            this.helpTopicProvider.SetHelpTopic(this.grpReferencing, "");
            this.grpReferencing.Name = "grpReferencing";
            this.grpReferencing.TabStop = true;
            //
            // referencingRowsPanelControl
            //
            this.referencingRowsPanelControl.BorderStyle = BorderStyles.NoBorder;
            this.referencingRowsPanelControl.Controls.Add(this.edtOldRow);
            this.referencingRowsPanelControl.Controls.Add(this.lblOldRows);
            this.referencingRowsPanelControl.Controls.Add(this.lblNewRows);
            this.referencingRowsPanelControl.Controls.Add(this.edtNewRow);
            resources.ApplyResources(this.referencingRowsPanelControl, "referencingRowsPanelControl");
            this.helpTopicProvider.SetHelpFile(this.referencingRowsPanelControl, "");
            this.helpTopicProvider.SetHelpTopic(this.referencingRowsPanelControl, "");
            this.referencingRowsPanelControl.Name = "referencingRowsPanelControl";
            //
            // edtOldRow
            //
            resources.ApplyResources(this.edtOldRow, "edtOldRow");
            this.helpTopicProvider.SetHelpFile(this.edtOldRow, "");
            this.helpTopicProvider.SetHelpTopic(this.edtOldRow, "");
            this.edtOldRow.Name = "edtOldRow";
            //
            // lblOldRows
            //
            resources.ApplyResources(this.lblOldRows, "lblOldRows");
            this.globalImageListManager.SetGlobalImages(this.lblOldRows, null);
            this.helpTopicProvider.SetHelpFile(this.lblOldRows, "");
            this.helpTopicProvider.SetHelpTopic(this.lblOldRows, "");
            this.lblOldRows.Name = "lblOldRows";
            this.lblOldRows.TabStop = true;
            //
            // lblNewRows
            //
            resources.ApplyResources(this.lblNewRows, "lblNewRows");
            this.globalImageListManager.SetGlobalImages(this.lblNewRows, null);
            this.helpTopicProvider.SetHelpFile(this.lblNewRows, "");
            this.helpTopicProvider.SetHelpTopic(this.lblNewRows, "");
            this.lblNewRows.Name = "lblNewRows";
            this.lblNewRows.TabStop = true;
            //
            // edtNewRow
            //
            resources.ApplyResources(this.edtNewRow, "edtNewRow");
            this.helpTopicProvider.SetHelpFile(this.edtNewRow, "");
            this.helpTopicProvider.SetHelpTopic(this.edtNewRow, "");
            this.edtNewRow.Name = "edtNewRow";
            //
            // referencingTablesPanelControl
            //
            this.referencingTablesPanelControl.BorderStyle = BorderStyles.NoBorder;
            this.referencingTablesPanelControl.Controls.Add(this.lblNewTable);
            this.referencingTablesPanelControl.Controls.Add(this.lblOldTable);
            this.referencingTablesPanelControl.Controls.Add(this.edtNewTable);
            this.referencingTablesPanelControl.Controls.Add(this.edtOldTable);
            resources.ApplyResources(this.referencingTablesPanelControl, "referencingTablesPanelControl");
            this.helpTopicProvider.SetHelpFile(this.referencingTablesPanelControl, "");
            this.helpTopicProvider.SetHelpTopic(this.referencingTablesPanelControl, "");
            this.referencingTablesPanelControl.Name = "referencingTablesPanelControl";
            //
            // lblNewTable
            //
            resources.ApplyResources(this.lblNewTable, "lblNewTable");
            this.globalImageListManager.SetGlobalImages(this.lblNewTable, null);
            this.helpTopicProvider.SetHelpFile(this.lblNewTable, "");
            this.helpTopicProvider.SetHelpTopic(this.lblNewTable, "");
            this.lblNewTable.Name = "lblNewTable";
            this.lblNewTable.TabStop = true;
            //
            // lblOldTable
            //
            resources.ApplyResources(this.lblOldTable, "lblOldTable");
            this.globalImageListManager.SetGlobalImages(this.lblOldTable, null);
            this.helpTopicProvider.SetHelpFile(this.lblOldTable, "");
            this.helpTopicProvider.SetHelpTopic(this.lblOldTable, "");
            this.lblOldTable.Name = "lblOldTable";
            this.lblOldTable.TabStop = true;
            //
            // edtNewTable
            //
            resources.ApplyResources(this.edtNewTable, "edtNewTable");
            this.helpTopicProvider.SetHelpFile(this.edtNewTable, "");
            this.helpTopicProvider.SetHelpTopic(this.edtNewTable, "");
            this.edtNewTable.Name = "edtNewTable";
            //
            // edtOldTable
            //
            resources.ApplyResources(this.edtOldTable, "edtOldTable");
            this.helpTopicProvider.SetHelpFile(this.edtOldTable, "");
            this.helpTopicProvider.SetHelpTopic(this.edtOldTable, "");
            this.edtOldTable.Name = "edtOldTable";
            //
            // grpComment
            //
            this.grpComment.Controls.Add(this.edtComment);
            resources.ApplyResources(this.grpComment, "grpComment");
            this.helpTopicProvider.SetHelpFile(this.grpComment, "");
            this.helpTopicProvider.SetHelpTopic(this.grpComment, "");
            this.grpComment.Name = "grpComment";
            this.grpComment.TabStop = true;
            //
            // edtComment
            //
            resources.ApplyResources(this.edtComment, "edtComment");
            this.helpTopicProvider.SetHelpFile(this.edtComment, "");
            this.helpTopicProvider.SetHelpTopic(this.edtComment, "");
            this.edtComment.Name = "edtComment";
            //
            // grpTable
            //
            this.grpTable.Controls.Add(this.schemaTableControl);
            this.grpTable.Controls.Add(this.lblTableName);
            this.grpTable.Controls.Add(this.lblTableSchema);
            resources.ApplyResources(this.grpTable, "grpTable");
            this.helpTopicProvider.SetHelpFile(this.grpTable, "");
            this.helpTopicProvider.SetHelpTopic(this.grpTable, "");
            this.grpTable.Name = "grpTable";
            this.grpTable.TabStop = true;
            //
            // schemaTableControl
            //
            resources.ApplyResources(this.schemaTableControl, "schemaTableControl");
            this.helpTopicProvider.SetHelpFile(this.schemaTableControl, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaTableControl, "");
            this.schemaTableControl.Name = "schemaTableControl";
            this.schemaTableControl.ObjectType = ObjectType.Table;
            this.schemaTableControl.Tag = "";
            this.schemaTableControl.TableChanged += new EventHandler(this.schemaTableControl_TableChanged);
            //
            // lblTableName
            //
            this.globalImageListManager.SetGlobalImages(this.lblTableName, null);
            this.helpTopicProvider.SetHelpFile(this.lblTableName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTableName, "");
            resources.ApplyResources(this.lblTableName, "lblTableName");
            this.lblTableName.Name = "lblTableName";
            this.lblTableName.TabStop = true;
            //
            // lblTableSchema
            //
            this.globalImageListManager.SetGlobalImages(this.lblTableSchema, null);
            this.helpTopicProvider.SetHelpFile(this.lblTableSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTableSchema, "");
            resources.ApplyResources(this.lblTableSchema, "lblTableSchema");
            this.lblTableSchema.Name = "lblTableSchema";
            this.lblTableSchema.TabStop = true;
            //
            // panelTop
            //
            this.panelTop.Controls.Add(this.edtTriggerName);
            this.panelTop.Controls.Add(this.lblTriggerSchema);
            this.panelTop.Controls.Add(this.lblTriggerName);
            this.panelTop.Controls.Add(this.schemaListControl);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.helpTopicProvider.SetHelpFile(this.panelTop, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
            this.panelTop.Name = "panelTop";
            this.panelTop.TabStop = true;
            //
            // edtTriggerName
            //
            resources.ApplyResources(this.edtTriggerName, "edtTriggerName");
            this.helpTopicProvider.SetHelpFile(this.edtTriggerName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtTriggerName, "");
            this.edtTriggerName.Name = "edtTriggerName";
            this.edtTriggerName.TextChanged += new EventHandler(this.edtTriggerName_TextChanged);
            //
            // lblTriggerSchema
            //
            this.globalImageListManager.SetGlobalImages(this.lblTriggerSchema, null);
            this.helpTopicProvider.SetHelpFile(this.lblTriggerSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTriggerSchema, "");
            resources.ApplyResources(this.lblTriggerSchema, "lblTriggerSchema");
            this.lblTriggerSchema.Name = "lblTriggerSchema";
            this.lblTriggerSchema.TabStop = true;
            //
            // lblTriggerName
            //
            this.globalImageListManager.SetGlobalImages(this.lblTriggerName, null);
            this.helpTopicProvider.SetHelpFile(this.lblTriggerName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTriggerName, "");
            resources.ApplyResources(this.lblTriggerName, "lblTriggerName");
            this.lblTriggerName.Name = "lblTriggerName";
            this.lblTriggerName.TabStop = true;
            //
            // schemaListControl
            //
            resources.ApplyResources(this.schemaListControl, "schemaListControl");
            this.schemaListControl.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.schemaListControl, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaListControl, "");
            this.schemaListControl.Name = "schemaListControl";
            this.schemaListControl.SchemaName = "";
            //
            // pageBody
            //
            this.pageBody.Controls.Add(this.pnlSearchBody);
            this.pageBody.Controls.Add(this.grpSecured);
            this.pageBody.Controls.Add(this.grpForEach);
            this.pageBody.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageBody, "TS90.chm");
            this.helpTopicProvider.SetHelpTopic(this.pageBody, "Triggers\\Defining_Trigger_Properties.htm");
            this.pageBody.ImageIndex = 44;
            resources.ApplyResources(this.pageBody, "pageBody");
            this.pageBody.Name = "pageBody";
            this.pageBody.ShowLabel = false;
            this.pageBody.ShowPage = true;
            //
            // pnlSearchBody
            //
            this.pnlSearchBody.Controls.Add(this.grpTriggerBody);
            this.pnlSearchBody.Controls.Add(this.grpWhenClause);
            resources.ApplyResources(this.pnlSearchBody, "pnlSearchBody");
            this.helpTopicProvider.SetHelpFile(this.pnlSearchBody, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlSearchBody, "");
            this.pnlSearchBody.Name = "pnlSearchBody";
            //
            // grpTriggerBody
            //
            this.grpTriggerBody.Controls.Add(this.bodyEditorControl);
            this.grpTriggerBody.Controls.Add(this.pnlButtons);
            resources.ApplyResources(this.grpTriggerBody, "grpTriggerBody");
            this.helpTopicProvider.SetHelpFile(this.grpTriggerBody, "");
            this.helpTopicProvider.SetHelpTopic(this.grpTriggerBody, "");
            this.grpTriggerBody.Name = "grpTriggerBody";
            //
            // bodyEditorControl
            //
            this.bodyEditorControl.AllowDrop = true;
            this.bodyEditorControl.AutoList = true;
            resources.ApplyResources(this.bodyEditorControl, "bodyEditorControl");
            this.bodyEditorControl.EditorForm = null;
            this.bodyEditorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.bodyEditorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.bodyEditorControl, "");
            this.bodyEditorControl.HighlightDateRangeLabels = false;
            this.bodyEditorControl.HighPerformanceMode = false;
            this.bodyEditorControl.Name = "bodyEditorControl";
            this.bodyEditorControl.ReadOnly = false;
            this.bodyEditorControl.TabStop = false;
            //
            // pnlButtons
            //
            this.pnlButtons.Controls.Add(this.btnTuneQuery);
            this.pnlButtons.Controls.Add(this.btnFormatQuery);
            this.pnlButtons.Controls.Add(this.btnValidateQuery);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.helpTopicProvider.SetHelpFile(this.pnlButtons, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlButtons, "");
            this.pnlButtons.Name = "pnlButtons";
            //
            // btnTuneQuery
            //
            this.globalImageListManager.SetGlobalImages(this.btnTuneQuery, null);
            this.helpTopicProvider.SetHelpFile(this.btnTuneQuery, "");
            this.helpTopicProvider.SetHelpTopic(this.btnTuneQuery, "");
            resources.ApplyResources(this.btnTuneQuery, "btnTuneQuery");
            this.btnTuneQuery.Name = "btnTuneQuery";
            this.btnTuneQuery.TabStop = false;
            this.btnTuneQuery.Click += new EventHandler(this.btnTuneQuery_Click);
            //
            // btnFormatQuery
            //
            this.globalImageListManager.SetGlobalImages(this.btnFormatQuery, null);
            this.helpTopicProvider.SetHelpFile(this.btnFormatQuery, "");
            this.helpTopicProvider.SetHelpTopic(this.btnFormatQuery, "");
            resources.ApplyResources(this.btnFormatQuery, "btnFormatQuery");
            this.btnFormatQuery.Name = "btnFormatQuery";
            this.btnFormatQuery.TabStop = false;
            this.btnFormatQuery.Click += new EventHandler(this.btnFormatQuery_Click);
            //
            // btnValidateQuery
            //
            this.globalImageListManager.SetGlobalImages(this.btnValidateQuery, null);
            this.helpTopicProvider.SetHelpFile(this.btnValidateQuery, "");
            this.helpTopicProvider.SetHelpTopic(this.btnValidateQuery, "");
            resources.ApplyResources(this.btnValidateQuery, "btnValidateQuery");
            this.btnValidateQuery.Name = "btnValidateQuery";
            this.btnValidateQuery.TabStop = false;
            this.btnValidateQuery.Click += new EventHandler(this.btnValidateQuery_Click);
            //
            // grpWhenClause
            //
            this.grpWhenClause.Controls.Add(this.whenClauseEditorControl);
            resources.ApplyResources(this.grpWhenClause, "grpWhenClause");
            this.helpTopicProvider.SetHelpFile(this.grpWhenClause, "");
            this.helpTopicProvider.SetHelpTopic(this.grpWhenClause, "");
            this.grpWhenClause.Name = "grpWhenClause";
            //
            // whenClauseEditorControl
            //
            this.whenClauseEditorControl.AllowDrop = true;
            this.whenClauseEditorControl.AutoList = true;
            resources.ApplyResources(this.whenClauseEditorControl, "whenClauseEditorControl");
            this.whenClauseEditorControl.EditorForm = null;
            this.whenClauseEditorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.whenClauseEditorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.whenClauseEditorControl, "");
            this.whenClauseEditorControl.HighlightDateRangeLabels = false;
            this.whenClauseEditorControl.HighPerformanceMode = false;
            this.whenClauseEditorControl.Name = "whenClauseEditorControl";
            this.whenClauseEditorControl.ReadOnly = false;
            this.whenClauseEditorControl.TabStop = false;
            //
            // grpSecured
            //
            this.grpSecured.Controls.Add(this.ceSecured);
            resources.ApplyResources(this.grpSecured, "grpSecured");
            this.helpTopicProvider.SetHelpFile(this.grpSecured, "");
            this.helpTopicProvider.SetHelpTopic(this.grpSecured, "");
            this.grpSecured.Name = "grpSecured";
            //
            // ceSecured
            //
            resources.ApplyResources(this.ceSecured, "ceSecured");
            this.helpTopicProvider.SetHelpFile(this.ceSecured, "");
            this.helpTopicProvider.SetHelpTopic(this.ceSecured, "");
            this.ceSecured.Name = "ceSecured";
            this.ceSecured.Properties.Caption = resources.GetString("ceSecured.Properties.Caption");
            //
            // grpForEach
            //
            this.grpForEach.Controls.Add(this.rbStatement);
            this.grpForEach.Controls.Add(this.rbRow);
            resources.ApplyResources(this.grpForEach, "grpForEach");
            this.helpTopicProvider.SetHelpFile(this.grpForEach, "");
            this.helpTopicProvider.SetHelpTopic(this.grpForEach, "");
            this.grpForEach.Name = "grpForEach";
            //
            // rbStatement
            //
            this.helpTopicProvider.SetHelpFile(this.rbStatement, "");
            this.helpTopicProvider.SetHelpTopic(this.rbStatement, "");
            resources.ApplyResources(this.rbStatement, "rbStatement");
            this.rbStatement.Name = "rbStatement";
            this.rbStatement.Properties.Caption = resources.GetString("rbStatement.Properties.Caption");
            this.rbStatement.Properties.CheckStyle = CheckStyles.Radio;
            this.rbStatement.Properties.RadioGroupIndex = 2;
            this.rbStatement.TabStop = false;
            //
            // rbRow
            //
            resources.ApplyResources(this.rbRow, "rbRow");
            this.helpTopicProvider.SetHelpFile(this.rbRow, "");
            this.helpTopicProvider.SetHelpTopic(this.rbRow, "");
            this.rbRow.Name = "rbRow";
            this.rbRow.Properties.Caption = resources.GetString("rbRow.Properties.Caption");
            this.rbRow.Properties.CheckStyle = CheckStyles.Radio;
            this.rbRow.Properties.RadioGroupIndex = 2;
            //
            // TriggerEditorForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pageBody);
            this.Controls.Add(this.pageProperties);
            this.helpTopicProvider.SetHelpFile(this, "TS90.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Triggers\\Defining_Trigger_Properties.htm");
            this.KeepMarqueeBar = true;
            this.Name = "TriggerEditorForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] { this.pageProperties, this.pageBody });
            this.ShowSqlPage = true;
            this.Shown += new EventHandler(this.TriggerEditorForm_Shown);
            this.Resize += new EventHandler(this.TriggerEditorForm_Resize);
            this.Controls.SetChildIndex(this.pageProperties, 0);
            this.Controls.SetChildIndex(this.pageBody, 0);
            this.pageProperties.ResumeLayout(false);
            ((ISupportInitialize) (this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((ISupportInitialize) (this.groupBoxColumns)).EndInit();
            this.groupBoxColumns.ResumeLayout(false);
            ((ISupportInitialize) (this.treelistColumns)).EndInit();
            ((ISupportInitialize) (this.riSelected)).EndInit();
            ((ISupportInitialize) (this.actionAndEventPanelControl)).EndInit();
            this.actionAndEventPanelControl.ResumeLayout(false);
            this.actionAndEventPanelControl.PerformLayout();
            ((ISupportInitialize) (this.eventGroupControl)).EndInit();
            this.eventGroupControl.ResumeLayout(false);
            ((ISupportInitialize) (this.updateCheckEdit.Properties)).EndInit();
            ((ISupportInitialize) (this.deleteCheckEdit.Properties)).EndInit();
            ((ISupportInitialize) (this.insertCheckEdit.Properties)).EndInit();
            ((ISupportInitialize) (this.actionGroupControl)).EndInit();
            this.actionGroupControl.ResumeLayout(false);
            ((ISupportInitialize) (this.rbInsteadOf.Properties)).EndInit();
            ((ISupportInitialize) (this.rbAfter.Properties)).EndInit();
            ((ISupportInitialize) (this.rbBefore.Properties)).EndInit();
            ((ISupportInitialize) (this.grpReferencing)).EndInit();
            this.grpReferencing.ResumeLayout(false);
            ((ISupportInitialize) (this.referencingRowsPanelControl)).EndInit();
            this.referencingRowsPanelControl.ResumeLayout(false);
            this.referencingRowsPanelControl.PerformLayout();
            ((ISupportInitialize) (this.edtOldRow.Properties)).EndInit();
            ((ISupportInitialize) (this.edtNewRow.Properties)).EndInit();
            ((ISupportInitialize) (this.referencingTablesPanelControl)).EndInit();
            this.referencingTablesPanelControl.ResumeLayout(false);
            this.referencingTablesPanelControl.PerformLayout();
            ((ISupportInitialize) (this.edtNewTable.Properties)).EndInit();
            ((ISupportInitialize) (this.edtOldTable.Properties)).EndInit();
            ((ISupportInitialize) (this.grpComment)).EndInit();
            this.grpComment.ResumeLayout(false);
            ((ISupportInitialize) (this.edtComment.Properties)).EndInit();
            ((ISupportInitialize) (this.grpTable)).EndInit();
            this.grpTable.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            ((ISupportInitialize) (this.edtTriggerName.Properties)).EndInit();
            this.pageBody.ResumeLayout(false);
            this.pnlSearchBody.ResumeLayout(false);
            ((ISupportInitialize) (this.grpTriggerBody)).EndInit();
            this.grpTriggerBody.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            ((ISupportInitialize) (this.grpWhenClause)).EndInit();
            this.grpWhenClause.ResumeLayout(false);
            ((ISupportInitialize) (this.grpSecured)).EndInit();
            this.grpSecured.ResumeLayout(false);
            ((ISupportInitialize) (this.ceSecured.Properties)).EndInit();
            ((ISupportInitialize) (this.grpForEach)).EndInit();
            this.grpForEach.ResumeLayout(false);
            ((ISupportInitialize) (this.rbStatement.Properties)).EndInit();
            ((ISupportInitialize) (this.rbRow.Properties)).EndInit();
            ((ISupportInitialize) (this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

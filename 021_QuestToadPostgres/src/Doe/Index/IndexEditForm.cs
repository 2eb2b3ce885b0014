/*
 * Builds a PostgreSQL CREATE INDEX statement from an editor form and hands it to the editor
 * framework as a script. The constructor binds an IndexProperties instance to the property grid.
 * Initialize resolves the target table, either directly or through an index's owning table, and
 * passes it to the column control. GetScript validates first, then appends the statement piece by
 * piece into one NotificationInfo from the grid flags, the name box, the table and the selected
 * columns. The static helpers only switch the enabled state of bar items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Quest.Toad;
using Quest.Toad.ActionManagement;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Processing;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Postgres.Trl.Indexes;
using Quest.Toad.Postgres.Trl.Tables;
using Quest.Toad.Notification;

#pragma warning disable 108

namespace Quest.Toad.Postgres.Doe.Index
{
    /// <summary>
    /// Object editor for creating an index on a table.
    /// </summary>
    public sealed class IndexEditForm : BaseDoeForm
    {
        /// <summary>
        /// The object the property grid edits; GetScript and CheckForError read it back through
        /// propertyGrid.SelectedObject rather than this field.
        /// </summary>
        private IndexProperties indexProperties;
        private System.ComponentModel.IContainer components;
        private DoePageControl _doePageGeneral;
        private Panel _pnlIndexName;
        private Label _lblTable;
        private Label _lblName;
        private DevExpress.XtraEditors.TextEdit _txtName;
        private DevExpress.XtraEditors.TextEdit _txtTable;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGrid;
        private Label label1;
        private DoePageControl doeColumnPage;
        private Panel _pnlIndexColumns;
        private IndexColumnControl _ctrlIndexColumns;
        private DevExpress.XtraVerticalGrid.PropertyDescriptionControl propertyDescriptionControl1;

        public IndexEditForm()
        {
            this.indexProperties = new IndexProperties();
            
            InitializeComponent();

            // Must follow InitializeComponent, because propertyGrid is created there.
            this.propertyGrid.SelectedObject = indexProperties;
            this.DatabaseType = ToadObjectType.Index.ToString();
        }

        #region Static methods

        public static void CreateIdleDelegate(BarItem item)
        {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(item);
            if (null != actionEntry)
            {
                ITrl[] contextTrls = actionEntry.UIInvocationPoint.GetDataTrls();
                // An empty array also enables the item; this method never sets Enabled to false,
                // so it keeps its earlier state when no TRLs come back.
                if (contextTrls != null)
                {
                    item.Enabled = true;
                }
            }
        }

        public static void DropIdleDelegate(BarItem item)
        {

            // Disables the item unconditionally, whatever the context.
            item.Enabled = false;
        }

        /// <summary>
        /// Drop the object
        /// </summary>
        public static void DropIndex(object sender, ItemClickEventArgs e)
        {
            using (Busy busy = new Busy())
            {
                UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
                if (null != actionEntry)
                {
                    ITrl trl = UIActionEntry.GetContextTrl(actionEntry);
                }
            }
        }

        #endregion

        #region Overrides

        protected override bool HandleType(ITrl trl)
        {
            // Only tables and indexes on this form's own connection are accepted, which lets
            // Initialize cast to one of the two types.
            return (trl != null && trl.Connection == Connection && (trl is TableTrl || trl is IndexTrl));
        }

        protected override void Initialize()
        {
            // The editor creates indexes and alters none: an index opens it on the index's table.
            TableTrl trl = Trl as TableTrl ?? TableOf((IndexTrl)Trl);

            _txtTable.Text = trl.Name;
            _ctrlIndexColumns.Table = trl;
        }

        /// <summary>
        /// The table the index is on, in the index's own schema (where PostgreSQL keeps an index).
        /// </summary>
        private TableTrl TableOf(IndexTrl index)
        {
            TrlParser tp = new TrlParser(index);
            // pg_class is joined twice: i is the index row, found by the index's schema and name,
            // and t is the table named by pg_index.indrelid. The placeholders are filled in order:
            // schema, then index name.
            tp.DatabaseObject = Convert.ToString(Connection.QueryScalar("SELECT t.relname FROM pg_index x JOIN pg_class i ON i.oid = x.indexrelid JOIN pg_namespace n ON n.oid = i.relnamespace JOIN pg_class t ON t.oid = x.indrelid WHERE n.nspname = ? AND i.relname = ?",
                index.Parser.Schema, index.Parser.DatabaseObject));
            // The index's parser is reused so its other parts carry over; only the object name,
            // type and extra part are replaced.
            tp.Type = "TABLE";
            tp.Extra = null;
            return new TableTrl(tp.Trl, Connection);
        }

        #endregion

        public override ScriptInfo GetScript()
        {
            IndexProperties properties = (IndexProperties)propertyGrid.SelectedObject;

            ScriptInfo script = new ScriptInfo();

            // When validation fails, the script holds only errors and no statement.
            if (CheckForError(script))
                return script;

            NotificationInfo notification =
                new NotificationInfo(ObjectActivity.Created, Trl);

            // The table the columns were listed from (the editor's table, or its index's).
            TableTrl table = _ctrlIndexColumns.Table;
            ITrlScheme trlScheme = this.Trl.Connection.Scheme;

            // Keywords are appended in grammar order: CREATE [UNIQUE] INDEX [CONCURRENTLY] [IF NOT
            // EXISTS] name.
            if (properties.Unique)
            {
                notification.Append("CREATE UNIQUE INDEX ");
            }
            else
            {
                notification.Append("CREATE INDEX ");
            }

            if (properties.Concurrently)
            {
                notification.Append("CONCURRENTLY ");
            }

            if (properties.IfNotExist)
            {
                notification.Append("IF NOT EXISTS ");
            }

            // With an empty name, no name is written and PostgreSQL chooses one. CheckForError
            // rejects this case only when IF NOT EXISTS is set.
            if (!String.IsNullOrEmpty(_txtName.Text))
            {
                notification.Append(trlScheme.Quote(base.Connection, this._txtName.Text, true));
            }


            notification.Append(Environment.NewLine);
            notification.Append("ON ");
            // The table is written schema-qualified, and each part is quoted separately.
            notification.Append(String.Format("{0}.{1} ",
                trlScheme.Quote(base.Connection, table.Parser.Schema, true),
                trlScheme.Quote(base.Connection, table.Parser.DatabaseObject, true)));

            // Method.Default writes no USING clause, so PostgreSQL uses its default method
            // (btree).
            if (properties.Method != Method.Default)
            {
                string method = String.Format("USING {0} ", properties.Method.ToString());
                notification.Append(method);
            }

            notification.Append(" (");

            TrlCollection columns = this._ctrlIndexColumns.SelectedColumns;
            int ndx = 0;
            foreach (Quest.Toad.Odbc.Scheme.ColumnList.ColumnTrl column in columns)
            {
                notification.Append(trlScheme.Quote(base.Connection, column.Name, true));

                if (column.DescendingInIndex)
                {
                    notification.Append(" DESC");
                }

                // Pre-increment against Count puts a separator between columns but not after the
                // last one: for columns a, b and c, commas follow a and b only.
                if (++ndx < columns.Count)
                {
                    notification.Append(", ");
                }
            }

            notification.Append(")");
            // Trace for Unique plus one descending column "a" on public.t named ix: CREATE UNIQUE
            // INDEX ix, a new line, ON public.t, then the column list (a DESC), with each name as
            // returned by Quote.
            script.NotificationInfo.Add(notification);
            
            return script;
        }

        /// <summary>
        /// Check for an erroring condition
        /// </summary>
        /// <param name="scriptInfo"></param>
        /// <returns></returns>
        private bool CheckForError(ScriptInfo scriptInfo)
        {
            bool hasErrors = false;
            IndexProperties properties = (IndexProperties)propertyGrid.SelectedObject;

            // Both checks always run, so the user sees every error at once. Each error names the
            // page and control to focus.
            if (properties.IfNotExist && String.IsNullOrEmpty(this._txtName.Text))
            {
                string title = Global.GetString("Missing Name");
                string reason = Global.GetString("Index name is required when IF NOT EXISTS is specified.");

                ScriptError error = new ScriptError(title, reason, _doePageGeneral, _txtName);
                scriptInfo.Errors.Add(error);
                hasErrors = true;
            }

            TrlCollection columns = this._ctrlIndexColumns.SelectedColumns;
            if (columns.Count == 0)
            {
                string title = Global.GetString("Missing Column");
                string reason = Global.GetString("You must add at least one table column to the index key column.");

                ScriptError error = new ScriptError(title, reason, doeColumnPage, _ctrlIndexColumns);
                scriptInfo.Errors.Add(error);
                hasErrors = true;
            }          

            return hasErrors;
        }

        private void Name_TextChanged(object sender, EventArgs e)
        {
            // Keeps the base object name in step with the text box on every change.
            base.DatabaseObject = _txtName.Text;
        }


        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexEditForm));
            this._doePageGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this._pnlIndexName = new System.Windows.Forms.Panel();
            this.propertyDescriptionControl1 = new DevExpress.XtraVerticalGrid.PropertyDescriptionControl();
            this.propertyGrid = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.label1 = new System.Windows.Forms.Label();
            this._txtTable = new DevExpress.XtraEditors.TextEdit();
            this._txtName = new DevExpress.XtraEditors.TextEdit();
            this._lblTable = new System.Windows.Forms.Label();
            this._lblName = new System.Windows.Forms.Label();
            this.doeColumnPage = new Quest.Toad.Doe.Base.DoePageControl();
            this._pnlIndexColumns = new System.Windows.Forms.Panel();
            this._ctrlIndexColumns = new IndexColumnControl();
            this._doePageGeneral.SuspendLayout();
            this._pnlIndexName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtName.Properties)).BeginInit();
            this.doeColumnPage.SuspendLayout();
            this._pnlIndexColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // _doePageGeneral
            // 
            this._doePageGeneral.Controls.Add(this._pnlIndexName);
            resources.ApplyResources(this._doePageGeneral, "_doePageGeneral");
            this.helpTopicProvider.SetHelpFile(this._doePageGeneral, resources.GetString("_doePageGeneral.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this._doePageGeneral, resources.GetString("_doePageGeneral.HelpTopic"));
            this._doePageGeneral.ImageIndex = 44;
            this._doePageGeneral.Name = "_doePageGeneral";
            this._doePageGeneral.ShowLabel = true;
            this._doePageGeneral.ShowPage = true;
            // 
            // _pnlIndexName
            // 
            resources.ApplyResources(this._pnlIndexName, "_pnlIndexName");
            this._pnlIndexName.Controls.Add(this.propertyDescriptionControl1);
            this._pnlIndexName.Controls.Add(this.label1);
            this._pnlIndexName.Controls.Add(this.propertyGrid);
            this._pnlIndexName.Controls.Add(this._txtTable);
            this._pnlIndexName.Controls.Add(this._txtName);
            this._pnlIndexName.Controls.Add(this._lblTable);
            this._pnlIndexName.Controls.Add(this._lblName);
            this.helpTopicProvider.SetHelpFile(this._pnlIndexName, resources.GetString("_pnlIndexName.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this._pnlIndexName, resources.GetString("_pnlIndexName.HelpTopic"));
            this._pnlIndexName.Name = "_pnlIndexName";
            this._pnlIndexName.TabStop = true;
            // 
            // propertyDescriptionControl1
            // 
            resources.ApplyResources(this.propertyDescriptionControl1, "propertyDescriptionControl1");
            this.helpTopicProvider.SetHelpFile(this.propertyDescriptionControl1, resources.GetString("propertyDescriptionControl1.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.propertyDescriptionControl1, resources.GetString("propertyDescriptionControl1.HelpTopic"));
            this.propertyDescriptionControl1.Name = "propertyDescriptionControl1";
            this.propertyDescriptionControl1.PropertyGrid = this.propertyGrid;
            this.propertyDescriptionControl1.TabStop = false;
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.globalImageListManager.SetGlobalImages(this.propertyGrid, null);
            this.helpTopicProvider.SetHelpFile(this.propertyGrid, resources.GetString("propertyGrid.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.propertyGrid, resources.GetString("propertyGrid.HelpTopic"));
            this.propertyGrid.Name = "propertyGrid";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpTopicProvider.SetHelpFile(this.label1, resources.GetString("label1.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.label1, resources.GetString("label1.HelpTopic"));
            this.label1.Name = "label1";
            this.label1.TabStop = true;
            // 
            // _txtTable
            // 
            resources.ApplyResources(this._txtTable, "_txtTable");
            this.helpTopicProvider.SetHelpFile(this._txtTable, resources.GetString("_txtTable.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this._txtTable, resources.GetString("_txtTable.HelpTopic"));
            this._txtTable.Name = "_txtTable";
            // 
            // _txtName
            // 
            resources.ApplyResources(this._txtName, "_txtName");
            this.helpTopicProvider.SetHelpFile(this._txtName, resources.GetString("_txtName.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this._txtName, resources.GetString("_txtName.HelpTopic"));
            this._txtName.Name = "_txtName";
            this._txtName.TextChanged += new System.EventHandler(this.Name_TextChanged);
            // 
            // _lblTable
            // 
            resources.ApplyResources(this._lblTable, "_lblTable");
            this.helpTopicProvider.SetHelpFile(this._lblTable, resources.GetString("_lblTable.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this._lblTable, resources.GetString("_lblTable.HelpTopic"));
            this._lblTable.Name = "_lblTable";
            this._lblTable.TabStop = true;
            // 
            // _lblName
            // 
            resources.ApplyResources(this._lblName, "_lblName");
            this.helpTopicProvider.SetHelpFile(this._lblName, resources.GetString("_lblName.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this._lblName, resources.GetString("_lblName.HelpTopic"));
            this._lblName.Name = "_lblName";
            this._lblName.TabStop = true;
            // 
            // doeColumnPage
            // 
            this.doeColumnPage.Controls.Add(this._pnlIndexColumns);
            resources.ApplyResources(this.doeColumnPage, "doeColumnPage");
            this.helpTopicProvider.SetHelpFile(this.doeColumnPage, resources.GetString("doeColumnPage.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.doeColumnPage, resources.GetString("doeColumnPage.HelpTopic"));
            this.doeColumnPage.ImageIndex = 44;
            this.doeColumnPage.Name = "doeColumnPage";
            this.doeColumnPage.ShowLabel = false;
            this.doeColumnPage.ShowPage = true;
            // 
            // _pnlIndexColumns
            // 
            this._pnlIndexColumns.Controls.Add(this._ctrlIndexColumns);
            resources.ApplyResources(this._pnlIndexColumns, "_pnlIndexColumns");
            this.helpTopicProvider.SetHelpFile(this._pnlIndexColumns, resources.GetString("_pnlIndexColumns.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this._pnlIndexColumns, resources.GetString("_pnlIndexColumns.HelpTopic"));
            this._pnlIndexColumns.Name = "_pnlIndexColumns";
            this._pnlIndexColumns.TabStop = true;
            // 
            // _ctrlIndexColumns
            // 
            resources.ApplyResources(this._ctrlIndexColumns, "_ctrlIndexColumns");
            this.helpTopicProvider.SetHelpFile(this._ctrlIndexColumns, resources.GetString("_ctrlIndexColumns.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this._ctrlIndexColumns, resources.GetString("_ctrlIndexColumns.HelpTopic"));
            this._ctrlIndexColumns.Name = "_ctrlIndexColumns";
            this._ctrlIndexColumns.Table = null;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeColumnPage);
            this.Controls.Add(this._doePageGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "IndexEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this._doePageGeneral,
            this.doeColumnPage});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this._doePageGeneral, 0);
            this.Controls.SetChildIndex(this.doeColumnPage, 0);
            this._doePageGeneral.ResumeLayout(false);
            this._pnlIndexName.ResumeLayout(false);
            this._pnlIndexName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtName.Properties)).EndInit();
            this.doeColumnPage.ResumeLayout(false);
            this._pnlIndexColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

/*
 * Loads the column list of one database object over a native ODBC connection, and lets the user
 * choose which result columns fill which roles. ColumnTabBackgroundData borrows a non-transaction
 * connection and asks it for the columns of the object the Parser names. It then rolls back and
 * releases the connection, blanks the captions of hidden columns and fills TYPE_NAME on each row.
 * ColumnTabConfigControl fills five combo boxes from the available column names. It copies their
 * text into a ColumnTabDefinition on get and back into the combos on set, turning empty selections
 * into null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ColumnTab
{
    public class ColumnTabBackgroundData : BasicTabBackgroundData
    { 
        public ColumnTabBackgroundData(BasicTabDefinition definition, string location, Connection connection)
            : base(definition, TrlStrings.CreateNewStringTrl(typeof(ColumnTabBackgroundData), location, null, null), connection)
        {
        }
        /// <summary>
        /// Works like the first constructor but takes an IConnection and also forwards a
        /// CreateTrlCallback to the base.
        /// </summary>
        public ColumnTabBackgroundData(BasicTabDefinition definition, string location, IConnection connection, CreateTrlCallback createtrlCallback)
            : base(definition, TrlStrings.CreateNewStringTrl(typeof(ColumnTabBackgroundData), location, null, null), connection, createtrlCallback)
        {
            
        }
        protected override Object BackgroundData
        {
            get
            {
                FastTable retValue;
                // Casts the connection before the try block. A connection that is not a
                // NativeOdbcConnection throws InvalidCastException here, before anything needs
                // releasing.
                NativeOdbcConnection nativeConnection = (NativeOdbcConnection)Connection.Db(ConnectionType.NonTransaction);
                try
                {
                    // The catalog arguments are ordered by ownership. With an owner, Schema goes
                    // first and the first Extra entry goes second, or an empty string when Extra
                    // is null. Without an owner, null goes first and Schema second. The object
                    // name is always third.
                    if (nativeConnection.HasOwner)
                    {
                        string extra = string.Empty;
                        if(Parser.Extra != null)
                        {
                            extra = Parser.Extra[0];
                        }
                        retValue = nativeConnection.GetColumns(Parser.Schema, extra, Parser.DatabaseObject);
                    }
                    else
                    {
                        retValue = nativeConnection.GetColumns(null, Parser.Schema, Parser.DatabaseObject);
                    }
                }
                finally
                {
                    // Runs whether GetColumns succeeds or throws, so the borrowed connection is
                    // rolled back and returned before the table is post-processed.
                    Connection.RollbackConnection(nativeConnection);
                    Connection.Release(nativeConnection);
                }
                // A null caption marks each hidden column named in the definition. Names missing
                // from the result, or a null result, are skipped.
                foreach (string hiddenColumn in _definition.HiddenColumns)
                {
                    if (retValue != null && retValue.Columns.Contains(hiddenColumn))
                    {
                        retValue.Columns[hiddenColumn].Caption = null;
                    }
                }
                // Replaces TYPE_NAME on every row with the string ColumnTrl.ContructDatatype
                // builds from that row. When that call returns null or empty, the row gets "Text"
                // instead.
                if (retValue != null && retValue.Rows.Count > 0)
                {
                    foreach (FastRow row in retValue.Rows)
                    {
                        // populate TYPE_NAME
                        string retVal2 = Quest.Toad.Odbc.Scheme.ColumnList.ColumnTrl.ContructDatatype(row);
                        if (string.IsNullOrEmpty(retVal2))
                        {
                            retVal2 = "Text";
                        }
                        row["TYPE_NAME"] = retVal2;
                    }
                }

                return retValue;
            }
        }
    }

    public sealed class ColumnTabConfigControl : BasicTabConfigControl
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.LabelControl primaryKeyLabel;
        private DevExpress.XtraEditors.ComboBoxEdit primaryKeyEdit;
        private DevExpress.XtraEditors.LabelControl commentColumnLabel;
        private DevExpress.XtraEditors.LabelControl nameColumnLabel;
        private DevExpress.XtraEditors.ComboBoxEdit datatypeEdit;
        private DevExpress.XtraEditors.LabelControl datatypeLabel;
        private DevExpress.XtraEditors.LabelControl allowNullLabel;
        private DevExpress.XtraEditors.ComboBoxEdit commentColumnEdit;
        private DevExpress.XtraEditors.ComboBoxEdit allowNullEdit;
        private DevExpress.XtraEditors.ComboBoxEdit nameColumnEdit;

        public ColumnTabConfigControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it reads the laid-out positions. It shrinks
            // the inherited columnList so that its bottom ends 6 pixels above the name combo.
            columnList.Height = nameColumnEdit.Top - columnList.Top - 6;
        }

        /// <summary>
        /// Gives all five role combos the same choices before the base updates its own controls.
        /// </summary>
        protected override void UpdateAvailableColumns(List<string> columns)
        {
            this.nameColumnEdit.Properties.Items.Clear();
            this.nameColumnEdit.Properties.Items.AddRange(columns);
            this.datatypeEdit.Properties.Items.Clear();
            this.datatypeEdit.Properties.Items.AddRange(columns);
            this.commentColumnEdit.Properties.Items.Clear();
            this.commentColumnEdit.Properties.Items.AddRange(columns);
            this.allowNullEdit.Properties.Items.Clear();
            this.allowNullEdit.Properties.Items.AddRange(columns);
            this.primaryKeyEdit.Properties.Items.Clear();
            this.primaryKeyEdit.Properties.Items.AddRange(columns);

            base.UpdateAvailableColumns(columns);
        }

        /// <summary>
        /// Get casts the base definition to ColumnTabDefinition and overwrites all five column
        /// names from the combo text. Empty text is stored as null, so a cleared combo never leaves
        /// an old name in the definition.
        /// </summary>
        public override BaseTrlDefinition Definition
        {
            get
            {
                ColumnTabDefinition definition = (ColumnTabDefinition)base.Definition;
                if (!string.IsNullOrEmpty(this.allowNullEdit.Text))
                {
                    definition.AllowNullColumn = this.allowNullEdit.Text;
                }
                else
                {
                    definition.AllowNullColumn = null;
                }
                if (!string.IsNullOrEmpty(this.datatypeEdit.Text))
                {
                    definition.DatatypeColumn = this.datatypeEdit.Text;
                }
                else
                {
                    definition.DatatypeColumn = null;
                }
                if (!string.IsNullOrEmpty(this.nameColumnEdit.Text))
                {
                    definition.NameColumn = this.nameColumnEdit.Text;
                }
                else
                {
                    definition.NameColumn = null;
                }
                if (!string.IsNullOrEmpty(this.commentColumnEdit.Text))
                {
                    definition.CommentColumn = this.commentColumnEdit.Text;
                }
                else
                {
                    definition.CommentColumn = null;
                }
                if (!string.IsNullOrEmpty(this.primaryKeyEdit.Text))
                {
                    definition.PrimaryKeyColumn = this.primaryKeyEdit.Text;
                }
                else
                {
                    definition.PrimaryKeyColumn = null;
                }
                return definition;
            }
            // Set fills the combos before passing the value to the base setter. A value that is
            // not a ColumnTabDefinition throws InvalidCastException before any combo changes.
            set
            {
                ColumnTabDefinition definition = (ColumnTabDefinition)value;
                this.allowNullEdit.Text = definition.AllowNullColumn;
                this.datatypeEdit.Text = definition.DatatypeColumn;
                this.nameColumnEdit.Text = definition.NameColumn;
                this.commentColumnEdit.Text = definition.CommentColumn;
                this.primaryKeyEdit.Text = definition.PrimaryKeyColumn;
                base.Definition = value; 
            }
        }


        /***********************************************************************
         * IDisposable methods                                                  *
        ***********************************************************************/

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal. The base is always
            // disposed afterward.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnTabConfigControl));
            this.commentColumnLabel = new DevExpress.XtraEditors.LabelControl();
            this.nameColumnLabel = new DevExpress.XtraEditors.LabelControl();
            this.commentColumnEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.nameColumnEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.datatypeLabel = new DevExpress.XtraEditors.LabelControl();
            this.allowNullLabel = new DevExpress.XtraEditors.LabelControl();
            this.datatypeEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.allowNullEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.primaryKeyLabel = new DevExpress.XtraEditors.LabelControl();
            this.primaryKeyEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomGroup)).BeginInit();
            this.bottomGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).BeginInit();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.basicGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commentColumnEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameColumnEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datatypeEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowNullEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primaryKeyEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // settingsSplitter
            // 
            this.helpTopicProvider.SetHelpFile(this.settingsSplitter, "");
            this.helpTopicProvider.SetHelpTopic(this.settingsSplitter, "");
            resources.ApplyResources(this.settingsSplitter, "settingsSplitter");
            this.toolTip.SetSuperTip(this.settingsSplitter, null);
            // 
            // bottomPanel
            // 
            this.helpTopicProvider.SetHelpFile(this.bottomPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.bottomPanel, "");
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.toolTip.SetSuperTip(this.bottomPanel, null);
            // 
            // bottomGroup
            // 
            this.bottomGroup.Controls.Add(this.primaryKeyLabel);
            this.bottomGroup.Controls.Add(this.primaryKeyEdit);
            this.bottomGroup.Controls.Add(this.commentColumnLabel);
            this.bottomGroup.Controls.Add(this.nameColumnLabel);
            this.bottomGroup.Controls.Add(this.datatypeEdit);
            this.bottomGroup.Controls.Add(this.datatypeLabel);
            this.bottomGroup.Controls.Add(this.allowNullLabel);
            this.bottomGroup.Controls.Add(this.commentColumnEdit);
            this.bottomGroup.Controls.Add(this.allowNullEdit);
            this.bottomGroup.Controls.Add(this.nameColumnEdit);
            this.helpTopicProvider.SetHelpFile(this.bottomGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.bottomGroup, "");
            resources.ApplyResources(this.bottomGroup, "bottomGroup");
            this.toolTip.SetSuperTip(this.bottomGroup, null);
            this.bottomGroup.Controls.SetChildIndex(this.nameColumnEdit, 0);
            this.bottomGroup.Controls.SetChildIndex(this.allowNullEdit, 0);
            this.bottomGroup.Controls.SetChildIndex(this.commentColumnEdit, 0);
            this.bottomGroup.Controls.SetChildIndex(this.allowNullLabel, 0);
            this.bottomGroup.Controls.SetChildIndex(this.datatypeLabel, 0);
            this.bottomGroup.Controls.SetChildIndex(this.datatypeEdit, 0);
            this.bottomGroup.Controls.SetChildIndex(this.nameColumnLabel, 0);
            this.bottomGroup.Controls.SetChildIndex(this.commentColumnLabel, 0);
            this.bottomGroup.Controls.SetChildIndex(this.primaryKeyEdit, 0);
            this.bottomGroup.Controls.SetChildIndex(this.primaryKeyLabel, 0);
            // 
            // dataDefinitionControl
            // 
            this.helpTopicProvider.SetHelpFile(this.dataDefinitionControl, "");
            this.helpTopicProvider.SetHelpTopic(this.dataDefinitionControl, "");
            resources.ApplyResources(this.dataDefinitionControl, "dataDefinitionControl");
            this.toolTip.SetSuperTip(this.dataDefinitionControl, null);
            // 
            // topPanel
            // 
            this.helpTopicProvider.SetHelpFile(this.topPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.topPanel, "");
            this.toolTip.SetSuperTip(this.topPanel, null);
            // 
            // basicGroup
            // 
            this.helpTopicProvider.SetHelpFile(this.basicGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.basicGroup, "");
            this.toolTip.SetSuperTip(this.basicGroup, null);
            // 
            // commentColumnLabel
            // 
            resources.ApplyResources(this.commentColumnLabel, "commentColumnLabel");
            this.helpTopicProvider.SetHelpFile(this.commentColumnLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.commentColumnLabel, "");
            this.commentColumnLabel.Name = "commentColumnLabel";
            // 
            // nameColumnLabel
            // 
            resources.ApplyResources(this.nameColumnLabel, "nameColumnLabel");
            this.helpTopicProvider.SetHelpFile(this.nameColumnLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.nameColumnLabel, "");
            this.nameColumnLabel.Name = "nameColumnLabel";
            // 
            // commentColumnEdit
            // 
            resources.ApplyResources(this.commentColumnEdit, "commentColumnEdit");
            this.helpTopicProvider.SetHelpFile(this.commentColumnEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.commentColumnEdit, "");
            this.commentColumnEdit.Name = "commentColumnEdit";
            this.commentColumnEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // nameColumnEdit
            // 
            resources.ApplyResources(this.nameColumnEdit, "nameColumnEdit");
            this.helpTopicProvider.SetHelpFile(this.nameColumnEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.nameColumnEdit, "");
            this.nameColumnEdit.Name = "nameColumnEdit";
            this.nameColumnEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // datatypeLabel
            // 
            resources.ApplyResources(this.datatypeLabel, "datatypeLabel");
            this.helpTopicProvider.SetHelpFile(this.datatypeLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.datatypeLabel, "");
            this.datatypeLabel.Name = "datatypeLabel";
            // 
            // allowNullLabel
            // 
            resources.ApplyResources(this.allowNullLabel, "allowNullLabel");
            this.helpTopicProvider.SetHelpFile(this.allowNullLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.allowNullLabel, "");
            this.allowNullLabel.Name = "allowNullLabel";
            // 
            // datatypeEdit
            // 
            resources.ApplyResources(this.datatypeEdit, "datatypeEdit");
            this.helpTopicProvider.SetHelpFile(this.datatypeEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.datatypeEdit, "");
            this.datatypeEdit.Name = "datatypeEdit";
            this.datatypeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // allowNullEdit
            // 
            resources.ApplyResources(this.allowNullEdit, "allowNullEdit");
            this.helpTopicProvider.SetHelpFile(this.allowNullEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.allowNullEdit, "");
            this.allowNullEdit.Name = "allowNullEdit";
            this.allowNullEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // primaryKeyLabel
            // 
            resources.ApplyResources(this.primaryKeyLabel, "primaryKeyLabel");
            this.helpTopicProvider.SetHelpFile(this.primaryKeyLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.primaryKeyLabel, "");
            this.primaryKeyLabel.Name = "primaryKeyLabel";
            // 
            // primaryKeyEdit
            // 
            resources.ApplyResources(this.primaryKeyEdit, "primaryKeyEdit");
            this.helpTopicProvider.SetHelpFile(this.primaryKeyEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.primaryKeyEdit, "");
            this.primaryKeyEdit.Name = "primaryKeyEdit";
            this.primaryKeyEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // ColumnTabConfigControl
            // 
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ColumnTabConfigControl";
            this.toolTip.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bottomGroup)).EndInit();
            this.bottomGroup.ResumeLayout(false);
            this.bottomGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).EndInit();
            this.topPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.basicGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commentColumnEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameColumnEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datatypeEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowNullEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primaryKeyEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

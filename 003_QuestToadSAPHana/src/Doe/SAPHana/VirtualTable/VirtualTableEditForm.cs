/*
 * Builds a form that collects a virtual table's name, local schema, remote source and a remote
 * database, schema and table, and turns them into SQL through SAPHanaSqlBuilder. The remote
 * choices form a cascade: a new remote source reloads the database list, a new database reloads
 * the schemas, and a new schema reloads the tables. Each level selects its first entry
 * automatically. While that first entry is being selected, the next level's handler is detached so
 * each list is filled only once. GetScript runs CheckForErrors first and returns either an error
 * notice or the generated SQL.
 */
using DevExpress.XtraEditors;
using Quest.Toad.Doe;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Doe.SAPHana.VirtualTable
{
	public class VirtualTableEditForm : SAPHanaBaseDoeForm
	{

		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.TextEdit nameTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private Controls.TrlListComboBox remoteSourceComboBox;
		private Controls.TrlListComboBox schemaComboBox;
		private DevExpress.XtraEditors.ComboBoxEdit remoteDBComboBox;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.ComboBoxEdit remoteSchemaComboBox;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.ComboBoxEdit remoteTableComboBox;


		/// <summary>
		/// Returns null until Initialize has assigned the remote source list, or when the selected
		/// item is not a RemoteSourceTrl.
		/// </summary>
		private RemoteSourceTrl SelectedRemouteSourceTrl
		{
			get
			{
				return remoteSourceComboBox.Trl == null ? null : remoteSourceComboBox.SelectedTrl as RemoteSourceTrl;
			}
		}

		/// <summary>
		/// The three remote selection properties return the selected item's text, or null when
		/// nothing is selected, which includes right after a Clear*Combo call.
		/// </summary>
		private string SelectedRemoteDB
		{
			get
			{
				return remoteDBComboBox.SelectedItem == null ? null : remoteDBComboBox.SelectedItem.ToString();
			}
		}

		private string SelectedRemoteSchema
		{
			get
			{
				return remoteSchemaComboBox.SelectedItem == null ? null : remoteSchemaComboBox.SelectedItem.ToString();
			}
		}

		private string SelectedRemoteTable
		{
			get
			{
				return remoteTableComboBox.SelectedItem == null ? null : remoteTableComboBox.SelectedItem.ToString();
			}
		}

		public VirtualTableEditForm()
		{
			InitializeComponent();
			// DatabaseType is the localized label "Virtual Table".
			DatabaseType = Global.GetString("Virtual Table");
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "Quest.Toad.Doe.ScriptError.#ctor(System.String,System.String,Quest.Toad.Doe.Base.DoePage,System.Object)")]
		[SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.String.Split(System.String[],System.StringSplitOptions)")]
        protected override void Initialize()
        {
            // The handler is detached while both lists are assigned, so any selection change
            // raised then does not run LoadRemoteSource. The remote lists are loaded once,
            // explicitly, below.
            remoteSourceComboBox.SelectedValueChanged -= remoteSourceComboBox_SelectedValueChanged;
            schemaComboBox.Trl = new SchemaListTrl(Connection);
            if (schemaComboBox.Trl != null)
            {
                // Preselects the local schema named by the parser of the edited object's Trl.
                schemaComboBox.SelectItemByName(this.Trl.Parser.Schema);
            }
            remoteSourceComboBox.Trl = new RemoteSourceListTrl(Connection);
            remoteSourceComboBox.SelectedValueChanged += remoteSourceComboBox_SelectedValueChanged;
            try
            {
                LoadRemoteSource();
            }
            catch(Sap.Data.Hana.HanaException e)
            {
                // A HanaException with native error 403 is swallowed, leaving the remote combos
                // empty and the form usable. Any other HANA error propagates to the caller.
                if(e.NativeError == 403)
                {
                }
                else
                {
                    throw;
                }
            }

        }
    

		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			// CheckForErrors only appends to script.Errors. When anything is missing, the returned
			// script carries just the two comment lines and no SQL.
			CheckForErrors(script);
			NotificationInfo notification = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Modify, Trl);
			if (script.Errors.Count > 0)
			{
				notification.Append(Global.GetString("-- Errors encountered generating script"));
				notification.Append("\n");
				notification.Append(Global.GetString("-- Select items in the error list to the left"));
				script.NotificationInfo.Add(notification);
				return script;
			}

			SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(Connection) { Batch = true };

			if (SelectedRemouteSourceTrl != null && SelectedRemoteDB != null && SelectedRemoteSchema != null && SelectedRemoteTable != null)
			{
				// The local schema comes from schemaComboBox, which CheckForErrors also checks, so
				// SelectedTrl is set here.
				builder.CreateVirtualTable(schemaComboBox.SelectedTrl.Name, nameTextEdit.Text, SelectedRemouteSourceTrl.Name, SelectedRemoteDB, SelectedRemoteSchema, SelectedRemoteTable);
			}

			// The builder's text is the body of the same Modify notification that would otherwise
			// hold the error lines.
			notification.Append(builder.ToString());
			script.NotificationInfo.Add(notification);

			return script;

		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void CheckForErrors(ScriptInfo script)
		{
			// Every check runs, so all missing fields are reported together, and each error names
			// the page and control to focus. A name made only of spaces passes this check.
			if (String.IsNullOrEmpty(nameTextEdit.Text))
			{
				ScriptError error = new ScriptError(Global.GetString("Missing Virtual Table Name"), Global.GetString("You need to enter a Virtual Table name"), generalPageControl, nameTextEdit);
				script.Errors.Add(error);
			}

            if (schemaComboBox.SelectedTrl == null)
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Schema"), Global.GetString("You need to select a Schema"), generalPageControl, schemaComboBox);
                script.Errors.Add(error);
            }

            if (SelectedRemouteSourceTrl == null)
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Remote Source"), Global.GetString("You need to select a Remote Source"), generalPageControl, remoteSourceComboBox);
                script.Errors.Add(error);
            }

            if (SelectedRemoteDB == null)
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Remote Database"), Global.GetString("You need to select a Remote Database"), generalPageControl, remoteDBComboBox);
                script.Errors.Add(error);
            }

            if (SelectedRemoteSchema == null)
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Remote Schema"), Global.GetString("You need to select a Remote Schema"), generalPageControl, remoteSchemaComboBox);
                script.Errors.Add(error);
            }

            if (SelectedRemoteTable == null)
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Remote Table"), Global.GetString("You need to select a Remote Table"), generalPageControl, remoteTableComboBox);
                script.Errors.Add(error);
            }
        }

        /// <summary>
        /// All three downstream combos are cleared first, so a source that becomes null leaves them
        /// all empty. Then databases, schemas and tables are filled in that order, each from the
        /// first entry above it. Example: a source with databases [A, B] selects A, loads A's
        /// schemas, selects the first schema, loads its tables and selects the first table.
        /// </summary>
        private void LoadRemoteSource()
        {
            ClearTableCombo();
            ClearSchemaCombo();
            ClearRemoteDBCombo();
            if (SelectedRemouteSourceTrl != null)
            {
                remoteDBComboBox.Properties.Items.AddRange(SelectedRemouteSourceTrl.GetRemoteDatabases());
                if (remoteDBComboBox.Properties.Items.Count > 0)
                {
                    // The handler is detached while selecting the first item so only the blocks
                    // below fill the schema and table combos.
                    remoteDBComboBox.SelectedValueChanged -= remoteDBComboBox_SelectedValueChanged;
                    remoteDBComboBox.SelectedIndex = 0;
                    remoteDBComboBox.SelectedValueChanged += remoteDBComboBox_SelectedValueChanged;
                }
            }

            // This level is reached only when the block above filled the database list, so
            // SelectedRemouteSourceTrl is not null here. An empty database list leaves
            // SelectedRemoteDB null and skips both levels below.
            if (!string.IsNullOrEmpty(SelectedRemoteDB))
            {
                remoteSchemaComboBox.Properties.Items.AddRange(SelectedRemouteSourceTrl.GetRemoteSchemas(SelectedRemoteDB));
                if (remoteSchemaComboBox.Properties.Items.Count > 0)
                {
                    // Detached for the same reason as the database handler, so the table list is
                    // filled only by the block below.
                    remoteSchemaComboBox.SelectedValueChanged -= remoteSchemaComboBox_SelectedValueChanged;
                    remoteSchemaComboBox.SelectedIndex = 0;
                    remoteSchemaComboBox.SelectedValueChanged += remoteSchemaComboBox_SelectedValueChanged;
                }
            }
            if (!string.IsNullOrEmpty(SelectedRemoteSchema))
            {
                remoteTableComboBox.Properties.Items.AddRange(SelectedRemouteSourceTrl.GetRemoteTables(SelectedRemoteDB, SelectedRemoteSchema));
                if (remoteTableComboBox.Properties.Items.Count > 0)
                {
                    // The table combo has no SelectedValueChanged handler, so its index is set
                    // without detaching anything.
                    remoteTableComboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Any change of remote source rebuilds the whole database, schema and table cascade.
        /// </summary>
        private void remoteSourceComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            LoadRemoteSource();
        }

        #region remote db

        private void ClearRemoteDBCombo()
        {
            // Clearing both the items and SelectedItem makes SelectedRemoteDB return null until a
            // new list is loaded.
            remoteDBComboBox.Properties.Items.Clear();
            remoteDBComboBox.SelectedItem = null;
        }

        private void remoteDBComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Without a source there is nothing to query the schemas from, so the lower combos are
            // left as they are.
            if(SelectedRemouteSourceTrl == null)
            {
                return;
            }
            // The schema and table combos are cleared before reloading, so a database with no
            // schemas leaves both empty rather than stale.
            ClearSchemaCombo();
            ClearTableCombo();
            if (!string.IsNullOrEmpty(SelectedRemoteDB))
            {
                remoteSchemaComboBox.Properties.Items.AddRange(SelectedRemouteSourceTrl.GetRemoteSchemas(SelectedRemoteDB));
                if (remoteSchemaComboBox.Properties.Items.Count > 0)
                {
                    // The schema handler is detached while setting the index so only the block
                    // below fills the table combo.
                    remoteSchemaComboBox.SelectedValueChanged -= remoteSchemaComboBox_SelectedValueChanged;
                    remoteSchemaComboBox.SelectedIndex = 0;
                    remoteSchemaComboBox.SelectedValueChanged += remoteSchemaComboBox_SelectedValueChanged;
                }
            }
            if (!string.IsNullOrEmpty(SelectedRemoteSchema))
            {
                remoteTableComboBox.Properties.Items.AddRange(SelectedRemouteSourceTrl.GetRemoteTables(SelectedRemoteDB, SelectedRemoteSchema));
                if (remoteTableComboBox.Properties.Items.Count > 0)
                {
                    remoteTableComboBox.SelectedIndex = 0;
                }
            }
        }

        #endregion

        #region remote schema

        private void ClearSchemaCombo()
        {
            remoteSchemaComboBox.Properties.Items.Clear();
            remoteSchemaComboBox.SelectedItem = null;
        }

        /// <summary>
        /// Reloads only the table list for the current database and the newly chosen schema, then
        /// selects its first table.
        /// </summary>
        private void remoteSchemaComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (SelectedRemouteSourceTrl == null)
            {
                return;
            }
            ClearTableCombo();
            if (!string.IsNullOrEmpty(SelectedRemoteSchema))
            {
                remoteTableComboBox.Properties.Items.AddRange(SelectedRemouteSourceTrl.GetRemoteTables(SelectedRemoteDB, SelectedRemoteSchema));
                if (remoteTableComboBox.Properties.Items.Count > 0)
                {
                    remoteTableComboBox.SelectedIndex = 0;
                }
            }
        }

        #endregion


        #region remote table

        private void ClearTableCombo()
        {
            // Clearing the table combo makes SelectedRemoteTable null, which CheckForErrors then
            // reports until a table is chosen.
            remoteTableComboBox.Properties.Items.Clear();
            remoteTableComboBox.SelectedItem = null;
        }
        #endregion

        #region Windows Form Designer generated code

		/// <summary>
		/// Disposes the designer container's components before the base form's own cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the single General page and hooks SelectedValueChanged on the source, database
		/// and schema combos; the table combo gets no handler. The database, schema and table
		/// combos use DisableTextEditor, so their values can only come from the loaded lists.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		private void InitializeComponent()
		{
			this.generalPageControl = new Quest.Toad.Doe.Base.DoePageControl();
			this.remoteTableComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.remoteSchemaComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.remoteSourceComboBox = new Quest.Toad.SAPHana.Controls.TrlListComboBox();
			this.schemaComboBox = new Quest.Toad.SAPHana.Controls.TrlListComboBox();
			this.remoteDBComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.nameTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.generalPageControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.remoteTableComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.remoteSchemaComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.remoteSourceComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.schemaComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.remoteDBComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// globalImageListManager
			// 
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// generalPageControl
			// 
			this.generalPageControl.Controls.Add(this.remoteTableComboBox);
			this.generalPageControl.Controls.Add(this.remoteSchemaComboBox);
			this.generalPageControl.Controls.Add(this.labelControl6);
			this.generalPageControl.Controls.Add(this.labelControl5);
			this.generalPageControl.Controls.Add(this.remoteSourceComboBox);
			this.generalPageControl.Controls.Add(this.schemaComboBox);
			this.generalPageControl.Controls.Add(this.remoteDBComboBox);
			this.generalPageControl.Controls.Add(this.labelControl4);
			this.generalPageControl.Controls.Add(this.labelControl3);
			this.generalPageControl.Controls.Add(this.labelControl2);
			this.generalPageControl.Controls.Add(this.nameTextEdit);
			this.generalPageControl.Controls.Add(this.labelControl1);
			this.generalPageControl.Description = null;
			this.helpTopicProvider.SetHelpFile(this.generalPageControl, "");
			this.helpTopicProvider.SetHelpTopic(this.generalPageControl, "");
			this.generalPageControl.ImageIndex = 44;
			this.generalPageControl.Location = new System.Drawing.Point(144, 31);
			this.generalPageControl.Name = "generalPageControl";
			this.generalPageControl.ShowLabel = false;
			this.generalPageControl.ShowPage = true;
			this.generalPageControl.Size = new System.Drawing.Size(480, 365);
			this.generalPageControl.TabIndex = 16;
			this.generalPageControl.Text = "General";
			// 
			// remoteTableComboBox
			// 
			this.remoteTableComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.remoteTableComboBox, "");
			this.helpTopicProvider.SetHelpTopic(this.remoteTableComboBox, "");
			this.remoteTableComboBox.Location = new System.Drawing.Point(106, 142);
			this.remoteTableComboBox.Name = "remoteTableComboBox";
			this.remoteTableComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.remoteTableComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.remoteTableComboBox.Size = new System.Drawing.Size(362, 20);
			this.remoteTableComboBox.TabIndex = 15;
			// 
			// remoteSchemaComboBox
			// 
			this.remoteSchemaComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.remoteSchemaComboBox, "");
			this.helpTopicProvider.SetHelpTopic(this.remoteSchemaComboBox, "");
			this.remoteSchemaComboBox.Location = new System.Drawing.Point(106, 116);
			this.remoteSchemaComboBox.Name = "remoteSchemaComboBox";
			this.remoteSchemaComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.remoteSchemaComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.remoteSchemaComboBox.Size = new System.Drawing.Size(362, 20);
			this.remoteSchemaComboBox.TabIndex = 15;
			this.remoteSchemaComboBox.SelectedValueChanged += new EventHandler(this.remoteSchemaComboBox_SelectedValueChanged);
			// 
			// labelControl6
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
			this.labelControl6.Location = new System.Drawing.Point(10, 145);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(70, 13);
			this.labelControl6.TabIndex = 14;
			this.labelControl6.Text = "Remote Table:";
			// 
			// labelControl5
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
			this.labelControl5.Location = new System.Drawing.Point(10, 119);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(81, 13);
			this.labelControl5.TabIndex = 14;
			this.labelControl5.Text = "Remote Schema:";
			// 
			// remoteSourceComboBox
			// 
			this.remoteSourceComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.remoteSourceComboBox, "");
			this.helpTopicProvider.SetHelpTopic(this.remoteSourceComboBox, "");
			this.remoteSourceComboBox.Location = new System.Drawing.Point(106, 64);
			this.remoteSourceComboBox.Name = "remoteSourceComboBox";
			this.remoteSourceComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.remoteSourceComboBox.Size = new System.Drawing.Size(362, 20);
			this.remoteSourceComboBox.TabIndex = 13;
            this.remoteSourceComboBox.Trl = null;
            this.remoteSourceComboBox.TrlWithOwner = null;
            this.remoteSourceComboBox.SelectedValueChanged += new System.EventHandler(this.remoteSourceComboBox_SelectedValueChanged);
			// 
			// schemaComboBox
			// 
			this.schemaComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.schemaComboBox, "");
			this.helpTopicProvider.SetHelpTopic(this.schemaComboBox, "");
			this.schemaComboBox.Location = new System.Drawing.Point(106, 38);
			this.schemaComboBox.Name = "schemaComboBox";
			this.schemaComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.schemaComboBox.Size = new System.Drawing.Size(362, 20);
			this.schemaComboBox.TabIndex = 13;
            this.schemaComboBox.Trl = null;
            this.schemaComboBox.TrlWithOwner = null;
            // 
            // remoteDBComboBox
            // 
            this.remoteDBComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.remoteDBComboBox, "");
			this.helpTopicProvider.SetHelpTopic(this.remoteDBComboBox, "");
			this.remoteDBComboBox.Location = new System.Drawing.Point(106, 90);
			this.remoteDBComboBox.Name = "remoteDBComboBox";
			this.remoteDBComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.remoteDBComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.remoteDBComboBox.Size = new System.Drawing.Size(362, 20);
			this.remoteDBComboBox.TabIndex = 13;
			this.remoteDBComboBox.SelectedValueChanged += new EventHandler(this.remoteDBComboBox_SelectedValueChanged);
			// 
			// labelControl4
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
			this.labelControl4.Location = new System.Drawing.Point(10, 93);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(90, 13);
			this.labelControl4.TabIndex = 12;
			this.labelControl4.Text = "Remote Database:";
			// 
			// labelControl3
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
			this.labelControl3.Location = new System.Drawing.Point(10, 67);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(77, 13);
			this.labelControl3.TabIndex = 11;
			this.labelControl3.Text = "Remote Source:";
			// 
			// labelControl2
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
			this.labelControl2.Location = new System.Drawing.Point(10, 41);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(41, 13);
			this.labelControl2.TabIndex = 9;
			this.labelControl2.Text = "Schema:";
			// 
			// nameTextEdit
			// 
			this.nameTextEdit.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.nameTextEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.nameTextEdit, "");
			this.nameTextEdit.Location = new System.Drawing.Point(106, 12);
			this.nameTextEdit.Name = "nameTextEdit";
			this.nameTextEdit.Size = new System.Drawing.Size(362, 20);
			this.nameTextEdit.TabIndex = 8;
			// 
			// labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			this.labelControl1.Location = new System.Drawing.Point(10, 15);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(31, 13);
			this.labelControl1.TabIndex = 7;
			this.labelControl1.Text = "Name:";
			// 
			// VirtualTableEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 429);
			this.Controls.Add(this.generalPageControl);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "VirtualTableEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.generalPageControl});
			this.ShowSqlPage = true;
			this.Text = "Create Virtual Table";
			this.Controls.SetChildIndex(this.generalPageControl, 0);
			this.generalPageControl.ResumeLayout(false);
			this.generalPageControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.remoteTableComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.remoteSchemaComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.remoteSourceComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.schemaComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.remoteDBComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

        /// <summary>
        /// components is the container released in Dispose. generalPageControl is the form's only
        /// page and the page that every ScriptError points to.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Quest.Toad.Doe.Base.DoePageControl generalPageControl;
    }

    #endregion
}

/*
 * Edits Sybase ASE indexes in a single-page form, producing a CREATE INDEX script for new indexes
 * and a compression-only ALTER script for existing ones. Initialize loads the databases and their
 * tables, and shows compression options only on servers of major version 16 or later. Picking a
 * table rebuilds the column checklist and records in ExistClusted whether that table already has a
 * clustered index, which validation then uses. GetScript picks create or alter by IsAlter, and
 * both paths hand SQL text built by AseSqlBuilder to the script's notifications. Two static entry
 * points open the form from a table context with columns or an index preselected.
 */
namespace Quest.Toad.SAP.Doe.ASE.Index
{
    using ActionManagement;
    using Quest.Toad.Util;
    using Quest.Toad.Trl;
    using Quest.Toad.Doe;
    using Controls;
    using Doe;
    using Doe.Base;
    using SAP.Trl.ASE.Column;
    using SAP.Trl.ASE.Index;
    using SAP.Trl.ASE.Table;
    using SAP.Trl.ASE.User;
    using SQL;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors;
    using Notification;
    using SAP.Trl.ASE.Database;
    using SAP.Trl.ASE.Alias;
    using Trl;

    public sealed class IndexEditForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// Set true by tableCombo_SelectedIndexChanged when any index in the schema belongs to the
        /// selected table and is clustered, and reset on every table change; CheckForErrors then
        /// rejects a second clustered index.
        /// </summary>
        private bool ExistClusted;

        /// <summary>
        /// InitializeComponent must run first so the controls and their event handlers exist before
        /// anything touches them.
        /// </summary>
        public IndexEditForm()
        {
            this.InitializeComponent();
            this.DatabaseType = Global.GetString("Index");
            this.ExistClusted = false;
        }

        /// <summary>
        /// Adds errors rather than stopping at the first, so the user sees all problems at once;
        /// each error names the page and control to focus in the error list.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (string.IsNullOrEmpty(this.teName.Text))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing index name"), Global.GetString("You need to enter a index name"), this.doeGeneral, this.teName);
                script.Errors.Add(error);
            }
            if (this.clbColumns.CheckedItems.Count == 0)
            {
                ScriptError error = new ScriptError(Global.GetString("Must select columns"), Global.GetString("You need to select one or more columns"), this.doeGeneral, this.clbColumns);
                script.Errors.Add(error);
            }
            if(ExistClusted && this.ceClustered.Checked)
            {
                ScriptError error = new ScriptError(Global.GetString("Table has clustered index"), Global.GetString("You need to delete the old clustered index"), this.doeGeneral, this.clbColumns);
                script.Errors.Add(error);
            }
        }


        /// <summary>
        /// Default is offered only when creating and is preselected then; in alter mode only None
        /// and Page exist, so an existing index always maps to one of them in FillControls.
        /// </summary>
        private void FillComboCompression()
        {
            if (!IsAlter)
            {
                comboCompression.Properties.Items.Add(IndexCompressionEnum.Default);
                comboCompression.SelectedIndex = 0;
            }
            comboCompression.Properties.Items.Add(IndexCompressionEnum.None);
            comboCompression.Properties.Items.Add(IndexCompressionEnum.Page);
        }

        private void FillControls()
        {
            // When Trl is not an IndexTrl the controls keep their defaults.
            IndexTrl trl = this.Trl as IndexTrl;
            if (trl != null)
            {
                this.teName.Text = this.Trl.Name;
                this.tableCombo.SelectItemByName($"{trl.IndexData.TableOwner}.{trl.IndexData.TableName}");
                // Maps the stored flag onto the two alter-mode choices, true to Page and false to
                // None, the same mapping IsIndexChanged compares against.
                comboCompression.SelectedItem = trl.IndexData.IsCompressed ? IndexCompressionEnum.Page : IndexCompressionEnum.None;
                this.ceClustered.Checked = trl.IndexData.ClusteredIndex;
                this.ceUnique.Checked = trl.IndexData.UniqueIndex;
            }
        }

        /// <summary>
        /// In alter mode only compression can change, so every other input is locked while
        /// comboCompression stays as the enable rules set it.
        /// </summary>
        private void DisableControlsForAlterMode()
        {
            teName.Enabled = false;
            dbCombo.Enabled = false;
            tableCombo.Enabled = false;
            ceClustered.Enabled = false;
            ceUnique.Enabled = false;
            clbColumns.Enabled = false;
        }

        private void GenerateCreateScript(ScriptInfo info)
        {
            CheckForErrors(info);
            NotificationInfo notifyInfo = new NotificationInfo(ObjectActivity.Create, this.Trl);
            // With errors present the notification carries only guidance comments and no SQL.
            if (info.Errors.Count > 0)
            {
                notifyInfo.Append(Global.GetString("-- Errors encountered generating script"));
                notifyInfo.Append("\n");
                notifyInfo.Append(Global.GetString("-- Select items in the error list to the left"));
            }
            else
            {
                TableTrl table = (TableTrl)this.tableCombo.EditValue;
                // Column names follow the order of CheckedItems, and the sort array has the same
                // length with every entry ASC.
                string[] columns = new string[this.clbColumns.CheckedItems.Count];
                for (int i = 0; i < this.clbColumns.CheckedItems.Count; i++)
                {
                    columns[i] = ((ColumnTrl)this.clbColumns.CheckedItems[i]).Name;
                }
                string[] sort = new string[this.clbColumns.CheckedItems.Count];
                for (int i = 0; i < this.clbColumns.CheckedItems.Count; i++)
                {
                    sort[i] = "ASC";
                }
                var storageAttr = IndexCompressionEnum.Default;
                // storageAttr stays Default below version 16 or when the combo is disabled; for
                // example, a unique index on one column disables the combo, so Default is sent.
                if (Connection.Version.Major >= 16 && this.comboCompression.Enabled)
                    storageAttr = (IndexCompressionEnum)comboCompression.SelectedItem;

                var builder = new AseSqlBuilder(Connection) { Batch = true };
                // Use switches to the chosen database before the CREATE, and Batch is set on the
                // builder for this script.
                builder.Use(dbCombo.Text).CreateIndex(teName.Text, dbCombo.Text, table.Parser.Extra[0], table.Name, columns, sort
                    , false, ceUnique.Checked, ceClustered.Checked,false,storageAttr);
                notifyInfo.Append(builder.ToString());
            }
            info.NotificationInfo.Add(notifyInfo);
        }

        private void GenerateAlterScript(ScriptInfo info)
        {
            NotificationInfo notifyInfo = new NotificationInfo(ObjectActivity.Alter, this.Trl);

            // Only the compression choice is compared, so any other difference still yields the
            // no-changes message.
            if (!IsIndexChanged())
            {
                notifyInfo.Append(Global.GetString("-- No changes detected"));
            }
            else
            {
                // Set-user is enabled only when the connected user name differs from Extra[0], the
                // owner's login differs or the owner is not found, and no alias of that owner is
                // named after the connected user. Example: owner u1, connected as admin, no user
                // u1 and no alias gives EnableSetUser true with User u1.
                var enableSetUser = false;
                var userName = string.Empty;
                var userList = new UserListTrl(this.Trl.Parser.Schema, this.Trl.Connection);
                var aliasList = new AliasListTrl(this.Trl.Parser.Schema, this.Trl.Connection);
                // indexOwner comes from Find and is null when the owner is missing from the user
                // list; no owner login can then be matched below.
                var indexOwner = userList.GetTrls().Find(x => x.Name == this.Trl.Parser.Extra[0]) as UserTrl;
                // Takes the first alias whose AliasUser is the owner, or null if there is none.
                var aliasIndex = aliasList.GetTrls().Cast<AliasTrl>().FirstOrDefault(x => x.AliasData.AliasUser == this.Trl.Parser.Extra[0]);

                if (!this.Trl.Parser.Extra[0].Equals(this.Trl.Connection.ConnectOptions.UserName) && (indexOwner == null || !indexOwner.LoginName.Equals(this.Trl.Connection.ConnectOptions.UserName)))
                {
                    if (aliasIndex == null || !this.Trl.Connection.ConnectOptions.UserName.Equals(aliasIndex.Name ?? string.Empty))
                    {
                        enableSetUser = true;
                        userName = this.Trl.Parser.Extra[0];
                    }
                }

                var builder = new AseSqlBuilder(Connection) { Batch = true, EnableSetUser = enableSetUser, User = userName };
                // SelectedItem is non-null here because IsIndexChanged returns false when nothing
                // is selected.
                builder.Use(dbCombo.Text).AlterIndex(this.Trl, (IndexCompressionEnum)comboCompression.SelectedItem);
                notifyInfo.Append(builder.ToString());
            }
            info.NotificationInfo.Add(notifyInfo);
        }

        /// <summary>
        /// Returns true only when the selection differs from the stored state; for example, stored
        /// compressed with None selected gives true. A null selection or a Trl that is not an
        /// IndexTrl gives false.
        /// </summary>
        private bool IsIndexChanged()
        {
            IndexTrl trl = this.Trl as IndexTrl;
            if (trl != null && comboCompression.SelectedItem != null)
            {              
                if (trl.IndexData.IsCompressed)
                {
                    if((IndexCompressionEnum)comboCompression.SelectedItem != IndexCompressionEnum.Page)
                    {
                        return true;
                    }
                }
                else
                {
                    if ((IndexCompressionEnum)comboCompression.SelectedItem != IndexCompressionEnum.None)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compression is refused for a clustered index, or for a unique index with exactly one
        /// checked column; unique with two columns is allowed.
        /// </summary>
        private bool IsIndexCompressionAllowed()
        {
            return !ceClustered.Checked && !(ceUnique.Checked && clbColumns.CheckedItemsCount == 1);
        }

        /// <summary>
        /// The table list cache is invalidated first so the combo gets a fresh list for the
        /// selected database.
        /// </summary>
        private void PopulateTableCombo()
        {
            DatabaseTrl db = (DatabaseTrl)this.dbCombo.EditValue;
            TableListTrl tbl = new TableListTrl(db.Name, db.Connection);
            tbl.InvalidateCache();
            this.tableCombo.TrlWithOwner = tbl;

            // When the parser has Extra, it tries to select the entry named Extra[0] followed by a
            // dot and Trl.Name.
            if (Trl.Parser.Extra != null)
            {
                this.tableCombo.SelectItemByName(Trl.Parser.Extra[0] + "." + Trl.Name);
            }
        }

        /// <summary>
        /// Runs through OnShownAction in CreateIndexForTableColumns. The checking loop comes after
        /// the table is selected so it works on that table's column list. Items match on
        /// Description, which holds the column name set in tableCombo_SelectedIndexChanged; unknown
        /// names are ignored and duplicates collapse in the set.
        /// </summary>
        public void SelectTableAndColumns(string tableOwner, string tableName, ITrl[] columns)
        {
            this.tableCombo.SelectItemByName(string.Format("{0}.{1}", tableOwner, tableName));
            HashSet<string> colNames = new HashSet<string>();
            foreach (ITrl trl in columns)
            {
                colNames.Add(trl.Name);
            }
            
            foreach (CheckedListBoxItem item in this.clbColumns.Items)
            {
                if (colNames.Contains(item.Description))
                {
                    item.CheckState = CheckState.Checked;
                }
            }
        }

        /// <summary>
        /// The dbCombo handler is detached while its list and selection are set and
        /// PopulateTableCombo is called once explicitly, then reattached at the end. FillControls
        /// and DisableControlsForAlterMode run only inside the version 16 branch.
        /// </summary>
        protected override void Initialize()
        {
            dbCombo.SelectedIndexChanged -= dbCombo_SelectedIndexChanged;
            dbCombo.Trl = new DatabaseListTrl(Connection);
            this.dbCombo.SelectItemByName(Trl.Parser.Schema);
            PopulateTableCombo();
            this.ExistClusted = false;
            if(Connection.Version.Major >= 16)
            {
                this.labelIndexCompression.Visible = true;
                this.comboCompression.Visible = true;
                FillComboCompression();
                if (IsAlter)
                {
                    FillControls();
                    DisableControlsForAlterMode();
                }
            }
            dbCombo.SelectedIndexChanged += dbCombo_SelectedIndexChanged;
        }

        /// <summary>
        /// Accepts only INDEX objects on this form's own connection that have a non-empty
        /// DatabaseObject.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            if ((trl.Connection == this.Connection) && (trl.Parser.Type == "INDEX") && (!string.IsNullOrEmpty(trl.Parser.DatabaseObject)))
            {
                return true;
            }
            return false;

        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo info = new ScriptInfo();
            if (IsAlter)
            {
                GenerateAlterScript(info);
            }
            else
            {
                GenerateCreateScript(info);
            }
            return info;
        }

        private void dbCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulateTableCombo();
        }

        /// <summary>
        /// Resets the clustered state, rebuilds the checklist for the new table, then scans the
        /// schema's indexes to see whether this table already has a clustered one. BeginUpdate
        /// pairs with EndUpdate in finally so list redrawing resumes even if loading throws.
        /// </summary>
        private void tableCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ceClustered.Checked = false;
            ceClustered.Enabled = true;
            ExistClusted = false;
            TableTrl table = (TableTrl)this.tableCombo.EditValue;
            clbColumns.BeginUpdate();
            try
            {
                HashSet<string> checkedItems = null;
                if (IsAlter)
                {
                    var trl = this.Trl as IndexTrl;
                    // The stored column list is split on commas; for example, a,b checks columns a
                    // and b.
                    checkedItems = new HashSet<string>(trl.IndexData.Columns.Split(','));
                }
                clbColumns.Items.Clear();             
                foreach (ITrl item in table.GetColumnTrls())
                {
                    // checkedItems is null outside alter mode, and the IsAlter test short-circuits
                    // before it is used.
                    CheckState state = IsAlter && checkedItems.Contains(item.Name) ? CheckState.Checked : CheckState.Unchecked;
                    this.clbColumns.Items.Add(item, item.Name, state, true);
                }
                IndexListTrl il = new IndexListTrl(this.Trl.Parser.Schema, this.Trl.Connection);
                foreach (IndexTrl itrl in il.GetTrls().Cast<IndexTrl>())
                {
                    // Index parser Extra[2] and Extra[0] are compared to the table's name and
                    // owner; a clustered match sets the flag and disables the checkbox.
                    string tableNameForIndex = itrl.Parser.Extra[2];
                    string tableOwnerForIndex = itrl.Parser.Extra[0];
                    if (tableNameForIndex.Equals(table.TableData.TableName) && tableOwnerForIndex.Equals(table.TableData.Owner) && itrl.IndexData.ClusteredIndex)
                    {
                        ExistClusted = true;
                        ceClustered.Enabled = false;
                    }
                    
                }
            }
            finally
            {
                clbColumns.EndUpdate();
            }  
        }

        private void ceClustered_CheckedChanged(object sender, EventArgs e)
        {
            // All three handlers reapply the same rule from IsIndexCompressionAllowed, so
            // clustered, unique and column changes keep the combo in step.
            comboCompression.Enabled = IsIndexCompressionAllowed();
        }

        private void ceUnique_CheckedChanged(object sender, EventArgs e)
        {
            comboCompression.Enabled = IsIndexCompressionAllowed();
        }

        private void clbColumns_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            comboCompression.Enabled = IsIndexCompressionAllowed();
        }


        #region Invocation point methods

        /// <summary>
        /// Creates an index for the selected table columns
        /// </summary>
        public static void CreateIndexForTableColumns(object sender, ItemClickEventArgs e)
        {
            // Returns silently unless there is an action entry, the context is a TableTrl, the
            // first data item is a ColumnTrl and the table has a non-empty owner in Extra[0].
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);

            if (entry == null)
                return;
            ITrl contextTrl = UIActionEntry.GetContextTrl(entry);

            if (!(contextTrl is TableTrl))
                return;

            ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();

            // Only the first item is type-checked; SelectTableAndColumns uses just each item's
            // Name.
            if (trls.Length == 0 || !(trls[0] is ColumnTrl)) return;

            if (contextTrl.Parser.Extra.Length == 0)
                return;

            string owner = contextTrl.Parser.Extra[0];
            if (string.IsNullOrEmpty(owner))
                return;
            SybaseDoeCustomTagArgs tag = new SybaseDoeCustomTagArgs();
            // The callback captures owner, context and columns so the table and columns are
            // preselected once the form is shown.
            tag.OnShownAction = (form) =>
            {
                ((IndexEditForm)form).SelectTableAndColumns(owner, contextTrl.Name, trls);
            };
            Create(entry.InvocationPoint.Action, new IndexListTrl(contextTrl.Parser.Schema, contextTrl.Connection), tag);
        }
        /// <summary>
        /// Alter index for table
        /// </summary>
        public static void AlterIndexForTable(object sender, ItemClickEventArgs e)
        {
            // Opens the editor only when exactly one IndexTrl is selected; the table context is
            // set to be refreshed afterwards.
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);

            if (entry == null)
                return;
            ITrl contextTrl = UIActionEntry.GetContextTrl(entry);

            if (!(contextTrl is TableTrl))
                return;

            ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();

            if (trls.Length != 1 || !(trls[0] is IndexTrl)) return;
            SybaseDoeCustomTagArgs tag = new SybaseDoeCustomTagArgs();
            tag.TrlToRefresh = contextTrl;
            Alter(entry.InvocationPoint.Action, trls, tag);
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Frees the designer container's components when disposing managed resources, then defers
        /// to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Designer-created controls; the form's logic uses teName, dbCombo, tableCombo,
        /// clbColumns, ceClustered, ceUnique, comboCompression and labelIndexCompression.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit teName;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox dbCombo;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox tableCombo;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private CheckedListBoxControl clbColumns;
        private DevExpress.XtraEditors.CheckEdit ceClustered;
        private DevExpress.XtraEditors.CheckEdit ceUnique;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private ComboBoxEdit comboCompression;
        private DevExpress.XtraEditors.LabelControl labelIndexCompression;

        /// <summary>
        /// Builds the layout from resources and wires five handlers: two check boxes, the column
        /// checklist, and both combos.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.labelIndexCompression = new DevExpress.XtraEditors.LabelControl();
            this.comboCompression = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.ceClustered = new DevExpress.XtraEditors.CheckEdit();
            this.ceUnique = new DevExpress.XtraEditors.CheckEdit();
            this.clbColumns = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.tableCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.dbCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboCompression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceClustered.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUnique.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.labelIndexCompression);
            this.doeGeneral.Controls.Add(this.comboCompression);
            this.doeGeneral.Controls.Add(this.labelControl5);
            this.doeGeneral.Controls.Add(this.ceClustered);
            this.doeGeneral.Controls.Add(this.ceUnique);
            this.doeGeneral.Controls.Add(this.clbColumns);
            this.doeGeneral.Controls.Add(this.labelControl4);
            this.doeGeneral.Controls.Add(this.tableCombo);
            this.doeGeneral.Controls.Add(this.labelControl3);
            this.doeGeneral.Controls.Add(this.dbCombo);
            this.doeGeneral.Controls.Add(this.labelControl2);
            this.doeGeneral.Controls.Add(this.teName);
            this.doeGeneral.Controls.Add(this.labelControl1);
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // labelIndexCompression
            // 
            this.helpTopicProvider.SetHelpFile(this.labelIndexCompression, "");
            this.helpTopicProvider.SetHelpTopic(this.labelIndexCompression, "");
            resources.ApplyResources(this.labelIndexCompression, "labelIndexCompression");
            this.labelIndexCompression.Name = "labelIndexCompression";
            // 
            // comboCompression
            // 
            resources.ApplyResources(this.comboCompression, "comboCompression");
            this.helpTopicProvider.SetHelpFile(this.comboCompression, "");
            this.helpTopicProvider.SetHelpTopic(this.comboCompression, "");
            this.comboCompression.Name = "comboCompression";
            this.comboCompression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboCompression.Properties.Buttons"))))});
            this.comboCompression.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // ceClustered
            // 
            this.helpTopicProvider.SetHelpFile(this.ceClustered, "");
            this.helpTopicProvider.SetHelpTopic(this.ceClustered, "");
            resources.ApplyResources(this.ceClustered, "ceClustered");
            this.ceClustered.Name = "ceClustered";
            this.ceClustered.Properties.Caption = resources.GetString("ceClustered.Properties.Caption");
            this.ceClustered.CheckedChanged += new System.EventHandler(this.ceClustered_CheckedChanged);
            // 
            // ceUnique
            // 
            this.helpTopicProvider.SetHelpFile(this.ceUnique, "");
            this.helpTopicProvider.SetHelpTopic(this.ceUnique, "");
            resources.ApplyResources(this.ceUnique, "ceUnique");
            this.ceUnique.Name = "ceUnique";
            this.ceUnique.Properties.Caption = resources.GetString("ceUnique.Properties.Caption");
            this.ceUnique.CheckedChanged += new System.EventHandler(this.ceUnique_CheckedChanged);
            // 
            // clbColumns
            // 
            resources.ApplyResources(this.clbColumns, "clbColumns");
            this.helpTopicProvider.SetHelpFile(this.clbColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.clbColumns, "");
            this.clbColumns.Name = "clbColumns";
            this.clbColumns.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clbColumns_ItemCheck);
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // tableCombo
            // 
            resources.ApplyResources(this.tableCombo, "tableCombo");
            this.helpTopicProvider.SetHelpFile(this.tableCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.tableCombo, "");
            this.tableCombo.Name = "tableCombo";
            this.tableCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("tableCombo.Properties.Buttons"))))});
            this.tableCombo.Trl = null;
            this.tableCombo.TrlWithOwner = null;
            this.tableCombo.SelectedIndexChanged += new System.EventHandler(this.tableCombo_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // dbCombo
            // 
            resources.ApplyResources(this.dbCombo, "dbCombo");
            this.helpTopicProvider.SetHelpFile(this.dbCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.dbCombo, "");
            this.dbCombo.Name = "dbCombo";
            this.dbCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dbCombo.Properties.Buttons"))))});
            this.dbCombo.Trl = null;
            this.dbCombo.TrlWithOwner = null;
            this.dbCombo.SelectedIndexChanged += new System.EventHandler(this.dbCombo_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // teName
            // 
            resources.ApplyResources(this.teName, "teName");
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Name = "teName";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // IndexEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeGeneral);
            this.DatabaseObject = "";
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "IndexEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboCompression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceClustered.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUnique.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }

}

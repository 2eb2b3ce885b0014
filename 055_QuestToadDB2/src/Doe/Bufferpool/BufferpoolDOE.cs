/*
 * An editor form for creating, copying (create-like) or altering a DB2 buffer pool. Initialize
 * builds the editable BufferpoolProperty model and binds it to a property grid. In alter and
 * create-like mode, the model is cloned from values read out of the buffer pool TRL. The partition
 * exception tree list is filled on Enter by querying SYSCAT.DBPARTITIONGROUPDEF for the selected
 * partition groups. On Leave, its checked rows are copied back into the model's exception list.
 * GetScript copies the typed name into the model and validates it in checkProperties; only when
 * there are no errors does it emit CREATE DDL with a COMMIT, or ALTER DDL, as notification
 * entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.BufferPool;
using Quest.Toad.Doe;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Settings;
using Quest.Toad.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Bufferpool {
    public sealed class BufferpoolDOE : DB2BaseDoeForm {
        /// <summary>
        /// Holds the list instance that last filled tlPartExceptions. Enter compares it by
        /// reference, so the grid is refilled only when Partitions.SelectedPartitionList is a
        /// different object, not when the same list's contents change.
        /// </summary>
        private System.Collections.ArrayList saveSelectedParts = new System.Collections.ArrayList();
        private BufferpoolProperty properties;
        /// <summary>
        /// Loaded from the TRL in alter and create-like mode, and stays null in plain create mode;
        /// the properties field is a clone of it.
        /// </summary>
        private BufferpoolProperty originalProperties;
        /// <summary>
        /// Set in Initialize: true when the form is neither a create nor a create-like.
        /// </summary>
        private bool isAlter = false;
        /// <summary>
        /// Set by tlPartExceptions_Leave when a checked partition row has no size, and reported by
        /// checkProperties as an error on the second page.
        /// </summary>
        private bool PartitionErrs = false;

        private System.ComponentModel.IContainer components;

        private Quest.Toad.Doe.Base.DoePageControl doePageControl1;
        private System.Windows.Forms.Panel pnlName;
        private DevExpress.XtraEditors.TextEdit textName;
        private System.Windows.Forms.Label lblName;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGrid;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private Quest.Toad.Doe.Base.DoePageControl doePageControl2;
        private System.Windows.Forms.Panel panel3;
        private Quest.Toad.TreeList.ToadTreeList tlPartExceptions;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlPartition;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlPartSize;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlExclude;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        
        public BufferpoolDOE() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Detaches the event handlers that InitializeComponent wired up, after disposing the
        /// designer components.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }

                this.propertyGrid.PropertyValueChanged -= this.propertyGrid_PropertyValueChanged;
                this.textName.TextChanged -= this.textName_TextChanged;
                this.tlPartExceptions.Enter -= tlPartExceptions_Enter;
                this.tlPartExceptions.Leave -= tlPartExceptions_Leave;
                this.repositoryItemSpinEdit1.Enter -= repositoryItemSpinEdit1_Enter;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps TRL values onto a new model. A NumberOfPages of -2 marks an automatic size, but the
        /// raw value is still copied into Size. Extended storage is read only for servers whose
        /// major version is below 9. A PartitionGroups string such as "G1,G2" is split into two
        /// SelectedPartitionList entries; an empty string adds nothing. The exception list is
        /// replaced only when the TRL holds at least one exception.
        /// </summary>
        private BufferpoolProperty GetBufferPoolProperty(BufferPoolPropertyTrl propertyTrl) {
            BufferpoolProperty property = new BufferpoolProperty(this.Connection);
            property.Name = propertyTrl.DatabaseObjectName;
            property.Size = propertyTrl.NumberOfPages;
            if (propertyTrl.NumberOfPages == -2) {
                property.Automatic = true;
            } else {
                property.Automatic = false;
            }
            if (this.Connection.Version.Major < 9) {
                property.Storage = (propertyTrl.ExtendedStorage == true) ? BufferpoolExtendedStorage.ExtendedStorage : BufferpoolExtendedStorage.NonExtendedStorage;
            }
            property.NumberBlockPages = propertyTrl.NumBlockPages.ToString();
            property.BlockSize = propertyTrl.BlockSize.ToString();
            property.PageSize = this.GetPageSize(propertyTrl.PageSize);
            property.CreateImmediate = BufferpoolProperty.CreateType.NONE;
            property.Partitions.StringPartitionList = propertyTrl.PartitionGroups;
            if(property.Partitions.StringPartitionList != "")
                property.Partitions.SelectedPartitionList.AddRange(property.Partitions.StringPartitionList.Split(','));

            if (propertyTrl.DBPartExceptions.Count > 0)
                property.PartNumExceptionList = propertyTrl.DBPartExceptions;
                
            return property;
        }

        /// <summary>
        /// Maps a page size in bytes to the enum, e.g. 16384 gives SixteenK; any other value,
        /// including 0, falls back to FourK.
        /// </summary>
        private BufferpoolPageSize GetPageSize(int pageSize) {
            if (pageSize == 4096) {
                return BufferpoolPageSize.FourK;
            } else if (pageSize == 8192) {
                return BufferpoolPageSize.EightK;
            } else if (pageSize == 16384) {
                return BufferpoolPageSize.SixteenK;
            } else if (pageSize == 32768) {
                return BufferpoolPageSize.ThirtyTwoK;
            } else {
                return BufferpoolPageSize.FourK;
            }
        }

        /// <summary>
        /// Takes the first child TRL that is a BufferPoolPropertyTrl, and throws when there is
        /// none. It returns null when that TRL has no table or no rows, which Initialize and its
        /// callers treat as the buffer pool not being found.
        /// </summary>
        private BufferpoolProperty InitializeBufferPoolProperty() {
            BufferPoolTrl bufTrl = this.Trl as BufferPoolTrl;
            BufferPoolPropertyTrl propertyTrl = null;
            foreach (ITrl trl in bufTrl.GetTrls()) {
                if (typeof(BufferPoolPropertyTrl).IsAssignableFrom(trl.GetType())) {
                    propertyTrl = (BufferPoolPropertyTrl)trl;
                    break;
                }
            }
            if (propertyTrl == null) {
                throw new InformationException(SystemIcons.Error, GlobalString.WrongTrlTypePassedIn);
            }
            if (propertyTrl.FastTable == null || propertyTrl.FastTable.Rows.Count <= 0) {
                return null;
            }
            
            return GetBufferPoolProperty(propertyTrl);
        }

        /// <summary>
        /// Appends one ScriptError per failed rule without stopping, so several errors can be
        /// reported together. Each error names the page, the control and, for grid fields, the
        /// property to focus.
        /// </summary>
        private void checkProperties(ScriptInfo info) {
            if (IsNullOrWhiteSpace(this.properties.Name)) {
                info.Errors.Add(
                    new ScriptError(GlobalString.MissingName, GlobalString.EnterName, this.doePageControl1, this.textName, null)
                );
            }
            // Names longer than 18 characters after trimming trailing spaces are rejected, e.g. a
            // 19-character name gives WrongLength.
            if (this.properties.Name.TrimEnd().Length > 18) {
                info.Errors.Add(
                    new ScriptError(GlobalString.WrongLength, GlobalString.EnterName, this.doePageControl1, this.textName, null)
                );
            }
            // Receives the detail text from each Check method; the same variable is reused by
            // every later check.
            string bad = null;
            if (!this.properties.CheckSize(ref bad)) {
                info.Errors.Add(
                    new ScriptError(GlobalString.WrongSize, bad, this.doePageControl1, (Control)this.propertyGrid, "Size")
                );
            }

            // On major version 8 with extended storage, any block I/O setting is an error: a
            // positive NumBlockPagesInt or a non-empty BlockSize. In every other case the separate
            // block page and block size checks run instead.
            if (this.Connection.Version.Major == 8 && this.properties.Storage == BufferpoolExtendedStorage.ExtendedStorage) {
                if (this.properties.NumBlockPagesInt > 0 || !String.IsNullOrEmpty(this.properties.BlockSize)) {
                    info.Errors.Add(
                        new ScriptError(Global.GetString("Wrong storage option"), Global.GetString("Buffer pools cannot use both block-based I/O and extended storage."), this.doePageControl1, (Control)this.propertyGrid, "Storage")
                        );
                }
            } else {
                if (!this.properties.CheckNumBlockPages(ref bad)) {
                    info.Errors.Add(
                        new ScriptError(GlobalString.WrongNumberBlockPages, bad, this.doePageControl1, (Control)this.propertyGrid, "NumberBlockPages")
                        );
                }
                if (!this.properties.CheckBlockSize(ref bad)) {
                    info.Errors.Add(
                        new ScriptError(GlobalString.WrongBlockSize, bad, this.doePageControl1, (Control)this.propertyGrid, "BlockSize")
                        );
                }
            }
            // Reflects the state left by the most recent Leave of the partition tree list.
            if (PartitionErrs) {
                info.Errors.Add(
                    new ScriptError(GlobalString.SizeMissing, GlobalString.EnterName, this.doePageControl2, tlPartExceptions, null)
                );
            }
        }

        /// <summary>
        /// The name is copied from the text box before validation so the checks see the current
        /// text. A script is built only when no errors were collected.
        /// </summary>
        private void GetScriptInfo(ScriptInfo info) {
            this.properties.Name = NameToModel(this.textName.Text);
            this.checkProperties(info);
            if (info.Errors.Count == 0) {
                NotificationInfo nInfo;
                // Create and create-like build a fresh TRL for the new name under the placeholder
                // schema. They then append the CREATE DDL followed by COMMIT with the configured
                // statement terminator.
                if (this.IsCreate || this.IsCreateLike) {
                    TrlParser parser = new TrlParser(this.Connection.TypeTrl);
                    parser.Type = "BUFFER";
                    parser.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
                    parser.DatabaseObject = TrlUtil.RealObjectName(this.properties.Name);
                    nInfo = new NotificationInfo(ObjectActivity.Created, new DB2.Trl.BufferPool.BufferPoolTrl(parser.Trl, this.Connection));
                    nInfo.Append(DDLScriptAdapter.GetDDLScript(this.Connection, this.properties));
                    nInfo.Append("COMMIT" + DB2Settings.Instance.StatementTerminator);
                    info.NotificationInfo.Add(nInfo);
                } else {
                    // For alter, GetAlterDDLScript reports through validBufferpool whether the
                    // pool was found. If it was not, the user is warned, the form is cancelled,
                    // and no notification is added.
                    nInfo = new NotificationInfo(ObjectActivity.Modified, this.Trl);
                    bool validBufferpool = false;
                    string s = DDLScriptAdapter.GetAlterDDLScript(this.Connection, this.properties, out validBufferpool);
                    if (!validBufferpool) {
                        this.WarnInvalid(this.Trl);
                        this.buttonPanelControl_CancelButtonClick(null, null);
                        return;
                    }

                    nInfo.Append(s);
                    // When the alter script is empty, the no-changes text becomes the statement,
                    // while the empty script is still passed to SetExecuteButtonText.
                    if (nInfo.Statement.Length == 0) {
                        nInfo.Append(GlobalString.NoChangesDetected);
                    }
                    info.NotificationInfo.Add(nInfo);
                    this.SetExecuteButtonText(s);
                }
            }
        }

        /// <summary>
        /// Quotes the object name when the scheme requires it, shows a warning dialog, then
        /// invalidates the cache of the buffer pool list TRL built from the type location, the TRL
        /// type and the placeholder schema.
        /// </summary>
        private void WarnInvalid(ITrl trl) {
            string databaseObject = trl.Parser.DatabaseObject;
            string databaseObjectString = this.Connection.Scheme.NeedsQuoteInSql(this.Connection, databaseObject) ? DB2TrlParser.DoubleQuote(databaseObject) : databaseObject;
            string warning = string.Format(Global.GetString("Unable to locate Bufferpool {0}."), databaseObjectString) + Environment.NewLine;
            ConfirmationForm.Show(Confirmations.Delete, ConfirmationButtons.OK, DialogResult.OK, SystemIcons.Warning, Global.ApplicationTitle, warning, null, null);
            BufferPoolListTrl bpTrl = new BufferPoolListTrl(Connection.TypeTrl.Location + trl.Parser.Type + "/QUEST_SCHEMA_PLACE_HOLDER", Connection);
            bpTrl.InvalidateCache();
        }

        /// <summary>
        /// Runs the base setup first, then decides the mode before loading the model. The grid is
        /// bound before RegisterObject is called. The default template is loaded only in create
        /// mode.
        /// </summary>
        protected override void Initialize() {
            base.Initialize();

            DatabaseType = "Bufferpool";
            isAlter = (!this.IsCreate && !this.IsCreateLike);

            if (isAlter || IsCreateLike) {
                originalProperties = InitializeBufferPoolProperty();
                if (originalProperties == null) {
                    WarnInvalid(this.Trl);
                    buttonPanelControl_CancelButtonClick(null, null);
                    return;
                }
                properties = (BufferpoolProperty)originalProperties.Clone();
                // The name is cleared in both alter and create-like mode, so a copy starts
                // unnamed. Alter then restores the original name and locks the text box.
                this.DatabaseObject = String.Empty;
                textName.Text = String.Empty;
            } else if (this.IsCreate) {
                properties = new BufferpoolProperty(this.Connection);
            }

            if (isAlter) {
                textName.Text = NameToUI(properties.Name);
                textName.Enabled = false;
            }

            this.propertyGrid.SelectedObject = this.properties;
            this.RegisterObject(properties);

            this.helpTopicProvider.SetHelpFile(this.doePageControl1, "TS90.chm");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl1, "5");

            this.helpTopicProvider.SetHelpFile(this.doePageControl2, "TS90.chm");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl2, "5");

            if (this.IsCreate) {
                this.LoadDefaultTemplate();
            }

            if (this.textName.CanFocus) this.textName.Focus();
        }

        public override ScriptInfo GetScript() {
            ScriptInfo info = new ScriptInfo();
            this.GetScriptInfo(info);
            return info;
        }

        /// <summary>
        /// Reports BaseTrl as the TRL type for this editor.
        /// </summary>
        protected override System.Type TrlType {
            get {
                return typeof(BaseTrl);
            }
        }

        /// <summary>
        /// Syncs the connection and the typed name into the model before handing it out.
        /// </summary>
        protected override object GetObjectProperties() {
            this.properties.Connection = this.Connection;
            this.properties.Name = NameToModel(this.textName.Text);
            return this.properties;
        }

        /// <summary>
        /// Unregisters the old model before swapping in the new one, then rebinds the text box and
        /// grid and registers the replacement. Setting textName.Text also raises
        /// textName_TextChanged, which updates DatabaseObject.
        /// </summary>
        protected override void SetObjectProperties(object properties) {
            this.UnregisterObject(this.properties);
            this.properties = (BufferpoolProperty)properties;
            this.textName.Text = NameToUI(this.properties.Name);
            this.properties.Connection = this.Connection;
            this.propertyGrid.SelectedObject = properties;
            this.RegisterObject(this.properties);
        }

        /// <summary>
        /// Keeps DatabaseObject equal to the model form of whatever is typed.
        /// </summary>
        private void textName_TextChanged(object sender, EventArgs e) {
            this.DatabaseObject = NameToModel(this.textName.Text);
        }

        /// <summary>
        /// After AllDBPartNums changes, reassigning the same object makes the grid reload its
        /// property rows.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
            if (e.ChangedItem.Label == "AllDBPartNums") {
                this.propertyGrid.SelectedObject = this.properties;
            }
        }

        /// <summary>
        /// Lists the distinct partition numbers of the selected groups. Groups "A" and "O'B" give
        /// WHERE DBPGNAME IN ('A','O''B'), with quotes doubled. With no groups selected there is no
        /// WHERE clause, so every partition is listed.
        /// </summary>
        private void tlPartExceptions_Enter(object sender, EventArgs e) {
            if(!object.ReferenceEquals(this.saveSelectedParts, this.properties.Partitions.SelectedPartitionList))
            {
                this.saveSelectedParts = this.properties.Partitions.SelectedPartitionList;
                this.tlPartExceptions.Nodes.Clear();
                DevExpress.XtraTreeList.Nodes.TreeListNode node;
                StringBuilder sqlStmt = new System.Text.StringBuilder(   "SELECT DISTINCT DBPARTITIONNUM FROM SYSCAT.DBPARTITIONGROUPDEF ");
                if(this.properties.Partitions.SelectedPartitionList.Count > 0) {
                    string stmtStart = "WHERE DBPGNAME IN (";
                    StringBuilder sb = new StringBuilder();
                    foreach (string selected in this.properties.Partitions.SelectedPartitionList) {
                        if (sb.Length > 0) {
                            sb.Append(",'" + (selected ?? string.Empty).Replace("'", "''") + "'");
                        } else {
                            sb.Append("'" + (selected ?? string.Empty).Replace("'", "''") + "'");
                        }
                    }
                    sqlStmt.Append(stmtStart + sb.ToString() + ")");
                }
                sqlStmt.Append("FOR FETCH ONLY WITH UR");
                IFastDataAdapter adapter = this.Connection.Adapter(sqlStmt.ToString());
                FastTable table = new FastTable();
                adapter.Fill(table);
                DevExpress.XtraTreeList.Columns.TreeListColumn tlpartSize = this.tlPartExceptions.Columns[2];
                DevExpress.XtraTreeList.Columns.TreeListColumn tlExclude = this.tlPartExceptions.Columns[0];
                foreach (FastRow row in table)
                {
                    if (this.properties.PartNumExceptionList != null &&
                        this.properties.PartNumExceptionList.Count > 0)
                    {
                        int size = 0;

                        // Each row holds the checked flag, the partition number as text and the
                        // size. A row starts checked, with its size, only when its partition
                        // number, cast to short, is a key in the existing exception list.
                        if (this.properties.PartNumExceptionList.TryGetValue((short)row["DBPARTITIONNUM"], out size))
                        {
                            node = this.tlPartExceptions.AppendNode(new object[] { true, row["DBPARTITIONNUM"].ToString(), size }, null);
                        }
                        else
                        {
                            node = this.tlPartExceptions.AppendNode(new object[] { false, row["DBPARTITIONNUM"].ToString() }, null);
                        }
                    }
                    else
                    {
                        node = this.tlPartExceptions.AppendNode(new object[] { false, row["DBPARTITIONNUM"].ToString() }, null);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the exception list from scratch every time focus leaves the grid, unless the
        /// dialog was cancelled. Unchecked rows are ignored. Partition numbers come from a DISTINCT
        /// query, so each key reaches Add once.
        /// </summary>
        private void tlPartExceptions_Leave(object sender, EventArgs e) {
            //
            // user cancel action so no need to accept grid data
            //
            if (DialogResult == DialogResult.Cancel)
                return;

            DevExpress.XtraTreeList.Columns.TreeListColumn colExclude = this.tlPartExceptions.Columns[0];
            DevExpress.XtraTreeList.Columns.TreeListColumn colSize = this.tlPartExceptions.Columns[2];
            DevExpress.XtraTreeList.Columns.TreeListColumn colDbPart = this.tlPartExceptions.Columns[1];

            if (properties.PartNumExceptionList != null)
                properties.PartNumExceptionList.Clear();
            else
                properties.PartNumExceptionList = new SortedList<Int32, Int32>();
            //
            // get the partitions to loop and exclude,
            // add exceptions to the partition exception list
            // need to check numeric on the size and field based upon exclude = true
            //
            PartitionErrs = false;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode row in this.tlPartExceptions.Nodes) {
                Int32 dbPartNum;
                Int32 size;
                if ((bool)row.GetValue(colExclude)) {
                    // A checked row with a size is parsed to integers and stored; a checked row
                    // without a size only sets PartitionErrs.
                    if (row.GetValue(colSize) != null) {
                        size = Int32.Parse(row.GetValue(colSize).ToString());
                        dbPartNum = Int32.Parse(row.GetValue(colDbPart).ToString());
                        this.properties.PartNumExceptionList.Add(dbPartNum, size);
                    }
                    else {
                        PartitionErrs = true;
                    }
                }
            }


        }

        /// <summary>
        /// Makes the size cell editable only when the focused row's exclude box is checked.
        /// ReadOnly is set on the shared repository editor, so the setting covers the whole size
        /// column.
        /// </summary>
        private void repositoryItemSpinEdit1_Enter(object sender, EventArgs e) {
            if (this.tlPartExceptions.FocusedNode != null) {
                DevExpress.XtraTreeList.Nodes.TreeListNode fn = this.tlPartExceptions.FocusedNode;
                if ((bool)fn.GetValue(this.tlExclude)) {
                    this.tlPartSize.ColumnEdit.ReadOnly = false;
                }
                else {
                    this.tlPartSize.ColumnEdit.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Designer layout. The column order exclude, partition, size matches the Columns[0], [1]
        /// and [2] indexes used by the handlers. The spin editor limits sizes to the range 2
        /// through Int32.MaxValue.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BufferpoolDOE));
            this.doePageControl1 = new Quest.Toad.Doe.Base.DoePageControl();
            this.propertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.pnlName = new System.Windows.Forms.Panel();
            this.textName = new DevExpress.XtraEditors.TextEdit();
            this.lblName = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.doePageControl2 = new Quest.Toad.Doe.Base.DoePageControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tlPartExceptions = new Quest.Toad.TreeList.ToadTreeList();
            this.tlExclude = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlPartition = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlPartSize = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.doePageControl1.SuspendLayout();
            this.pnlName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textName.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            this.doePageControl2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlPartExceptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControl1
            // 
            this.doePageControl1.Controls.Add(this.propertyGrid);
            this.doePageControl1.Controls.Add(this.pnlName);
            resources.ApplyResources(this.doePageControl1, "doePageControl1");
            this.helpTopicProvider.SetHelpFile(this.doePageControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl1, "");
            this.doePageControl1.ImageIndex = 44;
            this.doePageControl1.Name = "doePageControl1";
            this.doePageControl1.ShowLabel = false;
            this.doePageControl1.ShowPage = true;
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // pnlName
            // 
            this.pnlName.Controls.Add(this.textName);
            this.pnlName.Controls.Add(this.lblName);
            resources.ApplyResources(this.pnlName, "pnlName");
            this.helpTopicProvider.SetHelpFile(this.pnlName, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlName, "");
            this.pnlName.Name = "pnlName";
            this.pnlName.TabStop = true;
            // 
            // textName
            // 
            resources.ApplyResources(this.textName, "textName");
            this.helpTopicProvider.SetHelpFile(this.textName, "");
            this.helpTopicProvider.SetHelpTopic(this.textName, "");
            this.textName.Name = "textName";
            this.textName.TextChanged += new System.EventHandler(this.textName_TextChanged);
            // 
            // lblName
            // 
            this.globalImageListManager.SetGlobalImages(this.lblName, null);
            this.helpTopicProvider.SetHelpFile(this.lblName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblName, "");
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            this.lblName.TabStop = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnRemove);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // btnAdd
            // 
            this.globalImageListManager.SetGlobalImages(this.btnAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAdd, "");
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            // 
            // btnRemove
            // 
            this.globalImageListManager.SetGlobalImages(this.btnRemove, null);
            this.helpTopicProvider.SetHelpFile(this.btnRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemove, "");
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            // 
            // doePageControl2
            // 
            this.doePageControl2.Controls.Add(this.panel3);
            this.doePageControl2.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl2, "");
            this.doePageControl2.ImageIndex = 44;
            resources.ApplyResources(this.doePageControl2, "doePageControl2");
            this.doePageControl2.Name = "doePageControl2";
            this.doePageControl2.ShowLabel = false;
            this.doePageControl2.ShowPage = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tlPartExceptions);
            resources.ApplyResources(this.panel3, "panel3");
            this.helpTopicProvider.SetHelpFile(this.panel3, "");
            this.helpTopicProvider.SetHelpTopic(this.panel3, "");
            this.panel3.Name = "panel3";
            // 
            // tlPartExceptions
            // 
            this.tlPartExceptions.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlExclude,
            this.tlPartition,
            this.tlPartSize});
            resources.ApplyResources(this.tlPartExceptions, "tlPartExceptions");
            this.globalImageListManager.SetGlobalImages(this.tlPartExceptions, null);
            this.helpTopicProvider.SetHelpFile(this.tlPartExceptions, "");
            this.helpTopicProvider.SetHelpTopic(this.tlPartExceptions, "");
            this.tlPartExceptions.Name = "tlPartExceptions";
            this.tlPartExceptions.OptionsBehavior.AllowIncrementalSearch = true;
            this.tlPartExceptions.OptionsBehavior.AutoNodeHeight = false;
            this.tlPartExceptions.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlPartExceptions.OptionsView.ShowRoot = false;
            this.tlPartExceptions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemTextEdit1,
            this.repositoryItemSpinEdit1});
            this.tlPartExceptions.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.tlPartExceptions.Enter += new System.EventHandler(this.tlPartExceptions_Enter);
            this.tlPartExceptions.Leave += new System.EventHandler(this.tlPartExceptions_Leave);
            // 
            // tlExclude
            // 
            resources.ApplyResources(this.tlExclude, "tlExclude");
            this.tlExclude.ColumnEdit = this.repositoryItemCheckEdit1;
            this.tlExclude.FieldName = "tlExclude";
            this.tlExclude.Name = "tlExclude";
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.globalImageListManager.SetGlobalImages(this.repositoryItemCheckEdit1, null);
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // tlPartition
            // 
            resources.ApplyResources(this.tlPartition, "tlPartition");
            this.tlPartition.FieldName = "tlPartition";
            this.tlPartition.Name = "tlPartition";
            this.tlPartition.OptionsColumn.AllowEdit = false;
            this.tlPartition.OptionsColumn.AllowMove = false;
            this.tlPartition.OptionsColumn.AllowSort = false;
            this.tlPartition.OptionsColumn.ReadOnly = true;
            this.tlPartition.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlPartSize
            // 
            resources.ApplyResources(this.tlPartSize, "tlPartSize");
            this.tlPartSize.ColumnEdit = this.repositoryItemSpinEdit1;
            this.tlPartSize.FieldName = "tlPartSize";
            this.tlPartSize.Name = "tlPartSize";
            this.tlPartSize.OptionsColumn.AllowMove = false;
            this.tlPartSize.OptionsColumn.AllowSort = false;
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            this.repositoryItemSpinEdit1.Enter += new System.EventHandler(this.repositoryItemSpinEdit1_Enter);
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // BufferpoolDOE
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageControl2);
            this.Controls.Add(this.doePageControl1);
            this.Controls.Add(this.panel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.KeepMarqueeBar = true;
            this.Name = "EditorForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl1,
            this.doePageControl2});
            this.ShowSqlPage = true;
            this.TopPanel = this.pnlName;
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.doePageControl1, 0);
            this.Controls.SetChildIndex(this.doePageControl2, 0);
            this.doePageControl1.ResumeLayout(false);
            this.pnlName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textName.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.doePageControl2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlPartExceptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

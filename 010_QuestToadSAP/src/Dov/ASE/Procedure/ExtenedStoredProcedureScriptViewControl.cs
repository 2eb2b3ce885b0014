/*
 * Builds a read-only Sybase ASE script for an extended stored procedure and shows it in an
 * embedded editor. DataUpdated assembles the whole script from the Trl's parser fields and its
 * inner ExtendedStoredProcedureTrl, and five check boxes switch its sections on or off. Toggling
 * any box or the splitter rebuilds the text, and SaveOptions and LoadOptions copy the box states
 * to and from _scriptSettings. CreateTrl wraps a show Trl in a SybaseShowTrl whose factory is
 * CreateControl, which reuses an existing control of this type. The first popup of the editor's
 * menu adds an "Open in Editor" item that copies the script into a new editor document.
 */
namespace Quest.Toad.SAP.Dov.ASE.Procedure
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;

    using Quest.Toad.SAP.Trl;
    using Quest.Toad.SAP.Trl.ASE.Procedure;
    using Quest.Toad.Util;

    /// <summary>
    /// Procedure script view control
    /// </summary>
    public class ExtenedStoredProcedureScriptViewControl : BaseScriptViewControl
    {
        #region Overrides of BaseScriptViewControl

        /// <summary>
        /// Hands the base class the editor that InitializeComponent creates, so shared script-view
        /// logic works on this control's editor.
        /// </summary>
        protected override Editor.EditorControl EditorControl
        {
            get { return this._editorControl; }
        }

        /// <summary>
        /// Queries the show popup menu.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.QueryShowPopupMenuEventArgs"/> instance containing the event data.</param>
        private void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            // The menu item is added only outside the SAP freeware build, but the handler below is
            // removed in both cases, so this check runs on the first popup only.
            if (!Quest.Toad.Map.MapValidation.IsSAPFreeware())
            {
                // The item belongs to the editor's own bar manager and uses its Document image, so
                // it matches the editor's other menu entries.
                var itemSend = new BarButtonItem(this._editorControl.BarManager, Global.GetString("Open in Editor"), (int)Editor.EditorControl.ImageIndices.Document);
                itemSend.ItemClick += itemSend_ItemClick;
                itemSend.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                itemSend.Category = this._editorControl.BarManager.Categories["Edit"];
                itemSend.Visibility = BarItemVisibility.OnlyInRuntime;

                BarItemLink linkSend = this._editorControl.PopupMenu.AddItem(itemSend);
                // BeginGroup draws a separator above the new entry in the popup menu.
                linkSend.BeginGroup = true;
            }

            // Remove event handler, so that event is only called once, and thus bar links are only added once
            this._editorControl.BarManager.QueryShowPopupMenu -= this.BarManager_QueryShowPopupMenu;
        }

        /// <summary>
        /// Rebuilds the full script on every call, in this order: optional header, use, Setuser,
        /// drop, verify drop, create, verify create, execution mode, grants, then a closing
        /// Setuser. Each batch ends with the connection's BatchTerminator.
        /// </summary>
        protected override void DataUpdated(object sender, EventArgs args)
        {
            base.DataUpdated(sender, args);
            // The drop, print and grants boxes are enabled again on every rebuild.
            this.ceDrop.Enabled = this.cePrint.Enabled = this.ceGrants.Enabled = true;
            StringBuilder sb = new StringBuilder();

            if (ceHeader.Checked)
            {
                this.AppendHeaderScript(sb);
            }

            // The schema is quoted only when the connection's scheme reports that it needs
            // quoting; otherwise it is written as it is.
            sb.AppendFormat(
                "use {0}\n{1}\n\n",
                Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, Trl.Parser.Schema)
                    ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, this.Trl.Parser.Schema, true)
                    : this.Trl.Parser.Schema,
                this.Trl.Connection.BatchTerminator);

            // Setuser switches the session to the user named by Extra[0]; the bare Setuser
            // appended at the end switches it back.
            sb.AppendFormat("Setuser '{0}'\n{1}\n", this.Trl.Parser.Extra[0], this.Trl.Connection.BatchTerminator);
            String databaseObject = this.Trl.Parser.DatabaseObject;

            // Cuts everything from the last ';' onward, so "xp_name;1" becomes "xp_name" and
            // "a;b;c" becomes "a;b". Names without ';' are left unchanged.
            if (databaseObject.Contains(";"))
            {
                databaseObject = databaseObject.Substring(0, databaseObject.LastIndexOf(";"));
            }

            if (ceDrop.Checked)
            {
                // The drop is wrapped in an existence check against sysobjects joined to sysusers,
                // matching the object name, the owner from Extra[0] and type 'XP'.
                if (this.Trl.Parser.Extra != null && this.Trl.Parser.Extra.Length > 0)
                {
                    sb.AppendFormat(
                        "/***** drop extended stored procedure {0}.{1} if exists *****/\n",
                        this.Trl.Parser.Extra[0],
                        databaseObject);
                    sb.AppendFormat(
                        "if exists (select 1 from sysobjects o,sysusers u WHERE o.uid=u.uid AND o.name ='{0}' AND u.name = '{1}' AND o.type = 'XP')\nbegin\n\t", 
                        databaseObject, 
                        this.Trl.Parser.Extra[0]);
                    sb.Append(Drop(_trl));
                }
                // Closes the begin block with end and a batch terminator.
                sb.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
            }

            if (cePrint.Checked)
            {
                // The verify-drop batch prints FAILED if the object still exists and DROPPED if it
                // does not, labelled with the parser's Type.
                sb.AppendFormat(
                    "/***** verify drop extended stored procedure {0}.{1} *****/\n",
                    this.Trl.Parser.Extra[0],
                    databaseObject);
                sb.AppendFormat(
                    "if exists (select 1 from sysobjects o,sysusers u WHERE o.uid=u.uid AND o.name ='{0}' AND u.name = '{1}' AND o.type = 'XP')\n" +
                    "\t\tprint '*** FAILED DROPPING {2} {1}.{0} ***' \n" +
                    "else \n" +
                    "\t\tprint '*** DROPPED {2} {1}.{0} ***' \n" +
                    "{3}\n\n", 
                    databaseObject, 
                    this.Trl.Parser.Extra[0], 
                    this.Trl.Parser.Type, 
                    this.Trl.Connection.BatchTerminator);
            }

            // This heading uses DatabaseObject as it stands, without the ';' cut made above.
            sb.AppendFormat("/***** create extended stored procedure {0}.{1} *****/\n", this.Trl.Parser.Extra[0], this.Trl.Parser.DatabaseObject);
            // The create statement comes from the base class's Source for the current Trl;
            // AppendLine adds the line break after it.
            sb.AppendLine(Source(_trl));

            if (cePrint.Checked)
            {
                sb.AppendFormat(
                    "/***** verify create extended stored procedure {0}.{1} *****/\n",
                    this.Trl.Parser.Extra[0],
                    databaseObject);
                // After the create, the messages are the reverse of the drop check: the object
                // existing means CREATED, and its absence means FAILED CREATING.
                sb.AppendFormat(
                    "if exists (select 1 from sysobjects o,sysusers u WHERE o.uid=u.uid AND o.name ='{0}' AND u.name = '{1}' AND o.type = 'XP')\n" +
                    "\t\tprint '*** CREATED {2} {1}.{0} ***' \n" +
                    "else \n" +
                    "\t\tprint '*** FAILED CREATING {2} {1}.{0} ***' \n" +
                    "{3}\n\n", 
                    databaseObject, 
                    this.Trl.Parser.Extra[0], 
                    this.Trl.Parser.Type, 
                    this.Trl.Connection.BatchTerminator);
            }

            if (ceExeMode.Checked)
            {
                // The casts expect Trl to be a SybaseShowTrl wrapping an
                // ExtendedStoredProcedureTrl; any other type throws InvalidCastException here.
                ExtendedStoredProcedureTrl extendedStoredProcedure = (ExtendedStoredProcedureTrl)((SybaseShowTrl)this.Trl).InternalTrl;
                // A fresh parser over the inner Trl's Location yields the
                // ExtendedStoredProcedureData whose ProcedureMode is passed to sp_procxmode.
                SybaseTrlParser internalParser = new SybaseTrlParser(extendedStoredProcedure.Location);
                ExtendedStoredProcedureData data = internalParser.ExtraData<Quest.Toad.SAP.Trl.ASE.Procedure.ExtendedStoredProcedureData>();
                string executionMode = data.ProcedureMode;
                sb.AppendFormat(
                    "/***** execution mode for extended stored procedure {0}.{1} *****/\n",
                    this.Trl.Parser.Extra[0],
                    databaseObject);
                // The owner part of the name comes from the inner Trl's own parser, while the
                // heading above uses the outer parser's Extra[0].
                sb.AppendLine(string.Format(
                    "exec sp_procxmode '{0}.{1}', '{2}'\n{3}\n", 
                    extendedStoredProcedure.Parser.Extra[0], 
                    databaseObject, 
                    executionMode, 
                    this.Trl.Connection.BatchTerminator));
            }

            if (ceGrants.Checked)
            {
                // Grants are read only when the inner Trl is an ExtendedStoredProcedureTrl, from
                // the FastTable of its ProcedurePermissions Trl.
                if (((SybaseShowTrl)this.Trl).InternalTrl is ExtendedStoredProcedureTrl)
                {
                    var showInternalTrl = ((SybaseShowTrl)this.Trl).InternalTrl;
                    var showPermissionsTrl = (SybaseShowTrl)((ExtendedStoredProcedureTrl)showInternalTrl).ProcedurePermissions;
                    FastData.FastTable procedurePermissions = showPermissionsTrl.FastTable;

                    // The heading is written once, before the first row, and then suppressed; a
                    // table with no rows adds neither a heading nor any grants.
                    bool printComment = true;
                    foreach (FastData.FastRow row in procedurePermissions.Rows)
                    {
                        if (printComment)
                        {
                            if (printComment)
                            {
                                sb.AppendFormat(
                                    "/***** grants for procedure {0}.{1} *****/\n",
                                    this.Trl.Parser.Extra[0],
                                    this.Trl.Parser.DatabaseObject);
                            }
                        }

                        // Each row goes through GetGrantScript with the execute privilege id; rows
                        // whose action differs add an empty string.
                        sb.Append(this.GetGrantScript("execute", (int)Toad.SAP.SQL.Privilege.PRIVILEGE_EXECUTE, row));
                        printComment = false;
                    }
                }
            }

            sb.AppendLine("Setuser\n" + this.Trl.Connection.BatchTerminator);

            // LoadString replaces the editor's previous text with the new script.
            this._editorControl.LoadString(sb.ToString());
        }

        /// <summary>
        /// Gets the permission.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        public String GetPermission(string type, string user)
        {
            // Only "Select", "Update" and "References" yield a column list; any other type returns
            // empty. With the "execute" name that GetGrantScript passes in this file, the result
            // is always empty.
            if (type == "Select" || type == "Update" || type == "References")
            {
                // A SqlTrl under this Trl's Location runs the per-user permission query on the
                // same connection.
                Toad.Trl.SqlTrl trl = new Toad.Trl.SqlTrl(this.Trl.Location + "/PERMISSIONS", this.Trl.Connection)
                    {
                        Name = "Permissions",
                        Sql = Toad.SAP.SQL.InitSql.PermissionInfoForUserSql,
                    };

                // The object name is qualified as Extra[0].Name only when Extra has at least two
                // entries and the first is not empty; otherwise the bare name is sent. The second
                // parameter is the grantee.
                if (this.Trl.Parser.Extra != null && this.Trl.Parser.Extra.Length > 1 && !string.IsNullOrEmpty(this.Trl.Parser.Extra[0]))
                {
                    trl.Parameters = new object[] { string.Format("{0}.{1}", this.Trl.Parser.Extra[0], ((SybaseShowTrl)this.Trl).InternalTrl.Name), user };
                }
                else
                {
                    trl.Parameters = new object[] { ((SybaseShowTrl)this.Trl).InternalTrl.Name, user };
                }

                System.Text.StringBuilder sb1 = new System.Text.StringBuilder();
                FastData.FastTable itable = trl.Data as FastData.FastTable;

                // No permission rows means no column list.
                if (itable.Rows.Count == 0)
                {
                    return string.Empty;
                }

                // Collects columns granted for this action and skips the row for "All". For rows
                // (c1,Select), (All,Select) and (c2,Select) with type "Select", sb1 becomes
                // "c1,c2,".
                foreach (FastData.FastRow row in itable.Rows)
                {
                    if (!(row["column"]).ToString().Equals("All"))
                    {
                        if ((row["action"]).ToString().Equals(type))
                        {
                            sb1.Append((row["column"]).ToString());
                            sb1.Append(",");
                        }
                    }
                }

                string permission = sb1.ToString();

                System.Text.StringBuilder sbf = new System.Text.StringBuilder();

                if (!string.IsNullOrEmpty(permission))
                {
                    // Drops the trailing comma and wraps the list, so "c1,c2," becomes "(c1,c2 )
                    // ", ready to insert between the object name and "to".
                    return sbf.Append("(" + permission.Substring(0, permission.Length - 1) + " ) ").ToString();
                }

                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the grant script.
        /// </summary>
        /// <param name="permissionName">Name of the permission.</param>
        /// <param name="permissionID">The permission ID.</param>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        private string GetGrantScript(string permissionName, int permissionID, FastData.FastRow row)
        {
            int action;
            // A non-numeric action leaves action at 0, so such a row matches only a permissionID
            // of 0.
            int.TryParse(row["action"].ToString(), out action);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            string extraValue = this.Trl.Parser.Extra[0];
            string databaseObject = this.Trl.Parser.DatabaseObject;

            // Same ';' cut as in DataUpdated: "xp_name;1" becomes "xp_name".
            if (databaseObject.LastIndexOf(";") >= 0)
            {
                databaseObject = databaseObject.Substring(0, databaseObject.LastIndexOf(";"));
            }

            // Owner and object name are each quoted only when the scheme reports that they need
            // it.
            extraValue = this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, extraValue) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, extraValue, true) : extraValue;
            databaseObject = this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, databaseObject) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, databaseObject, true) : databaseObject;

            // Rows for other privileges produce an empty string.
            if (permissionID.Equals(action))
            {
                // protecttype "0" emits a grant with grant option, "1" emits a plain grant with
                // any column list from GetPermission, and any other value emits nothing. The row's
                // name column is the grantee.
                if (row["protecttype"].ToString().Equals("0"))
                {
                    sb.AppendFormat(
                        "grant {0} on {1}.{2} to {3} with grant option\n{4}\n", 
                        permissionName, 
                        extraValue, 
                        databaseObject, 
                        row["name"].ToString(), 
                        this.Trl.Connection.BatchTerminator);
                }

                if (row["protecttype"].ToString().Equals("1"))
                {
                    sb.AppendFormat(
                        "grant {0} on {1}.{2} {4} to {3} \n{5}\n", 
                        permissionName, 
                        extraValue, 
                        databaseObject, 
                        row["name"].ToString(), 
                        GetPermission(permissionName, row["name"].ToString()), 
                        this.Trl.Connection.BatchTerminator);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Saves the options.
        /// </summary>
        protected override void SaveOptions()
        {
            // The splitter's state is stored as expanded, so it is saved as the inverse of
            // IsCollapsed.
            _scriptSettings.OptionsExpanded = !collapsibleSplitter1.IsCollapsed;
            _scriptSettings.IncludeHeader = this.ceHeader.Checked;
            _scriptSettings.IncludeDrop = this.ceDrop.Checked;
            _scriptSettings.IncludePrintStatements = this.cePrint.Checked;
            _scriptSettings.IncludeGrants = this.ceGrants.Checked;
            _scriptSettings.IncludeExecutionMode = this.ceExeMode.Checked;
        }

        /// <summary>
        /// Loads the options.
        /// </summary>
        protected override void LoadOptions()
        {
            // Restores the options panel to the expanded or collapsed state that was saved.
            if (_scriptSettings.OptionsExpanded)
            {
                this.collapsibleSplitter1.Expand();
            }
            else
            {
                this.collapsibleSplitter1.Collapse();
            }

            // The handlers are detached while the saved values are applied, so setting five boxes
            // does not start five script rebuilds; they are attached again below.
            this.ceHeader.CheckedChanged -= this.scriptOptionsUpdate;
            this.ceDrop.CheckedChanged -= this.scriptOptionsUpdate;
            this.cePrint.CheckedChanged -= this.scriptOptionsUpdate;
            this.ceGrants.CheckedChanged -= this.scriptOptionsUpdate;
            this.ceExeMode.CheckedChanged -= this.scriptOptionsUpdate;

            this.ceHeader.Checked = _scriptSettings.IncludeHeader;
            this.ceDrop.Checked = _scriptSettings.IncludeDrop;
            this.cePrint.Checked = _scriptSettings.IncludePrintStatements;
            this.ceGrants.Checked = _scriptSettings.IncludeGrants;
            this.ceExeMode.Checked = _scriptSettings.IncludeExecutionMode;

            // Reattaching happens only after all five boxes are set, so later user toggles again
            // trigger DataUpdated.
            this.ceHeader.CheckedChanged += this.scriptOptionsUpdate;
            this.ceDrop.CheckedChanged += this.scriptOptionsUpdate;
            this.cePrint.CheckedChanged += this.scriptOptionsUpdate;
            this.ceGrants.CheckedChanged += this.scriptOptionsUpdate;
            this.ceExeMode.CheckedChanged += this.scriptOptionsUpdate;
        }

        #endregion

        /// <summary>
        /// Handles the ItemClick event of the itemSend control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void itemSend_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens a new editor document holding the current script text, bound to the same
            // connection as this view's Trl.
            var form = new Quest.Toad.Editor.EditorForm();
            form.ReceiveSql(this._editorControl.Editor.Text);
            form.Connection = _trl.Connection;

            Global.MainForm.AddDocument(form);
        }

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <param name="trl">The TRL.</param>
        /// <param name="oldControl">The old control.</param>
        /// <returns></returns>
        public static Control CreateControl(Quest.Toad.Trl.ITrl trl, Control oldControl)
        {
            // Reuses oldControl when it is already this control type and creates one otherwise;
            // either way it receives the new Trl.
            var control = oldControl as ExtenedStoredProcedureScriptViewControl ?? new ExtenedStoredProcedureScriptViewControl();
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Creates the TRL.
        /// </summary>
        /// <param name="showTrl">The show TRL.</param>
        /// <param name="conn">The conn.</param>
        /// <returns></returns>
        public static Quest.Toad.Trl.ITrl CreateTrl(Quest.Toad.Trl.ITrl showTrl, Quest.Toad.Db.IConnection conn)
        {
            // The "SCRIPT" show Trl keeps CreateControl as its control factory and takes the
            // localized "Script" caption as its name.
            var trl = new Quest.Toad.SAP.Trl.SybaseShowTrl(showTrl, conn, CreateControl, "SCRIPT")
                {
                    Name = Global.GetString("Script")
                };
            return trl;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtenedStoredProcedureScriptViewControl"/> class.
        /// </summary>
        public ExtenedStoredProcedureScriptViewControl()
        {
            InitializeComponent();
            // The script is generated, so the document is made read-only; edits go through "Open
            // in Editor" instead.
            this._editorControl.Editor.Document.ReadOnly = true;
            // This subscription is undone by the handler itself after the first popup, so the menu
            // item is added only once per control.
            this._editorControl.BarManager.QueryShowPopupMenu += this.BarManager_QueryShowPopupMenu;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the script option check boxes.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void scriptOptionsUpdate(object sender, EventArgs e)
        {
            // Any option change rebuilds the whole script; the null arguments are passed on
            // through DataUpdated to the base class.
            DataUpdated(null, null);
        }

        /// <summary>
        /// Handles the SplitterStateToggled event of the collapsibleSplitter1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e)
        {
            // Expanding or collapsing the options panel also rebuilds the script through the same
            // path as the check boxes.
            DataUpdated(null, null);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose and only when it
            // exists; the base class then releases the rest.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcedureScriptViewControl));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.scriptOptionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.ceExeMode = new DevExpress.XtraEditors.CheckEdit();
            this.ceGrants = new DevExpress.XtraEditors.CheckEdit();
            this.cePrint = new DevExpress.XtraEditors.CheckEdit();
            this.ceDrop = new DevExpress.XtraEditors.CheckEdit();
            this.ceHeader = new DevExpress.XtraEditors.CheckEdit();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this._editorControl = new Toad.Editor.EditorControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
            this.scriptOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceExeMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGrants.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.scriptOptionsGroup);
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // scriptOptionsGroup
            // 
            resources.ApplyResources(this.scriptOptionsGroup, "scriptOptionsGroup");
            this.scriptOptionsGroup.Controls.Add(this.ceExeMode);
            this.scriptOptionsGroup.Controls.Add(this.ceGrants);
            this.scriptOptionsGroup.Controls.Add(this.cePrint);
            this.scriptOptionsGroup.Controls.Add(this.ceDrop);
            this.scriptOptionsGroup.Controls.Add(this.ceHeader);
            this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, "");
            this.scriptOptionsGroup.Name = "scriptOptionsGroup";
            // 
            // ceExeMode
            // 
            this.helpTopicProvider.SetHelpFile(this.ceExeMode, "");
            this.helpTopicProvider.SetHelpTopic(this.ceExeMode, "");
            resources.ApplyResources(this.ceExeMode, "ceExeMode");
            this.ceExeMode.Name = "ceExeMode";
            this.ceExeMode.Properties.Caption = resources.GetString("ceExeMode.Properties.Caption");
            this.ceExeMode.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceGrants
            // 
            resources.ApplyResources(this.ceGrants, "ceGrants");
            this.helpTopicProvider.SetHelpFile(this.ceGrants, "");
            this.helpTopicProvider.SetHelpTopic(this.ceGrants, "");
            this.ceGrants.Name = "ceGrants";
            this.ceGrants.Properties.Caption = resources.GetString("ceGrants.Properties.Caption");
            this.ceGrants.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // cePrint
            // 
            resources.ApplyResources(this.cePrint, "cePrint");
            this.helpTopicProvider.SetHelpFile(this.cePrint, "");
            this.helpTopicProvider.SetHelpTopic(this.cePrint, "");
            this.cePrint.Name = "cePrint";
            this.cePrint.Properties.Caption = resources.GetString("cePrint.Properties.Caption");
            this.cePrint.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceDrop
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDrop, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDrop, "");
            resources.ApplyResources(this.ceDrop, "ceDrop");
            this.ceDrop.Name = "ceDrop";
            this.ceDrop.Properties.Caption = resources.GetString("ceDrop.Properties.Caption");
            this.ceDrop.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceHeader
            // 
            resources.ApplyResources(this.ceHeader, "ceHeader");
            this.helpTopicProvider.SetHelpFile(this.ceHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.ceHeader, "");
            this.ceHeader.Name = "ceHeader";
            this.ceHeader.Properties.Caption = resources.GetString("ceHeader.Properties.Caption");
            this.ceHeader.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.panelControl1;
            resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.SplitterResizeable = false;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            this.collapsibleSplitter1.SplitterStateToggled += new System.EventHandler(this.collapsibleSplitter1_SplitterStateToggled);
            // 
            // _editorControl
            // 
            this._editorControl.AllowDrop = true;
            this._editorControl.AutoList = true;
            resources.ApplyResources(this._editorControl, "_editorControl");
            this._editorControl.EditorForm = null;
            this._editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this._editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this._editorControl, "");
            this._editorControl.HighlightDateRangeLabels = false;
            this._editorControl.HighPerformanceMode = false;
            this._editorControl.Name = "_editorControl";
            this._editorControl.ReadOnly = true;
            // 
            // ProcedureScriptViewControl
            // 
            this.Controls.Add(this._editorControl);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ProcedureScriptViewControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
            this.scriptOptionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceExeMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGrants.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region [Declaración de Controles]

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private Quest.Toad.Editor.EditorControl _editorControl;
        private DevExpress.XtraEditors.GroupControl scriptOptionsGroup;
        /// <summary>
        /// The five check boxes choose the script sections read by DataUpdated and map one-to-one
        /// to the Include settings in SaveOptions and LoadOptions.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ceHeader;
        private DevExpress.XtraEditors.CheckEdit ceDrop;
        private DevExpress.XtraEditors.CheckEdit cePrint;
        private DevExpress.XtraEditors.CheckEdit ceGrants;
        private CheckEdit ceExeMode;

        #endregion [Declaración de Controles]
    }
}

/*
 * Builds a read-only SQL script that recreates a Sybase ASE login and rebuilds it whenever the
 * data or an option changes. DataUpdated puts together an optional header, "use master", an
 * optional guarded drop, the login's source, optional per-database user or alias statements, role
 * grants and a profile change, then loads the text into the editor. LoadOptions and SaveOptions
 * copy the Header and Drop checkboxes and the splitter state to and from _scriptSettings, which
 * does not store Users or Roles. CreateTrl wraps a show Trl in a SybaseShowTrl that uses
 * CreateControl as its control factory.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Compare;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Highlight;
using Quest.Toad.Map;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using NJFLib.Controls;
using DevExpress.XtraTab;
using Quest.Toad.SAP.Trl.ASE.Tabs;

namespace Quest.Toad.SAP.Dov.ASE.Login
{
    public class LoginScriptViewControl : BaseScriptViewControl
    {
        private System.ComponentModel.IContainer components;
        private GroupControl scriptOptionsGroup;
        private CheckEdit ceUsers;
        private CheckEdit ceRoles;
        private CheckEdit ceDrop;
        private CheckEdit ceHeader;
        private CollapsibleSplitter collapsibleSplitter1;
        private Editor.EditorControl _editorControl;

        public LoginScriptViewControl()
        {
            InitializeComponent();
            // The document is made read-only so the generated script cannot be edited in place;
            // the "Open in Editor" menu item copies it into a separate editor instead.
            _editorControl.Editor.Document.ReadOnly = true;
            _editorControl.BarManager.QueryShowPopupMenu += new QueryShowPopupMenuEventHandler(BarManager_QueryShowPopupMenu);
        }

        protected override EditorControl EditorControl
        {
            get { return _editorControl; }
        }
        /// <summary>
        /// Handles only the first popup query, because it unsubscribes itself at the end. This adds
        /// the "Open in Editor" item once, unless IsSAPFreeware is true, instead of adding it again
        /// on every right-click.
        /// </summary>
        private void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            if (!MapValidation.IsSAPFreeware())
            {
                BarButtonItem item = new BarButtonItem(_editorControl.BarManager, Global.GetString(@"Open in Editor"), 278);
                item.ItemClick += new ItemClickEventHandler(itemSend_ItemClick);
                item.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                item.Category = _editorControl.BarManager.Categories["Edit"];
                item.Visibility = BarItemVisibility.Always;
                BarItemLink barItemLink = _editorControl.PopupMenu.AddItem(item);
                barItemLink.BeginGroup = true;
            }
            // Removing a newly created delegate works because delegates compare equal when their
            // target and method match.
            _editorControl.BarManager.QueryShowPopupMenu -= new QueryShowPopupMenuEventHandler(BarManager_QueryShowPopupMenu);
        }
        private void itemSend_ItemClick(object sender, ItemClickEventArgs e)
        {

            // Opens a new editor with the current script text and the same connection as _trl.
            EditorForm newEditor = new EditorForm();
            newEditor.ReceiveSql(_editorControl.Editor.Text);
            newEditor.Connection = _trl.Connection;
            Global.MainForm.AddDocument(newEditor);
        }

        protected override void SaveOptions()
        {
            // The stored flag is the inverse of IsCollapsed, so a collapsed options panel is saved
            // as false.
            _scriptSettings.OptionsExpanded = !collapsibleSplitter1.IsCollapsed;
            _scriptSettings.IncludeHeader = ceHeader.Checked;
            _scriptSettings.IncludeDrop = ceDrop.Checked;
        }

        protected override void LoadOptions()
        {
            if (_scriptSettings.OptionsExpanded)
            {
                collapsibleSplitter1.Expand();
            }
            else
            {
                collapsibleSplitter1.Collapse();
            }

            // Detaching the handlers stops the two Checked assignments below from each calling
            // DataUpdated. Detaching before attaching also keeps exactly one subscription per
            // checkbox when LoadOptions runs more than once.
            ceHeader.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceDrop.CheckedChanged   -= new EventHandler(scriptOptionsUpdate);
            ceUsers.CheckedChanged  -= new EventHandler(scriptOptionsUpdate);
            ceRoles.CheckedChanged  -= new EventHandler(scriptOptionsUpdate);

            ceHeader.Checked = _scriptSettings.IncludeHeader;
            ceDrop.Checked = _scriptSettings.IncludeDrop;

            ceHeader.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceDrop.CheckedChanged   += new EventHandler(scriptOptionsUpdate);
            ceUsers.CheckedChanged  += new EventHandler(scriptOptionsUpdate);
            ceRoles.CheckedChanged  += new EventHandler(scriptOptionsUpdate);
        }

        private void scriptOptionsUpdate(object sender, EventArgs e)
        {
            // Any checkbox toggle regenerates the whole script from the start.
            DataUpdated(null, null);
        }

        private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        protected override void DataUpdated(object sender, EventArgs args)
        {
            base.DataUpdated(sender, args);

            StringBuilder script = new StringBuilder();

            if (ceHeader.Checked)
                AppendHeaderScript(script);

            // The drop guard below queries syslogins, which Sybase ASE keeps in master, so the
            // script switches there first.
            script.AppendFormat("use master\n{0}\n\n", Trl.Connection.BatchTerminator);
            // The cast chain expects Trl to be a SybaseShowTrl whose InternalTrl is a LoginTrl;
            // any other type throws InvalidCastException.
            LoginTrl loginTrl = (LoginTrl)((SybaseShowTrl)Trl).InternalTrl;
            if (ceDrop.Checked)
            {
                // When the parser has Extra values, the existence check qualifies the name. For
                // example, Extra[0] "sa_grp" and Name "appuser" give name ='sa_grp.appuser';
                // otherwise only the bare name is used.
                if (Trl.Parser.Extra != null && Trl.Parser.Extra.Length > 0)
                {
                    script.AppendFormat("if exists ( select * from syslogins where name ='{0}.{1}')\nbegin\n\t", 
                        loginTrl.Parser.Extra[0],
                        loginTrl.Name);
                    
                    script.Append(Drop(_trl));

                }
                else
                { 
                    script.AppendFormat("if exists ( select * from syslogins where name ='{0}')\nbegin\n\t", 
            loginTrl.Name);
                
                    script.Append(Drop(_trl));
                }
                // Closes the begin block and ends the batch so the create statement runs in its
                // own batch.
                script.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
            }

            // The source is trimmed and then followed by the batch terminator and a blank line.
            script.AppendLine( Source(_trl).Trim());
            script.AppendLine( Trl.Connection.BatchTerminator).AppendLine();

            if (ceUsers.Checked)
            {

                // User mappings are written only when the parser type is exactly "LOGIN".
                if (Trl.Parser.Type.Equals("LOGIN"))
                {
                    loginTrl = (LoginTrl)((SybaseShowTrl)Trl).InternalTrl;
                    string loginName = loginTrl.Name;
                    SybaseShowTrl membershipShowTrl = (SybaseShowTrl)LoginInfoTab.CreateMembershipTrl(loginTrl, Trl.Connection);
                    foreach (FastData.FastRow row in ((BaseSqlTrl)membershipShowTrl).FastTable.Rows)
                    {
                        // Each membership row switches to its database first, because sp_adduser
                        // and sp_addalias act on the current database.
                        script.AppendLine(String.Format("use {0}", row["UsedInDatabase"]));
                        script.AppendLine(Trl.Connection.BatchTerminator);
                        string result = row["Type"].ToString();
                        // A row of type "User" gets sp_adduser with its user name and group; every
                        // other type becomes an alias of the login.
                        if (!string.IsNullOrEmpty(result) && result == "User")
                        {

                            script.AppendLine(String.Format("exec sp_adduser '{0}' , '{1}' , '{2}'", loginName, row["name"], row["GroupName"]));
                        }
                        else
                        {
                            script.AppendLine(String.Format("exec sp_addalias '{0}' , '{1}'", loginName, row["name"]));
                        }
                        script.AppendLine(Trl.Connection.BatchTerminator);
                    }
                }
            }
            if (ceRoles.Checked)
            {
                LoginTrl rolesTrl = (LoginTrl)((SybaseShowTrl)Trl).InternalTrl;
                string loginName = rolesTrl.Name;
                
                // Writes one sp_role grant for each role row of the login, each followed by a
                // batch terminator.
                SybaseShowTrl rolesShowTrl = (SybaseShowTrl)LoginInfoTab.CreateRolesTrl(rolesTrl, Trl.Connection);
                foreach (FastData.FastRow row in ((BaseSqlTrl)rolesShowTrl).FastTable.Rows)
                {
                    script.AppendLine(String.Format("exec sp_role 'grant', '{0}', '{1}'", loginName, row["name"]));
                    script.AppendLine(Trl.Connection.BatchTerminator);
                }
            }

            LoginTrl loginInfoTrl = (LoginTrl)((SybaseShowTrl)Trl).InternalTrl;
            TrlCollection trls = loginInfoTrl.GetTrls();

            // Expects at least one child Trl and matches only the exact LoginInfoTrl type, not
            // subclasses. A profile is appended only when it is neither null nor empty.
            if (trls[0].GetType() == typeof(LoginInfoTrl))
            {
                LoginInfoTrl loginInfo = trls[0] as LoginInfoTrl;

                if (loginInfo.Profile != null && loginInfo.Profile != "")
                {
                    script.AppendFormat("alter login '{0}' modify login profile {1} \n", loginInfoTrl.Name, loginInfo.Profile);
                }

            }

            // Replaces the editor's whole content with the rebuilt script.
            _editorControl.LoadString(script.ToString());
        }

        public static Control CreateControl(ITrl trl, Control oldControl)
        {
            // Reuses the old control when it is already a LoginScriptViewControl, and only sets
            // the new Trl on it.
            LoginScriptViewControl control = (oldControl as LoginScriptViewControl) ?? new LoginScriptViewControl();
            control.Trl = trl;

            return control;
        }

        public static ITrl CreateTrl(ITrl showTrl, IConnection conn)
        {
            // The new SybaseShowTrl calls CreateControl to produce or reuse this view, and its
            // display name is the localized "Script".
            SybaseShowTrl trl = new SybaseShowTrl(showTrl, conn, CreateControl, "SCRIPT");

            trl.Name = Global.GetString("Script");

            return trl;
        }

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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.scriptOptionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.ceUsers = new DevExpress.XtraEditors.CheckEdit();
            this.ceRoles = new DevExpress.XtraEditors.CheckEdit();
            this.ceDrop = new DevExpress.XtraEditors.CheckEdit();
            this.ceHeader = new DevExpress.XtraEditors.CheckEdit();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this._editorControl = new Quest.Toad.Editor.EditorControl();
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
            this.scriptOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceUsers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRoles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // scriptOptionsGroup
            // 
            this.scriptOptionsGroup.Controls.Add(this.ceUsers);
            this.scriptOptionsGroup.Controls.Add(this.ceRoles);
            this.scriptOptionsGroup.Controls.Add(this.ceDrop);
            this.scriptOptionsGroup.Controls.Add(this.ceHeader);
            this.scriptOptionsGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, "");
            this.scriptOptionsGroup.Location = new System.Drawing.Point(0, 0);
            this.scriptOptionsGroup.Name = "scriptOptionsGroup";
            this.scriptOptionsGroup.Size = new System.Drawing.Size(619, 56);
            this.scriptOptionsGroup.TabIndex = 5;
            this.scriptOptionsGroup.Text = "Script Options";
            // 
            // ceUsers
            // 
            this.helpTopicProvider.SetHelpFile(this.ceUsers, "");
            this.helpTopicProvider.SetHelpTopic(this.ceUsers, "");
            this.ceUsers.Location = new System.Drawing.Point(127, 25);
            this.ceUsers.Name = "ceUsers";
            this.ceUsers.Properties.Caption = "Users";
            this.ceUsers.Size = new System.Drawing.Size(60, 19);
            this.ceUsers.TabIndex = 5;
            // 
            // ceRoles
            // 
            this.helpTopicProvider.SetHelpFile(this.ceRoles, "");
            this.helpTopicProvider.SetHelpTopic(this.ceRoles, "");
            this.ceRoles.Location = new System.Drawing.Point(195, 25);
            this.ceRoles.Name = "ceRoles";
            this.ceRoles.Properties.Caption = "Roles";
            this.ceRoles.Size = new System.Drawing.Size(75, 19);
            this.ceRoles.TabIndex = 5;
            // 
            // ceDrop
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDrop, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDrop, "");
            this.ceDrop.Location = new System.Drawing.Point(70, 25);
            this.ceDrop.Name = "ceDrop";
            this.ceDrop.Properties.Caption = "Drop";
            this.ceDrop.Size = new System.Drawing.Size(51, 19);
            this.ceDrop.TabIndex = 1;
            // 
            // ceHeader
            // 
            this.ceHeader.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.ceHeader, "");
            this.ceHeader.Location = new System.Drawing.Point(5, 25);
            this.ceHeader.Name = "ceHeader";
            this.ceHeader.Properties.Caption = "Header";
            this.ceHeader.Size = new System.Drawing.Size(75, 19);
            this.ceHeader.TabIndex = 0;
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.scriptOptionsGroup;
            this.collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.collapsibleSplitter1.Location = new System.Drawing.Point(0, 56);
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.SplitterResizeable = false;
            this.collapsibleSplitter1.TabIndex = 8;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.Toad;
            this.collapsibleSplitter1.SplitterStateToggled += new System.EventHandler(this.collapsibleSplitter1_SplitterStateToggled);
            // 
            // _editorControl
            // 
            this._editorControl.AllowDrop = true;
            this._editorControl.AutoList = true;
            this._editorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._editorControl.EditorForm = null;
            this._editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this._editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this._editorControl, "");
            this._editorControl.HighlightDateRangeLabels = false;
            this._editorControl.HighPerformanceMode = false;
            this._editorControl.Location = new System.Drawing.Point(0, 65);
            this._editorControl.Name = "_editorControl";
            this._editorControl.ReadOnly = true;
            this._editorControl.Size = new System.Drawing.Size(619, 269);
            this._editorControl.TabIndex = 9;
            // 
            // LoginScriptViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._editorControl);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.scriptOptionsGroup);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "LoginScriptViewControl";
            this.Size = new System.Drawing.Size(619, 334);
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
            this.scriptOptionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceUsers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRoles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}

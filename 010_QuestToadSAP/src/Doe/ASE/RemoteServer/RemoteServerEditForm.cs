/*
 * Collects the settings for a remote server and turns them into a batched SQL script. Initialize
 * fills the network-name and server-class lists and binds the login-mapping table to the grid.
 * GetScript first runs CheckForErrors; if any error is found it returns only an error notice.
 * Otherwise it emits a create-remote-server statement in master, followed by login statements
 * chosen by the radio group. The Add and Remove buttons edit _mappings, which GetScript reads row
 * by row when per-login mapping is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors.DXErrorProvider;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.SAP.Trl.ASE.RemoteServer;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.RemoteServer
{
    public sealed class RemoteServerEditForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// Holds one row per login mapping: remote login, local login and trusted flag. GetScript
        /// reads the cells by index 0, 1 and 2, so the column order set in Initialize and the value
        /// order in btnAdd_Click must stay the same.
        /// </summary>
        private readonly FastTable _mappings = new FastTable();

        public RemoteServerEditForm()
        {
            InitializeComponent();

            DatabaseType = Global.GetString("Remote Server");

            // Keeps the Remove button's enabled state in step with the grid's focused row.
            mapGrid.GridView.FocusedRowChanged += GridView_FocusedRowChanged;
        }

        private void CheckForErrors(ScriptInfo script)
        {
            // Local Name
            if (string.IsNullOrEmpty(teLocalName.Text))
            {
                ScriptError err = new ScriptError(Global.GetString("Missing local server name"),
                                                   Global.GetString("You need to enter a local server name"),
                                                   doeGeneral, teLocalName, null);
                script.Errors.Add(err);
            }

            // An empty network name is accepted only when the local name matches an entry in the
            // network list. In that case all errors are cleared and the method returns, so
            // GetScript passes an empty network name on to the builder.
            if (string.IsNullOrEmpty(cbNetworkName.Text))
            {
                // special case allowed: network name and local name are the same!
                if (!string.IsNullOrEmpty(teLocalName.Text))
                {
                    foreach (object item in cbNetworkName.Properties.Items)
                    {
                        if (teLocalName.Text.Equals(item.ToString()))
                        {
                            // This clears every error in the list, including any added before this
                            // method ran.
                            script.Errors.Clear();
                            return;
                        }
                    }
                }

                ScriptError err = new ScriptError(Global.GetString("Missing network name"),
                                                   Global.GetString("You need to enter a network name"),
                                                   doeGeneral, cbNetworkName, null);
                script.Errors.Add(err);
            }
        }

        protected override void Initialize()
        {
            // Populate the comboboxes
            List<QueryEntry> lst = SqlInterface.GetInterfaceServerList();
            // EndUpdate runs in finally so the combobox is not left in update mode if adding an
            // item throws.
            cbNetworkName.Properties.BeginUpdate();
            cbNetworkName.Properties.Items.Clear();
            try
            {
                foreach (QueryEntry item in lst)
                {
                    cbNetworkName.Properties.Items.Add(item.ServerName);
                }
            }
            finally
            {
                cbNetworkName.Properties.EndUpdate();
            }
            // With an empty server list nothing is selected and the text stays blank, so
            // CheckForErrors reports a missing network name unless the special case applies.
            if (cbNetworkName.Properties.Items.Count > 0)
                cbNetworkName.SelectedIndex = 0;

            ServerClassListTrl classTrl = new ServerClassListTrl(Connection);
            cbServerClass.Properties.BeginUpdate();
            cbServerClass.Properties.Items.Clear();
            try
            {
                foreach (ITrl oneTrl in classTrl.GetTrls())
                {
                    cbServerClass.Properties.Items.Add(oneTrl.Parser.Schema);
                }
            }
            finally
            {
                cbServerClass.Properties.EndUpdate();
            }
            if (cbServerClass.Properties.Items.Count > 0)
                cbServerClass.SelectedIndex = 0;

            cbLogins.Trl = new LoginListTrl(Connection);

            _mappings.Columns.Add(Global.GetString("Remote Login"));
            _mappings.Columns.Add(Global.GetString("Local Login"));
            _mappings.Columns.Add(Global.GetString("Trusted Password"));
            mapGrid.DataSource = _mappings;
            // Users cannot edit the grid directly; rows are added only through the dialog in
            // btnAdd_Click.
            mapGrid.Editable = false;
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();

            CheckForErrors(script);
            // The same notification object carries either the error notice or the generated SQL,
            // depending on which branch runs.
            NotificationInfo info = new NotificationInfo(ObjectActivity.Compile, Trl);

            if (script.Errors.Count > 0)
            {
                info.Append(Global.GetString("-- Errors encountered generating script"));
                info.Append("\n");
                info.Append(Global.GetString("-- Select items in the error list to the left"));

                script.NotificationInfo.Add(info);

                return script;
            }

            // The remote server is always created from master, whatever the login mapping choice.
            AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = true };

            // Always need to do this
            builder.Use("master").
                    CreateRemoteServer(teLocalName.Text,
                                       cbServerClass.Text,
                                       cbNetworkName.Text);

            // Login mapping - 0 "map normal logins"; 1 "map all logins"; 2 "single login"
            if (rgLogin.SelectedIndex == 0)
            {
                // Example: for the row ("rem", "loc", "True"), the local login "loc" is mapped to
                // the remote login "rem", and because the flag parses as true a trusted option is
                // added for that pair.
                foreach (FastRow row in _mappings.Rows)
                {
                    builder.CreateRemoteLogin(teLocalName.Text, row[1].ToString(), row[0].ToString());

                    // Trusted password
                    bool bln;
                    // A null or unparseable cell gives an empty or invalid string, so TryParse
                    // leaves bln false and no trusted option is written.
                    bool.TryParse(row[2] != null ? row[2].ToString() : string.Empty, out bln);
                    if (bln)
                    {
                        builder.RemoteOption(teLocalName.Text,
                                             row[1].ToString(),
                                             row[0].ToString(),
                                             "trusted",
                                             true);
                    }
                }
            }
            else if (rgLogin.SelectedIndex == 1)
            {
                // Null local and remote logins produce the map-all-logins form.
                builder.CreateRemoteLogin(teLocalName.Text, null, null);
            }
            else if (rgLogin.SelectedIndex == 2)
            {
                // Index 2 maps the single login chosen in cbLogins, with no remote login name.
                builder.CreateRemoteLogin(teLocalName.Text, cbLogins.Text, null);
            }

            info.Append(builder.ToString());
            script.NotificationInfo.Add(info);

            return script;
        }

        private void rgLogin_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The mapping grid is shown only for index 0 and the single-login picker only for
            // index 2; index 1 shows neither.
            pLogins.Visible = (rgLogin.SelectedIndex == 0);
            panelSingleLogin.Visible = (rgLogin.SelectedIndex == 2);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (AddSpecificLoginForm form = new AddSpecificLoginForm())
            {
                // The dialog fills its login lists from this form's connection.
                form.PopulateLogins((Connection)Connection);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Values are added in column order: remote, local, trusted. GetScript depends
                    // on this order.
                    _mappings.AddRowAccepted(new object[] { form.RemoteLogin,
                                                            form.LocalLogin,
                                                            form.TrustedPassword });

                    mapGrid.RefreshDataSource();
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // A negative handle means no data row is focused, so nothing is deleted.
            int focusedRowHandle = mapGrid.GridView.FocusedRowHandle;
            if (focusedRowHandle >= 0)
            {
                mapGrid.GridView.DeleteRow(focusedRowHandle);
            }
        }

        private void GridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Uses the same non-negative test as btnRemove_Click.
            btnRemove.Enabled = (mapGrid.GridView.FocusedRowHandle >= 0);
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Releases the designer's component container before the base form disposes.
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
        /// Builds the two pages, General and Login Mapping, and wires the button and radio-group
        /// handlers. The order of the three rgLogin items fixes the index values 0, 1 and 2 tested
        /// in GetScript and rgLogin_SelectedIndexChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteServerEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.cbNetworkName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbServerClass = new DevExpress.XtraEditors.ComboBoxEdit();
            this.teLocalName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doeLoginMapping = new Quest.Toad.Doe.Base.DoePageControl();
            this.panelSingleLogin = new DevExpress.XtraEditors.PanelControl();
            this.cbLogins = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.pLogins = new DevExpress.XtraEditors.PanelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.mapGrid = new Quest.Toad.SAP.Controls.BaseGridControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.rgLogin = new DevExpress.XtraEditors.RadioGroup();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbNetworkName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServerClass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLocalName.Properties)).BeginInit();
            this.doeLoginMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSingleLogin)).BeginInit();
            this.panelSingleLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbLogins.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pLogins)).BeginInit();
            this.pLogins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgLogin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.cbNetworkName);
            this.doeGeneral.Controls.Add(this.cbServerClass);
            this.doeGeneral.Controls.Add(this.teLocalName);
            this.doeGeneral.Controls.Add(this.labelControl3);
            this.doeGeneral.Controls.Add(this.labelControl2);
            this.doeGeneral.Controls.Add(this.labelControl1);
            this.doeGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // cbNetworkName
            // 
            resources.ApplyResources(this.cbNetworkName, "cbNetworkName");
            this.helpTopicProvider.SetHelpFile(this.cbNetworkName, "");
            this.helpTopicProvider.SetHelpTopic(this.cbNetworkName, "");
            this.cbNetworkName.Name = "cbNetworkName";
            this.cbNetworkName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbNetworkName.Properties.Buttons"))))});
            // 
            // cbServerClass
            // 
            resources.ApplyResources(this.cbServerClass, "cbServerClass");
            this.helpTopicProvider.SetHelpFile(this.cbServerClass, "");
            this.helpTopicProvider.SetHelpTopic(this.cbServerClass, "");
            this.cbServerClass.Name = "cbServerClass";
            this.cbServerClass.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbServerClass.Properties.Buttons"))))});
            this.cbServerClass.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // teLocalName
            // 
            resources.ApplyResources(this.teLocalName, "teLocalName");
            this.helpTopicProvider.SetHelpFile(this.teLocalName, "");
            this.helpTopicProvider.SetHelpTopic(this.teLocalName, "");
            this.teLocalName.Name = "teLocalName";
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // doeLoginMapping
            // 
            this.doeLoginMapping.Controls.Add(this.panelSingleLogin);
            this.doeLoginMapping.Controls.Add(this.pLogins);
            this.doeLoginMapping.Controls.Add(this.labelControl4);
            this.doeLoginMapping.Controls.Add(this.rgLogin);
            this.doeLoginMapping.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeLoginMapping, "");
            this.helpTopicProvider.SetHelpTopic(this.doeLoginMapping, "");
            this.doeLoginMapping.ImageIndex = 44;
            resources.ApplyResources(this.doeLoginMapping, "doeLoginMapping");
            this.doeLoginMapping.Name = "doeLoginMapping";
            this.doeLoginMapping.ShowLabel = false;
            this.doeLoginMapping.ShowPage = true;
            // 
            // panelSingleLogin
            // 
            resources.ApplyResources(this.panelSingleLogin, "panelSingleLogin");
            this.panelSingleLogin.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelSingleLogin.Controls.Add(this.cbLogins);
            this.panelSingleLogin.Controls.Add(this.labelControl6);
            this.helpTopicProvider.SetHelpFile(this.panelSingleLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.panelSingleLogin, "");
            this.panelSingleLogin.Name = "panelSingleLogin";
            // 
            // cbLogins
            // 
            resources.ApplyResources(this.cbLogins, "cbLogins");
            this.helpTopicProvider.SetHelpFile(this.cbLogins, "");
            this.helpTopicProvider.SetHelpTopic(this.cbLogins, "");
            this.cbLogins.Name = "cbLogins";
            this.cbLogins.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbLogins.Properties.Buttons"))))});
            this.cbLogins.Trl = null;
            // 
            // labelControl6
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // pLogins
            // 
            resources.ApplyResources(this.pLogins, "pLogins");
            this.pLogins.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pLogins.Controls.Add(this.labelControl5);
            this.pLogins.Controls.Add(this.btnRemove);
            this.pLogins.Controls.Add(this.btnAdd);
            this.pLogins.Controls.Add(this.mapGrid);
            this.helpTopicProvider.SetHelpFile(this.pLogins, "");
            this.helpTopicProvider.SetHelpTopic(this.pLogins, "");
            this.pLogins.Name = "pLogins";
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.globalImageListManager.SetGlobalImages(this.btnRemove, null);
            this.helpTopicProvider.SetHelpFile(this.btnRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemove, "");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.globalImageListManager.SetGlobalImages(this.btnAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAdd, "");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // mapGrid
            // 
            resources.ApplyResources(this.mapGrid, "mapGrid");
            this.mapGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.mapGrid.ConfirmationRowDeletion = false;
            this.mapGrid.Connection = null;
            this.mapGrid.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.mapGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.mapGrid, "");
            this.mapGrid.Name = "mapGrid";
            this.mapGrid.ResetPropertyEditableOnThis = null;
            this.mapGrid.ShowContextMenu = false;
            this.mapGrid.ShowNavigatorPanelEditButtons = true;
            this.mapGrid.UseEmbeddedNavigator = false;
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // rgLogin
            // 
            resources.ApplyResources(this.rgLogin, "rgLogin");
            this.helpTopicProvider.SetHelpFile(this.rgLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.rgLogin, "");
            this.rgLogin.Name = "rgLogin";
            this.rgLogin.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgLogin.Properties.Items"), resources.GetString("rgLogin.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgLogin.Properties.Items2"), resources.GetString("rgLogin.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgLogin.Properties.Items4"), resources.GetString("rgLogin.Properties.Items5"))});
            this.rgLogin.SelectedIndexChanged += new System.EventHandler(this.rgLogin_SelectedIndexChanged);
            // 
            // RemoteServerEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeLoginMapping);
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "RemoteServerEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doeLoginMapping});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.Controls.SetChildIndex(this.doeLoginMapping, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbNetworkName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServerClass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLocalName.Properties)).EndInit();
            this.doeLoginMapping.ResumeLayout(false);
            this.doeLoginMapping.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSingleLogin)).EndInit();
            this.panelSingleLogin.ResumeLayout(false);
            this.panelSingleLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbLogins.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pLogins)).EndInit();
            this.pLogins.ResumeLayout(false);
            this.pLogins.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgLogin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cbServerClass;
        private DevExpress.XtraEditors.TextEdit teLocalName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit cbNetworkName;
        private Quest.Toad.Doe.Base.DoePageControl doeLoginMapping;
        /// <summary>
        /// Its SelectedIndex picks between per-login mapping (0), mapping all logins (1) and a
        /// single login (2).
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup rgLogin;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.PanelControl pLogins;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private Quest.Toad.SAP.Controls.BaseGridControl mapGrid;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.PanelControl panelSingleLogin;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox cbLogins;
        private DevExpress.XtraEditors.LabelControl labelControl6;
    }
}

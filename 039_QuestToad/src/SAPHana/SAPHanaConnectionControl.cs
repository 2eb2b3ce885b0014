/*
 * Edits the settings of an SAP HANA connection held in a SAPHanaConnectMediator, through General
 * and Options tabs built from DevExpress editors. InitUI fills the isolation-level list and then
 * calls RefreshUI, which copies the mediator's values into the editors while some change handlers
 * are detached. Once loaded, most editor handlers write their value straight into the stored
 * mediator and raise OnChange with it. SaveChanges instead copies every editor into whichever
 * mediator it is given, which the schema browser uses to build a temporary connection. The port is
 * derived from instance number, container mode and SSL by compilePortNumber unless a custom port
 * is defined.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;

using Quest.Toad.Controls;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana
{
    /// <summary>
    /// Connection-properties panel for SAP HANA; hidden from COM, and keeps the mediator passed to
    /// RefreshUI as the target of its live edits.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class SAPHanaConnectionControl : BaseConnectionPropertiesPanel
    {
        /// <summary>
        /// Mediator last passed to RefreshUI; every change handler writes into it, so RefreshUI
        /// must run before any editor event fires.
        /// </summary>
        private SAPHanaConnectMediator connectMediator;
        /// <summary>
        /// Tells SaveChanges whether to copy the password box into the mediator; reset on each
        /// RefreshUI and set by any password edit.
        /// </summary>
        private bool passwordModified;
        /// <summary>
        /// Form style from InitUI; decides whether the password is shown in RefreshUI and whether
        /// focus goes to the password box.
        /// </summary>
        private ConnectionFormStyle _displayStyle;
        /// <summary>
        /// Last custom port typed by the user, kept while the derived port is shown so re-enabling
        /// the custom port can restore it.
        /// </summary>
        private string portNumTemp;

        /// <summary>
        /// Component container released in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl odbcTabControl;
        private DevExpress.XtraTab.XtraTabPage generalTabPage;
        private DevExpress.XtraEditors.TextEdit editCtrlUser;
        private DevExpress.XtraEditors.TextEdit editCtrlPassword;
        private DevExpress.XtraEditors.TextEdit txtHost;
        private DevExpress.XtraEditors.PanelControl plLogin;
        private DevExpress.XtraTab.XtraTabPage tbOption;
        private DevExpress.XtraEditors.TextEdit txLifetime;
        private DevExpress.XtraEditors.ComboBoxEdit cmbIsolationLevel;
        private DevExpress.XtraEditors.PictureEdit peHostHelper;
        private DevExpress.XtraEditors.SpinEdit seInstance;
        private DevExpress.XtraEditors.CheckEdit ceEnableBulkImport;
        private DevExpress.XtraEditors.CheckEdit ceMultiple;
        private DevExpress.XtraEditors.CheckEdit ceSingle;
        private DevExpress.XtraEditors.CheckEdit ceUseSSL;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.ComboBoxEdit cbxSchema;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.CheckEdit ceSystem;
        private DevExpress.XtraEditors.CheckEdit ceTenant;
        private DevExpress.XtraEditors.LabelControl lbName;
        private DevExpress.XtraEditors.TextEdit txTenantName;
        private DevExpress.XtraEditors.CheckEdit ceDbAuthentication;
        private DevExpress.XtraEditors.CheckEdit ceNativeAuthentication;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.TextEdit editPortNum;
        private DevExpress.XtraEditors.CheckEdit ceDefineCustomPort;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraEditors.CheckEdit ceValidateSSLCert;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraEditors.TextEdit txOverrideHostName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupSSL;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;

        public SAPHanaConnectionControl()
        {
            InitializeComponent();
        }

        public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            // Cleared first so calling InitUI again does not add duplicates; items are the enum
            // names, which lets the handlers map the text back with Enum.Parse.
            cmbIsolationLevel.Properties.Items.Clear();
            cmbIsolationLevel.Properties.Items.Add(SAPHanaConnectMediator.IsolationLevelEnum.Default.ToString());
            cmbIsolationLevel.Properties.Items.Add(SAPHanaConnectMediator.IsolationLevelEnum.ReadUncommitted.ToString());
            cmbIsolationLevel.Properties.Items.Add(SAPHanaConnectMediator.IsolationLevelEnum.ReadCommitted.ToString());
            cmbIsolationLevel.Properties.Items.Add(SAPHanaConnectMediator.IsolationLevelEnum.RepeatableRead.ToString());
            cmbIsolationLevel.Properties.Items.Add(SAPHanaConnectMediator.IsolationLevelEnum.Serializable.ToString());

            // Stored before RefreshUI, which reads it to decide password display and initial
            // focus.
            _displayStyle = displayStyle;

            RefreshUI(connectOptions);

            // Sets the host helper icon from the shared image list.
            peHostHelper.Image = Global.ImageList.Images[331];
        }

        public override void RefreshUI(ConnectMediator connectOptions)
        {
            // A mediator of another type gives null here, and the following member accesses would
            // then throw.
            connectMediator = connectOptions as SAPHanaConnectMediator;

            // Handlers are detached so that loading the mediator into these editors does not write
            // the same values back or raise OnChange.
            editCtrlUser.EditValueChanged -= editCtrlLogin_EditValueChanged;
            editCtrlPassword.EditValueChanged -= editCtrlPassword_EditValueChanged;
            cbxSchema.EditValueChanged -= cbxSchema_EditValueChanged;
            editPortNum.EditValueChanged -= editPortNum_EditValueChanged;
            ceValidateSSLCert.CheckedChanged -= ceValidateSSLCert_CheckedChanged;
            txOverrideHostName.EditValueChanged -= txOverrideHostName_EditValueChanged;

            // The checkbox holds the inverse of IsDefinedCustomPort: checked means the port box is
            // editable, and the mediator flag is true while it is unchecked.
            ceDefineCustomPort.Checked = !this.connectMediator.IsDefinedCustomPort;

            editPortNum.Text = this.connectMediator.PortNum;
            editCtrlUser.Text = connectMediator.UserName;

            passwordModified = false;
            // Preferences always show the stored password; otherwise it appears only when the
            // mediator says to save it.
            if (connectMediator.SavePassword || _displayStyle == ConnectionFormStyle.Preferences)
            {
                editCtrlPassword.Text = connectMediator.Password;
            }
            else
            {
                editCtrlPassword.Text = string.Empty;
                if (connectMediator.Password != null && connectMediator.Password.Length > 0)
                {
                    passwordModified = true; // password is not empty, but it not saved
                }
            }

            txtHost.Text = connectMediator.Server;
            seInstance.Value = connectMediator.Instance;
            cbxSchema.Text = connectMediator.Database;

            // Selects the item whose text equals the enum name, matching the strings added in
            // InitUI.
            cmbIsolationLevel.SelectedItem = connectMediator.IsolationLevel.ToString();

            ceUseSSL.Checked = connectMediator.UseSSL;
            ceEnableBulkImport.Checked = this.connectMediator.EnableBulkImport;

            ceMultiple.Checked = this.connectMediator.IsMultiple;
            // Tenant fields are loaded only in multiple-container mode; an empty tenant name
            // selects the System database radio.
            if (this.connectMediator.IsMultiple)
            {
                txTenantName.Text = this.connectMediator.TenantDatabase;
                ceSystem.Checked = string.IsNullOrEmpty(this.connectMediator.TenantDatabase);
            }

            // An empty database is displayed as the default constant, the reverse of what
            // MediatorDatabase does on the way back.
            if (string.IsNullOrEmpty(cbxSchema.Text))
            {
                cbxSchema.Text = ConnectMediator.DatabaseDefault;
            }

            // Tenant controls follow the container mode, then the name box is narrowed further to
            // the Tenant radio's state.
            ceSystem.Enabled = lbName.Enabled = txTenantName.Enabled = ceTenant.Enabled = ceMultiple.Checked;
            txTenantName.Enabled = ceTenant.Checked;
            // The two authentication radios share a group, so setting both from the same flag
            // keeps exactly one checked; user and password are enabled only for database-user
            // login.
            ceDbAuthentication.Checked = !connectMediator.WindowsAuthentication;
            editCtrlUser.Enabled = editCtrlPassword.Enabled = ceDbAuthentication.Checked;
            ceNativeAuthentication.Checked = connectMediator.WindowsAuthentication;

            // A blank port is filled from the instance, mode and SSL settings, for example
            // instance 0, single container, no SSL gives 30015.
            if (string.IsNullOrWhiteSpace(editPortNum.Text))
            {
                compilePortNumber();
            }

            // Mode and instance controls are usable only when the port is derived, since they feed
            // compilePortNumber.
            setModeEnabled(!ceDefineCustomPort.Checked);

            ceValidateSSLCert.Checked = connectMediator.ValidateSSLCertificate;
            txOverrideHostName.Text = connectMediator.OverrideHostName;

            // SSL sub-options are editable only with SSL on, and the override host name only when
            // certificate validation is on.
            layoutControlGroupSSL.Enabled = ceUseSSL.Checked;
            txOverrideHostName.Enabled = ceValidateSSLCert.Checked;

            // Handlers are attached again only after all values are loaded, so later user edits
            // flow into the mediator.
            editPortNum.EditValueChanged += editPortNum_EditValueChanged;

            cmbIsolationLevel.SelectedIndexChanged += this.cmbIsolationLevel_SelectedIndexChanged;
            editCtrlUser.EditValueChanged += editCtrlLogin_EditValueChanged;
            editCtrlPassword.EditValueChanged += editCtrlPassword_EditValueChanged;
            cbxSchema.EditValueChanged += cbxSchema_EditValueChanged;
            ceValidateSSLCert.CheckedChanged += ceValidateSSLCert_CheckedChanged;
            txOverrideHostName.EditValueChanged += txOverrideHostName_EditValueChanged;
            // For a new connection the caret starts in the password box.
            if (_displayStyle == ConnectionFormStyle.NewConnection)
            {
                ActiveControl = editCtrlPassword;
            }
        }

        public override void SaveChanges(ConnectMediator connectOptions)
        {
            // Throws InvalidCastException if given a mediator of another type.
            SAPHanaConnectMediator mediator = (SAPHanaConnectMediator)connectOptions;

            mediator.Server = txtHost.Text.Trim();
            mediator.Instance = (int)seInstance.Value;
            mediator.WindowsAuthentication = ceNativeAuthentication.Checked;
            // OS authentication clears both user name and password; database login trims the user
            // name.
            mediator.UserName = (mediator.WindowsAuthentication) ? null : editCtrlUser.Text.Trim();
            if (mediator.WindowsAuthentication)
            {
                mediator.Password = null;
            }
            else if (passwordModified)
            {
                mediator.Password = editCtrlPassword.Text;
            }

            // The default-schema text is stored as an empty string.
            mediator.Database = MediatorDatabase(cbxSchema.Text.Trim());

            if (cmbIsolationLevel.SelectedItem != null)
            {
                connectMediator.IsolationLevel = (SAPHanaConnectMediator.IsolationLevelEnum)Enum.Parse(typeof(SAPHanaConnectMediator.IsolationLevelEnum), cmbIsolationLevel.Text);
            }
            // Non-numeric or empty lifetime text leaves TryParse's result at 0, which is what gets
            // stored.
            int lifetime = 0;
            int.TryParse(txLifetime.Text, out lifetime);
            mediator.Lifetime = lifetime;

            mediator.UseSSL = ceUseSSL.Checked;
            mediator.EnableBulkImport = ceEnableBulkImport.Checked;

            mediator.IsMultiple = ceMultiple.Checked;
            // Only the Tenant radio in multiple mode stores a tenant name; System database and
            // single-container modes store an empty string, which RefreshUI reads back as the
            // System radio.
            if (ceMultiple.Checked)
            {
                mediator.TenantDatabase = (ceTenant.Checked) ? txTenantName.Text : string.Empty;
            }
            else
            {
                mediator.TenantDatabase = string.Empty;
            }
            mediator.PortNum = editPortNum.Text;

            // Stored inverted, matching how RefreshUI sets the checkbox.
            mediator.IsDefinedCustomPort = !ceDefineCustomPort.Checked;
        }

        private void editCtrlLogin_EditValueChanged(object sender, EventArgs e)
        {
            connectMediator.UserName = editCtrlUser.Text.Trim();
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void editCtrlPassword_EditValueChanged(object sender, EventArgs e)
        {
            connectMediator.Password = editCtrlPassword.Text;
            // Marks the password as user-set so SaveChanges copies it.
            passwordModified = true;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void cbxSchema_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the ellipsis button browses; the combo button just opens the list.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                if (ConfirmationForm.Show(Confirmations.Warning, ConfirmationButtons.YesNo, Toad.Util.Global.GetString("Toad"), Toad.Util.Global.GetString("Browsing the available schemas requires making a connection.  Would you like to continue?")) == DialogResult.Yes)
                {
                    using (new Busy())
                    {
                        // Works on a copy so the connection made for browsing carries the current
                        // unsaved edits without changing the panel's own mediator.
                        SAPHanaConnectMediator tempMediator = (SAPHanaConnectMediator)ConnectMediator.CreateInstance(connectMediator);
                        this.SaveChanges(tempMediator);
                        // Notification is turned off on the temporary copy before connecting.
                        tempMediator.Notification = false;
                        // The connection is disposed as soon as schema names have been read.
                        using (Connection tempOpenConnection = Provider.Connect(tempMediator))
                        {
                            ITrlList trlList = (ITrlList)tempOpenConnection.SchemaTrl;
                            TrlCollection trlCollection = trlList.GetTrls();
                            // Existing entries are kept when the server returns no schemas.
                            if (trlCollection.Count > 0)
                            {
                                cbxSchema.Properties.Items.Clear();
                            }
                            foreach (ITrl trl in trlCollection)
                            {
                                cbxSchema.Properties.Items.Add(trl.Name);
                            }
                        }
                    }

                    // The popup opens only when there is something to choose.
                    if (cbxSchema.Properties.Items.Count > 0)
                    {
                        cbxSchema.ShowPopup();
                    }
                }
            }
        }

        /// <summary>
        /// Used by both SaveChanges and the schema edit handler, so the stored database is always
        /// empty rather than the default constant; the comparison uses Global.CompareStrings.
        /// </summary>
        internal static string MediatorDatabase(string schema)
        {
            // if the value is the default database constant
            // we want to treat it as an empty string.
            if (Global.CompareStrings(schema, ConnectMediator.DatabaseDefault))
            {
                return string.Empty;
            }

            return schema;
        }

        private void cbxSchema_EditValueChanged(object sender, EventArgs e)
        {
            connectMediator.Database = MediatorDatabase(cbxSchema.Text.Trim());
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void cmbIsolationLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null selection means nothing chosen, and the mediator keeps its level.
            if (cmbIsolationLevel.SelectedItem != null)
            {
                connectMediator.IsolationLevel = (SAPHanaConnectMediator.IsolationLevelEnum)Enum.Parse(typeof(SAPHanaConnectMediator.IsolationLevelEnum), cmbIsolationLevel.Text);
                OnChange(new ConnectionPanelEventArgs(connectMediator));
            }
        }

        private void txtHost_EditValueChanged(object sender, EventArgs e)
        {
            connectMediator.Server = txtHost.Text.Trim();
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        /// <summary>
        /// Runs before the value is committed; cancelling keeps the previous text, so for example
        /// typing "host:30015" is refused with the error text shown.
        /// </summary>
        private void txtHost_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            char[] t = { ':', ';', '@', '$', '#', '&' };

            if (Convert.ToString(e.NewValue).Trim().IndexOfAny(t) != -1)
            {
                txtHost.ErrorText = "Enter a valid hostname or IP address without port number.";
                e.Cancel = true;
            }
            else
            {
                txtHost.ErrorText = string.Empty;
            }
        }

        private void seInstance_EditValueChanged(object sender, EventArgs e)
        {
            connectMediator.Instance = (int)seInstance.Value;

            // The instance number is part of the derived port, for example instance 12 in single
            // mode without SSL gives 31215.
            compilePortNumber();

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void txLifetime_EditValueChanged(object sender, EventArgs e)
        {
            int temp = 0;

            int.TryParse(txLifetime.Text, out temp);

            connectMediator.Lifetime = temp;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void ceUseSSL_CheckedChanged(object sender, EventArgs e)
        {
            this.connectMediator.UseSSL = ceUseSSL.Checked;
            // SSL changes the last port digit in single-container mode only: 4 with SSL, 5
            // without.
            this.compilePortNumber();

            layoutControlGroupSSL.Enabled = ceUseSSL.Checked;
            txOverrideHostName.Enabled = ceValidateSSLCert.Checked;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void ceEnableBulkImport_CheckedChanged(object sender, EventArgs e)
        {
            connectMediator.EnableBulkImport = ceEnableBulkImport.Checked;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        /// <summary>
        /// Wired to both container radios, so it runs for either one changing and reads ceMultiple
        /// to decide the mode.
        /// </summary>
        private void ceContainer_CheckedChanged(object sender, EventArgs e)
        {
            ceSystem.Enabled = lbName.Enabled = txTenantName.Enabled = ceTenant.Enabled = ceMultiple.Checked;
            connectMediator.IsMultiple = ceMultiple.Checked;

            // Multiple-container mode uses a final digit of 3 regardless of SSL.
            compilePortNumber();
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        /// <summary>
        /// Wired to both the Tenant and System radios; it copies the name box text whichever is
        /// chosen, and SaveChanges decides whether it is kept.
        /// </summary>
        private void ceTenant_CheckedChanged(object sender, EventArgs e)
        {
            txTenantName.Enabled = ceTenant.Checked;
            connectMediator.TenantDatabase = this.txTenantName.Text;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void ceNativeAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            // ceDbAuthentication is the other radio in the same group, so user and password are
            // enabled only when OS login is off.
            editCtrlUser.Enabled = editCtrlPassword.Enabled = ceDbAuthentication.Checked;
            connectMediator.WindowsAuthentication = ceNativeAuthentication.Checked;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void ceDefineCustomPort_CheckedChanged(object sender, EventArgs e)
        {
            // Checked makes the port editable and sets the mediator flag to false; unchecked makes
            // it read-only with the flag true.
            editPortNum.Properties.ReadOnly = this.connectMediator.IsDefinedCustomPort = !ceDefineCustomPort.Checked;

            if (ceDefineCustomPort.Checked)
            {
                // Restores the last custom port only if one was saved earlier, otherwise the
                // derived value stays.
                if (!string.IsNullOrEmpty(portNumTemp))
                {
                    editPortNum.Text = portNumTemp;
                }
            }
            else
            {
                // The current custom value is kept before being replaced by the derived port, for
                // example 39999 is saved and 30015 shown, then 39999 returns on re-checking.
                portNumTemp = editPortNum.Text;
                this.compilePortNumber();
            }

            // Mode controls are usable only while the port is derived from them.
            setModeEnabled(!ceDefineCustomPort.Checked);

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void editPortNum_EditValueChanged(object sender, EventArgs e)
        {
            connectMediator.PortNum = this.editPortNum.Text;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        /// <summary>
        /// Builds the default port as 3, the two-digit instance, 1, and a mode digit: instance 5
        /// with SSL in single mode gives "30" + "5" + "1" + "4" = 30514. The spin editor caps the
        /// instance at 99.
        /// </summary>
        private void compilePortNumber()
        {
            int instance = (int)seInstance.Value;
            string temp = (instance < 10) ? "30" : "3";

            temp = temp + instance.ToString() + "1";
            if (ceMultiple.Checked)
            {
                temp = temp + "3";
            }
            else
            {
                temp = temp + ((ceUseSSL.Checked) ? "4" : "5");
            }

            // A custom port is never overwritten.
            if (!ceDefineCustomPort.Checked)
            {
                this.editPortNum.Text = temp;
            }
        }

        private void setModeEnabled(bool enabled)
        {
            // When enabled, the tenant controls still depend on multiple-container mode being
            // selected.
            if (enabled)
            {
                ceMultiple.Enabled = ceSingle.Enabled = this.seInstance.Enabled = true;
                ceTenant.Enabled = ceSystem.Enabled = lbName.Enabled = txTenantName.Enabled = ceMultiple.Checked;
            }
            else
            {
                // With a custom port the container mode and instance no longer affect the port, so
                // their controls are disabled.
                ceMultiple.Enabled = ceSingle.Enabled = ceTenant.Enabled = ceSystem.Enabled = this.seInstance.Enabled = false;
            }
        }

        private void ceValidateSSLCert_CheckedChanged(object sender, EventArgs e)
        {
            // The override host name is editable only while certificate validation is on.
            txOverrideHostName.Enabled = ceValidateSSLCert.Checked;
            this.connectMediator.ValidateSSLCertificate = ceValidateSSLCert.Checked;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void txOverrideHostName_EditValueChanged(object sender, EventArgs e)
        {
            // Stored trimmed, like the host and user name.
            connectMediator.OverrideHostName = txOverrideHostName.Text.Trim();
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the component container before the base control disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the General tab (host, port, instance, authentication, container mode, schema)
        /// and the Options tab (isolation level, lifetime, bulk import, SSL); the port box starts
        /// read-only, the SSL group starts disabled, the instance spinner allows 0 to 99 shown as
        /// two digits, and the isolation combo sorts its items, while its selection handler is
        /// attached in RefreshUI.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SAPHanaConnectionControl));
            this.odbcTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.generalTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.ceDbAuthentication = new DevExpress.XtraEditors.CheckEdit();
            this.ceNativeAuthentication = new DevExpress.XtraEditors.CheckEdit();
            this.txtHost = new DevExpress.XtraEditors.TextEdit();
            this.plLogin = new DevExpress.XtraEditors.PanelControl();
            this.ceSystem = new DevExpress.XtraEditors.CheckEdit();
            this.ceTenant = new DevExpress.XtraEditors.CheckEdit();
            this.lbName = new DevExpress.XtraEditors.LabelControl();
            this.txTenantName = new DevExpress.XtraEditors.TextEdit();
            this.ceMultiple = new DevExpress.XtraEditors.CheckEdit();
            this.ceSingle = new DevExpress.XtraEditors.CheckEdit();
            this.cbxSchema = new DevExpress.XtraEditors.ComboBoxEdit();
            this.seInstance = new DevExpress.XtraEditors.SpinEdit();
            this.peHostHelper = new DevExpress.XtraEditors.PictureEdit();
            this.editCtrlPassword = new DevExpress.XtraEditors.TextEdit();
            this.editCtrlUser = new DevExpress.XtraEditors.TextEdit();
            this.editPortNum = new DevExpress.XtraEditors.TextEdit();
            this.ceDefineCustomPort = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tbOption = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.ceUseSSL = new DevExpress.XtraEditors.CheckEdit();
            this.ceEnableBulkImport = new DevExpress.XtraEditors.CheckEdit();
            this.txLifetime = new DevExpress.XtraEditors.TextEdit();
            this.cmbIsolationLevel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ceValidateSSLCert = new DevExpress.XtraEditors.CheckEdit();
            this.txOverrideHostName = new DevExpress.XtraEditors.TextEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupSSL = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.odbcTabControl)).BeginInit();
            this.odbcTabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceDbAuthentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceNativeAuthentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plLogin)).BeginInit();
            this.plLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceSystem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTenant.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txTenantName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMultiple.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSingle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seInstance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peHostHelper.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editPortNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefineCustomPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.tbOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceUseSSL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnableBulkImport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txLifetime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIsolationLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceValidateSSLCert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txOverrideHostName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupSSL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            this.SuspendLayout();
            // 
            // odbcTabControl
            // 
            this.odbcTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.odbcTabControl, null);
            this.helpTopicProvider.SetHelpFile(this.odbcTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.odbcTabControl, "");
            this.odbcTabControl.Location = new System.Drawing.Point(0, 0);
            this.odbcTabControl.Name = "odbcTabControl";
            this.odbcTabControl.SelectedTabPage = this.generalTabPage;
            this.odbcTabControl.Size = new System.Drawing.Size(386, 510);
            this.odbcTabControl.TabIndex = 11;
            this.odbcTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.generalTabPage,
            this.tbOption});
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.layoutControl1);
            this.helpTopicProvider.SetHelpFile(this.generalTabPage, "");
            this.helpTopicProvider.SetHelpTopic(this.generalTabPage, "");
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.Size = new System.Drawing.Size(380, 482);
            this.generalTabPage.Text = "General";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.ceDbAuthentication);
            this.layoutControl1.Controls.Add(this.ceNativeAuthentication);
            this.layoutControl1.Controls.Add(this.txtHost);
            this.layoutControl1.Controls.Add(this.plLogin);
            this.layoutControl1.Controls.Add(this.cbxSchema);
            this.layoutControl1.Controls.Add(this.seInstance);
            this.layoutControl1.Controls.Add(this.peHostHelper);
            this.layoutControl1.Controls.Add(this.editCtrlPassword);
            this.layoutControl1.Controls.Add(this.editCtrlUser);
            this.layoutControl1.Controls.Add(this.editPortNum);
            this.layoutControl1.Controls.Add(this.ceDefineCustomPort);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.layoutControl1, null);
            this.helpTopicProvider.SetHelpFile(this.layoutControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.layoutControl1, "");
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1276, 148, 644, 585);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(380, 482);
            this.layoutControl1.TabIndex = 11;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // ceDbAuthentication
            // 
            this.ceDbAuthentication.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceDbAuthentication, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDbAuthentication, "");
            this.ceDbAuthentication.Location = new System.Drawing.Point(12, 107);
            this.ceDbAuthentication.Name = "ceDbAuthentication";
            this.ceDbAuthentication.Properties.Caption = "Authentication by the database user";
            this.ceDbAuthentication.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.ceDbAuthentication.Properties.RadioGroupIndex = 3;
            this.ceDbAuthentication.Size = new System.Drawing.Size(356, 19);
            this.ceDbAuthentication.StyleController = this.layoutControl1;
            this.ceDbAuthentication.TabIndex = 15;
            // 
            // ceNativeAuthentication
            // 
            this.helpTopicProvider.SetHelpFile(this.ceNativeAuthentication, "");
            this.helpTopicProvider.SetHelpTopic(this.ceNativeAuthentication, "");
            this.ceNativeAuthentication.Location = new System.Drawing.Point(12, 84);
            this.ceNativeAuthentication.Name = "ceNativeAuthentication";
            this.ceNativeAuthentication.Properties.Caption = "Authentication by the current operating system user";
            this.ceNativeAuthentication.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.ceNativeAuthentication.Properties.RadioGroupIndex = 3;
            this.ceNativeAuthentication.Size = new System.Drawing.Size(356, 19);
            this.ceNativeAuthentication.StyleController = this.layoutControl1;
            this.ceNativeAuthentication.TabIndex = 14;
            this.ceNativeAuthentication.TabStop = false;
            this.ceNativeAuthentication.CheckedChanged += new System.EventHandler(this.ceNativeAuthentication_CheckedChanged);
            // 
            // txtHost
            // 
            this.txtHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.txtHost, "");
            this.helpTopicProvider.SetHelpTopic(this.txtHost, "");
            this.txtHost.Location = new System.Drawing.Point(102, 12);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(266, 20);
            this.txtHost.StyleController = this.layoutControl1;
            this.txtHost.TabIndex = 0;
            this.txtHost.EditValueChanged += new System.EventHandler(this.txtHost_EditValueChanged);
            this.txtHost.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.txtHost_EditValueChanging);
            // 
            // plLogin
            // 
            this.plLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.plLogin.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.plLogin.Controls.Add(this.ceSystem);
            this.plLogin.Controls.Add(this.ceTenant);
            this.plLogin.Controls.Add(this.lbName);
            this.plLogin.Controls.Add(this.txTenantName);
            this.plLogin.Controls.Add(this.ceMultiple);
            this.plLogin.Controls.Add(this.ceSingle);
            this.helpTopicProvider.SetHelpFile(this.plLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.plLogin, "");
            this.plLogin.Location = new System.Drawing.Point(101, 181);
            this.plLogin.Margin = new System.Windows.Forms.Padding(0);
            this.plLogin.Name = "plLogin";
            this.plLogin.Size = new System.Drawing.Size(267, 123);
            this.plLogin.TabIndex = 1;
            // 
            // ceSystem
            // 
            this.helpTopicProvider.SetHelpFile(this.ceSystem, "");
            this.helpTopicProvider.SetHelpTopic(this.ceSystem, "");
            this.ceSystem.Location = new System.Drawing.Point(19, 102);
            this.ceSystem.Name = "ceSystem";
            this.ceSystem.Properties.Caption = "System database";
            this.ceSystem.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.ceSystem.Properties.RadioGroupIndex = 2;
            this.ceSystem.Size = new System.Drawing.Size(175, 19);
            this.ceSystem.TabIndex = 30;
            this.ceSystem.TabStop = false;
            this.ceSystem.Tag = "";
            this.ceSystem.CheckedChanged += new System.EventHandler(this.ceTenant_CheckedChanged);
            // 
            // ceTenant
            // 
            this.ceTenant.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceTenant, "");
            this.helpTopicProvider.SetHelpTopic(this.ceTenant, "");
            this.ceTenant.Location = new System.Drawing.Point(19, 51);
            this.ceTenant.Name = "ceTenant";
            this.ceTenant.Properties.Caption = "Tenant database";
            this.ceTenant.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.ceTenant.Properties.RadioGroupIndex = 2;
            this.ceTenant.Size = new System.Drawing.Size(175, 19);
            this.ceTenant.TabIndex = 27;
            this.ceTenant.Tag = "";
            this.ceTenant.CheckedChanged += new System.EventHandler(this.ceTenant_CheckedChanged);
            // 
            // lbName
            // 
            this.helpTopicProvider.SetHelpFile(this.lbName, "");
            this.helpTopicProvider.SetHelpTopic(this.lbName, "");
            this.lbName.Location = new System.Drawing.Point(39, 80);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(31, 13);
            this.lbName.TabIndex = 29;
            this.lbName.Text = "Name:";
            // 
            // txTenantName
            // 
            this.txTenantName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.txTenantName, "");
            this.helpTopicProvider.SetHelpTopic(this.txTenantName, "");
            this.txTenantName.Location = new System.Drawing.Point(74, 77);
            this.txTenantName.Name = "txTenantName";
            this.txTenantName.Size = new System.Drawing.Size(193, 20);
            this.txTenantName.TabIndex = 28;
            this.txTenantName.ToolTipController = this.toolTip;
            // 
            // ceMultiple
            // 
            this.helpTopicProvider.SetHelpFile(this.ceMultiple, "");
            this.helpTopicProvider.SetHelpTopic(this.ceMultiple, "");
            this.ceMultiple.Location = new System.Drawing.Point(0, 24);
            this.ceMultiple.Name = "ceMultiple";
            this.ceMultiple.Properties.Caption = "Multiple-containers";
            this.ceMultiple.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.ceMultiple.Properties.RadioGroupIndex = 1;
            this.ceMultiple.Size = new System.Drawing.Size(202, 19);
            this.ceMultiple.TabIndex = 22;
            this.ceMultiple.TabStop = false;
            this.ceMultiple.Tag = "";
            this.ceMultiple.CheckedChanged += new System.EventHandler(this.ceContainer_CheckedChanged);
            // 
            // ceSingle
            // 
            this.ceSingle.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceSingle, "");
            this.helpTopicProvider.SetHelpTopic(this.ceSingle, "");
            this.ceSingle.Location = new System.Drawing.Point(0, -2);
            this.ceSingle.Name = "ceSingle";
            this.ceSingle.Properties.Caption = "Single-container";
            this.ceSingle.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.ceSingle.Properties.RadioGroupIndex = 1;
            this.ceSingle.Size = new System.Drawing.Size(202, 19);
            this.ceSingle.TabIndex = 21;
            this.ceSingle.Tag = "";
            this.ceSingle.CheckedChanged += new System.EventHandler(this.ceContainer_CheckedChanged);
            // 
            // cbxSchema
            // 
            this.cbxSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxSchema.EditValue = "<default>";
            this.helpTopicProvider.SetHelpFile(this.cbxSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxSchema, "");
            this.cbxSchema.Location = new System.Drawing.Point(101, 308);
            this.cbxSchema.Name = "cbxSchema";
            this.cbxSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cbxSchema.Size = new System.Drawing.Size(267, 20);
            this.cbxSchema.StyleController = this.layoutControl1;
            this.cbxSchema.TabIndex = 5;
            this.cbxSchema.ToolTipController = this.toolTip;
            this.cbxSchema.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbxSchema_ButtonClick);
            this.cbxSchema.EditValueChanged += new System.EventHandler(this.cbxSchema_EditValueChanged);
            // 
            // seInstance
            // 
            this.seInstance.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.helpTopicProvider.SetHelpFile(this.seInstance, "");
            this.helpTopicProvider.SetHelpTopic(this.seInstance, "");
            this.seInstance.Location = new System.Drawing.Point(101, 60);
            this.seInstance.Name = "seInstance";
            this.seInstance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seInstance.Properties.Mask.EditMask = "d2";
            this.seInstance.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.seInstance.Properties.MaxValue = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.seInstance.Size = new System.Drawing.Size(50, 20);
            this.seInstance.StyleController = this.layoutControl1;
            this.seInstance.TabIndex = 13;
            this.seInstance.EditValueChanged += new System.EventHandler(this.seInstance_EditValueChanged);
            // 
            // peHostHelper
            // 
            this.helpTopicProvider.SetHelpFile(this.peHostHelper, "");
            this.helpTopicProvider.SetHelpTopic(this.peHostHelper, "");
            this.peHostHelper.Location = new System.Drawing.Point(68, 12);
            this.peHostHelper.Name = "peHostHelper";
            this.peHostHelper.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peHostHelper.Properties.Appearance.Options.UseBackColor = true;
            this.peHostHelper.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peHostHelper.Size = new System.Drawing.Size(30, 20);
            this.peHostHelper.StyleController = this.layoutControl1;
            this.peHostHelper.TabIndex = 12;
            this.peHostHelper.ToolTip = resources.GetString("peHostHelper.ToolTip");
            // 
            // editCtrlPassword
            // 
            this.editCtrlPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.editCtrlPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlPassword, "");
            this.editCtrlPassword.Location = new System.Drawing.Point(101, 154);
            this.editCtrlPassword.Name = "editCtrlPassword";
            this.editCtrlPassword.Properties.PasswordChar = '*';
            this.editCtrlPassword.Size = new System.Drawing.Size(267, 20);
            this.editCtrlPassword.StyleController = this.layoutControl1;
            this.editCtrlPassword.TabIndex = 4;
            this.editCtrlPassword.ToolTipController = this.toolTip;
            this.editCtrlPassword.EditValueChanged += new System.EventHandler(this.editCtrlPassword_EditValueChanged);
            // 
            // editCtrlUser
            // 
            this.editCtrlUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.editCtrlUser, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlUser, "");
            this.editCtrlUser.Location = new System.Drawing.Point(101, 130);
            this.editCtrlUser.Name = "editCtrlUser";
            this.editCtrlUser.Size = new System.Drawing.Size(267, 20);
            this.editCtrlUser.StyleController = this.layoutControl1;
            this.editCtrlUser.TabIndex = 3;
            this.editCtrlUser.ToolTipController = this.toolTip;
            this.editCtrlUser.EditValueChanged += new System.EventHandler(this.editCtrlLogin_EditValueChanged);
            // 
            // editPortNum
            // 
            this.helpTopicProvider.SetHelpFile(this.editPortNum, "");
            this.helpTopicProvider.SetHelpTopic(this.editPortNum, "");
            this.editPortNum.Location = new System.Drawing.Point(101, 36);
            this.editPortNum.Name = "editPortNum";
            this.editPortNum.Properties.Mask.EditMask = "d";
            this.editPortNum.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.editPortNum.Properties.ReadOnly = true;
            this.editPortNum.Size = new System.Drawing.Size(50, 20);
            this.editPortNum.StyleController = this.layoutControl1;
            this.editPortNum.TabIndex = 16;
            this.editPortNum.EditValueChanged += new System.EventHandler(this.editPortNum_EditValueChanged);
            // 
            // ceDefineCustomPort
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDefineCustomPort, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDefineCustomPort, "");
            this.ceDefineCustomPort.Location = new System.Drawing.Point(155, 36);
            this.ceDefineCustomPort.Name = "ceDefineCustomPort";
            this.ceDefineCustomPort.Properties.Caption = "Define custom port";
            this.ceDefineCustomPort.Size = new System.Drawing.Size(113, 19);
            this.ceDefineCustomPort.StyleController = this.layoutControl1;
            this.ceDefineCustomPort.TabIndex = 17;
            this.ceDefineCustomPort.CheckedChanged += new System.EventHandler(this.ceDefineCustomPort_CheckedChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem8,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem1,
            this.emptySpaceItem2,
            this.layoutControlItem2,
            this.emptySpaceItem1,
            this.layoutControlItem9,
            this.layoutControlItem7,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem4});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(380, 482);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.peHostHelper;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem3, null);
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(90, 24);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(90, 24);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(90, 24);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.Text = "Host:";
            this.layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(51, 0);
            this.layoutControlItem3.TextToControlDistance = 5;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem8.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItem8.Control = this.plLogin;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem8, null);
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 166);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(0, 130);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(94, 130);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 5, 2);
            this.layoutControlItem8.Size = new System.Drawing.Size(360, 130);
            this.layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.Text = "Mode:";
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.editCtrlUser;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem5, null);
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 118);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(360, 24);
            this.layoutControlItem5.Text = "User:";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.editCtrlPassword;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem6, null);
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 142);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(360, 24);
            this.layoutControlItem6.Text = "Password:";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.cbxSchema;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem1, null);
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 296);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(360, 24);
            this.layoutControlItem1.Text = "Current schema:";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(86, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.globalImageListManager.SetGlobalImages(this.emptySpaceItem2, null);
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 320);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(360, 142);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.txtHost;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem2, null);
            this.layoutControlItem2.Location = new System.Drawing.Point(90, 0);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(54, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(270, 24);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.globalImageListManager.SetGlobalImages(this.emptySpaceItem1, null);
            this.emptySpaceItem1.Location = new System.Drawing.Point(260, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(100, 24);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.ceDbAuthentication;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem9, null);
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 95);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(360, 23);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.ceNativeAuthentication;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem7, null);
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(360, 23);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.editPortNum;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem10, null);
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(143, 24);
            this.layoutControlItem10.Text = "Port:";
            this.layoutControlItem10.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.ceDefineCustomPort;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem11, null);
            this.layoutControlItem11.Location = new System.Drawing.Point(143, 24);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(117, 24);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.seInstance;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem4, null);
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(143, 24);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(143, 24);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(360, 24);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.Text = "Instance Number:";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(86, 13);
            // 
            // tbOption
            // 
            this.tbOption.Controls.Add(this.layoutControl2);
            this.helpTopicProvider.SetHelpFile(this.tbOption, "");
            this.helpTopicProvider.SetHelpTopic(this.tbOption, "");
            this.tbOption.Name = "tbOption";
            this.tbOption.Size = new System.Drawing.Size(380, 482);
            this.tbOption.Text = "Options";
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.ceUseSSL);
            this.layoutControl2.Controls.Add(this.ceEnableBulkImport);
            this.layoutControl2.Controls.Add(this.txLifetime);
            this.layoutControl2.Controls.Add(this.cmbIsolationLevel);
            this.layoutControl2.Controls.Add(this.ceValidateSSLCert);
            this.layoutControl2.Controls.Add(this.txOverrideHostName);
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.layoutControl2, null);
            this.helpTopicProvider.SetHelpFile(this.layoutControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.layoutControl2, "");
            this.layoutControl2.Location = new System.Drawing.Point(0, 0);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.Root;
            this.layoutControl2.Size = new System.Drawing.Size(380, 482);
            this.layoutControl2.TabIndex = 23;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // ceUseSSL
            // 
            this.helpTopicProvider.SetHelpFile(this.ceUseSSL, "");
            this.helpTopicProvider.SetHelpTopic(this.ceUseSSL, "");
            this.ceUseSSL.Location = new System.Drawing.Point(12, 83);
            this.ceUseSSL.Name = "ceUseSSL";
            this.ceUseSSL.Properties.Caption = "Connect using SSL";
            this.ceUseSSL.Size = new System.Drawing.Size(356, 19);
            this.ceUseSSL.StyleController = this.layoutControl2;
            this.ceUseSSL.TabIndex = 22;
            this.ceUseSSL.CheckedChanged += new System.EventHandler(this.ceUseSSL_CheckedChanged);
            // 
            // ceEnableBulkImport
            // 
            this.helpTopicProvider.SetHelpFile(this.ceEnableBulkImport, "");
            this.helpTopicProvider.SetHelpTopic(this.ceEnableBulkImport, "");
            this.ceEnableBulkImport.Location = new System.Drawing.Point(12, 60);
            this.ceEnableBulkImport.Name = "ceEnableBulkImport";
            this.ceEnableBulkImport.Properties.Caption = "Enable bulk import";
            this.ceEnableBulkImport.Size = new System.Drawing.Size(356, 19);
            this.ceEnableBulkImport.StyleController = this.layoutControl2;
            this.ceEnableBulkImport.TabIndex = 21;
            this.ceEnableBulkImport.CheckedChanged += new System.EventHandler(this.ceEnableBulkImport_CheckedChanged);
            // 
            // txLifetime
            // 
            this.txLifetime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txLifetime.EditValue = "0";
            this.helpTopicProvider.SetHelpFile(this.txLifetime, "");
            this.helpTopicProvider.SetHelpTopic(this.txLifetime, "");
            this.txLifetime.Location = new System.Drawing.Point(114, 36);
            this.txLifetime.Name = "txLifetime";
            this.txLifetime.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.txLifetime.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txLifetime.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txLifetime.Properties.Mask.EditMask = "d0";
            this.txLifetime.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txLifetime.Size = new System.Drawing.Size(254, 20);
            this.txLifetime.StyleController = this.layoutControl2;
            this.txLifetime.TabIndex = 15;
            this.txLifetime.ToolTipController = this.toolTip;
            this.txLifetime.EditValueChanged += new System.EventHandler(this.txLifetime_EditValueChanged);
            // 
            // cmbIsolationLevel
            // 
            this.cmbIsolationLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cmbIsolationLevel, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbIsolationLevel, "");
            this.cmbIsolationLevel.Location = new System.Drawing.Point(114, 12);
            this.cmbIsolationLevel.Name = "cmbIsolationLevel";
            this.cmbIsolationLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbIsolationLevel.Properties.Sorted = true;
            this.cmbIsolationLevel.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbIsolationLevel.Size = new System.Drawing.Size(254, 20);
            this.cmbIsolationLevel.StyleController = this.layoutControl2;
            this.cmbIsolationLevel.TabIndex = 12;
            // 
            // ceValidateSSLCert
            // 
            this.helpTopicProvider.SetHelpFile(this.ceValidateSSLCert, "");
            this.helpTopicProvider.SetHelpTopic(this.ceValidateSSLCert, "");
            this.ceValidateSSLCert.Location = new System.Drawing.Point(24, 146);
            this.ceValidateSSLCert.Name = "ceValidateSSLCert";
            this.ceValidateSSLCert.Properties.Caption = "Validate the SSL certificate";
            this.ceValidateSSLCert.Size = new System.Drawing.Size(332, 19);
            this.ceValidateSSLCert.StyleController = this.layoutControl2;
            this.ceValidateSSLCert.TabIndex = 23;
            this.ceValidateSSLCert.CheckedChanged += new System.EventHandler(this.ceValidateSSLCert_CheckedChanged);
            // 
            // txOverrideHostName
            // 
            this.helpTopicProvider.SetHelpFile(this.txOverrideHostName, "");
            this.helpTopicProvider.SetHelpTopic(this.txOverrideHostName, "");
            this.txOverrideHostName.Location = new System.Drawing.Point(150, 169);
            this.txOverrideHostName.Name = "txOverrideHostName";
            this.txOverrideHostName.Size = new System.Drawing.Size(206, 20);
            this.txOverrideHostName.StyleController = this.layoutControl2;
            this.txOverrideHostName.TabIndex = 24;
            this.txOverrideHostName.EditValueChanged += new System.EventHandler(this.txOverrideHostName_EditValueChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem3,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem12,
            this.layoutControlItem15,
            this.emptySpaceItem4,
            this.layoutControlGroupSSL});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(380, 482);
            this.Root.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.globalImageListManager.SetGlobalImages(this.emptySpaceItem3, null);
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 193);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(360, 269);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.cmbIsolationLevel;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem13, null);
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(360, 24);
            this.layoutControlItem13.Text = "Isolation Level:";
            this.layoutControlItem13.TextSize = new System.Drawing.Size(99, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.txLifetime;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem14, null);
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(360, 24);
            this.layoutControlItem14.Text = "Lifetime:";
            this.layoutControlItem14.TextSize = new System.Drawing.Size(99, 13);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.ceEnableBulkImport;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem12, null);
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(360, 23);
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.ceUseSSL;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem15, null);
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 71);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(360, 23);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.globalImageListManager.SetGlobalImages(this.emptySpaceItem4, null);
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 94);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(360, 10);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupSSL
            // 
            this.layoutControlGroupSSL.Enabled = false;
            this.layoutControlGroupSSL.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.emptySpaceItem5});
            this.layoutControlGroupSSL.Location = new System.Drawing.Point(0, 104);
            this.layoutControlGroupSSL.Name = "layoutControlGroupSSL";
            this.layoutControlGroupSSL.Size = new System.Drawing.Size(360, 89);
            this.layoutControlGroupSSL.Text = "SSL Connection";
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.ceValidateSSLCert;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem16, null);
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(336, 23);
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.txOverrideHostName;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem17, null);
            this.layoutControlItem17.Location = new System.Drawing.Point(24, 23);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(312, 24);
            this.layoutControlItem17.Text = "Override host name:";
            this.layoutControlItem17.TextSize = new System.Drawing.Size(99, 13);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.globalImageListManager.SetGlobalImages(this.emptySpaceItem5, null);
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 23);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(24, 24);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.globalImageListManager.SetGlobalImages(this.emptySpaceItem6, null);
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 277);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(336, 13);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.globalImageListManager.SetGlobalImages(this.emptySpaceItem7, null);
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 23);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(336, 136);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // SAPHanaConnectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.odbcTabControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SAPHanaConnectionControl";
            this.Size = new System.Drawing.Size(386, 510);
            ((System.ComponentModel.ISupportInitialize)(this.odbcTabControl)).EndInit();
            this.odbcTabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceDbAuthentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceNativeAuthentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plLogin)).EndInit();
            this.plLogin.ResumeLayout(false);
            this.plLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceSystem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTenant.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txTenantName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMultiple.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSingle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seInstance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peHostHelper.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editPortNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefineCustomPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.tbOption.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceUseSSL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnableBulkImport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txLifetime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIsolationLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceValidateSSLCert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txOverrideHostName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupSSL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

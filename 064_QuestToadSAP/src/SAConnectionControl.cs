/*
 * Binds the panel's editors to a SybaseConnectMediator in both directions. The constructor fills
 * the character-set list and hides the ODBC tab outside the analysts app; InitUI records the
 * display style and calls RefreshUI, which caches the mediator and copies its values into the
 * controls while the change handlers are detached. User edits then flow through the handlers,
 * which write selected values into the cached mediator and call OnChange. SaveChanges copies every
 * control value into whichever mediator it is given. RefreshUI must run before any user edit,
 * because the handlers read connectMediator, which only RefreshUI assigns.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Map;
using System.Collections.Generic;
using System.IO;

namespace Quest.Toad.SAP
{
    using Quest.Toad.ConnectionManager;
    using Quest.Toad.Db;
    using Quest.Toad.Util;

    /// <summary>
    /// Generic login/connect control
    /// </summary>
    [ComVisible(false)]
    public sealed partial class SAConnectionControl : BaseConnectionPropertiesPanel
    {
        /// <summary>
        /// Mediator cached by RefreshUI; the change handlers write into it and pass it to OnChange.
        /// </summary>
        SybaseConnectMediator connectMediator;
        /// <summary>
        /// True once the password field is edited, or when RefreshUI blanks a stored password; only
        /// then does SaveChanges overwrite the mediator's password.
        /// </summary>
        bool passwordModified;
        /// <summary>
        /// Set by InitUI; it decides whether RefreshUI shows the cached password and whether focus
        /// goes to the password box.
        /// </summary>
        ConnectionFormStyle _displayStyle;
        /// <summary>
        /// Names of the subdirectories of the charsets folder; it stays null when that folder does
        /// not exist.
        /// </summary>
        readonly IEnumerable<string> _charsets;

        /// <summary>
        /// initializes the control
        /// </summary>
        public SAConnectionControl()
        {
            InitializeComponent();

            // The same check gates the ODBC driver handling in RefreshUI and SaveChanges.
            bool isAnalystsApp = MapValidation.IsAnalystsApp();
            odbcDriversCombo1.Visible = isAnalystsApp;
            toadLabelDefaultOdbcDriver.Visible = isAnalystsApp;
            if (!isAnalystsApp)
            {
                // The ODBC page is removed outright rather than hidden, so outside the analysts
                // app it never appears as a tab.
                xtraTabControlAdvanced.TabPages.Remove(xtraTabPageOdbc);
            }

            string dir = Path.Combine(Global.ApplicationDirectory, "charsets");
            if (Directory.Exists(dir))
            {
                // The query is deferred; the directory listing is actually read by the ToArray
                // call below. For example, subfolders a and b yield the items a and b.
                _charsets =
                    from directory in Directory.GetDirectories(dir)
                    select new DirectoryInfo(directory).Name;
            }
            // Clears the items the designer loaded from resources, so the list holds only folder
            // names, and stays empty when the folder is missing.
            cbeCharSet.Properties.Items.Clear();
            if (_charsets != null)
            {
                cbeCharSet.Properties.Items.AddRange(_charsets.ToArray());
            }
        }

        /// <summary>
        /// inform the UI that the mediator has been created
        /// </summary>
        /// <param name="connectOptions"></param>
        /// <param name="displayStyle"></param>
        public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            _displayStyle = displayStyle;
            RefreshUI(connectOptions);
        }

        /// <summary>
        /// Initialize all the UI element with the values from the connection mediator
        /// </summary>
        /// <param name="connectOptions">connection mediator</param>
        public override void RefreshUI(Quest.Toad.ConnectionManager.ConnectMediator connectOptions)
        {
            //cache the mediator so we can fire a changed event if one of the UI elements changes
            connectMediator = (SybaseConnectMediator)connectOptions;

            //unsubscribe the change event handlers so no events are fired from updating the UI

            this.editCtrlUser.EditValueChanged -= new System.EventHandler(this.fireChangeEvent);
            // Removing a handler that is not attached does nothing, so the first call is harmless;
            // pairing each removal with the later addition keeps exactly one subscription however
            // often RefreshUI runs.
            this.teServer.EditValueChanged -= new System.EventHandler(this.fireChangeEvent);
            this.tePort.EditValueChanged -= new System.EventHandler(this.fireChangeEvent);
            cbBroadcast.SelectedIndexChanged -= new System.EventHandler(this.fireChangeEvent);
            this.teEngine.EditValueChanged -= new System.EventHandler(this.fireChangeEvent);
            this.ceEnable.CheckedChanged -= new System.EventHandler(this.ceEnable_CheckedChanged);
            this.editCtrlPassword.EditValueChanged -= new System.EventHandler(this.editCtrlPassword_EditValueChanged);

            cbeKerberos.SelectedIndexChanged -= new System.EventHandler(cbeKerberos_SelectedIndexChanged);
            cbEncryption.SelectedValueChanged -= new System.EventHandler(cbEncryption_SelectedValueChanged);
            beCertificate.EditValueChanged -= new System.EventHandler(beCertificate_EditValueChanged);
            cbFips.SelectedValueChanged -= new System.EventHandler(cbFips_SelectedValueChanged);

            teServer.Text = connectMediator.Server;
            editCtrlUser.Text = connectMediator.UserName;
            tePort.Text = connectMediator.Port.ToString();

            cbeCharSet.Text = connectMediator.CharSet;
            teDatabase.Text = connectMediator.Database;
            teEngine.Text = connectMediator.Engine;
            // Shows the enum member name, so the combo text can later be parsed back with
            // Enum.Parse.
            cbBroadcast.Text = Enum.GetName(typeof(SybaseConnectMediator.BroadcastOptions), connectMediator.BroadcastOption);

            ceEnable.Checked = connectMediator.BulkCopyEnabled;

            cbeKerberos.Text = connectMediator.Kerberos;
            beLibraryPath.Text = connectMediator.GssApiPath;
            // This comparison ignores case, so a stored value such as other also enables the
            // library path box.
            beLibraryPath.Enabled = connectMediator.Kerberos.Equals("Other", StringComparison.InvariantCultureIgnoreCase);
            
            cbEncryption.Text = Enum.GetName(typeof(SybaseConnectMediator.ConnectionEncryptionOptions), connectMediator.ConnectionEncryption);
            beCertificate.Text = connectMediator.SSLCertificatePath;
            // Maps the boolean onto the two combo texts that SaveChanges and fireChangeEvent parse
            // back, where only the exact text ON counts as true.
            cbFips.Text = connectMediator.Fips ? "ON" : "OFF";
            enableTLSFields();

            // Called directly because the cbBroadcast handler that normally does this stays
            // attached and is not relied on here.
            enableHostPort();                      

            //there is no "get password" function, but we have cached it. Set the control's value from the cache.
            passwordModified = false;
            // The stored password is shown only when the user chose to save it, or when editing
            // properties.
            if (connectMediator.SavePassword || _displayStyle == ConnectionFormStyle.EditProperties)
            {
                editCtrlPassword.Text = connectMediator.Password;
            }
            else
            {
                // Assigned while the password handler is detached, so it does not mark the field
                // modified by itself.
                editCtrlPassword.Text = String.Empty;

                //tell the connect mediator that his control doesnt have a password
                if (!String.IsNullOrEmpty(connectMediator.Password))
                    passwordModified = true;
            }

            this.editCtrlUser.EditValueChanged += new System.EventHandler(this.fireChangeEvent);
            this.teServer.EditValueChanged += new System.EventHandler(this.fireChangeEvent);
            this.tePort.EditValueChanged += new System.EventHandler(this.fireChangeEvent);
            cbBroadcast.SelectedIndexChanged += new System.EventHandler(this.fireChangeEvent);
            this.teEngine.EditValueChanged += new System.EventHandler(this.fireChangeEvent);
            this.ceEnable.CheckedChanged += new System.EventHandler(this.ceEnable_CheckedChanged);
            this.editCtrlPassword.EditValueChanged += new System.EventHandler(this.editCtrlPassword_EditValueChanged);

            cbeKerberos.SelectedIndexChanged += new System.EventHandler(cbeKerberos_SelectedIndexChanged);
            cbEncryption.SelectedValueChanged += new System.EventHandler(cbEncryption_SelectedValueChanged);
            beCertificate.EditValueChanged += new System.EventHandler(beCertificate_EditValueChanged);
            cbFips.SelectedValueChanged += new System.EventHandler(cbFips_SelectedValueChanged);

            // Focus goes to the password box when a password must be entered.
            if (_displayStyle == ConnectionFormStyle.MandatoryPassword)
            {
                ActiveControl = editCtrlPassword;
            }

            if (MapValidation.IsAnalystsApp())
            {
                this.odbcDriversCombo1.ConnectOptions = connectOptions;
            }
        }


        /// <summary>
        /// retrieve the connection information from the UI and store it in the connect mediator
        /// </summary>
        /// <param name="connectOptions">connect mediator</param>
        public override void SaveChanges(Quest.Toad.ConnectionManager.ConnectMediator connectOptions)
        {
            // The cast throws if the panel is handed any other mediator type.
            SybaseConnectMediator sapCxn = (SybaseConnectMediator)connectOptions;
            sapCxn.Server = teServer.Text;
            int port;
            // If parsing fails, port is left at 0; for example, 5000 is stored as 5000, while an
            // empty box stores 0.
            int.TryParse(tePort.Text, out port);
            sapCxn.Port = port;
            sapCxn.UserName = editCtrlUser.Text;
            sapCxn.Database = teDatabase.Text;
            sapCxn.CharSet = cbeCharSet.Text;
            sapCxn.Engine = teEngine.Text;
            // Enum.Parse throws unless the combo text is a member name of BroadcastOptions; the
            // same holds for the encryption combo below.
            sapCxn.BroadcastOption = (SybaseConnectMediator.BroadcastOptions)Enum.Parse(typeof(SybaseConnectMediator.BroadcastOptions), cbBroadcast.Text);
            sapCxn.BulkCopyEnabled = ceEnable.Checked;
            sapCxn.Kerberos = cbeKerberos.Text;
            sapCxn.GssApiPath = beLibraryPath.Text;
            sapCxn.ConnectionEncryption = (SybaseConnectMediator.ConnectionEncryptionOptions)Enum.Parse(typeof(SybaseConnectMediator.ConnectionEncryptionOptions), cbEncryption.Text);
            sapCxn.SSLCertificatePath = beCertificate.Text;
            sapCxn.Fips = cbFips.Text == "ON" ? true : false;

            // Without an edit, the mediator keeps its own password. After RefreshUI has blanked a
            // stored, unsaved password, this writes the empty string.
            if (passwordModified)
            {
                sapCxn.Password = editCtrlPassword.Text;
            }

            if (MapValidation.IsAnalystsApp())
            {
                // An empty driver choice removes the key, so no stale driver name stays in
                // ExtraParameters.
                if (string.IsNullOrEmpty(odbcDriversCombo1.SelectedODBCDriver))
                {
                    connectOptions.ExtraParameters.Remove(Connection.ODBCDriverName);
                }
                else
                {
                    connectOptions.ExtraParameters[Connection.ODBCDriverName] = odbcDriversCombo1.SelectedODBCDriver;
                }
            }
        }

        private void editCtrlPassword_EditValueChanged(object sender, System.EventArgs e)
        {
            // Keeps the cached mediator current at once, so listeners notified by OnChange see the
            // new password.
            connectMediator.Password = editCtrlPassword.Text; //cache the change
            passwordModified = true;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        //special case for sybase (and maybe mysql): map a blank schema to the default database
        internal static string MediatorDatabase(string schema)
        {
            // Maps the default-database marker to an empty string; any other name is returned
            // unchanged.
            if (Global.CompareStrings(schema, ConnectMediator.DatabaseDefault))
            {
                return string.Empty;
            }
            return schema;
        }

        /// <summary>
        /// event handler for UI change - store the new value in the mediator
        /// </summary>
        /// <param name="sender">UI element sending the event</param>
        /// <param name="e">not used</param>
        private void fireChangeEvent(object sender, EventArgs e)
        {
            //cache the changes in the connect mediator
            connectMediator.Server = teServer.Text;
            // Unlike SaveChanges, this refresh does not copy database, character set, broadcast or
            // bulk-copy values; those reach the mediator only through SaveChanges or their own
            // handlers.
            int port;
            // Parsing fails on empty or non-numeric text, which caches port 0.
            int.TryParse(tePort.Text, out port);
            connectMediator.Port = port;
            connectMediator.UserName = editCtrlUser.Text;
            connectMediator.Engine = teEngine.Text;
            connectMediator.Kerberos = cbeKerberos.Text;
            connectMediator.GssApiPath = beLibraryPath.Text;
            connectMediator.ConnectionEncryption = (SybaseConnectMediator.ConnectionEncryptionOptions)Enum.Parse(typeof(SybaseConnectMediator.ConnectionEncryptionOptions), cbEncryption.Text);
            connectMediator.SSLCertificatePath = beCertificate.Text;
            connectMediator.Fips = cbFips.Text == "ON" ? true : false;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void odbcDriversCombo1_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void repositoryItemCheckEdit1_CheckStateChanged(object sender, EventArgs e)
        {
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void ceEnable_CheckedChanged(object sender, EventArgs e)
        {
            // Copies just this flag, so bulk-copy changes are cached without refreshing the other
            // fields.
            connectMediator.BulkCopyEnabled = ceEnable.Checked;

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void beLibraryPath_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The dialog is a designer field with RestoreDirectory set, so it is reused on each
            // click.
            var result = ofdGssApiLocation.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                var destfile = ofdGssApiLocation.FileName;
                // This editor has no value-changed handler, so the new path reaches the mediator
                // only on the next fireChangeEvent or in SaveChanges.
                beLibraryPath.Text = destfile;
            }
        }

        private void cbeKerberos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This match is case sensitive, unlike the check in RefreshUI.
            beLibraryPath.Enabled = cbeKerberos.Text.Equals("Other");
            fireChangeEvent(sender, e);
        }

        private void beCertificate_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // A new dialog is created for each click and disposed when the using block ends.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.CheckFileExists = true;
                dialog.Filter = Global.GetString("Certificate files (*.cer;*.crt;*.pem)|*.cer;*.crt;*.pem|All files (*.*)|*.*");
                dialog.Title = Global.GetString("Certificate file path");
                dialog.Multiselect = false;
                // Setting the text fires beCertificate_EditValueChanged, which calls OnChange.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    (sender as DevExpress.XtraEditors.ButtonEdit).Text = dialog.FileName;
                }
            }
        }

        private void cbEncryption_SelectedValueChanged(object sender, EventArgs e)
        {
            // Re-evaluates the TLS-only fields first, so they are enabled or disabled before
            // listeners are told about the change.
            enableTLSFields();
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }
        private void beCertificate_EditValueChanged(object sender, EventArgs e)
        {
            // Only raises OnChange; the path itself is copied by fireChangeEvent or SaveChanges.
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void cbFips_SelectedValueChanged(object sender, EventArgs e)
        {
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void enableTLSFields()
        {
            // The certificate and FIPS editors are enabled only when the encryption text is
            // exactly TLS.
            beCertificate.Enabled = cbFips.Enabled = cbEncryption.Text == "TLS";
        }

        private void enableHostPort()
        {
            // All disables both server and port, and Direct leaves only the server editable. Any
            // other text, including an empty one, enables both.
            switch (cbBroadcast.Text)
            {
                case "All":
                    teServer.Enabled = tePort.Enabled = false;
                    break;
                case "Direct":
                    teServer.Enabled = true;
                    tePort.Enabled = false;
                    break;
                default:
                    teServer.Enabled = tePort.Enabled = true;
                    break;
            }
        }

        private void cbBroadcast_SelectedValueChanged(object sender, EventArgs e)
        {
            // Changes only which editors are enabled; no OnChange call is made from here.
            enableHostPort();
        }
    }
}

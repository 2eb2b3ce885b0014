/*
 * Edits the settings of a Sybase connection held in a SybaseConnectMediator. InitUI stores the
 * display style and fills the Kerberos client list, then calls RefreshUI. RefreshUI copies the
 * mediator into the editors on the tabs. While that load runs, the change handlers are detached so
 * that loading does not write back or raise OnChange. After loading, the handlers write edits
 * straight into the same mediator and raise OnChange. SaveChanges copies every editor into
 * whichever mediator it is given. The server drop-down lists SQL interface file entries below a
 * "User Defined" item; picking an entry fills host and port and locks them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Processing;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed partial class SybaseConnectionControl : BaseConnectionPropertiesPanel
    {
        #region Fields

        /// <summary>
        /// Set by RefreshUI and then updated in place by the handlers. Only fireChangeEvent checks
        /// it for null, so the other handlers assume RefreshUI has already run.
        /// </summary>
        private SybaseConnectMediator _connectMediator;
        /// <summary>
        /// When true, SaveChanges writes the password editor's text into the mediator. Password
        /// edits set it, and so does RefreshUI when a stored but unsaved password is hidden. In
        /// that case the blank editor text replaces the stored password unless the user types a new
        /// one.
        /// </summary>
        private bool _passwordModified;
        /// <summary>
        /// Comes from InitUI. ForcedConnectWindow shows the password even when it is not saved, and
        /// ConnectWindow puts focus on the password box.
        /// </summary>
        private ConnectionFormStyle _displayStyle;
        /// <summary>
        /// Names of the subdirectories of the application's charsets folder, or null when that
        /// folder does not exist. The query is lazy and is read once, by the ToArray call in the
        /// constructor.
        /// </summary>
        private readonly IEnumerable<string> _charsets;

        #endregion Fields 

        #region Constructors (1) 

        public SybaseConnectionControl()
        {
            InitializeComponent();

            // Outside the analyst app, the ODBC driver picker is hidden and its whole tab is
            // removed.
            bool isAnalyst = MapValidation.IsAnalystsApp();

            odbcDriversCombo1.Visible = isAnalyst;
            toadLabelDefaultOdbcDriver.Visible = isAnalyst;

            if(!isAnalyst)
                xtraTabControlAdvanced.TabPages.Remove(xtraTabPageOdbc);

            string charsetPath = Path.Combine(Global.ApplicationDirectory, "charsets");
            if(Directory.Exists(charsetPath))
            {
                _charsets = Directory.GetDirectories(charsetPath)
                                     .Select(directory => new DirectoryInfo(directory).Name);
            }
            // Any designer items are cleared first, so the list holds only the charset folder
            // names found at run time.
            cbeCharSet.Properties.Items.Clear();
            if (_charsets != null)
            {
                cbeCharSet.Properties.Items.AddRange(_charsets.ToArray());
            }
            PopulateInterfaceDropDown();
        }

        /// <summary>
        /// Rebuilds the server list from the SQL interface file and keeps the current selection
        /// when it is still listed. It is also called again after the interface file editor closes.
        /// </summary>
        private void PopulateInterfaceDropDown()
        {
            // The text is saved before the items are cleared, because clearing can reset it.
            string selected = string.Empty;
            if (!string.IsNullOrEmpty(cbeServers.Text))
            {
                selected = cbeServers.Text;
            }
            
            // The list starts locked: read-only, edit button off, and a "file not found" tooltip.
            // The loop unlocks it on the first entry, so an empty server list stays locked.
            cbeServers.Properties.Items.Clear();
            cbeServers.Properties.ReadOnly = true;
            // Buttons[1] is the second button added by the designer.
            // cbeServers_Properties_ButtonClick opens the interface file editor for that index.
            cbeServers.Properties.Buttons[1].Enabled = false;
            cbeServers.ToolTip = Global.GetString("SQL Interface file not found");
            List<QueryEntry> servers = SqlInterface.GetInterfaceServerList();
            foreach(QueryEntry entry in servers)
            {
                cbeServers.Properties.Items.Add(entry);
                cbeServers.Properties.ReadOnly = false;
                cbeServers.Properties.Buttons[1].Enabled = true;
                cbeServers.ToolTip = string.Empty;
            }
            // Index 0 is always "User Defined", so the interface entries sit at index 1 onward.
            cbeServers.Properties.Items.Insert(0, Global.GetString("User Defined"));
            // The old text comes back only if the items still contain it; otherwise "User Defined"
            // is selected.
            if(!string.IsNullOrEmpty(selected) 
               && cbeServers.Properties.Items.Contains(selected))
            {
                cbeServers.Text = selected;
            }
            else
            {
                cbeServers.SelectedIndex = 0;
            }

        }
        #endregion Constructors 

        #region Methods

        // Public Methods

        public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            // Fills in three client names and selects MitKerberos at index 2 as the default.
            // RefreshUI may then replace it with the mediator's KerberosClient text.
            comboBoxKerberosClient.Properties.Items.Clear();
            comboBoxKerberosClient.Properties.Items.Add(AuthenticationClient.ActiveDirectory.ToString());
            comboBoxKerberosClient.Properties.Items.Add(AuthenticationClient.CyberSafeKerberos.ToString());
            comboBoxKerberosClient.Properties.Items.Add(AuthenticationClient.MitKerberos.ToString());
            comboBoxKerberosClient.SelectedIndex = 2;
            _displayStyle = displayStyle;
            RefreshUI(connectOptions);
        }

        public override void RefreshUI(ConnectMediator connectOptions)
        {
            // This must be assigned before any editor is set. ckKerberos and ceSSL stay wired, so
            // their handlers can run during the load and use the mediator. The cast throws if the
            // options are not a SybaseConnectMediator.
            _connectMediator = (SybaseConnectMediator) connectOptions;
            // Handlers are detached so the assignments below neither overwrite mediator fields nor
            // raise OnChange. They are attached again at the end of this method.
            editCtrlUser.EditValueChanged -= fireChangeEvent;
            teHost.EditValueChanged -= fireChangeEvent;
            tePort.EditValueChanged -= fireChangeEvent;
            editCtrlPassword.EditValueChanged -= editCtrlPassword_EditValueChanged;
            cbxSchema.EditValueChanged -= cbxSchema_EditValueChanged;
            cbeServers.Properties.SelectedValueChanged -= cbeServers_Properties_SelectedValueChanged;
            ceEnable.CheckedChanged -= ceEnable_CheckedChanged;
            ceEncryPwd.CheckedChanged -= ceEncryPwd_CheckedChanged;
            seTextSize.EditValueChanged -= fireChangeEvent;
            txLanguage.EditValueChanged -= fireChangeEvent;
            teServerPrincipal.EditValueChanged -= fireChangeEvent;
            teUserPrincipal.EditValueChanged -= fireChangeEvent;
            comboBoxKerberosClient.SelectedIndexChanged -= fireChangeEvent;
            teHost.Text = _connectMediator.Server;
            editCtrlUser.Text = _connectMediator.UserName;
            tePort.Text = _connectMediator.Port.ToString();
            cbeCharSet.Text = _connectMediator.CharSet;
            ceSSL.Checked = _connectMediator.EnableSSL;
            // IgnoreErrors is kept as the string "1" or "0". Any other value leaves the box
            // unchecked.
            chkIgnoreErrors.Checked = _connectMediator.IgnoreErrors == "1";
            ceEncryPwd.Checked = _connectMediator.EnableEncryptionPassword;
            // The certificate path can be edited only while SSL is on. ceSSL_CheckedChanged and
            // fireChangeEvent keep this rule.
            beCertPath.Enabled = _connectMediator.EnableSSL;
            beCertPath.Text = _connectMediator.SSLCertificatePath;
            // The combo shows the enum member name. SaveChanges and ceEnable_CheckedChanged parse
            // that text back with Enum.Parse, so the items must be BulkCopyMethods names.
            cbMode.Text = Enum.GetName(typeof (SybaseConnectMediator.BulkCopyMethods),
                                       _connectMediator.BulkCopyMethod);
            ceEnable.Checked = _connectMediator.BulkCopyEnabled;
            cbMode.Enabled = ceEnable.Checked;
            seTextSize.Value = _connectMediator.TextSize;
            txLanguage.Text = _connectMediator.Language;

            // A named interface server locks host and port. The selection handler is detached
            // here, so host and port keep the mediator's own values instead of the entry's.
            if(!string.IsNullOrEmpty(_connectMediator.InterfaceServer)
               && !_connectMediator.InterfaceServer.Equals(Global.GetString("User Defined")))
            {
                cbeServers.Text = _connectMediator.InterfaceServer;
                teHost.Enabled = tePort.Enabled = false;
            }
            _passwordModified = false;
            // The stored password is shown when it is saved, or in the forced connect window.
            // Otherwise the box stays empty.
            if(_connectMediator.SavePassword || _displayStyle == ConnectionFormStyle.ForcedConnectWindow)
                editCtrlPassword.Text = _connectMediator.Password;
            else
            {
                editCtrlPassword.Text = string.Empty;
                if(!string.IsNullOrEmpty(_connectMediator.Password)) 
                    _passwordModified = true;
            }

            cbxSchema.Text = _connectMediator.Database;

            // An empty database is shown as DatabaseDefault. MediatorDatabase turns that text back
            // into an empty string on save.
            if (string.IsNullOrEmpty(cbxSchema.Text))
                cbxSchema.Text = ConnectMediator.DatabaseDefault;

            // WindowsAuthentication drives both the checkbox and IsUsingKerberos. ChangeInputs
            // then shows the Kerberos fields or the login fields to match.
            ckKerberos.Checked = _connectMediator.IsUsingKerberos = _connectMediator.WindowsAuthentication;
            ChangeInputs();
            comboBoxKerberosClient.Text = _connectMediator.KerberosClient;
            teServerPrincipal.Text = _connectMediator.ServerPrincipal;
            teUserPrincipal.Text = _connectMediator.UserPrincipal;
            editCtrlUser.EditValueChanged += fireChangeEvent;
            teHost.EditValueChanged += fireChangeEvent;
            tePort.EditValueChanged += fireChangeEvent;
            editCtrlPassword.EditValueChanged += editCtrlPassword_EditValueChanged;
            cbxSchema.EditValueChanged += cbxSchema_EditValueChanged;
            cbeServers.Properties.SelectedValueChanged += cbeServers_Properties_SelectedValueChanged;
            ceEnable.CheckedChanged += ceEnable_CheckedChanged;
            ceEncryPwd.CheckedChanged += ceEncryPwd_CheckedChanged;
            seTextSize.EditValueChanged += fireChangeEvent;
            txLanguage.EditValueChanged += fireChangeEvent;
            teServerPrincipal.EditValueChanged += fireChangeEvent;
            teUserPrincipal.EditValueChanged += fireChangeEvent;
            comboBoxKerberosClient.SelectedIndexChanged += fireChangeEvent;
            // Called directly once after loading. It clears the cached schema list, syncs Server
            // and raises a single OnChange for the new state.
            cmbDataSources_EditValueChanged(null, new EventArgs());

            if(_displayStyle == ConnectionFormStyle.ConnectWindow)
                ActiveControl = editCtrlPassword;

            // The ODBC driver combo works only in the analyst app, matching the constructor.
            if(MapValidation.IsAnalystsApp())
            {
                odbcDriversCombo1.ConnectOptions = connectOptions;
            }
        }

        /// <summary>
        /// Writes every editor into the given mediator. cbxSchema_ButtonClick also uses it on a
        /// temporary copy.
        /// </summary>
        public override void SaveChanges(ConnectMediator connectOptions)
        {
            SybaseConnectMediator c = (SybaseConnectMediator) connectOptions;

            c.Server = teHost.Text;
            // A blank or non-numeric port leaves port at 0, which is then stored.
            int.TryParse(tePort.Text, out int port);
            c.Port = port;
            c.UserName = editCtrlUser.Text;

            c.CharSet = cbeCharSet.Text;

            c.EnableSSL = ceSSL.Checked;
            c.IgnoreErrors = chkIgnoreErrors.Checked? "1" : "0";
            c.EnableEncryptionPassword = ceEncryPwd.Checked;
            c.SSLCertificatePath = beCertPath.Text;
            c.InterfaceServer = cbeServers.Text;

            c.BulkCopyMethod = (SybaseConnectMediator.BulkCopyMethods)
                               Enum.Parse(typeof (SybaseConnectMediator.BulkCopyMethods),
                                          cbMode.Text);
            c.BulkCopyEnabled = ceEnable.Checked;
            c.TextSize = seTextSize.Value;
            // One checkbox sets both flags, so WindowsAuthentication and IsUsingKerberos are saved
            // as the same value.
            c.WindowsAuthentication = ckKerberos.Checked;
            c.IsUsingKerberos = ckKerberos.Checked;
            c.KerberosClient = comboBoxKerberosClient.Text;
            c.ServerPrincipal =teServerPrincipal.Text;
            c.UserPrincipal = teUserPrincipal.Text;
            c.Language = txLanguage.Text;

            // Without an edit, the mediator keeps its existing password.
            if(_passwordModified) 
                c.Password = editCtrlPassword.Text;

            c.Database = MediatorDatabase(cbxSchema.Text.Trim());

            // An empty driver choice removes the ODBC driver key from ExtraParameters; any other
            // choice sets or replaces it.
            if(MapValidation.IsAnalystsApp())
            {
                if(string.IsNullOrEmpty(odbcDriversCombo1.SelectedODBCDriver))
                {
                    connectOptions.ExtraParameters.Remove(Connection.ODBCDriverName);
                }
                else
                {
                    connectOptions.ExtraParameters[Connection.ODBCDriverName] = odbcDriversCombo1.SelectedODBCDriver;
                }
            }
        }

        // Private Methods

        private void cmbDataSources_EditValueChanged(object sender, EventArgs e)
        {
            // Schemas cached for the previous server are dropped, so the list fills again only
            // through the ellipsis button.
            cbxSchema.Properties.Items.Clear();
            _connectMediator.Server = teHost.Text;
            OnChange(new ConnectionPanelEventArgs(_connectMediator));
        }

        private void editCtrlPassword_EditValueChanged(object sender, EventArgs e)
        {
            _connectMediator.Password = editCtrlPassword.Text;
            _passwordModified = true;
            OnChange(new ConnectionPanelEventArgs(_connectMediator));
        }

        /// <summary>
        /// Only the ellipsis button acts, and only after the user agrees to connect. The current
        /// editor values are saved into a copy of the mediator, so the live settings are not
        /// changed. The copy's database is blanked before connecting, and the copy is connected to
        /// list the schema names.
        /// </summary>
        private void cbxSchema_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if(e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                DialogResult cResult =
                    ConfirmationForm.Show(Confirmations.GenericOracleReconnectMessage, 
                                          ConfirmationButtons.YesNo, 
                                          Global.GetString("Toad"),
                                          Global.GetString("Browsing the available schemas requires making a connection.  Would you like to continue?"));
                if(cResult != DialogResult.Yes)
                    return;

                using(new Busy())
                {
                    SybaseConnectMediator tempCM = (SybaseConnectMediator) ConnectMediator.CreateInstance(_connectMediator);
                    SaveChanges(tempCM);
                    tempCM.Notification = false;
                    tempCM.Database = string.Empty;
                    using(Connection c = Provider.Connect(tempCM))
                    {
                        ITrlList trlList = (ITrlList)c.SchemaTrl;
                        TrlCollection trls = trlList.GetTrls();

                        // When the server returns no schemas, the existing items are kept.
                        if(trls.Count > 0)
                        {
                            cbxSchema.Properties.Items.Clear();
                        }
                        foreach(ITrl trl in trls)
                        {
                            cbxSchema.Properties.Items.Add(trl.Name);
                        }
                    }
                }
                if(cbxSchema.Properties.Items.Count > 0)
                    cbxSchema.ShowPopup();
            }
        }

        /// <summary>
        /// Example: DatabaseDefault maps to an empty string, and any other text such as "pubs2"
        /// passes through unchanged. The comparison goes through Global.CompareStrings.
        /// </summary>
        internal static string MediatorDatabase(string schema)
        {
            if(Global.CompareStrings(schema, ConnectMediator.DatabaseDefault))
            {
                return string.Empty;
            }
            return schema;
        }

        private void cbxSchema_EditValueChanged(object sender, EventArgs e)
        {
            _connectMediator.Database = MediatorDatabase(cbxSchema.Text.Trim());
            OnChange(new ConnectionPanelEventArgs(_connectMediator));
        }

        /// <summary>
        /// This handler is shared by many editors and wired up in the designer, so it can fire
        /// before RefreshUI; the null check covers that case. It pushes only the fields below.
        /// Editors such as the text-size spinner just raise OnChange here and reach the mediator
        /// through SaveChanges.
        /// </summary>
        private void fireChangeEvent(object sender, EventArgs e)
        {
            if(_connectMediator != null)
            {
                _connectMediator.Server = teHost.Text;
                int.TryParse(tePort.Text, out int port);
                _connectMediator.Port = port;
                _connectMediator.UserName = editCtrlUser.Text;
                _connectMediator.EnableSSL = ceSSL.Checked;
                _connectMediator.IgnoreErrors = chkIgnoreErrors.Checked? "1": "0";
                // This keeps the certificate path enabled only while SSL is checked.
                beCertPath.Enabled = ceSSL.Checked;
                _connectMediator.KerberosClient = comboBoxKerberosClient.Text;
                _connectMediator.ServerPrincipal = teServerPrincipal.Text;
                _connectMediator.UserPrincipal = teUserPrincipal.Text;
                _connectMediator.Language = txLanguage.Text;

                OnChange(new ConnectionPanelEventArgs(_connectMediator));
            }
        }

        private void odbcDriversCombo1_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChange(new ConnectionPanelEventArgs(_connectMediator));
        }

        private void buttonEdit1_Properties_Click(object sender, EventArgs e)
        {
            // Lets the user pick a single existing file, whose full path becomes the certificate
            // path.
            OpenFileDialog openFileDialog1 = new OpenFileDialog
                                                 {
                                                     Multiselect = false,
                                                     CheckFileExists = true,
                                                     CheckPathExists = true,

                                                 };
            if (openFileDialog1.ShowDialog().Equals(DialogResult.OK))
            {
                beCertPath.Text = openFileDialog1.FileName;
            }
        }

        private void ceSSL_CheckedChanged(object sender, EventArgs e)
        {
            beCertPath.Enabled = ceSSL.Checked;
        }

        /// <summary>
        /// Button 1 edits the interface file and then rebuilds the list. Button 2 imports entries,
        /// creating one saved connection for each selected server.
        /// </summary>
        private void cbeServers_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if(e.Button.Index == 1)
            {
                using (SQLInterfaceFileEditorForm sqlInterfaceFileEditor = new SQLInterfaceFileEditorForm(
                            SqlInterface.FilePath))
                {
                    sqlInterfaceFileEditor.ShowDialog();
                    PopulateInterfaceDropDown();
                }
            }

            if(e.Button.Index == 2)
            {
                using(SQLInterfaceImportForm si = new SQLInterfaceImportForm())
                {
                    if(si.ShowDialog().Equals(DialogResult.OK))
                    {
                        QueryEntry[] newEntries = si.GetSelected();
                        foreach(QueryEntry entry in newEntries)
                        {
                            try
                            {
                                SybaseConnectMediator scm = new SybaseConnectMediator();
                                scm.Name = entry.ServerName;
                                scm.InterfaceServer = entry.ServerName;
                                scm.HostName = entry.Host;
                                // A port that Convert.ToInt32 cannot parse throws. The empty catch
                                // then skips that entry and goes on with the rest.
                                scm.Port = Convert.ToInt32(entry.Port);
                                // The import form's user name and password are applied only when
                                // it reports them as enabled.
                                if(si.UserEnabled)
                                {
                                    scm.UserName = si.Username;
                                    scm.Password = si.Password;
                                }
                                Provider p = Provider.Instance(scm.ProviderType);
                                p.CreateConnection(scm);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any item other than "User Defined" is a QueryEntry. Its host and port are copied into
        /// the locked editors. For example, picking an entry with Host "db1" and Port "5000" fills
        /// those two boxes. Choosing "User Defined" unlocks them again.
        /// </summary>
        private void cbeServers_Properties_SelectedValueChanged(object sender, EventArgs e)
        {
            if(!cbeServers.Text.Equals(Global.GetString("User Defined")))
            {
                QueryEntry entry = (QueryEntry) cbeServers.SelectedItem;
                teHost.Enabled = tePort.Enabled = false;
                teHost.Text = entry.Host;
                tePort.Text = entry.Port;
            }
            else
                teHost.Enabled = tePort.Enabled = true;
        }

        private void repositoryItemCheckEdit1_CheckStateChanged(object sender, EventArgs e)
        {
            OnChange(new ConnectionPanelEventArgs(_connectMediator));
        }

        private void ceEnable_CheckedChanged(object sender, EventArgs e)
        {
            cbMode.Enabled = ceEnable.Checked;
            // Even when the box is unchecked, the mode is parsed from the combo text and stored
            // along with the enabled flag.
            _connectMediator.BulkCopyMethod = (SybaseConnectMediator.BulkCopyMethods)
                               Enum.Parse(typeof(SybaseConnectMediator.BulkCopyMethods),
                                          cbMode.Text);
            _connectMediator.BulkCopyEnabled = ceEnable.Checked;
            OnChange(new ConnectionPanelEventArgs(_connectMediator));
        }

        private void ceEncryPwd_CheckedChanged(object sender, EventArgs e)
        {
            _connectMediator.EnableEncryptionPassword = ceEncryPwd.Checked;
            OnChange(new ConnectionPanelEventArgs(_connectMediator));
        }

        private void ckKerberos_CheckedChanged(object sender, EventArgs e)
        {
            _connectMediator.IsUsingKerberos = ckKerberos.Checked;
            ChangeInputs();

            // When Kerberos is turned off, focus returns to the user box with the caret placed
            // after its text. When it is turned on, the box shows the mediator's TrueUserName.
            if (!ckKerberos.Checked)
            {
                editCtrlUser.Focus();
                editCtrlUser.SelectionStart = editCtrlUser.Text.Length;
            }
            else
            {
                editCtrlUser.Text = _connectMediator.TrueUserName;
            }
            OnChange(new ConnectionPanelEventArgs(_connectMediator));
        }

        /// <summary>
        /// The login, password and encrypt-password fields show only without Kerberos. The Kerberos
        /// client and principal fields show only with it.
        /// </summary>
        private void ChangeInputs()
        {
            lblLogin.Visible = editCtrlUser.Visible = !ckKerberos.Checked;
            lblPassword.Visible = editCtrlPassword.Visible = !ckKerberos.Checked;
            ceEncryPwd.Visible = !ckKerberos.Checked;
            lbKeberosClient.Visible = comboBoxKerberosClient.Visible = ckKerberos.Checked;
            lbServerPrincipal.Visible = teServerPrincipal.Visible = ckKerberos.Checked;
            labelUserPrincipal.Visible = teUserPrincipal.Visible = ckKerberos.Checked;

        }
        #endregion Methods


    }
}

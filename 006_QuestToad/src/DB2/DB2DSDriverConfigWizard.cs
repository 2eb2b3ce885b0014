/*
 * Reads a client's XML data server driver configuration file and turns the entries of its
 * dsncollection or databases section into ConfigFileEntry objects, which callers collect through
 * GetResults. In normal mode, leaving the welcome page records the chosen section, clears the
 * detail labels and fills the combo box from the file. The user then picks one entry, and leaving
 * the select page appends an entry rebuilt from the label texts. In import mode the select page is
 * disabled, and leaving the welcome page replaces the results with every entry of the chosen
 * section. The result list and the lock are static, so all wizard instances share them, and each
 * constructor resets the list.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Controls.Wizard;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Processing;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;
using Application = System.Windows.Forms.Application;
using Cursor = System.Windows.Forms.Cursor;
using DialogResult = System.Windows.Forms.DialogResult;

#endregion

namespace Quest.Toad.DB2
{
    public sealed class DB2DSDriverConfigWizard : BaseDialogForm
    {
        /// <summary>
        /// Held around each call to RefreshConfigEntries made from the event handlers; being
        /// static, it is one lock for every wizard instance.
        /// </summary>
        private static readonly object ConfigFileLock = new object();
        /// <summary>
        /// Static, so all instances share one list: constructing another wizard replaces it, and
        /// GetResults on an earlier instance then returns the newer list.
        /// </summary>
        private static List<ConfigFileEntry> WizardResults;
        /// <summary>
        /// FormClosing copies this into Cancel and then clears it, so a true value blocks only the
        /// next close attempt.
        /// </summary>
        private bool cancelClosing;
        private readonly ClientInfo m_client;
        /// <summary>
        /// Section choice the select page captions were last set for; it starts empty, so the first
        /// pass through the welcome page always sets them.
        /// </summary>
        private string m_LastCfgChoice = string.Empty;
        /// <summary>
        /// When true, results come from the whole chosen section instead of one picked entry.
        /// </summary>
        private readonly bool m_importMode;

        public DB2DSDriverConfigWizard( ClientInfo client, bool importMode )
        {
            InitializeComponent();
            helpTopicProvider.SetHelpTopic( this, @"Connection_Manager\Configure_DSD_Client_Connections.htm" );

            // Editor button 1 is the one ButtonClick treats as the reload button; it gets an image
            // from the global list and a narrow width.
            cbxDatabaseAlias.Properties.ButtonsStyle = BorderStyles.HotFlat;
            cbxDatabaseAlias.Properties.Buttons[ 1 ].Image = Global.ImageList.Images[ 12 ];
            cbxDatabaseAlias.Properties.Buttons[ 1 ].Width = 8;

            m_client = client;
            m_importMode = importMode;

            // Import mode disables the select page, so the welcome page is where results are
            // built.
            if( importMode )
            {
                pageSelect.Enabled = false;
                pageWelcome.PageTitle = @"Welcome to the Configuration File Connection Import Wizard";
                pageWelcome.Description = @"Using this wizard you can create Toad connection profiles from sections of your IBM Data Server Driver configuration file";
            }

            // With no path, the label shows the problem in red; ReadConfigFile will then return
            // null and the combo box stays empty.
            if( string.IsNullOrEmpty( client.ConfigFilePath ) )
            {
                labelCfgPathValue.Text = "No configuration file found for client " + client.Name;
                labelCfgPathValue.ForeColor = Color.Red;
            }
            else
                labelCfgPathValue.Text = client.ConfigFilePath;

            labelAliasValue.Text = string.Empty;
            lblNameValue.Text = string.Empty;
            labelHostValue.Text = string.Empty;
            labelPortValue.Text = string.Empty;
            labelLoginValue.Text = string.Empty;
            labelPasswordValue.Text = string.Empty;
            labelMissingSectionValue.Text = string.Empty;
            labelPasswordUnseenValue.Text = string.Empty;

            // Replaces the shared static list, discarding results any earlier instance collected.
            WizardResults = new List<ConfigFileEntry>();
        }

        /// <summary>
        /// Returns the static list itself, not a copy, so entries added later are visible to a
        /// caller holding it.
        /// </summary>
        public List<ConfigFileEntry> GetResults()
        {
            return WizardResults;
        }

        private void cbxDatabaseAlias_ButtonClick( object sender, ButtonPressedEventArgs e )
        {
            // Only button index 1 reloads the entries; clicks on any other editor button are
            // ignored here.
            if( e.Button.Index == 1 )
                lock( ConfigFileLock )
                {
                    RefreshConfigEntries();
                }
        }

        /// <summary>
        /// Reloads the combo box from the file for the section picked on the welcome page, selects
        /// the first entry, or shows a red message when the section is empty.
        /// </summary>
        private void RefreshConfigEntries()
        {
            // The popup is closed before the items are cleared so it does not stay open over an
            // emptied list.
            cbxDatabaseAlias.ClosePopup();
            cbxDatabaseAlias.Properties.Items.Clear();
            DebugLogging.Debug( @"DB2PROVIDER", @"Refreshing DSD Configuration Entries" );

            // A null document leaves the combo box empty and the missing-section label unchanged,
            // with no message here.
            XmlDocument doc = ReadConfigFile();
            if( doc != null )
            {
                var configEntries = CreateListFromCfg( doc );

                // BeginUpdate batches the AddRange, and the finally block makes sure EndUpdate
                // still runs if AddRange throws.
                cbxDatabaseAlias.Properties.Items.BeginUpdate();
                try
                {
                    cbxDatabaseAlias.Properties.Items.AddRange( configEntries );
                }
                finally
                {
                    cbxDatabaseAlias.Properties.Items.EndUpdate();
                }

                if( cbxDatabaseAlias.Properties.Items.Count != 0 )
                {
                    // EditValueChanged is detached while the first item is selected and its text
                    // set; SelectedIndexChanged stays attached, so setting SelectedIndex still
                    // fills the detail labels with the first entry.
                    cbxDatabaseAlias.EditValueChanged -= new EventHandler( cbxDatabaseAlias_EditValueChanged );
                    cbxDatabaseAlias.SelectedIndex = 0;
                    var entry = cbxDatabaseAlias.SelectedItem as ConfigFileEntry;
                    cbxDatabaseAlias.Text = entry.ToString();
                    cbxDatabaseAlias.EditValueChanged += new EventHandler( cbxDatabaseAlias_EditValueChanged );
                    labelMissingSectionValue.Text = string.Empty;
                }
                else
                {
                    // Empty section: the text is cleared without raising EditValueChanged, and a
                    // message is shown naming the section.
                    cbxDatabaseAlias.EditValueChanged -= new EventHandler( cbxDatabaseAlias_EditValueChanged );
                    cbxDatabaseAlias.Text = string.Empty;
                    cbxDatabaseAlias.EditValueChanged += new EventHandler( cbxDatabaseAlias_EditValueChanged );

                    // Any radio value other than "DSNs" is treated as the databases section.
                    if( radioGroupCfgSection.EditValue.ToString() == @"DSNs" )
                        labelMissingSectionValue.Text = @" No dsncollection entries found";
                    else
                        labelMissingSectionValue.Text = @" No databases entries found";

                    labelMissingSectionValue.ForeColor = Color.Red;
                }

                cbxDatabaseAlias.Show();
            }
        }

        /// <summary>
        /// Walks only the root's direct children, picks the elements whose decoded name equals the
        /// section enum's name, and makes one entry from each non-comment child. For example,
        /// &lt;dsncollection&gt;&lt;dsn alias="A" name="DB1" host="h1"
        /// port="1234"/&gt;&lt;/dsncollection&gt; yields an entry with alias A, name DB1, host h1
        /// and port 1234.
        /// </summary>
        private List<ConfigFileEntry> CreateListFromCfg( XmlDocument doc )
        {
            var configEntries = new List<ConfigFileEntry>();

            ConfigSectionType cfgSecType;
            if( radioGroupCfgSection.EditValue.ToString() == @"DSNs" )
                cfgSecType = ConfigSectionType.dsncollection;
            else
                cfgSecType = ConfigSectionType.databases;

            foreach( XmlNode node in doc.DocumentElement.ChildNodes )
            {
                if( node is XmlElement element )
                {
                    // DecodeName turns escaped sequences such as _x002D_ back into characters; the
                    // comparison with the enum name is exact and case-sensitive.
                    string elementName = XmlConvert.DecodeName( element.Name );
                    if( elementName == cfgSecType.ToString() )
                    {
                        foreach( XmlNode anode in element.ChildNodes )
                        {
                            // Comment nodes are skipped so that they do not become entries.
                            if( anode.Name == @"#comment" )
                                continue;

                            string alias, name, host, port;
                            // A missing name, alias, host or port attribute becomes an empty
                            // string rather than null.
                            var attr = anode.Attributes[ @"name" ];
                            if( attr != null )
                                name = attr.Value;
                            else
                                name = string.Empty;

                            // Alias is read only in the dsncollection section; database entries
                            // always get an empty alias.
                            if( cfgSecType == ConfigSectionType.dsncollection )
                            {
                                attr = anode.Attributes[ @"alias" ];
                                if( attr != null )
                                    alias = attr.Value;
                                else
                                    alias = string.Empty;
                            }
                            else
                                alias = string.Empty;

                            attr = anode.Attributes[ @"host" ];
                            if( attr != null )
                                host = attr.Value;
                            else
                                host = string.Empty;

                            attr = anode.Attributes[ @"port" ];
                            if( attr != null )
                                port = attr.Value;
                            else
                                port = string.Empty;

                            string uid = String.Empty, pwd = String.Empty;

                            if( anode.Name == @"database" )
                            {
                                foreach( XmlNode child in anode.ChildNodes )
                                {
                                    if( child.Name == @"parameter" )
                                    {
                                        if( child.Attributes[ 0 ].Value == @"UserID" )
                                            uid = child.Attributes[ 1 ].Value;
                                        if( child.Attributes[ 0 ].Value == @"Password" )
                                            pwd = child.Attributes[ 1 ].Value;
                                    }
                                }
                            }

                            // DSN entries use the four-value constructor (alias, name, host,
                            // port); database entries use the five-value one (name, host, port,
                            // uid, pwd).
                            if( cfgSecType == ConfigSectionType.dsncollection )
                                configEntries.Add( new ConfigFileEntry( alias, name, host, port ) );
                            else
                                configEntries.Add( new ConfigFileEntry( name, host, port, uid, pwd ) );
                        }
                    }
                }
            }

            // Sorted with ConfigFileEntry's default comparison, so the combo box order and the
            // import order follow it, not the file order.
            configEntries.Sort();
            return configEntries;
        }

        /// <summary>
        /// Returns null when the client has no configuration path or the file does not exist;
        /// errors raised while loading are shown to the user in a confirmation dialog.
        /// </summary>
        private XmlDocument ReadConfigFile()
        {
            var cfgFilepath = m_client.ConfigFilePath;
            if( string.IsNullOrEmpty( cfgFilepath ) )
            {
                DebugLogging.Debug( @"DB2PROVIDER", @"RefreshConfigEntries = NO DSD CONFIGURATION PATH FOUND" );
                return null;
            }

            XmlDocument xmlCfgDoc = null;

            DebugLogging.Debug( @"DB2PROVIDER", @"Refreshing Configuration Lists" );
            try
            {
                using( new Busy() )
                {
                    if( File.Exists( cfgFilepath ) )
                    {
                        xmlCfgDoc = new XmlDocument();
                        // A null resolver keeps Load from fetching external resources, such as
                        // DTDs, that the file refers to.
                        xmlCfgDoc.XmlResolver = null;
                        xmlCfgDoc.Load( cfgFilepath );
                    }
                }
            }
            catch( Exception ex )
            {
                // A FileNotFoundException gets a message that depends on the file name it reports;
                // any other exception, such as malformed XML, gets a generic message naming the
                // active DB2 interface.
                if( ex is FileNotFoundException fnEx )
                {
                    if( fnEx.FileName == @"db2dsdriver.cfg" )
                        ConfirmationForm.Show( Global.GetString( "Error reading db2dsdriver.cfg file.  make sure you have privileges to Data Server Driver data files. The DB2 Driver version installed is {0}. Msg = {1}",
                            DB2Utils.GetClientVersion(), fnEx.Message ) );
                    else
                        ConfirmationForm.Show( Global.GetString( "Error reading config file.  The DB2 Driver version installed is {0}. Msg = {1}",
                            DB2Utils.GetClientVersion(), fnEx.Message ) );
                }
                else
                    ConfirmationForm.Show( Global.GetString( "Unexpected error reading db2dsdriver.cfg.  Client {0}  Msg = {1}",
                        DB2Utils.ActiveDB2Interface.Name, ex.Message ) );
            }

            return xmlCfgDoc;
        }

        private void cbxDatabaseAlias_QueryPopUp( object sender, System.ComponentModel.CancelEventArgs e )
        {
        }

        /// <summary>
        /// Fills the detail labels from the selected entry, then rewrites the text with the handler
        /// detached so that setting Text does not re-enter this method.
        /// </summary>
        private void cbxDatabaseAlias_EditValueChanged( object sender, EventArgs e )
        {
            var entry = cbxDatabaseAlias.SelectedItem as ConfigFileEntry;
            if( entry != null )
            {
                labelAliasValue.Text = entry.Alias;
                lblNameValue.Text = entry.Name;
                labelHostValue.Text = entry.Host;
                labelPortValue.Text = entry.Port;
                labelLoginValue.Text = entry.UserId;
                labelPasswordValue.Text = entry.Password;
                labelPasswordUnseenValue.Text = entry.PasswordUnhashed;

                cbxDatabaseAlias.EditValueChanged -= new EventHandler( cbxDatabaseAlias_EditValueChanged );
                cbxDatabaseAlias.Text = entry.ToString();
                cbxDatabaseAlias.EditValueChanged += new EventHandler( cbxDatabaseAlias_EditValueChanged );
            }
        }

        /// <summary>
        /// Fills the same labels as EditValueChanged but leaves the text alone; this is the handler
        /// that runs when RefreshConfigEntries sets SelectedIndex.
        /// </summary>
        private void cbxDatabaseAlias_SelectedIndexChanged( object sender, EventArgs e )
        {
            var entry = cbxDatabaseAlias.SelectedItem as ConfigFileEntry;
            if( entry != null )
            {
                labelAliasValue.Text = entry.Alias;
                lblNameValue.Text = entry.Name;
                labelHostValue.Text = entry.Host;
                labelPortValue.Text = entry.Port;
                labelLoginValue.Text = entry.UserId;
                labelPasswordValue.Text = entry.Password;
                labelPasswordUnseenValue.Text = entry.PasswordUnhashed;
            }
        }

        /// <summary>
        /// Cancel takes the flag's current value, and the flag is then reset so later closes go
        /// through.
        /// </summary>
        private void DB2DSDriverConfigWizard_FormClosing( object sender, FormClosingEventArgs e )
        {
            e.Cancel = cancelClosing;
            cancelClosing = false;
        }

        /// <summary>
        /// Bound to ShowHelp on both wizard pages.
        /// </summary>
        private void ShowHelp( object sender, EventArgs e )
        {
            Toad.Help.HelpSystem.ShowTopic( @"Connection_Manager\Configure_DB2_Client_Connections.htm" );
        }

        /// <summary>
        /// Runs when the user leaves the welcome page with Next. In import mode it replaces the
        /// results with every entry of the chosen section, or with an empty list if the file cannot
        /// be read. Otherwise it prepares the select page.
        /// </summary>
        private void pageWelcome_CloseFromNext( object sender, PageEventArgs e )
        {
            if( m_importMode )
            {
                var doc = ReadConfigFile();
                WizardResults = doc != null ? CreateListFromCfg( doc ) : new List<ConfigFileEntry>();
            }
            else
            {
                // Captions change only when the section choice differs from the last one; DSNs
                // show the alias row, and databases hide it.
                if( radioGroupCfgSection.EditValue.ToString() != m_LastCfgChoice )
                {
                    m_LastCfgChoice = radioGroupCfgSection.EditValue.ToString();
                    if( m_LastCfgChoice == @"DSNs" )
                    {
                        lblProfileName.Text = @"DSN alias:";
                        labelAlias.Visible = true;
                    }
                    else
                    {
                        lblProfileName.Text = @"Database name:";
                        labelAlias.Visible = false;
                    }
                }

                // Labels are cleared before the reload so values from the other section do not
                // remain when the new section has no entries.
                labelAliasValue.Text = string.Empty;
                lblNameValue.Text = string.Empty;
                labelHostValue.Text = string.Empty;
                labelPortValue.Text = string.Empty;
                labelLoginValue.Text = string.Empty;
                labelPasswordValue.Text = string.Empty;
                labelMissingSectionValue.Text = string.Empty;
                labelPasswordUnseenValue.Text = string.Empty;

                lock( ConfigFileLock )
                {
                    RefreshConfigEntries();
                }
            }
        }

        /// <summary>
        /// Builds the result from the label texts, not from the selected item, so it records
        /// whatever the labels show (empty strings if nothing was selected). Each pass through Next
        /// appends another entry. For databases, the password comes from the PasswordUnhashed
        /// label, not from the Password label.
        /// </summary>
        private void pageSelect_CloseFromNext( object sender, PageEventArgs e )
        {
            if( radioGroupCfgSection.EditValue.ToString() == @"DSNs" )
                WizardResults.Add( new ConfigFileEntry( labelAliasValue.Text, lblNameValue.Text, labelHostValue.Text, labelPortValue.Text ) );
            else
                WizardResults.Add( new ConfigFileEntry( lblNameValue.Text, labelHostValue.Text, labelPortValue.Text, labelLoginValue.Text, labelPasswordUnseenValue.Text ) );
        }

        #region Clean up any resources being used.

        /// <summary>
        /// Disposes the designer's component container, then the base form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2DSDriverConfigWizard));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pageSelect = new Quest.Toad.Controls.Wizard.WizardPage();
            this.labelMissingSectionValue = new DevExpress.XtraEditors.LabelControl();
            this.gbxConnInfo = new DevExpress.XtraEditors.GroupControl();
            this.labelPasswordUnseenValue = new DevExpress.XtraEditors.LabelControl();
            this.labelLogin = new DevExpress.XtraEditors.LabelControl();
            this.labelPasswordValue = new DevExpress.XtraEditors.LabelControl();
            this.labelPassword = new DevExpress.XtraEditors.LabelControl();
            this.labelLoginValue = new DevExpress.XtraEditors.LabelControl();
            this.labelHost = new DevExpress.XtraEditors.LabelControl();
            this.labelPortValue = new DevExpress.XtraEditors.LabelControl();
            this.labelPort = new DevExpress.XtraEditors.LabelControl();
            this.labelHostValue = new DevExpress.XtraEditors.LabelControl();
            this.labelAlias = new DevExpress.XtraEditors.LabelControl();
            this.lblNameValue = new DevExpress.XtraEditors.LabelControl();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.labelAliasValue = new DevExpress.XtraEditors.LabelControl();
            this.cbxDatabaseAlias = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblProfileName = new System.Windows.Forms.Label();
            this.pageWelcome = new Quest.Toad.Controls.Wizard.WizardPage();
            this.cgConfigSections = new DevExpress.XtraEditors.GroupControl();
            this.labelCfgPathValue = new DevExpress.XtraEditors.LabelControl();
            this.labelCfgPath = new System.Windows.Forms.Label();
            this.radioGroupCfgSection = new DevExpress.XtraEditors.RadioGroup();
            this.wizard = new Quest.Toad.Controls.Wizard.Wizard();
            this.dcsCatalogEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.databaseCatalogEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.nodeCatalogEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.pageSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxConnInfo)).BeginInit();
            this.gbxConnInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDatabaseAlias.Properties)).BeginInit();
            this.pageWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cgConfigSections)).BeginInit();
            this.cgConfigSections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupCfgSection.Properties)).BeginInit();
            this.wizard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dcsCatalogEntryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseCatalogEntryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodeCatalogEntryBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // pageSelect
            // 
            this.pageSelect.Controls.Add(this.labelMissingSectionValue);
            this.pageSelect.Controls.Add(this.gbxConnInfo);
            this.pageSelect.Controls.Add(this.cbxDatabaseAlias);
            this.pageSelect.Controls.Add(this.lblProfileName);
            resources.ApplyResources(this.pageSelect, "pageSelect");
            this.helpTopicProvider.SetHelpFile(this.pageSelect, "");
            this.helpTopicProvider.SetHelpTopic(this.pageSelect, "");
            this.pageSelect.Name = "pageSelect";
            this.pageSelect.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageSelect_CloseFromNext);
            this.pageSelect.ShowHelp += new System.EventHandler(this.ShowHelp);
            // 
            // labelMissingSectionValue
            // 
            this.helpTopicProvider.SetHelpFile(this.labelMissingSectionValue, "");
            this.helpTopicProvider.SetHelpTopic(this.labelMissingSectionValue, "");
            resources.ApplyResources(this.labelMissingSectionValue, "labelMissingSectionValue");
            this.labelMissingSectionValue.Name = "labelMissingSectionValue";
            // 
            // gbxConnInfo
            // 
            resources.ApplyResources(this.gbxConnInfo, "gbxConnInfo");
            this.gbxConnInfo.Controls.Add(this.labelPasswordUnseenValue);
            this.gbxConnInfo.Controls.Add(this.labelLogin);
            this.gbxConnInfo.Controls.Add(this.labelPasswordValue);
            this.gbxConnInfo.Controls.Add(this.labelPassword);
            this.gbxConnInfo.Controls.Add(this.labelLoginValue);
            this.gbxConnInfo.Controls.Add(this.labelHost);
            this.gbxConnInfo.Controls.Add(this.labelPortValue);
            this.gbxConnInfo.Controls.Add(this.labelPort);
            this.gbxConnInfo.Controls.Add(this.labelHostValue);
            this.gbxConnInfo.Controls.Add(this.labelAlias);
            this.gbxConnInfo.Controls.Add(this.lblNameValue);
            this.gbxConnInfo.Controls.Add(this.lblName);
            this.gbxConnInfo.Controls.Add(this.labelAliasValue);
            this.helpTopicProvider.SetHelpFile(this.gbxConnInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.gbxConnInfo, "");
            this.gbxConnInfo.Name = "gbxConnInfo";
            this.gbxConnInfo.ToolTipController = this.toolTip;
            // 
            // labelPasswordUnseenValue
            // 
            this.helpTopicProvider.SetHelpFile(this.labelPasswordUnseenValue, "");
            this.helpTopicProvider.SetHelpTopic(this.labelPasswordUnseenValue, "");
            resources.ApplyResources(this.labelPasswordUnseenValue, "labelPasswordUnseenValue");
            this.labelPasswordUnseenValue.Name = "labelPasswordUnseenValue";
            // 
            // labelLogin
            // 
            this.helpTopicProvider.SetHelpFile(this.labelLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.labelLogin, "");
            resources.ApplyResources(this.labelLogin, "labelLogin");
            this.labelLogin.Name = "labelLogin";
            // 
            // labelPasswordValue
            // 
            this.helpTopicProvider.SetHelpFile(this.labelPasswordValue, "");
            this.helpTopicProvider.SetHelpTopic(this.labelPasswordValue, "");
            resources.ApplyResources(this.labelPasswordValue, "labelPasswordValue");
            this.labelPasswordValue.Name = "labelPasswordValue";
            // 
            // labelPassword
            // 
            this.helpTopicProvider.SetHelpFile(this.labelPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.labelPassword, "");
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // labelLoginValue
            // 
            this.helpTopicProvider.SetHelpFile(this.labelLoginValue, "");
            this.helpTopicProvider.SetHelpTopic(this.labelLoginValue, "");
            resources.ApplyResources(this.labelLoginValue, "labelLoginValue");
            this.labelLoginValue.Name = "labelLoginValue";
            // 
            // labelHost
            // 
            this.helpTopicProvider.SetHelpFile(this.labelHost, "");
            this.helpTopicProvider.SetHelpTopic(this.labelHost, "");
            resources.ApplyResources(this.labelHost, "labelHost");
            this.labelHost.Name = "labelHost";
            // 
            // labelPortValue
            // 
            this.helpTopicProvider.SetHelpFile(this.labelPortValue, "");
            this.helpTopicProvider.SetHelpTopic(this.labelPortValue, "");
            resources.ApplyResources(this.labelPortValue, "labelPortValue");
            this.labelPortValue.Name = "labelPortValue";
            // 
            // labelPort
            // 
            this.helpTopicProvider.SetHelpFile(this.labelPort, "");
            this.helpTopicProvider.SetHelpTopic(this.labelPort, "");
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            // 
            // labelHostValue
            // 
            this.helpTopicProvider.SetHelpFile(this.labelHostValue, "");
            this.helpTopicProvider.SetHelpTopic(this.labelHostValue, "");
            resources.ApplyResources(this.labelHostValue, "labelHostValue");
            this.labelHostValue.Name = "labelHostValue";
            // 
            // labelAlias
            // 
            this.helpTopicProvider.SetHelpFile(this.labelAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.labelAlias, "");
            resources.ApplyResources(this.labelAlias, "labelAlias");
            this.labelAlias.Name = "labelAlias";
            // 
            // lblNameValue
            // 
            this.helpTopicProvider.SetHelpFile(this.lblNameValue, "");
            this.helpTopicProvider.SetHelpTopic(this.lblNameValue, "");
            resources.ApplyResources(this.lblNameValue, "lblNameValue");
            this.lblNameValue.Name = "lblNameValue";
            // 
            // lblName
            // 
            this.helpTopicProvider.SetHelpFile(this.lblName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblName, "");
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // labelAliasValue
            // 
            this.helpTopicProvider.SetHelpFile(this.labelAliasValue, "");
            this.helpTopicProvider.SetHelpTopic(this.labelAliasValue, "");
            resources.ApplyResources(this.labelAliasValue, "labelAliasValue");
            this.labelAliasValue.Name = "labelAliasValue";
            // 
            // cbxDatabaseAlias
            // 
            resources.ApplyResources(this.cbxDatabaseAlias, "cbxDatabaseAlias");
            this.helpTopicProvider.SetHelpFile(this.cbxDatabaseAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxDatabaseAlias, "");
            this.cbxDatabaseAlias.Name = "cbxDatabaseAlias";
            this.cbxDatabaseAlias.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons1"))), resources.GetString("cbxDatabaseAlias.Properties.Buttons2"), ((int)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons3"))), ((bool)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons4"))), ((bool)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons5"))), ((bool)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons6"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons7"))), ((System.Drawing.Image)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons8"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("cbxDatabaseAlias.Properties.Buttons9"), resources.GetObject("cbxDatabaseAlias.Properties.Buttons10"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons11"))), ((bool)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons12"))))});
            this.cbxDatabaseAlias.Properties.DropDownRows = 12;
            this.cbxDatabaseAlias.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbxDatabaseAlias.SelectedIndexChanged += new System.EventHandler(this.cbxDatabaseAlias_SelectedIndexChanged);
            this.cbxDatabaseAlias.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.cbxDatabaseAlias_QueryPopUp);
            this.cbxDatabaseAlias.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbxDatabaseAlias_ButtonClick);
            this.cbxDatabaseAlias.EditValueChanged += new System.EventHandler(this.cbxDatabaseAlias_EditValueChanged);
            // 
            // lblProfileName
            // 
            resources.ApplyResources(this.lblProfileName, "lblProfileName");
            this.helpTopicProvider.SetHelpFile(this.lblProfileName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblProfileName, "");
            this.lblProfileName.Name = "lblProfileName";
            // 
            // pageWelcome
            // 
            this.pageWelcome.Controls.Add(this.cgConfigSections);
            resources.ApplyResources(this.pageWelcome, "pageWelcome");
            this.helpTopicProvider.SetHelpFile(this.pageWelcome, "");
            this.helpTopicProvider.SetHelpTopic(this.pageWelcome, "");
            this.pageWelcome.Name = "pageWelcome";
            this.pageWelcome.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageWelcome_CloseFromNext);
            this.pageWelcome.ShowHelp += new System.EventHandler(this.ShowHelp);
            // 
            // cgConfigSections
            // 
            resources.ApplyResources(this.cgConfigSections, "cgConfigSections");
            this.cgConfigSections.Controls.Add(this.labelCfgPathValue);
            this.cgConfigSections.Controls.Add(this.labelCfgPath);
            this.cgConfigSections.Controls.Add(this.radioGroupCfgSection);
            this.helpTopicProvider.SetHelpFile(this.cgConfigSections, "");
            this.helpTopicProvider.SetHelpTopic(this.cgConfigSections, "");
            this.cgConfigSections.Name = "cgConfigSections";
            this.cgConfigSections.ToolTipController = this.toolTip;
            // 
            // labelCfgPathValue
            // 
            this.helpTopicProvider.SetHelpFile(this.labelCfgPathValue, "");
            this.helpTopicProvider.SetHelpTopic(this.labelCfgPathValue, "");
            resources.ApplyResources(this.labelCfgPathValue, "labelCfgPathValue");
            this.labelCfgPathValue.Name = "labelCfgPathValue";
            // 
            // labelCfgPath
            // 
            resources.ApplyResources(this.labelCfgPath, "labelCfgPath");
            this.helpTopicProvider.SetHelpFile(this.labelCfgPath, "");
            this.helpTopicProvider.SetHelpTopic(this.labelCfgPath, "");
            this.labelCfgPath.Name = "labelCfgPath";
            // 
            // radioGroupCfgSection
            // 
            resources.ApplyResources(this.radioGroupCfgSection, "radioGroupCfgSection");
            this.helpTopicProvider.SetHelpFile(this.radioGroupCfgSection, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroupCfgSection, "");
            this.radioGroupCfgSection.Name = "radioGroupCfgSection";
            this.radioGroupCfgSection.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioGroupCfgSection.Properties.Items"), resources.GetString("radioGroupCfgSection.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioGroupCfgSection.Properties.Items2"), resources.GetString("radioGroupCfgSection.Properties.Items3"))});
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.pageWelcome);
            this.wizard.Controls.Add(this.pageSelect);
            resources.ApplyResources(this.wizard, "wizard");
            this.helpTopicProvider.SetHelpFile(this.wizard, "");
            this.helpTopicProvider.SetHelpTopic(this.wizard, "Connection_Manager\\Configure_DB2_Client_Connections.htm");
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new Quest.Toad.Controls.Wizard.WizardPage[] {
            this.pageWelcome,
            this.pageSelect});
            // 
            // DCSCatalogEntryBindingSource
            // 
            this.dcsCatalogEntryBindingSource.DataSource = typeof(Quest.Toad.DB2.DcsCatalogEntry);
            // 
            // DatabaseCatalogEntryBindingSource
            // 
            this.databaseCatalogEntryBindingSource.DataSource = typeof(Quest.Toad.DB2.DatabaseCatalogEntry);
            // 
            // NodeCatalogEntryBindingSource
            // 
            this.nodeCatalogEntryBindingSource.DataSource = typeof(Quest.Toad.DB2.NodeCatalogEntry);
            // 
            // DB2DSDriverConfigWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DB2DSDriverConfigWizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DB2DSDriverConfigWizard_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.pageSelect.ResumeLayout(false);
            this.pageSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxConnInfo)).EndInit();
            this.gbxConnInfo.ResumeLayout(false);
            this.gbxConnInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDatabaseAlias.Properties)).EndInit();
            this.pageWelcome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cgConfigSections)).EndInit();
            this.cgConfigSections.ResumeLayout(false);
            this.cgConfigSections.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupCfgSection.Properties)).EndInit();
            this.wizard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dcsCatalogEntryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseCatalogEntryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodeCatalogEntryBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.BindingSource nodeCatalogEntryBindingSource;
        private System.Windows.Forms.BindingSource databaseCatalogEntryBindingSource;
        private System.Windows.Forms.BindingSource dcsCatalogEntryBindingSource;
        private System.ComponentModel.IContainer components;
        private Toad.Controls.Wizard.Wizard wizard;
        private Toad.Controls.Wizard.WizardPage pageSelect;
        private System.Windows.Forms.Label lblProfileName;
        /// <summary>
        /// Holds ConfigFileEntry items; its text is set to the selected entry's ToString().
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbxDatabaseAlias;
        private DevExpress.XtraEditors.GroupControl gbxConnInfo;
        private DevExpress.XtraEditors.LabelControl lblName;
        /// <summary>
        /// The alias, name, host, port and login value labels double as the source of the entry
        /// added when the select page is left.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelAliasValue;
        private DevExpress.XtraEditors.LabelControl labelAlias;
        private DevExpress.XtraEditors.LabelControl lblNameValue;
        private DevExpress.XtraEditors.LabelControl labelHost;
        private DevExpress.XtraEditors.LabelControl labelPortValue;
        private DevExpress.XtraEditors.LabelControl labelPort;
        private DevExpress.XtraEditors.LabelControl labelHostValue;
        private Toad.Controls.Wizard.WizardPage pageWelcome;
        private DevExpress.XtraEditors.GroupControl cgConfigSections;
        private DevExpress.XtraEditors.LabelControl labelCfgPathValue;
        private System.Windows.Forms.Label labelCfgPath;
        private DevExpress.XtraEditors.RadioGroup radioGroupCfgSection;
        private DevExpress.XtraEditors.LabelControl labelLogin;
        /// <summary>
        /// Shows entry.Password; the result built on the select page does not read it.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelPasswordValue;
        private DevExpress.XtraEditors.LabelControl labelPassword;
        private DevExpress.XtraEditors.LabelControl labelLoginValue;
        private DevExpress.XtraEditors.LabelControl labelMissingSectionValue;
        /// <summary>
        /// Shows entry.PasswordUnhashed, which is the password passed into database results.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelPasswordUnseenValue;

        #endregion
    }
}

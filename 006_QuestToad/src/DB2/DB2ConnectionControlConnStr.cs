/*
 * Provides a DB2 connection panel where the user types a free-form connection string, plus static
 * helpers that rebuild or extend the DB2 branch of the connection tree. Each panel keeps its own
 * mediator but also overwrites a static one shared by all instances, which the static
 * configuration wizard writes into. Edits in the memo editor are flattened to one line and stored
 * on the mediator as a custom connection string, and RefreshUI does the reverse when showing a
 * stored string. DoBuildQCTree regroups existing DB2 connections under host and instance folders,
 * and ImportDB2Connections adds connections from wizard entries whose database name is not yet
 * present.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Grouping;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Services;
using Quest.Toad.TreeList;
using Quest.Toad.Util;

namespace Quest.Toad.DB2
{
    [ComVisible(false)]
    public sealed class DB2ConnectionControlConnStr : BaseConnectionPropertiesPanel
    {
        /// <summary>
        /// Set once the Layout handler finds a DatabaseBrowserForm among the ancestors; this
        /// private field is never reset to false in this class, so it stays set for the panel's
        /// lifetime.
        /// </summary>
        private bool readOnly = false;
        private ConnectionFormStyle displayStyle;
        /// <summary>
        /// Mediator of this panel instance; the edit handler writes to it rather than to the static
        /// connectMediator, which another panel may have replaced.
        /// </summary>
        private DB2ConnectMediator panelMediator = null;
        /// <summary>
        /// Sample text shown on load and on restore, one key=value pair per line for the memo
        /// editor; the edit handler removes the line breaks before storing it.
        /// </summary>
        private const string DEFAULT_CONN_STR_TEMPLATE = "Database=myDatabase;\r\nServer=myAddress:50000;\r\nCurrentSchema=MySchema;\r\nUID=myUsername;\r\nPWD=myPassword;\r\nPooling=False;\r\nConnect Timeout=15;";

        static private readonly object DB2CatalogLock = new object();
        /// <summary>
        /// Shared by every instance and replaced by InitUI and by each RefreshUI that passes the
        /// installation check, so it points at the mediator of the panel initialized or refreshed
        /// last; runConfigurationWizard writes its results here.
        /// </summary>
        static private DB2ConnectMediator connectMediator = null;

        /// <summary>
        /// Holds every live panel: the constructor adds it and Dispose(true) removes it.
        /// </summary>
        static readonly List<DB2ConnectionControlConnStr> DB2ConnectionControlList = new List<DB2ConnectionControlConnStr>();

        private SimpleButton btnRestoreDefault;
        private PanelControl panelControl1;
        private LabelControl lblValidate;
        private TableLayoutPanel tableLayoutPanel1;
        private MemoEdit editorConnectionString;
        
        /// <summary>
        /// Runs DB2Provider.Initialize once per process, before the first panel is built or any
        /// static member of this class is used.
        /// </summary>
        static DB2ConnectionControlConnStr()
        {
            DB2Provider.Initialize();
        }
        
        public DB2ConnectionControlConnStr()
        {
            InitializeComponent();
            DB2ConnectionControlList.Add(this);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && DB2ConnectionControlList.Contains(this))
                DB2ConnectionControlList.Remove(this);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both mediator fields are set before RefreshUI reads them; with the data server driver
        /// package, Database is cleared after RefreshUI, undoing the HostNameDefault fallback
        /// RefreshUILocal may have applied, and OnChange then reports the final state.
        /// </summary>
        public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            this.displayStyle = displayStyle;
            connectMediator = connectOptions as DB2ConnectMediator;
            panelMediator = connectMediator;
            RefreshUI(connectMediator);
            if ((DB2Utils.ActiveDB2Interface != null) && (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage))
            {
                connectMediator.Database = String.Empty;
                connectMediator.DB2ConnectionType = DB2InstallationType.DataServerDriverPackage;
            }
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        public override void RefreshUI(ConnectMediator connectOptions)
        {
            if (DB2Utils.DB2InstallationOK())
                RefreshUILocal(connectOptions);
        }

        private void RefreshUILocal(ConnectMediator connectOptions)
        {
            if (!DB2Utils.DB2InstallationOK())
                return;

            connectMediator = connectOptions as DB2ConnectMediator;
            panelMediator = connectMediator;

            if ((DB2Utils.ActiveDB2Interface != null) && (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage))
                connectMediator.DB2ConnectionType = DB2InstallationType.DataServerDriverPackage;

            if ((connectMediator.Database == null) || (connectMediator.Database.Length == 0))
                connectMediator.Database = connectMediator.HostNameDefault;
            
            // Puts a line break after each semicolon for display, the inverse of the stripping in
            // the edit handler: "Database=x;Server=h:50000;" becomes
            // "Database=x;\r\nServer=h:50000;\r\n". Assigning Text can fire the buffered edit
            // handler, which stores the flattened string again and marks the method as custom.
            if (!String.IsNullOrEmpty(connectMediator.CustomConnectionString))
                editorConnectionString.Text = System.Text.RegularExpressions.Regex.Replace(connectMediator.CustomConnectionString, ";", ";\r\n");

        }

        public override void SaveChanges(ConnectMediator connectOptions)
        {
            if (DB2Utils.DB2InstallationOK())
                SaveChangesLocal(connectOptions);
        }

        private void SaveChangesLocal(ConnectMediator connectOptions)
        {
            DB2ConnectMediator cm = connectOptions as DB2ConnectMediator;
        }

        private void DB2ConnectionControl_Load(object sender, EventArgs e)
        {
            //avoid validating on each load of very custom connection string dialog
            editorConnectionString.EditValueChanged -= editorConnectionString_EditValueChanged;
            // The template replaces any text already present, and with the handler detached it is
            // neither copied to the mediator nor marked as custom.
            editorConnectionString.Text = DEFAULT_CONN_STR_TEMPLATE;
            editorConnectionString.EditValueChanged += editorConnectionString_EditValueChanged;
        }

        /// <summary>
        /// Walks up from the direct parent, remembering the nearest ConnectionPropertiesControl; if
        /// any ancestor is a DatabaseBrowserForm the panel counts as read-only and each
        /// bottom-docked PanelControl directly inside that properties control is disabled. The walk
        /// stops at the browser form, so a ConnectionPropertiesControl above it is never found.
        /// </summary>
        private void DB2ConnectionControl_Layout(object sender, LayoutEventArgs e)
        {
            ConnectionPropertiesControl propCtrl = null;

            for (Control parent = Parent; parent != null; parent = parent.Parent)
            {
                DatabaseBrowserForm browserForm = parent as DatabaseBrowserForm;
                if (propCtrl == null)
                    propCtrl = parent as ConnectionPropertiesControl;
                if (browserForm != null)
                {
                    readOnly = true; break;
                }
            }

            if (readOnly && propCtrl != null)
            {
                foreach (Control childCtrl in propCtrl.Controls)
                {
                    if (childCtrl is PanelControl && childCtrl.Dock == DockStyle.Bottom)
                    {
                        childCtrl.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the wizard modally and, on OK with at least one entry, copies only the first entry
        /// into the static connectMediator: Database gets its Name, HostName gets "Host:Port" (host
        /// "db1" and port 50000 give "db1:50000") only for a databases section, UserName is always
        /// set, and Password only when the unhashed value is not blank, so a blank one keeps the
        /// current password.
        /// </summary>
        private static void runConfigurationWizard(ClientInfo defaultClient)
        {
            DB2DSDriverConfigWizard wizard = new DB2DSDriverConfigWizard(defaultClient, false);
            wizard.ShowDialog();

            if (wizard.DialogResult == DialogResult.OK)
            {
                List<ConfigFileEntry> cfgFileEntries = wizard.GetResults();
                if ((cfgFileEntries != null) && (cfgFileEntries.Count >= 1))
                {
                    connectMediator.Database = cfgFileEntries[0].Name;

                    if (cfgFileEntries[0].SectionType == ConfigSectionType.databases)
                        connectMediator.HostName = cfgFileEntries[0].Host + ":" + cfgFileEntries[0].Port;

                    connectMediator.UserName = cfgFileEntries[0].UserId;

                    if (!String.IsNullOrWhiteSpace(cfgFileEntries[0].PasswordUnhashed))
                        connectMediator.Password = cfgFileEntries[0].PasswordUnhashed;
                }
            }
        }

        /// <summary>
        /// Same wizard with its second argument true; returns the entries only on OK with a
        /// non-empty list, otherwise null, so callers test for null.
        /// </summary>
        private static List<ConfigFileEntry> runImportWizard(ClientInfo defaultClient)
        {
            DB2DSDriverConfigWizard wizard = new DB2DSDriverConfigWizard(defaultClient, true);
            wizard.ShowDialog();

            if (wizard.DialogResult == DialogResult.OK)
            {
                List<ConfigFileEntry> cfgFileEntries = wizard.GetResults();
                if ((cfgFileEntries != null) && (cfgFileEntries.Count >= 1))
                    return cfgFileEntries;
            }
            return null;
        }

        /// <summary>
        /// Fires once typing pauses for 200 ms, since InitializeComponent sets the editor to
        /// buffered mode. Any edit switches the mediator to the custom connection string method,
        /// and the validation label follows InvalidConfiguration only after the new string is
        /// stored.
        /// </summary>
        private void editorConnectionString_EditValueChanged(object sender, EventArgs e)
        {
            panelMediator.DB2ConnectionMethod = DB2ConnectionMethod.CustomDefinedConnString;
            //strip tabs/newlines/carriage returns that copy/pasted connection strings may contain
            panelMediator.CustomConnectionString = System.Text.RegularExpressions.Regex.Replace(editorConnectionString.Text, @"\t|\n|\r", "").Trim();
            lblValidate.Visible = panelMediator.InvalidConfiguration;
            OnChange(new ConnectionPanelEventArgs(panelMediator));
        }

        private void btnRestoreDefault_Click(object sender, EventArgs e)
        {
            // Assigning Text fires the edit handler, so unlike on load the template is stored on
            // the mediator as the custom string.
            editorConnectionString.Text = DEFAULT_CONN_STR_TEMPLATE;
        }

        /// <summary>
        /// Maps a numeric operating system code to a short platform label, several codes sharing
        /// one label: 26 gives "LINUX" and 31 gives "HP/UX"; any code not listed returns an empty
        /// string.
        /// </summary>
        static public string xlateOSType(ushort OSType)
        {
            string retVal = string.Empty;
            switch (OSType)
            {
                case 3:  // SQLM_OS_NT:
                case 5:  // SQLM_OS_WIN:
                case 15: // SQLM_OS_W95:
                    retVal = "WIN";
                    break;
                case 4:  // SQLM_OS_AIX:
                    retVal = "AIX";
                    break;
                case 6:  // SQLM_OS_HPUX:
                case 30: // SQLM_OS_HPUXIA:
                case 31: // SQLM_OS_HPUXPA20:
                case 32: // SQLM_OS_HPUXPA20W:
                    retVal = "HP/UX";
                    break;
                case 7:  // SQLM_OS_SUN:
                    retVal = "SUN";
                    break;
                case 8:  // SQLM_OS_OS390:
                    retVal = "Z/OS";
                    break;
                case 18: // SQLM_OS_LINUX:
                case 24: // SQLM_OS_LINUXIA64:
                case 25: // SQLM_OS_LINUXPPC64:
                case 26: // SQLM_OS_LINUXAMD64EM64T:
                case 27: // SQLM_OS_LINUXS3906420:
                case 28: // SQLM_OS_LINUXZ64:
                case 29: // SQLM_OS_LINUXPPC64LE:
                    retVal = "LINUX";
                    break;
                default:
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Refuses in the analyst app, then needs the sender to be a ConnectionControl with a tree
        /// and a "DB2" group, returning silently if either is missing, and rebuilds only after the
        /// user confirms the warning.
        /// </summary>
        public static void BuildQCTree(object sender, ItemClickEventArgs e)
        {
            if (MapValidation.IsAnalystsApp())
            {
                ConfirmationForm.Show(Global.GetString("Action not available in {0}.", MapValidation.AnalystAppTitle()),
                    new ConfIcon(System.Drawing.SystemIcons.Information), new ConfButtons(ConfirmationButtons.OK),
                    new ConfCaption(Global.GetString("Toad")));
                return;
            }

            ToadTreeList tree = null;
            ConnGroupNode DB2GroupNode;
            ConnectionControl cc = sender as ConnectionControl;

            if (cc == null || (tree = cc.ConnectionTree) == null || (DB2GroupNode = Global.ConnHierarchy.FindGroup("DB2", "DB2")) == null)
                return;

            DialogResult result = ConfirmationForm.Show(Global.GetString("Click OK to show DB2 connections in a hierarchical host/instance tree. This action is not reversible and all current DB2 connection groups will be lost."),
                 new ConfIcon(System.Drawing.SystemIcons.Warning), new ConfButtons(ConfirmationButtons.OKCancel),
                                 new ConfCaption(Global.GetString("Toad")));
            if (result != DialogResult.OK)
                return;

            DoBuildQCTree(tree, DB2GroupNode);
        }

        public static void DoBuildQCTree(object tree, ConnGroupNode DB2GroupNode)
        {
            ToadTreeList connTree = (ToadTreeList)tree;
            connTree.BeginUpdate();
            //remove all DB2 connection group nodes
            ConnGroupNode gn;
            
            // Restarts the scan after each removal because RemoveGroup changes the DB2 node's
            // children and their indices; the loop ends once a full pass finds no subgroup,
            // leaving only connections directly under the DB2 node.
            bool removeNodes = true;
            while (removeNodes)
            {
                removeNodes = false;
                for (int i = 0; i < DB2GroupNode.ChildCount; i++)
                {
                    gn = DB2GroupNode.Child(i) as ConnGroupNode;
                    if (gn != null && gn.IsGroup)
                    {
                        RemoveGroup(gn, DB2GroupNode);
                        removeNodes = true;
                        break;
                    }
                }
            }

            List<string> uniqueHostname = new List<string>();
            Dictionary<string,List<string>> luwInstances = new Dictionary<string, List<string>>();

            ConnHostNode hn;
            for (int i = 0; i < DB2GroupNode.ChildCount; i++)
            {
                hn = DB2GroupNode.Child(i) as ConnHostNode;
                if (hn != null)
                {
                    DB2ConnectMediator mediator = hn.ConnectOptions as DB2ConnectMediator;
                    if (mediator != null)
                    {
                        //(1) make a list of unique hosts
                        string hostname = mediator.HostName.ToUpperInvariant();
                        bool dup = false;
                        foreach (string tmp in uniqueHostname)
                        {
                            if (hostname == tmp.ToUpperInvariant())
                            {
                                hostname = tmp;
                                dup = true;
                                break;
                            }
                        }
                        if (!dup)
                        {
                            hostname = mediator.HostName;
                            uniqueHostname.Add(hostname);
                            luwInstances.Add(hostname, new List<string>());
                        }
                        //(2) make a list of unique instances per host
                        if (!String.IsNullOrEmpty(mediator.LUWInstance) && !luwInstances[hostname].Contains(mediator.LUWInstance.ToUpperInvariant()))
                            luwInstances[hostname].Add(mediator.LUWInstance.ToUpperInvariant());
                    }
                }
            }

            // Default string sort, applied to the hosts here and to each host's instance list
            // below.
            uniqueHostname.Sort();//(5) make sure hosts and instances appear in Alpha order

            //(3) create host nodes in the DB2 connection group
            foreach (string hostname in uniqueHostname)
            {
                // Each host gets a group directly under the DB2 node and each instance a group
                // under its host; every new group is signaled to the hierarchy.
                ConnGroupNode triLevelGN = DB2GroupNode.AddGroup(hostname, string.Empty);
                Global.ConnHierarchy.SignalAdded(triLevelGN);
                 
                //(4) create instance nodes
                List<string> currHostAliases = luwInstances[hostname];
                currHostAliases.Sort();
                foreach (string alias in currHostAliases)
                {
                    ConnGroupNode instanceGN = triLevelGN.AddGroup(alias.ToUpperInvariant(), string.Empty);
                    Global.ConnHierarchy.SignalAdded(instanceGN);
                }
            }

            //(6) re-position (move) all the connections
            removeNodes = true;//reuse the removeNodes variable to double as a looping var
            while (removeNodes)
            {
                removeNodes = false;
                for (int i = 0; i < DB2GroupNode.ChildCount; i++)
                {
                    hn = DB2GroupNode.Child(i) as ConnHostNode;
                    if (hn != null)
                    {
                        DB2ConnectMediator mediator = hn.ConnectOptions as DB2ConnectMediator;
                        if (mediator != null)
                        {
                            ConnGroupNode gnInstance = FindQCGroup(DB2GroupNode, mediator);
                            if (gnInstance != null)
                            {
                                Global.ConnHierarchy.Move(hn, gnInstance, MoveEffect.Add);
                                removeNodes = true;
                                break;
                            }
                        }
                    }
                }
            }

            connTree.EndUpdate();   
        }

        /// <summary>
        /// Empties a group by always taking its first child: connections move up to the DB2 group,
        /// nested groups are flattened the same way recursively, and then the emptied group is
        /// removed from the hierarchy.
        /// </summary>
        static void RemoveGroup(ConnGroupNode currGroup, ConnGroupNode DB2Group)
        {
            while (currGroup.ChildCount > 0)
            {
                Node node = currGroup.Child(0);
                if (node is ConnHostNode)
                {
                    Global.ConnHierarchy.Move(node,DB2Group,MoveEffect.Add);//move connections to the DB2Group
                }
                else if (node is ConnGroupNode && node.IsGroup)
                    RemoveGroup((node as ConnGroupNode), DB2Group);//clean up connections in groups
            }
            Global.ConnHierarchy.Remove(currGroup);
        }

        /// <summary>
        /// Finds the top-level group whose name matches the connection's host ignoring case, then,
        /// if the connection has an instance, the child group named with the upper-cased instance;
        /// without an instance or a matching instance group it returns the host group, and null
        /// when no host group exists.
        /// </summary>
        static ConnGroupNode FindQCGroup(ConnGroupNode DB2GroupNode, DB2ConnectMediator mediator)
        {
            ConnGroupNode destGroup = null, alias0GN = null;

            string host = mediator.HostName.ToUpperInvariant();
            for (int i = 0; i < DB2GroupNode.ChildCount; i++)
            {
                ConnGroupNode gn = DB2GroupNode.Child(i) as ConnGroupNode;
                if (gn != null && host == gn.Name.ToUpperInvariant())
                {
                    alias0GN = gn; destGroup = gn;
                    break;
                }
            }

            if (!String.IsNullOrEmpty(mediator.LUWInstance) && (alias0GN != null))
            {
                for (int i = 0; i < alias0GN.ChildCount; i++)
                {
                    ConnGroupNode gn = alias0GN.Child(i) as ConnGroupNode;
                    if (gn != null && gn.Name == mediator.LUWInstance.ToUpperInvariant())
                    {
                        destGroup = gn;
                        break;
                    }
                }
            }

            return destGroup;
        }

        /// <summary>
        /// Needs a ConnectionControl sender with a tree, a DB2 group and an active DB2 interface;
        /// otherwise, or when the wizard is cancelled or returns nothing, it exits without a
        /// message.
        /// </summary>
        public static void ImportDB2Connections(object sender, ItemClickEventArgs e)
        {
            ToadTreeList tree = null;
            ConnGroupNode DB2GroupNode;
            ConnectionControl cc = sender as ConnectionControl;

            if (cc == null || (tree = cc.ConnectionTree) == null || (DB2GroupNode = Global.ConnHierarchy.FindGroup("DB2", "DB2")) == null)
                return;

            List<ConfigFileEntry> newDatabases = null;
            if (DB2Utils.ActiveDB2Interface != null)
                newDatabases = runImportWizard(DB2Utils.ActiveDB2Interface);
            if ((newDatabases == null) || (newDatabases.Count < 1))
                return;

            tree.BeginUpdate();
            int newConnectionCount = 0;

            foreach (var dbConfigInfo in newDatabases)
            {
                string dbname = dbConfigInfo.Name.Trim();
                string dbhostname = String.Empty;
                // Only entries from a databases section carry a host; all others get an empty
                // HostName.
                if (dbConfigInfo.SectionType == ConfigSectionType.databases)
                    dbhostname = dbConfigInfo.HostAndPort.Trim();

                // FindDatabase compares Database names exactly, case included, across the whole
                // DB2 subtree regardless of host, so a name already used under any host is
                // skipped.
                if (!FindDatabase(DB2GroupNode, dbname)) //only add a new connection if databases matches name does not already exist in the same location
                {
                    DB2ConnectMediator mediator = new DB2ConnectMediator();
                    mediator.Name = dbname;
                    mediator.Database = dbname;
                    mediator.HostName = dbhostname;

                    ConnHostNode newConn = new ConnHostNode(mediator);
                    DB2GroupNode.Add(newConn);
                    Global.ConnHierarchy.SignalAdded(newConn);
                    newConnectionCount++;
                }
            }

            tree.EndUpdate();

            string message;
            if (newConnectionCount > 0)
                message = String.Format(Global.GetString("{0} new DB2 connections added."), newConnectionCount);
            else
                message = Global.GetString("No new DB2 connections found.");

            ConfirmationForm.Show(message,
                new ConfIcon(System.Drawing.SystemIcons.Information), new ConfButtons(ConfirmationButtons.OK),
                new ConfCaption(Global.GetString("Toad")));
        }

        /// <summary>
        /// Depth-first search that descends into every subgroup and stops at the first connection
        /// whose Database equals dbname; an empty group yields false.
        /// </summary>
        private static bool FindDatabase(ConnGroupNode groupNode, string dbname)
        {
            bool match = false;
            for (int i = 0; i < groupNode.ChildCount; i++)
            {
                ConnGroupNode gn = groupNode.Child(i) as ConnGroupNode;
                if (gn != null)
                    match = FindDatabase(gn, dbname);
                else
                {
                    ConnHostNode hn = groupNode.Child(i) as ConnHostNode;
                    if (hn != null)
                        match = (dbname == hn.ConnectOptions.Database);                        
                }
                if (match) break;
            }

            return match;
        }

        /// <summary>
        /// Designer setup; the memo editor raises EditValueChanged in buffered mode with a 200 ms
        /// delay, and the Load and Layout handlers are wired last.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2ConnectionControlConnStr));
            this.editorConnectionString = new MemoEdit();
            this.btnRestoreDefault = new SimpleButton();
            this.panelControl1 = new PanelControl();
            this.lblValidate = new LabelControl();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.editorConnectionString.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // editorConnectionString
            // 
            resources.ApplyResources(this.editorConnectionString, "editorConnectionString");
            this.helpTopicProvider.SetHelpFile(this.editorConnectionString, "");
            this.helpTopicProvider.SetHelpTopic(this.editorConnectionString, "");
            this.editorConnectionString.Name = "editorConnectionString";
            this.editorConnectionString.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("editorConnectionString.Properties.Appearance.Font")));
            this.editorConnectionString.Properties.Appearance.Options.UseFont = true;
            this.editorConnectionString.Properties.EditValueChangedDelay = 200;
            this.editorConnectionString.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
            this.editorConnectionString.EditValueChanged += new EventHandler(this.editorConnectionString_EditValueChanged);
            // 
            // btnRestoreDefault
            // 
            resources.ApplyResources(this.btnRestoreDefault, "btnRestoreDefault");
            this.globalImageListManager.SetGlobalImages(this.btnRestoreDefault, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.btnRestoreDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRestoreDefault, "");
            this.btnRestoreDefault.Name = "btnRestoreDefault";
            this.btnRestoreDefault.Click += new EventHandler(this.btnRestoreDefault_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.lblValidate);
            this.panelControl1.Controls.Add(this.btnRestoreDefault);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // lblValidate
            // 
            this.lblValidate.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblValidate.Appearance.Font")));
            this.lblValidate.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblValidate.Appearance.ForeColor")));
            this.lblValidate.Appearance.Options.UseFont = true;
            this.lblValidate.Appearance.Options.UseForeColor = true;
            this.helpTopicProvider.SetHelpFile(this.lblValidate, "");
            this.helpTopicProvider.SetHelpTopic(this.lblValidate, "");
            resources.ApplyResources(this.lblValidate, "lblValidate");
            this.lblValidate.Name = "lblValidate";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.editorConnectionString, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelControl1, 0, 1);
            this.helpTopicProvider.SetHelpFile(this.tableLayoutPanel1, "");
            this.helpTopicProvider.SetHelpTopic(this.tableLayoutPanel1, "");
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // DB2ConnectionControlConnStr
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DB2ConnectionControlConnStr";
            this.Load += new EventHandler(this.DB2ConnectionControl_Load);
            this.Layout += new LayoutEventHandler(this.DB2ConnectionControl_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.editorConnectionString.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Lets the user pick a registered DB2 connection, either from a connection combo box or by
 * dropping one tree-list node onto the control, shows that connection's catalog details, opens it
 * and lists its partitions. Changing the selection updates the labels and sets needConnect.
 * Closing the combo box, dropping a node or setting Connection calls connectionComboBox_Closed,
 * which asks ConnectionFacade for a connection and passes ConnectionCompleteHandler as the
 * callback. That callback stores the connection, loads partitions and raises Connected. The
 * needConnect, isConnecting and isConnected flags are shared by these handlers.
 */
using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Exceptions;
using Quest.Toad.Grouping;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.DB2
{
    public partial class SingleRegisteredConnectionControl : BaseUserControl
    {
        /// <summary>
        /// Set when the selection changes or a connect attempt fails, and cleared when an attempt
        /// starts, so closing the combo box again on the same connection does not reconnect.
        /// </summary>
        private bool needConnect;
        private bool isConnected;
        private bool isConnecting;

        /// <summary>
        /// Assigned only in ConnectionCompleteHandler; Version and LoadPartitions read it.
        /// </summary>
        private IDB2ToadConnection connection;

        /// <summary>
        /// Filled only on DataServerClient installations; elsewhere both stay null and
        /// UpdateCatalogUI does nothing.
        /// </summary>
        private DB2NodeCollection DB2Nodes = null;
        private DatabasesCollection DB2Databases = null;

        private ConnectionComboBox connectionComboBox;

        /// <summary>
        /// Set by OnParentControlClosed so a connection callback that arrives afterwards is
        /// ignored.
        /// </summary>
        private bool parentControlClosed;

        public SingleRegisteredConnectionControl()
        {
            this.InitializeComponent();

            // Runtime setup runs unless Global.InDesignMode is set and DesignMode is false.
            if (!Global.InDesignMode || DesignMode)
            {
                this.MyInitializeComponent();
            }
        }

        /// <summary>
        /// Builds the connection combo box in code and adds it to the top panel. On installations
        /// other than DataServerClient, hides the catalog node, instance and comment rows and moves
        /// the database name and system rows up to the two top positions.
        /// </summary>
        private void MyInitializeComponent()
        {
            this.connectionComboBox = new ConnectionComboBox();
            this.helpTopicProvider.SetHelpFile(this.connectionComboBox, "");
            this.helpTopicProvider.SetHelpTopic(this.connectionComboBox, "");
            this.connectionComboBox.Location = new Point(103, 6);
            this.connectionComboBox.Name = "connectionComboBox";
            this.connectionComboBox.Size = new Size(163, 20);
            this.connectionComboBox.TabIndex = 0;
            this.pcConnectionComboBox.Controls.Add(this.connectionComboBox);

            if (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerClient)
            {
                this.DB2Nodes = new DB2NodeCollection(true, true);
                this.DB2Databases = this.DB2Nodes.Databases;
            }
            else
            {
                this.labelCatalogNode.Visible = false;
                this.labelInstance.Visible = false;
                this.labelComment.Visible = false;

                this.labelSystem.Location = this.labelDatabaseName.Location;
                this.labelDatabaseName.Location = this.labelCatalogNode.Location;
                this.lcSystem.Location = this.lcDatabaseName.Location;
                this.lcDatabaseName.Location = this.lcCatalogNode.Location;
            }
            this.connectionComboBox.ConnectionModified += new EventHandler<ConnectHierarchyEventArgs>(connectionComboBox_ConnectionModified);
            this.connectionComboBox.Closed += new ClosedEventHandler(connectionComboBox_Closed);			
            this.AllowDrop = true;
            this.DragEnter += new DragEventHandler(ConnectControl_DragEnter);
            this.DragDrop += new DragEventHandler(ConnectControl_DragDrop);

            this.needConnect = true;
            this.isConnected = false;
            this.isConnecting = false;
        }

        /// <summary>
        /// Refreshes the detail labels for the newly selected connection and marks that a new
        /// connection is needed.
        /// </summary>
        private void connectionComboBox_ConnectionModified(object sender, ConnectHierarchyEventArgs e)
        {
            string DatabaseName = this.connectionComboBox.SelectedConnectionOptions.Database;
            if (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerClient)
            {
                this.UpdateCatalogUI(DatabaseName);
            }
            else
            {
                // Only the database name is trimmed; the host name is shown as given.
                this.lcDatabaseName.Text = DatabaseName.Trim();
                this.lcSystem.Text = this.connectionComboBox.SelectedConnectionOptions.HostName;
                this.lcSystem.ToolTip = this.connectionComboBox.SelectedConnectionOptions.HostName;
            }

            if (!needConnect)
            {
                needConnect = true; // ConnectionInformation changed, so, we need to connect to new Database			
            }
        }

        /// <summary>
        /// Relies on DragEnter having accepted the data, so it reads the first selected node and
        /// then starts connecting through the Closed handler.
        /// </summary>
        private void ConnectControl_DragDrop(object sender, DragEventArgs e)
        {
            TreeListMultiSelection sel = (TreeListMultiSelection)e.Data.GetData((typeof(TreeListMultiSelection)));

            IConnectMediator cm = ((ConnHostNode)sel[0].Tag).ConnectOptions;

            this.connectionComboBox.SelectConnection(cm);
            this.connectionComboBox_Closed(null, null);
        }

        private void ConnectControl_DragEnter(object sender, DragEventArgs e)
        {
            TreeListMultiSelection sel = (TreeListMultiSelection)e.Data.GetData((typeof(TreeListMultiSelection)));

            // Accepts only a single selected node whose Tag is a ConnHostNode with
            // DB2ConnectMediator options.
            if (sel != null && sel.Count == 1 && sel[0] != null && sel[0].Tag is ConnHostNode && (((ConnHostNode)sel[0].Tag).ConnectOptions as DB2ConnectMediator) != null)
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
        }

        [Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IConnectMediator Connection
        {
            get { return this.connectionComboBox.SelectedConnectionOptions; }
            // A non-null value is selected and connected at once; null skips the connect step.
            set
            {
                this.connectionComboBox.SelectConnection(value);
                if (value != null)
                    this.connectionComboBox_Closed(this, null);
            }
        }

        [Browsable(false)]
        public short Partition
        {
            // Convert.ToInt16 turns a null SelectedItem into 0.
            get { return Convert.ToInt16(cbePartition.SelectedItem); }
        }

        [Browsable(false)]
        public bool IsConnected
        {
            get { return this.isConnected; }
        }

        [Browsable(false)]
        public bool IsConnecting
        {
            get { return this.isConnecting; }
        }

        [Browsable(false)]
        public string Version
        {
            get
            {
                return this.connection != null ? this.connection.Version.ToString() : String.Empty;
            }
        }

        /// <summary>
        /// Finds the first catalog database whose trimmed alias equals databaseName, then the node
        /// with the same trimmed name. The node is used only when the node-type test against 36 and
        /// the entry-type test against 52 are both true or both false. For example, node type 36
        /// with entry type 52 matches, but node type 36 with another entry type does not.
        /// </summary>
        private void UpdateCatalogUI(string databaseName)
        {
            if (this.DB2Nodes != null && this.DB2Databases != null)
            {
                foreach (DictionaryEntry entry in this.DB2Databases)
                {
                    DB2Wrapper.Database db = entry.Value as DB2Wrapper.Database;
                    if (db.AliasName.Trim() == databaseName)
                    {
                        foreach (DictionaryEntry entry2 in this.DB2Nodes)
                        {
                            DB2Node node = entry2.Value as DB2Node;
                            if (node.NodeName.Trim() == db.NodeName.Trim())
                            {
                                if ((node.CatalogNodeType == 36 && db.EntryType == 52) ||
                                    (node.CatalogNodeType != 36 && db.EntryType != 52))
                                {
                                    this.lcInstance.Text = node.RemoteInstanceName;
                                    this.lcCatalogNode.Text = node.NodeName;
                                    string systemText;
                                    string systemId;
                                    // An empty SystemName falls back to the TCP/IP host, and the
                                    // service name is added when present: "dbhost" and "50000"
                                    // give "dbhost:50000". A null SystemName takes the else
                                    // branch.
                                    if (node.SystemName != null && node.SystemName.Trim().Length == 0)
                                    {
                                        systemText = node.TCPIPHostName;
                                        systemId = node.TCPIPHostName;
                                        if (!string.IsNullOrEmpty(node.TCPIPServiceName))
                                            systemText += ":" + node.TCPIPServiceName;
                                    }
                                    else
                                    {
                                        systemText = node.SystemName;
                                        systemId = node.SystemName;
                                    }

                                    // A platform name, when known, is appended, e.g. "dbhost:50000
                                    // - AIX".
                                    string platform = DB2ConnectionControl.xlateOSType(node.OSType);
                                    if (!string.IsNullOrEmpty(platform))
                                        systemText += " - " + platform;

                                    this.lcSystem.Text = systemText;
                                    this.lcSystem.ToolTip = systemText;
                                    break;
                                }
                            }
                        }
                        this.lcDatabaseName.Text = db.DatabaseName;
                        this.lcComment.Text = db.Comment;
                        // With no system text found, the entry is shown as LOCAL, and an empty
                        // instance is filled from the DB2INSTANCE environment variable.
                        if (this.lcSystem.Text.Trim().Length == 0)
                        {
                            this.lcSystem.Text = "LOCAL";
                            if (this.lcInstance.Text.Trim().Length == 0)
                                this.lcInstance.Text = System.Environment.GetEnvironmentVariable("DB2INSTANCE");
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns unless a new connection is needed and one is selected. Otherwise it clears the
        /// partition list, raises Connecting and requests the connection with
        /// ConnectionCompleteHandler as the callback. UpdateControlsState then disables the combo
        /// box while connecting.
        /// </summary>
        private void connectionComboBox_Closed(object sender, ClosedEventArgs e)
        {
            if (!needConnect || this.connectionComboBox.SelectedConnectionOptions == null)
                return;

            this.needConnect = false;
            this.isConnected = false;
            this.isConnecting = true;

            // Reset partition
            this.cbePartition.Text = "0";
            this.cbePartition.Properties.Items.Clear();

            this.Connecting?.Invoke(this, EventArgs.Empty);

            bool reuse;
            ConnectionFacade.GetConnection
                ((ConnectMediator)this.connectionComboBox.SelectedConnectionOptions, out reuse, true, false, true,
                new ConnectionCreatedHandler(this.ConnectionCompleteHandler));

            this.UpdateControlsState();
        }

        /// <summary>
        /// Clears isConnecting before anything else, so the combo box is enabled again whether the
        /// attempt succeeded or not.
        /// </summary>
        private void ConnectionCompleteHandler(object sender, ConnectionCreatedArgs e)
        {
            if (this.parentControlClosed)
                return;

            this.isConnecting = false;
            this.UpdateControlsState();

            if (e.Canceled || e.Connection==null)
            {
                this.HandleErrorOrCancel(e.Exception);
                return;
            }

            this.connection = (IDB2ToadConnection)e.Connection;

            // When OnlyLUWConnectionsAccepted is set, a connection whose Type is not "DB2" goes to
            // HandleErrorOrCancel with a warning.
            if (OnlyLUWConnectionsAccepted && (this.connection.Type != "DB2"))
            {
                this.HandleErrorOrCancel(new InformationException(Confirmations.None, SystemIcons.Warning, Global.GetString("Only LUW connections is supported.")));
            }

            this.LoadPartitions();

            this.isConnected = true;
            this.Connected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets needConnect so the same selection can be retried. It raises Connected even on
        /// failure, so listeners must check IsConnected, and throws any non-null exception back
        /// into the callback.
        /// </summary>
        private void HandleErrorOrCancel(Exception exc)
        {
            this.needConnect = true;
            this.Connected?.Invoke(this, EventArgs.Empty);

            if (exc != null)
                throw exc;
        }

        public event EventHandler Connected;
        public event EventHandler Connecting;

        private void UpdateControlsState()
        {
            this.connectionComboBox.Enabled = !this.IsConnecting;
            // The partition choice is enabled only when connected and there is more than one
            // partition to choose from.
            this.cbePartition.Enabled = this.IsConnected && this.cbePartition.Properties.Items.Count > 1;
        }

        private void LoadPartitions()
        {
            this.cbePartition.Properties.Items.Clear();

            // Only "DB2" connections supply partition nodes; other types leave the list empty and
            // disabled.
            if (this.connection.Type == "DB2")
            {
                this.cbePartition.Properties.Items.AddRange(this.connection.Nodes);
            }
            this.cbePartition.Enabled = this.cbePartition.Properties.Items.Count > 1;
        }

        public void OnParentControlClosed()
        {
            this.parentControlClosed = true;
        }

        #region Properties

        [Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DBPartitionSelect
        { set { this.pcPartition.Visible = value; } }

        [Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool OnlyLUWConnectionsAccepted { private get; set; }
        #endregion

    }
}

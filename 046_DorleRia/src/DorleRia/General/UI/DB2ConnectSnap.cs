/*
 * A user control lets the user pick how to reach a DB2 source from a combo box: catalog, full,
 * registered, snapshot file, DDL or none. The combo's items are rebuilt from the UsedBy
 * application type and manage mode plus the IsSource flag. Each selection change shows only the
 * matching child panel, docks it to fill, and raises DataChanged. Change events from the child
 * panels are re-raised with this control as sender. Fill status and connection parameters are
 * taken from whichever panel the current selection names, and the file also holds the combo item
 * wrapper, a rounded-rectangle drawing helper and several event-args types.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;




using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for DB2ConnectSnap.
	/// </summary>
	public class DB2ConnectSnap : Base.UCBaseDC
	{
		/// <summary>
		/// Raised on every selection change and whenever the catalog, full, registered or snapshot
		/// panel reports a change.
		/// </summary>
		public event ServerEventHandler DataChanged;
		UCConnectSnapshot m_connectSnapshot; 
		private ConnectType m_ConnectionTypes;
		private System.Windows.Forms.Panel panel1;
		DB2ConnectCatalog m_dB2ConnectCatalog;
		DB2ConnectRegistered m_dB2ConnectRegistered;
		DB2ConnectFull m_dDB2ConnectFull;
		DB2ConnectEmpty m_dB2ConnectEmpty;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.ComboBoxEdit cbConnections;
		private System.Windows.Forms.Label lblConnType;
		private System.Windows.Forms.PictureBox pbConnect;
		/// <summary>
		/// A struct, so until UsedBy is assigned its fields hold their enum defaults and
		/// RefreshConnectionTypes has never run.
		/// </summary>
		private WhoUseIt  indUsedBy;
		DB2ConnectDDL db2ConnectDDL;
		/// <summary>
		/// Defaults to true; when false, RefreshConnectionTypes may add the NoConnection flag.
		/// </summary>
		bool b_IsSource = true;

		/// <summary>
		/// InitializeComponent must run first because MyInitialization subscribes to the child
		/// controls it creates.
		/// </summary>
		public DB2ConnectSnap()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			MyInitialization();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2ConnectSnap));
            ConnectParams connectParams1 = new ConnectParams();
            this.m_connectSnapshot = new DorleRia.General.UI.UCConnectSnapshot();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblConnType = new System.Windows.Forms.Label();
            this.pbConnect = new System.Windows.Forms.PictureBox();
            this.cbConnections = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_dDB2ConnectFull = new DorleRia.General.UI.DB2ConnectFull();
            this.m_dB2ConnectCatalog = new DorleRia.General.UI.DB2ConnectCatalog();
            this.m_dB2ConnectRegistered = new DorleRia.General.UI.DB2ConnectRegistered();
            this.m_dB2ConnectEmpty = new DorleRia.General.UI.DB2ConnectEmpty();
            this.db2ConnectDDL = new DorleRia.General.UI.DB2ConnectDDL();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbConnections.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_connectSnapshot
            // 
            this.m_connectSnapshot.DialogFilter = "DB2 Schema Snapshot Files (*.db2snp)|*.db2snp";
            this.m_connectSnapshot.FileText = "";
            this.m_connectSnapshot.GUID = null;
            this.m_connectSnapshot.Location = new System.Drawing.Point(0, 72);
            this.m_connectSnapshot.Name = "m_connectSnapshot";
            this.m_connectSnapshot.Size = new System.Drawing.Size(232, 192);
            this.m_connectSnapshot.TabIndex = 4;
            this.m_connectSnapshot.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblConnType);
            this.panel1.Controls.Add(this.pbConnect);
            this.panel1.Controls.Add(this.cbConnections);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(248, 32);
            this.panel1.TabIndex = 3;
            // 
            // lblConnType
            // 
            this.lblConnType.AutoSize = true;
            this.lblConnType.Location = new System.Drawing.Point(0, 9);
            this.lblConnType.Name = "lblConnType";
            this.lblConnType.Size = new System.Drawing.Size(87, 13);
            this.lblConnType.TabIndex = 4;
            this.lblConnType.Text = "Connection type:";
            // 
            // pbConnect
            // 
            this.pbConnect.Image = ((System.Drawing.Image)(resources.GetObject("pbConnect.Image")));
            this.pbConnect.Location = new System.Drawing.Point(0, 0);
            this.pbConnect.Name = "pbConnect";
            this.pbConnect.Size = new System.Drawing.Size(32, 32);
            this.pbConnect.TabIndex = 2;
            this.pbConnect.TabStop = false;
            // 
            // cbConnections
            // 
            this.cbConnections.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbConnections.Location = new System.Drawing.Point(96, 6);
            this.cbConnections.Name = "cbConnections";
            this.cbConnections.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbConnections.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbConnections.Size = new System.Drawing.Size(152, 20);
            this.cbConnections.TabIndex = 3;
            // 
            // m_dDB2ConnectFull
            // 
            this.m_dDB2ConnectFull.CurrentDB = "";
            this.m_dDB2ConnectFull.DataSource = "";
            this.m_dDB2ConnectFull.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dDB2ConnectFull.EmptySchemaText = "<NONE>";
            this.m_dDB2ConnectFull.FilledByOtherThread = true;
            this.m_dDB2ConnectFull.GUID = null;
            this.m_dDB2ConnectFull.HideSchemas = false;
            this.m_dDB2ConnectFull.InProgress = false;
            this.m_dDB2ConnectFull.Location = new System.Drawing.Point(0, 32);
            this.m_dDB2ConnectFull.Login = "";
            this.m_dDB2ConnectFull.Name = "m_dDB2ConnectFull";
            this.m_dDB2ConnectFull.Password = "";
            this.m_dDB2ConnectFull.Port = "50000";
            this.m_dDB2ConnectFull.Refreshing = false;
            this.m_dDB2ConnectFull.Size = new System.Drawing.Size(248, 256);
            this.m_dDB2ConnectFull.TabIndex = 4;
            // 
            // m_dB2ConnectCatalog
            // 
            this.m_dB2ConnectCatalog.DBAlias = "";
            this.m_dB2ConnectCatalog.DefaultSchemaAuth = "";
            this.m_dB2ConnectCatalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dB2ConnectCatalog.EmptySchemaText = "<NONE>";
            this.m_dB2ConnectCatalog.FilledByOtherThread = true;
            this.m_dB2ConnectCatalog.FillSchemasItems = null;
            this.m_dB2ConnectCatalog.GUID = null;
            this.m_dB2ConnectCatalog.HideSchemas = false;
            this.m_dB2ConnectCatalog.InProgress = false;
            this.m_dB2ConnectCatalog.Location = new System.Drawing.Point(0, 32);
            this.m_dB2ConnectCatalog.Login = "";
            this.m_dB2ConnectCatalog.Name = "m_dB2ConnectCatalog";
            this.m_dB2ConnectCatalog.Password = "";
            this.m_dB2ConnectCatalog.Refreshing = false;
            this.m_dB2ConnectCatalog.Schema = "";
            this.m_dB2ConnectCatalog.Size = new System.Drawing.Size(248, 256);
            this.m_dB2ConnectCatalog.TabIndex = 4;
            // 
            // m_dB2ConnectRegistered
            // 
            this.m_dB2ConnectRegistered.CanChangeAlias = true;
            this.m_dB2ConnectRegistered.CanChangeLogin = true;
            this.m_dB2ConnectRegistered.CanChangePassword = true;
            connectParams1.CACertFileName = null;
            connectParams1.CertFileName = null;
            connectParams1.ConnectByDBAlias = true;
            connectParams1.ConnectionType = DorleRia.Schema.Common.PlInterfaces.ConnectionTypeInd.Catalog;
            connectParams1.CryptedPassword = "";
            connectParams1.CurrentDB = "";
            connectParams1.CurrentSchema = "<NONE>";
            connectParams1.DataSource = "";
            connectParams1.DBAlias = "";
            connectParams1.DefaultSchemaAuth = "";
            connectParams1.DisplayName = "";
            connectParams1.Home = "";
            connectParams1.IsFake = false;
            connectParams1.Login = "";
            connectParams1.NotExists = true;
            connectParams1.Password = "";
            connectParams1.Path = "";
            connectParams1.Port = "";
            connectParams1.PrKeyFileName = null;
            connectParams1.Protocol = "";
            connectParams1.Security = "";
            connectParams1.Timeout = 0;
            connectParams1.WinAuth = true;
            this.m_dB2ConnectRegistered.ConnectParameters = connectParams1;
            this.m_dB2ConnectRegistered.DBAlias = "";
            this.m_dB2ConnectRegistered.DefaultSchemaAuth = "";
            this.m_dB2ConnectRegistered.DisplayName = "";
            this.m_dB2ConnectRegistered.EmptySchemaText = "<NONE>";
            this.m_dB2ConnectRegistered.FilledByOtherThread = false;
            this.m_dB2ConnectRegistered.FillSchemasItems = null;
            this.m_dB2ConnectRegistered.GUID = null;
            this.m_dB2ConnectRegistered.HideSchemas = false;
            this.m_dB2ConnectRegistered.InProgress = false;
            this.m_dB2ConnectRegistered.Location = new System.Drawing.Point(0, 0);
            this.m_dB2ConnectRegistered.Login = "";
            this.m_dB2ConnectRegistered.Name = "m_dB2ConnectRegistered";
            this.m_dB2ConnectRegistered.Password = "";
            this.m_dB2ConnectRegistered.Refreshing = false;
            this.m_dB2ConnectRegistered.Schema = "<NONE>";
            this.m_dB2ConnectRegistered.Size = new System.Drawing.Size(247, 253);
            this.m_dB2ConnectRegistered.TabIndex = 7;
            // 
            // m_dB2ConnectEmpty
            // 
            this.m_dB2ConnectEmpty.GUID = null;
            this.m_dB2ConnectEmpty.HideSchemas = false;
            this.m_dB2ConnectEmpty.Location = new System.Drawing.Point(0, 94);
            this.m_dB2ConnectEmpty.Name = "m_dB2ConnectEmpty";
            this.m_dB2ConnectEmpty.Size = new System.Drawing.Size(247, 253);
            this.m_dB2ConnectEmpty.TabIndex = 6;
            // 
            // db2ConnectDDL
            // 
            this.db2ConnectDDL.GUID = null;
            this.db2ConnectDDL.Location = new System.Drawing.Point(52, 112);
            this.db2ConnectDDL.Name = "db2ConnectDDL";
            this.db2ConnectDDL.Size = new System.Drawing.Size(149, 72);
            this.db2ConnectDDL.TabIndex = 8;
            // 
            // DB2ConnectSnap
            // 
            this.Controls.Add(this.db2ConnectDDL);
            this.Controls.Add(this.m_dB2ConnectEmpty);
            this.Controls.Add(this.m_dB2ConnectRegistered);
            this.Controls.Add(this.m_dB2ConnectCatalog);
            this.Controls.Add(this.m_dDB2ConnectFull);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_connectSnapshot);
            this.Name = "DB2ConnectSnap";
            this.Size = new System.Drawing.Size(248, 288);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbConnections.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#region My Initialization
		/// <summary>
		/// Initialization
		/// </summary>
		private void MyInitialization()
		{
			// Every combo selection change goes through the panel-visibility switch.
			this.cbConnections.SelectedIndexChanged += new EventHandler(this.rbSnapshot_CheckedChanged);
			// Lets the dropdown be vetoed while the catalog panel is refreshing.
			this.cbConnections.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.cbConnections_QueryPopUp);
			// The full, catalog and registered panels share the ServerEventHandler shape, so their
			// arguments can be passed straight through; the snapshot panel uses a different
			// handler type.
			m_dDB2ConnectFull.DataChanged += new ServerEventHandler(this.connectMySQLDB_DataChanged);
			m_connectSnapshot.DataChanged += new SnapshotHandler(this.connectMySQLSnapshot_DataChanged);
			m_dB2ConnectCatalog.DataChanged += new ServerEventHandler(this.dB2ConnectDBCatalogConnect_DataChanged);
			m_dB2ConnectRegistered.DataChanged += new ServerEventHandler(this.dB2ConnectDBReg_DataChanged);

			// No items have been added yet, so GetItem returns null and nothing is selected; the
			// getter then falls back to CatalogConnect.
			SelectedConnection = ConnectType.CatalogConnect;
			// Shows the "Connection type:" label and hides the connect picture.
			this.Refreshing = false;
			// Applies panel visibility for the current selection and raises DataChanged once,
			// without waiting for a combo event; at construction this shows the catalog panel.
			rbSnapshot_CheckedChanged(null, new EventArgs());
		}
		#endregion

		#region SetConnectionTypes
		/// <summary>
		/// Rebuilds the combo from scratch, adding one item for each tested flag in a fixed order.
		/// For example, CatalogConnect | Snapshot | RegisteredConnect yields three items ordered
		/// Catalog, Registered, Snapshot regardless of how the flags were combined.
		/// </summary>
		private void SetConnectionTypes(ConnectType connTypes)
		{
			cbConnections.Properties.Items.Clear();
			if ((connTypes & ConnectType.CatalogConnect) != 0)
				cbConnections.Properties.Items.Add(new ConnectionTypeDecryptor(ConnectType.CatalogConnect));
			if ((connTypes & ConnectType.FullConnect) != 0)
				cbConnections.Properties.Items.Add(new ConnectionTypeDecryptor(ConnectType.FullConnect));
			if ((connTypes & ConnectType.RegisteredConnect) != 0)
				cbConnections.Properties.Items.Add(new ConnectionTypeDecryptor(ConnectType.RegisteredConnect));
			if ((connTypes & ConnectType.Snapshot) != 0)
				cbConnections.Properties.Items.Add(new ConnectionTypeDecryptor(ConnectType.Snapshot));
			if ((connTypes & ConnectType.DDLConnect) != 0)
				cbConnections.Properties.Items.Add(new ConnectionTypeDecryptor(ConnectType.DDLConnect));
		}
		#endregion

		private void cbConnections_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Setting Cancel to true stops the list from opening, which keeps the connection type
			// fixed while the catalog refresh runs.
			e.Cancel = ConnectCatalog.Refreshing;
		}

		#region rbSnapshot_CheckedChanged
		/// <summary>
		/// Every branch sets all six child panels, five hidden and one visible and docked to fill.
		/// The final else covers RegisteredConnect and any value not named above, and DataChanged
		/// is raised afterwards in every case.
		/// </summary>
		private void rbSnapshot_CheckedChanged(object sender, System.EventArgs e)
		{
			
			if (this.SelectedConnection == ConnectType.FullConnect)
			{
				db2ConnectDDL.Visible = false;
				m_connectSnapshot.Visible = false;
				m_dB2ConnectCatalog.Visible = false;
				m_dB2ConnectRegistered.Visible = false;
				m_dB2ConnectEmpty.Visible = false;
				this.m_dDB2ConnectFull.Visible = true;
				this.m_dDB2ConnectFull.Dock = DockStyle.Fill;
			}
			else if (this.SelectedConnection == ConnectType.CatalogConnect)
			{
				db2ConnectDDL.Visible = false;
				this.m_dDB2ConnectFull.Visible = false;
				m_connectSnapshot.Visible = false;
				m_dB2ConnectRegistered.Visible = false;
				m_dB2ConnectEmpty.Visible = false;
				this.m_dB2ConnectCatalog.Visible = true;
				this.m_dB2ConnectCatalog.Dock = DockStyle.Fill;
			}
			else if (this.SelectedConnection == ConnectType.Snapshot)
			{
				db2ConnectDDL.Visible = false;
				this.m_dDB2ConnectFull.Visible = false;
				this.m_dB2ConnectCatalog.Visible = false;
				m_dB2ConnectRegistered.Visible = false;
				m_dB2ConnectEmpty.Visible = false;
				m_connectSnapshot.Visible = true;
				m_connectSnapshot.Dock = DockStyle.Fill;
			}
			else if (this.SelectedConnection == ConnectType.NoConnection)
			{
				db2ConnectDDL.Visible = false;
				m_dDB2ConnectFull.Visible = false;
				this.m_dB2ConnectCatalog.Visible = false;
				m_dB2ConnectRegistered.Visible = false;
				m_connectSnapshot.Visible = false;
				m_dB2ConnectEmpty.Visible = true;
				m_dB2ConnectEmpty.Dock = DockStyle.Fill;
			} 
			else if(this.SelectedConnection == ConnectType.DDLConnect)
			{
				this.m_dDB2ConnectFull.Visible = false;
				this.m_dB2ConnectCatalog.Visible = false;
				this.m_dB2ConnectRegistered.Visible = false;
				m_connectSnapshot.Visible = false;
				m_dB2ConnectEmpty.Visible = false;
				this.db2ConnectDDL.Visible = true;
				this.db2ConnectDDL.Dock = DockStyle.Fill;
			}
			else
			{
				db2ConnectDDL.Visible = false;
				m_connectSnapshot.Visible = false;
				m_dDB2ConnectFull.Visible = false;
				this.m_dB2ConnectCatalog.Visible = false;
				m_dB2ConnectEmpty.Visible = false;
				this.m_dB2ConnectRegistered.Visible = true;
				this.m_dB2ConnectRegistered.Dock = DockStyle.Fill;
			}
			// Listeners receive an empty ServerEventArgs here, so ConnectParameters is null and
			// HostIsChanged is false.
			OnDataChanged();
		}
		#endregion

		#region OnDataChanged
		private void OnDataChanged()
		{
			// The event field is null when nothing has subscribed, so it is checked before the
			// call.
			if(DataChanged != null)
			{
				ServerEventArgs args = new ServerEventArgs();
				DataChanged(this, args);
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Keeps the child's arguments, including any ConnectParameters and HostIsChanged, but
		/// replaces the sender with this control.
		/// </summary>
		private void connectMySQLDB_DataChanged(object sender, ServerEventArgs args)
		{
			if(DataChanged != null)
				DataChanged(this, args);
		}

		private void connectMySQLSnapshot_DataChanged(object sender, SnapshotEventArgs args)
		{
			// The snapshot's file name in SnapshotEventArgs is not passed on; listeners get a
			// fresh empty ServerEventArgs.
			OnDataChanged();
		}

		private void dB2ConnectDBCatalogConnect_DataChanged(object sender, ServerEventArgs args)
		{
			if(DataChanged != null)
				DataChanged(this, args);
		}

		private void dB2ConnectDBReg_DataChanged(object sender, ServerEventArgs args)
		{
			if(DataChanged != null)
				DataChanged(this, args);
		}

		#endregion

		#region Public Part

		#region CanChangeConnection
		/// <summary>
		/// Enabling or disabling the combo is how callers lock the connection type.
		/// </summary>
		public bool CanChangeConnection
		{ 
			get
			{ return this.cbConnections.Enabled; }
			set
			{ this.cbConnections.Enabled = value; }
		}
		#endregion
		#region dB2ConnectDBRegProp
		/// <summary>
		/// Returns the same instance as ConnectRegistered.
		/// </summary>
		public DB2ConnectRegistered dB2ConnectDBRegProp
		{
			get{return m_dB2ConnectRegistered;}
		}
		#endregion
		#region HideSchemas
		/// <summary>
		/// The getter reads only the registered panel, while the setter pushes the value to the
		/// registered, catalog, empty and full panels; the snapshot and DDL panels are left
		/// untouched.
		/// </summary>
		public bool HideSchemas
		{
			get
			{ return m_dB2ConnectRegistered.HideSchemas;}
			set
			{ 
				m_dB2ConnectRegistered.HideSchemas = value;
				m_dB2ConnectCatalog.HideSchemas = value;
				m_dB2ConnectEmpty.HideSchemas = value;
				m_dDB2ConnectFull.HideSchemas = value;
			}
		}
		#endregion

		#region ConnectRegistered
		public DB2ConnectRegistered ConnectRegistered
		{
			get{return m_dB2ConnectRegistered;}
		}
		#endregion
		#region ConnectFull
		public DB2ConnectFull ConnectFull
		{
			get{return m_dDB2ConnectFull;}
		}
		#endregion
		#region ConnectSnapshot
		public UCConnectSnapshot ConnectSnapshot
		{
			get{return m_connectSnapshot;}
		}
		#endregion
		#region ConnectCatalog
		public DB2ConnectCatalog ConnectCatalog
		{
			get{return m_dB2ConnectCatalog;}
		}
		#endregion

		#region ConnectDDL
		public DB2ConnectDDL ConnectDDL
		{
			get{return this.db2ConnectDDL;}
		}
		#endregion
		#region IsFilled
		/// <summary>
		/// Only Filled counts; any other status value gives false.
		/// </summary>
		public bool IsFilled
		{
			get{return this.ThreeStateFillStatus == ConnectDialogFillStatus.Filled;}
		}
		#endregion
		#region ThreeStateFillStatus
		/// <summary>
		/// Delegates to the panel behind the current selection. NoConnection is always treated as
		/// filled, and a snapshot maps its boolean IsFilled onto Filled or NotFilled. DDLConnect
		/// reaches the final else, so it also reports Filled.
		/// </summary>
		public ConnectDialogFillStatus ThreeStateFillStatus
		{
			get
			{
				if (this.SelectedConnection == ConnectType.FullConnect)
					return this.ConnectFull.ThreeStateFillStatus;
				else if (this.SelectedConnection == ConnectType.CatalogConnect)
					return this.m_dB2ConnectCatalog.ThreeStateFillStatus;
				else if (this.SelectedConnection == ConnectType.NoConnection)
					return ConnectDialogFillStatus.Filled;
				else if (this.SelectedConnection == ConnectType.Snapshot)
				{	if(this.ConnectSnapshot.IsFilled)
						return ConnectDialogFillStatus.Filled;
					return ConnectDialogFillStatus.NotFilled;
				}
				else if (this.SelectedConnection == ConnectType.RegisteredConnect)
					return this.m_dB2ConnectRegistered.ThreeStateFillStatus;
				else
					return ConnectDialogFillStatus.Filled;
			}
		}
		#endregion

		#region ConnectParameters
		/// <summary>
		/// Returns null for Snapshot, NoConnection and any unlisted value, so callers must handle
		/// null before using the parameters.
		/// </summary>
		public ConnectParams ConnectParameters
		{
			get
			{
				switch (SelectedConnection)
				{
					case ConnectType.CatalogConnect:
						return this.m_dB2ConnectCatalog.ConnectParameters;
					case ConnectType.FullConnect:
						return this.ConnectFull.ConnectParameters;
					case ConnectType.RegisteredConnect:
						return this.m_dB2ConnectRegistered.ConnectParameters;
					case ConnectType.Snapshot:
						return null;
					case ConnectType.NoConnection:
						return null;
					case ConnectType.DDLConnect:
						return this.db2ConnectDDL.ConnectParameters;
					default:
						return null;
				}
			}
		}
		#endregion
		#region IsSource
		/// <summary>
		/// Setting it rebuilds the combo items immediately, using the current UsedBy.
		/// </summary>
		public bool IsSource
		{ 
			set
			{ 
				b_IsSource = value; 
				RefreshConnectionTypes(); 
			}
			get
			{return b_IsSource;}
		}
		#endregion
		#region RefreshConnectionTypes
		/// <summary>
		/// CatalogConnect is always offered. TOAD adds RegisteredConnect, plus Snapshot in snapshot
		/// mode. Console adds FullConnect, plus Snapshot for the DDL migration, script generation
		/// and snapshot modes. Any other application type gets the catalog alone. Example: TOAD in
		/// Snapshot mode gives Catalog | Registered | Snapshot, which becomes three combo items.
		/// </summary>
		private void RefreshConnectionTypes()
		{
			ConnectType types = ConnectType.CatalogConnect; //always
			switch (indUsedBy.ApplicationType)
			{
				case ApplicationInd.TOAD:
					types |= ConnectType.RegisteredConnect;
					// NoConnection is considered only when this control is not the source side.
					if (!b_IsSource)
						types |= ConnectType.NoConnection;
					if (indUsedBy.ManageMode == ManageModeInd.Snapshot)
						types |= ConnectType.Snapshot;
					break;
				case ApplicationInd.Console:
					types |= ConnectType.FullConnect;
					if (indUsedBy.ManageMode == ManageModeInd.DDLMigration || 
						indUsedBy.ManageMode == ManageModeInd.MigrationScriptsGeneration ||
						indUsedBy.ManageMode == ManageModeInd.Snapshot)
					{
						types |= ConnectType.Snapshot;
						if (!b_IsSource)
							types |= ConnectType.NoConnection;
					}					
					break;

			}
			SetConnectionTypes(types);
		}
		#endregion
		#region Refreshing
		/// <summary>
		/// The state is stored as the connect picture's visibility, and the label and picture are
		/// always toggled opposite to each other.
		/// </summary>
		public bool Refreshing
		{
			get{return this.pbConnect.Visible;}
			set
			{
				this.lblConnType.Visible = !value;
				this.pbConnect.Visible = value;
			}
		} 
		#endregion
		#region SelectedConnection
		public ConnectType SelectedConnection
		{ 
			get
			{
				// SelectedItem is null when nothing is selected or the combo is empty, and the
				// cast yields null for any foreign item.
				ConnectionTypeDecryptor item = cbConnections.SelectedItem as ConnectionTypeDecryptor;
				if (item != null)
					switch (item.ConnectionTypes)
					{
						case ConnectType.CatalogConnect:
							return ConnectType.CatalogConnect;
						case ConnectType.FullConnect:
							return ConnectType.FullConnect;
						case ConnectType.Snapshot:
							return ConnectType.Snapshot;
						case ConnectType.NoConnection:
							return ConnectType.NoConnection;
						case ConnectType.DDLConnect:
							return ConnectType.DDLConnect;
						default:
							// Any item whose type is not listed above, including RegisteredConnect
							// itself and combined flags, maps to RegisteredConnect.
							return ConnectType.RegisteredConnect;
					}
				// With no selection the control behaves as a catalog connection.
				return ConnectType.CatalogConnect;
			}

			set
			{
				// When the requested type is not among the current items, GetItem returns null and
				// the selection is cleared; values outside this switch leave the selection as it
				// was.
				switch (value)
				{
					case ConnectType.CatalogConnect:
						cbConnections.SelectedItem = ConnectionTypeDecryptor.GetItem(cbConnections.Properties.Items, ConnectType.CatalogConnect);
						break;
					case ConnectType.FullConnect:
						cbConnections.SelectedItem = ConnectionTypeDecryptor.GetItem(cbConnections.Properties.Items, ConnectType.FullConnect);
						break;
					case ConnectType.RegisteredConnect:
						cbConnections.SelectedItem = ConnectionTypeDecryptor.GetItem(cbConnections.Properties.Items, ConnectType.RegisteredConnect);
						break;
					case ConnectType.Snapshot:
						cbConnections.SelectedItem = ConnectionTypeDecryptor.GetItem(cbConnections.Properties.Items, ConnectType.Snapshot);
						break;
					case ConnectType.NoConnection:
						cbConnections.SelectedItem = ConnectionTypeDecryptor.GetItem(cbConnections.Properties.Items, ConnectType.NoConnection);
						break;
					case ConnectType.DDLConnect:
						cbConnections.SelectedItem = ConnectionTypeDecryptor.GetItem(cbConnections.Properties.Items, ConnectType.DDLConnect);
						break;
				}
		}
		}
		#endregion
		#region Text
		/// <summary>
		/// Forwards to the snapshot panel, writing only when the text actually differs.
		/// </summary>
		public string FileText
		{
			get
			{ return m_connectSnapshot.FileText; }
			set
			{
				if (m_connectSnapshot.FileText != value)
				{ m_connectSnapshot.FileText = value;}
			}
		}
		#endregion
		#region ConnectionTypes
		/// <summary>
		/// A stored value only; the combo items come from RefreshConnectionTypes rather than from
		/// this property.
		/// </summary>
		public ConnectType ConnectionTypes
		{
			get
			{ return m_ConnectionTypes; }
			set
			{ m_ConnectionTypes = value; }
		}
		#endregion
		#region AppModeInd
		/// <summary>
		/// Assign a whole new WhoUseIt to trigger a rebuild of the combo items.
		/// </summary>
		public WhoUseIt UsedBy
		{
			get{return indUsedBy;}
			set
			{
				indUsedBy= value;
				RefreshConnectionTypes();
			}
		}
		#endregion
		#endregion
	}	
	/// <summary>
	/// Wraps a ConnectType as a combo item; the editor displays the text returned by ToString, and
	/// callers read the type back through ConnectionTypes.
	/// </summary>
	public class ConnectionTypeDecryptor
	{
		/// <summary>
		/// The captions are read from the resources once, when the type is first used.
		/// </summary>
		private static readonly string resCatalogConnection  = DorleRia.General.UI.Properties.Resources.resCatalogConnection;
		private static readonly string resFullConnection = DorleRia.General.UI.Properties.Resources.resFullConnection;
		private static readonly string resOffliseSnapshotConnection = DorleRia.General.UI.Properties.Resources.resOffliseSnapshotConnection;
		private static readonly string resRegisteredconnect = DorleRia.General.UI.Properties.Resources.resRegisteredconnect;
		private static readonly string resNoConnection = DorleRia.General.UI.Properties.Resources.resNoConnection;
		private static readonly string resDDLConnection = DorleRia.General.UI.Properties.Resources.resDDLConnection;

		private ConnectType m_ConnectionTypes;
		#region ConnectionTypeDecryptor
		public ConnectionTypeDecryptor(ConnectType  connTypes)
		{
			m_ConnectionTypes = connTypes;
		}
		#endregion
		#region ConnectionTypes
		public ConnectType ConnectionTypes 
		{
			get{return m_ConnectionTypes;}
			set{m_ConnectionTypes = value;}
		}
		#endregion
		#region ToString
		/// <summary>
		/// Combined flags or unknown values give an empty caption.
		/// </summary>
		public override string ToString()
		{
			string result;
			switch (m_ConnectionTypes)
			{
				case ConnectType.CatalogConnect:
					result = resCatalogConnection ;
					break;
				case ConnectType.FullConnect :
					result = resFullConnection  ;
					break;
				case ConnectType.RegisteredConnect:
					result = resRegisteredconnect;
					break;
				case ConnectType.Snapshot:
					result = resOffliseSnapshotConnection;
					break;
				case ConnectType.NoConnection:
					result = resNoConnection;
					break;
				case ConnectType.DDLConnect:
					result = resDDLConnection;
					break;
				default:
					result = string.Empty;
					break;
			}
			return result;
		
		}
		#endregion

		#region GetItem
		internal static object GetItem(DevExpress.XtraEditors.Controls.ComboBoxItemCollection comboBoxItemCollection, ConnectType connectType)
		{
			// This is a linear scan that returns the first exact match. Because the foreach casts
			// each element to ConnectionTypeDecryptor, any other kind of item in the collection
			// throws InvalidCastException.
			foreach(ConnectionTypeDecryptor s in comboBoxItemCollection)
				if(s.ConnectionTypes == connectType)return s;
			return null;
		}
		#endregion
	}
	#region FigureDrawer class
	/// <summary>
	/// Common class
	/// </summary>
	public static class FigureDrawer
	{
		#region DrawRectangleRounded

		/// <summary>
		/// The corner diameter starts at 8 and is clamped to the width and the reduced height; the
		/// rounded path is drawn only when both are at least 8. Example: for a 100x20 rectangle the
		/// height becomes 19, each arc box is 7x7, the right arcs start at X+93 and the bottom arcs
		/// start at Y+12.
		/// </summary>
		public static void DrawRectangleRounded(Graphics g, Rectangle bounds, Pen pen)
		{
			// Rectangle is a struct passed by value, so the caller's bounds are not changed. The
			// one-pixel reduction keeps the bottom edge inside the original rows.
			bounds.Height -=1;

			int roundValue = 8;

			if (bounds.Width < roundValue)roundValue = bounds.Width ;
			if (bounds.Height < roundValue)roundValue = bounds.Height;

			if (roundValue >= 8)
			{
				using(System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
				{

					// The start angles -180, -90, 0 and 90, each sweeping 90 degrees, trace the
					// top-left, top-right, bottom-right and bottom-left corners in order;
					// GraphicsPath joins consecutive arcs with straight lines.
					path.AddArc((int)bounds.X, (int)bounds.Y, roundValue - 1 , roundValue- 1, (float)-180, (float)90f);
					path.AddArc((int)bounds.X + (int)bounds.Width + 1 - roundValue , (int)bounds.Y , roundValue - 1 , roundValue - 1, (float)-90, (float)90f);
					path.AddArc((int)bounds.X + (int)bounds.Width + 1 - roundValue, (int)bounds.Y + (int)bounds.Height + 1 - roundValue, roundValue - 1, roundValue - 1, (float)0f, (float)90);
					path.AddArc((int)bounds.X, (int)bounds.Y + (int)bounds.Height + 1 - roundValue, roundValue - 1, roundValue - 1, (float)90, (float)90);
					// Closes the left edge from the bottom-left arc back to the start.
					path.CloseFigure();
					g.DrawPath(pen, path);
				}
			}
			else
			{
				// Used when the rectangle is too small for the rounded path.
				g.DrawRectangle(pen, bounds);
			}
		}

		#endregion
	}
	#endregion

	#region WhoUseIt

	/// <summary>
	/// As a value type it is copied on assignment, so a change only takes effect in the control
	/// when UsedBy is reassigned; DBType is not read in this code.
	/// </summary>
	public struct WhoUseIt
	{
		public ApplicationInd    ApplicationType;
		public ManageModeInd     ManageMode;
		public DBTypeInd         DBType;

		public WhoUseIt(ApplicationInd indApplicationType, ManageModeInd indManageMode, DBTypeInd indDB)
		{
			ApplicationType = indApplicationType;
			ManageMode      = indManageMode;
			DBType           = indDB; 
		}

	}
	#endregion

	#region ServerEventArgs

	#region class ServerEventArgs
	/// <summary>
	/// Summary description for ServerEventArgs.
	/// </summary>
	public class ServerEventArgs : System.EventArgs
	{
		private object       m_ConnectParameters;
		private bool		 m_HostIsChanged;

		/// <summary>
		/// The comparison is by reference for object, so assigning an equal but distinct instance
		/// still replaces the stored value.
		/// </summary>
		public object ConnectParameters{get{return this.m_ConnectParameters;} set{if(this.m_ConnectParameters != value)this.m_ConnectParameters = value;}}
		public bool HostIsChanged{get{return this.m_HostIsChanged;} set{if(this.m_HostIsChanged != value)this.m_HostIsChanged = value;}}
		public ServerEventArgs()
		{}
	
	}
	#endregion  //ServerEventArgs

	#region Delegate ServerConnectEventHandler
	#endregion //ServerEventHandler
	#endregion

	#region RegisterServerEventArgs
	/// <summary>
	/// Summary description for RegisterServerEventArgs.
	/// </summary>
	public class RegisterServerEventArgs : System.EventArgs
	{
		/// <summary>
		/// Starts as null.
		/// </summary>
		private string       m_ServerName;

		public string ServerName
		{
			get{return this.m_ServerName;} 
			set
			{ if(this.m_ServerName != value)
			  this.m_ServerName = value;
			}
		}
		public RegisterServerEventArgs()
		{ }
}

#endregion  //RegisterServerEventArgs

	#region ComboEventArgs

	#region class ComboEventArgs
	/// <summary>
	/// Summary description for ComboEventArgs.
	/// </summary>
	public class ComboEventArgs : System.EventArgs
		{
		/// <summary>
		/// Carries the combo editor together with a result flag and parameters.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit m_ComboBox;
		private object       m_ConnectParameters;
		private bool         m_ReturnState;

		public DevExpress.XtraEditors.ComboBoxEdit ComboBox{get{return this.m_ComboBox;}
															set{this.m_ComboBox = value;}
														   }
		public bool ReturnState{get{return this.m_ReturnState;}
								set{this.m_ReturnState = value;}
							   }
		public object ConnectParameters { get{return this.m_ConnectParameters;} 
										set{this.m_ConnectParameters = value;}
										}
		public ComboEventArgs()
		{ }
	
	}
	#endregion  //ComboboxEventArgs

	#region Delegate ComboHandler
	public delegate void ConnectComboxEventHandler(object sender, ComboEventArgs e);
	#endregion //ComboHandler
#endregion

	#region OptionsEventArgs

#region class OptionsEventArgs
/// <summary>
/// Summary description for OptionsEventArgs.
/// </summary>
public class OptionsEventArgs : System.EventArgs
{
	#region private members
	/// <summary>
	/// UsedBy is read through LinkParameters, so it reflects whatever LinkParameters holds at the
	/// time it is read.
	/// </summary>
	CNSParameters m_LinkParameters;
	bool      m_NeedRefresh;

		#region UsedBy
		public WhoUseIt UsedBy
		{
			get{return m_LinkParameters.UsedBy;}
		}
		#endregion
	public bool NeedRefresh
	{
		get{return this.m_NeedRefresh;} 
		set
		{if(this.m_NeedRefresh != value)
		 this.m_NeedRefresh = value;
		}
	}
	public CNSParameters LinkParameters
	{
		get{return this.m_LinkParameters;} 
		set{this.m_LinkParameters = value;}
	}
	public OptionsEventArgs()
	{ }
	#endregion
}

#endregion  //OptionsEventArgs

#region Delegate OptionsHandler
public delegate void OptionsHandler(object sender, OptionsEventArgs e);
#endregion //OptionsHandler

#endregion

	#region ScriptGenEventArgs

	#region class ScriptGenEventArgs
	/// <summary>
	/// Summary description for ScriptGenEventArgs.
	/// </summary>
	public class ScriptGenEventArgs : System.EventArgs
	{
		private ConnectionOptions m_ConnectParams;
		private string       m_ScriptText;
		private object       m_Tag;
		private string		 editorCaption;

		public ConnectionOptions ConnectParams{get{return m_ConnectParams;} set {m_ConnectParams = value;}}
		public string ScriptText{get{return m_ScriptText;} set{if(m_ScriptText != value)m_ScriptText = value;}}
		public object Tag {get{return m_Tag;} set{if(m_Tag != value)m_Tag = value;}}
		public string EditorCaption
		{
			get { return editorCaption; }
			set { editorCaption = value; }
		}

		public ScriptGenEventArgs()
		{}
	}
	#endregion  //ScriptGenEventArgs

	#region Delegate ScriptGenDataEventHandler
	public delegate void ScriptGenDataEventHandler(object sender, ScriptGenEventArgs e);
	#endregion  ScriptGenDataEventHandler
	#endregion

	#region ProjectChangedEventArgs
	/// <summary>
	/// Summary description for ProjectChangedEventArgs.
	/// </summary>
	public class ProjectChangedEventArgs : System.EventArgs
	{
		private bool       m_ProjectModified;
		/// <summary>
		/// Initialized to an empty string, unlike SnapshotEventArgs.FileName, which starts as null.
		/// </summary>
		private string     m_FileName        = string.Empty;

		public bool ProjectModified{get{return m_ProjectModified;} set {if(m_ProjectModified != value)m_ProjectModified = value;}}
		public string FileName {get{return m_FileName;} set{if(m_FileName != value)m_FileName = value;}}


		public ProjectChangedEventArgs()
		{}
	}
	#endregion  //ProjectChangedEventArgs

	#region SnapshotEventArgs
	/// <summary>
	/// Summary description for SnapshotEventArgs.
	/// </summary>
	public class SnapshotEventArgs : System.EventArgs
	{
		/// <summary>
		/// The DB2ConnectSnap forwarder ignores this value when it re-raises the event.
		/// </summary>
		private string     m_FileName;

		public string FileName {get{return m_FileName;} set{if(m_FileName != value)m_FileName = value;}}

		public SnapshotEventArgs()
		{}
	}
	#endregion  //SnapshotEventArgs
}

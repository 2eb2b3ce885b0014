/*
 * A user control that gathers connection settings (alias, login, password, connect-as mode,
 * connect-using choice and schema) and mirrors them into one shared ConnectParams object. Host
 * code fills the alias and schema lists through the FillAliasesItems and FillSchemasItems
 * delegates. Each one receives the combo and the current parameters in a ComboEventArgs and
 * reports success through ReturnState. Edits to the alias, login or schema raise DataChanged
 * unless InProgress is set, which PrepareConnection does while it loads values in bulk. Changing
 * the alias clears the schema list, and Refresh or opening a near-empty schema list refills it
 * through DoRefresh.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
    public class OraConnectDBCatalog : Base.UCBaseDC
	{
        #region Resources
        public static readonly string res_OraConnectDBCatalog = DorleRia.General.UI.Properties.Resources.CommonUI_Refreshing;
        #endregion
        #region WinForm Fields
        private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.TextEdit teLogin;
		private DevExpress.XtraEditors.TextEdit tePassword;
		private System.ComponentModel.IContainer components;
        #endregion
        #region Private fields
        /// <summary>
        /// The same instance is refreshed from the controls each time ConnectParameters is read, so
        /// every handler and event receives this one object.
        /// </summary>
        private ConnectParams m_ConnectParameters;
		/// <summary>
		/// Placeholder put into the schema combo when it is cleared; ThreeStateFillStatus treats a
		/// schema equal to it as empty.
		/// </summary>
		private string m_EmptySchemaText;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private DevExpress.XtraEditors.ComboBoxEdit cbAlias;
        private DevExpress.XtraEditors.ComboBoxEdit cbSchema;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.MemoEdit meInfo;
        /// <summary>
        /// While true, the edit handlers skip DataChanged and skip clearing the schema list.
        /// </summary>
        private bool m_InProgress;
        private bool m_Refreshing;
        private FillComboEventHandler m_FillSchemasItems;
        private System.Windows.Forms.GroupBox gbInfo;
        private DevExpress.XtraEditors.ComboBoxEdit cbConnectUsing;
        private DevExpress.XtraEditors.ComboBoxEdit cbConnectAS;
        private System.Windows.Forms.Label lblConnectUsing;
        /// <summary>
        /// When set, FillSchemasComboBox skips reselecting the saved schema and DoRefresh leaves
        /// Refreshing true, so whoever fills the list must reset Refreshing.
        /// </summary>
        private bool m_FilledByOtherThread;
        private bool m_HideSchemas;
		#endregion

		#region Public Events
		public event ServerEventHandler DataChanged;
		public event RegisterServerEventHandler RegisterNewServer;
		/// <summary>
		/// A plain delegate field rather than an event; FillAliasComboBox invokes it.
		/// </summary>
		public FillComboEventHandler FillAliasesItems;
		#endregion

		#region Constructor and Dispose
		public OraConnectDBCatalog()
		{
			InitializeComponent();

			// Must run after InitializeComponent, because it wires handlers to the controls
			// created there.
			MyInitializeComponents();
		}

		private void MyInitializeComponents()
		{
			EmptySchemaText = string.Empty;
			m_ConnectParameters = new ConnectParams();

            // Alias and login share one handler, which casts the sender to TextEdit; ComboBoxEdit
            // derives from TextEdit, so the cast holds for both.
            cbAlias.EditValueChanged += new EventHandler(teHost_EditValueChanged);
            teLogin.EditValueChanged += new EventHandler(teHost_EditValueChanged);
            cbSchema.EditValueChanged += new EventHandler(cbSchema_EditValueChanged);
            btnRefresh.Click+=new EventHandler(btnRefresh_Click);
			this.SizeChanged += new EventHandler(DB2Connect_SizeChanged);
            cbConnectAS.TextChanged+=new EventHandler(cbConnectAS_TextChanged);
            cbConnectUsing.TextChanged+=new EventHandler(cbConnectUsing_TextChanged);
			m_HideSchemas = false;
            // The connect-as combo is hidden, and the login box is widened from 72 to the alias
            // width so it fills the freed space.
            this.cbConnectAS.Visible = false;
            teLogin.Width = cbAlias.Width;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.teLogin = new DevExpress.XtraEditors.TextEdit();
            this.tePassword = new DevExpress.XtraEditors.TextEdit();
            this.cbAlias = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.cbSchema = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.meInfo = new DevExpress.XtraEditors.MemoEdit();
            this.gbInfo = new System.Windows.Forms.GroupBox();
            this.cbConnectUsing = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbConnectAS = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblConnectUsing = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.teLogin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAlias.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.meInfo.Properties)).BeginInit();
            this.gbInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbConnectUsing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbConnectAS.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "&Login:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(0, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 11);
            this.label6.TabIndex = 7;
            this.label6.Text = "&Password:";
            // 
            // teLogin
            // 
            this.teLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teLogin.EditValue = "";
            this.teLogin.Location = new System.Drawing.Point(96, 24);
            this.teLogin.Name = "teLogin";
            this.teLogin.Size = new System.Drawing.Size(72, 20);
            this.teLogin.TabIndex = 5;
            // 
            // tePassword
            // 
            this.tePassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tePassword.EditValue = "";
            this.tePassword.Location = new System.Drawing.Point(96, 48);
            this.tePassword.Name = "tePassword";
            this.tePassword.Properties.PasswordChar = '*';
            this.tePassword.Size = new System.Drawing.Size(144, 20);
            this.tePassword.TabIndex = 8;
            // 
            // cbAlias
            // 
            this.cbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAlias.EditValue = "";
            this.cbAlias.Location = new System.Drawing.Point(96, 0);
            this.cbAlias.Name = "cbAlias";
            this.cbAlias.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAlias.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbAlias.Size = new System.Drawing.Size(144, 20);
            this.cbAlias.TabIndex = 3;
            this.cbAlias.TextChanged += new System.EventHandler(this.cbAlias_TextChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(165, 305);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 12;
            this.btnRefresh.Text = "&Refresh";
            // 
            // cbSchema
            // 
            this.cbSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSchema.EditValue = "";
            this.cbSchema.Location = new System.Drawing.Point(96, 72);
            this.cbSchema.Name = "cbSchema";
            this.cbSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSchema.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.cbSchema.Size = new System.Drawing.Size(144, 20);
            this.cbSchema.TabIndex = 10;
            this.cbSchema.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.cbSchema_QueryPopUp);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 11);
            this.label1.TabIndex = 9;
            this.label1.Text = "&Schema:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 11);
            this.label2.TabIndex = 2;
            this.label2.Text = "&TNS alias:";
            // 
            // meInfo
            // 
            this.meInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.meInfo.EditValue = "";
            this.meInfo.Location = new System.Drawing.Point(3, 16);
            this.meInfo.Name = "meInfo";
            this.meInfo.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.meInfo.Properties.Appearance.Options.UseBackColor = true;
            this.meInfo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.meInfo.Properties.ReadOnly = true;
            this.meInfo.Properties.WordWrap = false;
            this.meInfo.Size = new System.Drawing.Size(231, 182);
            this.meInfo.TabIndex = 0;
            // 
            // gbInfo
            // 
            this.gbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbInfo.Controls.Add(this.meInfo);
            this.gbInfo.Location = new System.Drawing.Point(3, 98);
            this.gbInfo.Name = "gbInfo";
            this.gbInfo.Size = new System.Drawing.Size(237, 201);
            this.gbInfo.TabIndex = 11;
            this.gbInfo.TabStop = false;
            this.gbInfo.Text = "Alias description:";
            // 
            // cbConnectUsing
            // 
            this.cbConnectUsing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbConnectUsing.EditValue = "";
            this.cbConnectUsing.Location = new System.Drawing.Point(96, 94);
            this.cbConnectUsing.Name = "cbConnectUsing";
            this.cbConnectUsing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbConnectUsing.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbConnectUsing.Size = new System.Drawing.Size(144, 20);
            this.cbConnectUsing.TabIndex = 1;
            this.cbConnectUsing.Visible = false;
            // 
            // cbConnectAS
            // 
            this.cbConnectAS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbConnectAS.EditValue = "Normal";
            this.cbConnectAS.Location = new System.Drawing.Point(170, 24);
            this.cbConnectAS.Name = "cbConnectAS";
            this.cbConnectAS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbConnectAS.Properties.Items.AddRange(new object[] {
            "Normal",
            "SYSDBA",
            "SYSOPER"});
            this.cbConnectAS.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbConnectAS.Size = new System.Drawing.Size(70, 20);
            this.cbConnectAS.TabIndex = 6;
            // 
            // lblConnectUsing
            // 
            this.lblConnectUsing.Location = new System.Drawing.Point(0, 99);
            this.lblConnectUsing.Name = "lblConnectUsing";
            this.lblConnectUsing.Size = new System.Drawing.Size(80, 15);
            this.lblConnectUsing.TabIndex = 0;
            this.lblConnectUsing.Text = "Connect usin&g:";
            this.lblConnectUsing.Visible = false;
            // 
            // OraConnectDBCatalog
            // 
            this.Controls.Add(this.cbConnectUsing);
            this.Controls.Add(this.lblConnectUsing);
            this.Controls.Add(this.cbConnectAS);
            this.Controls.Add(this.gbInfo);
            this.Controls.Add(this.cbSchema);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.cbAlias);
            this.Controls.Add(this.tePassword);
            this.Controls.Add(this.teLogin);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Name = "OraConnectDBCatalog";
            this.Size = new System.Drawing.Size(240, 328);
            ((System.ComponentModel.ISupportInitialize)(this.teLogin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAlias.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.meInfo.Properties)).EndInit();
            this.gbInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbConnectUsing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbConnectAS.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#region Properties
		public bool HideSchemas
		{
			get 
			{
				return m_HideSchemas;
			}
			set 
			{
				m_HideSchemas = value;
				// Re-lays out the description box at once, so toggling takes effect without a
				// resize.
				ApplyNewStyle(value);
			}
		}

		public FillComboEventHandler FillSchemasItems
		{
            get { return m_FillSchemasItems; }
			set { m_FillSchemasItems = value; }
		}

        public bool FilledByOtherThread
        {
            get{ return m_FilledByOtherThread; }
            set{ m_FilledByOtherThread = value; }
        }

        public bool Refreshing
        {
            get { return m_Refreshing; }
            // Disables the Refresh button while true; cbSchema_QueryPopUp also refuses to start
            // another refresh while it is set.
            set { m_Refreshing = value; btnRefresh.Enabled = !value; }
        }

        public string ConnectAS
        {
            get { return cbConnectAS.Text; }
            set
            {
                cbConnectAS.Text=value;
            }
        }
        public string ConnectUsing
        {
            get { return cbConnectUsing.Text; }
            set { cbConnectUsing.Text = value; }
        }
        public string DBAlias
        {
            get { return cbAlias.Text; }
            set { cbAlias.Text = value; }
        }
        public string Schema
        {
            get { return cbSchema.Text; }
            set { cbSchema.Text = value; }
        }
        public DevExpress.XtraEditors.ComboBoxEdit SchemaList
        {
            get { return cbSchema; }
        }
        public DevExpress.XtraEditors.ComboBoxEdit HomeList
        {
            get { return cbConnectUsing; }
        }
        public string Login
        {
            get { return teLogin.Text; }
            set { teLogin.Text = value; }
        }
        public string Password
        {
            get { return tePassword.Text; }
            set { tePassword.Text = value; }
        }
        public bool IsFilled
        {
            get
            {
                return ThreeStateFillStatus == ConnectDialogFillStatus.Filled;
            }
        }
 		public ConnectDialogFillStatus ThreeStateFillStatus
		{
			get
			{
				// A schema that is empty, all whitespace or equal to EmptySchemaText gives
				// EmptySchema. A real schema with an empty alias or login gives NotFilled, for
				// example "HR" with no login. The password is never checked.
				if (this.Schema != EmptySchemaText && this.Schema.Trim().Length > 0)
				{
					if (DBAlias.Length > 0 && Login.Length > 0 && this.Schema != EmptySchemaText)
					{
						return ConnectDialogFillStatus.Filled;
					}
					return ConnectDialogFillStatus.NotFilled;
				}
				return ConnectDialogFillStatus.EmptySchema;
			}
		}

		public string EmptySchemaText
		{
			get{return m_EmptySchemaText;}
			set{m_EmptySchemaText = value;}
		}

		public bool InProgress
		{
			get{ return m_InProgress;}
			set
			{
				if (m_InProgress != value)
				{
					m_InProgress = value;
				}
			}
		}

		public ConnectParams ConnectParameters
		{
			get
			{
				// Copies the current control values into the shared object first, so callers
				// always see fresh values on the same instance.
				AssignParameters();
				return m_ConnectParameters;
			}
		}
		public DevExpress.XtraEditors.ComboBoxEdit AliasesList
		{
			get{return cbAlias;}
		}
		#endregion

		#region Event Handlers
        private void cbConnectUsing_TextChanged(object sender, EventArgs e)
        {
            // Text that selects no item snaps the combo to its first item, so it always shows an
            // entry from its list.
            if (cbConnectUsing.SelectedIndex == -1)
                cbConnectUsing.SelectedIndex = 0;
        }

        private void cbConnectAS_TextChanged(object sender, EventArgs e)
        {
            if (cbConnectAS.SelectedIndex == -1)
                cbConnectAS.SelectedIndex = 0;
        }

        private void DB2Connect_SizeChanged(object sender, EventArgs e)
        {
            ApplyNewStyle(m_HideSchemas);
        }
		private void ApplyNewStyle(bool hide)
		{
			// Example with the designer sizes: schema row at Y=72 and height 20. Shown puts the
			// box at 72+20+6=98, hidden puts it at 72, so the box takes over the schema row.
			Point newLocation = new Point(gbInfo.Location.X, gbInfo.Location.Y);
			if (hide)
			{
				newLocation.Y = cbSchema.Location.Y;
			}
			else
			{
				newLocation.Y = cbSchema.Location.Y + cbSchema.Size.Height + 6;
			}
			newLocation.X = 0;
			gbInfo.Location = newLocation;
		
			// The 29 pixels leave room for the Refresh button, which is 23 high and anchored at
			// the bottom. With a height of 328 and Y=98, this gives 201, the designer height.
			gbInfo.Height = this.Height - gbInfo.Location.Y - 29;
			gbInfo.Width = this.Width;
		}

		private void cbAlias_TextChanged( object sender, EventArgs e )
		{
			// Also runs when PrepareConnection sets the alias, because only the EditValueChanged
			// handlers check InProgress.
			RefreshAliasDetails();
		}
        // Always if button clicked we need refresh Schemas list
		private void btnRefresh_Click( object sender, EventArgs e )
		{
            DoRefresh();
        }

        private void AssignParameters()
        {
            m_ConnectParameters.Login = Login;
            m_ConnectParameters.Password = Password;
            m_ConnectParameters.DBAlias = DBAlias;
            m_ConnectParameters.Security = ConnectAS;
            m_ConnectParameters.CertFileName = ConnectUsing;
            m_ConnectParameters.CurrentSchema = Schema;
        }
		public void PrepareConnection(ConnectParams connect)
		{
            // Suppresses per-field DataChanged and schema clearing while the values load. The
            // finally block restores the flag even if a setter throws, and one DataChanged
            // follows. Schema is not loaded here.
            InProgress = true;
            try
            {
                Login = connect.Login;
                Password = connect.Password;
                DBAlias = connect.DBAlias;
                ConnectAS = connect.Security;
                ConnectUsing = connect.CertFileName;
            }
            finally
            {
                InProgress = false;
            }
            OnDataChanged(false);
		}

        /// <summary>
        /// This function apply changed parameters, from control to object just like reverce PrepareConnection
        /// </summary>
        /// <param name="connect"></param>
        public void ApplyConnection(ConnectParams connect)
        {
            connect.Login = Login;
            connect.Password = Password;
            connect.DBAlias = DBAlias;
            connect.Security = ConnectAS;
            connect.CertFileName = ConnectUsing;
        }
		private void OnDataChanged(bool needDBRefresh)
		{
			// Schemas can only be chosen once both a login and an alias are present.
			cbSchema.Enabled = Login.Length > 0 && DBAlias.Length > 0;
			if (DataChanged != null)
			{
				ServerEventArgs args = new ServerEventArgs();
				args.ConnectParameters = ConnectParameters;
				DataChanged(this, args);
			}
		}

		private void DoRegisterNewServer(string value)
		{
			if (RegisterNewServer != null)
			{
				RegisterServerEventArgs args = new RegisterServerEventArgs();
				args.ServerName = value;
				RegisterNewServer(this, args);
			}
		}
		private void AddServerItem(string value)
		{
			DoRegisterNewServer(value);
			OnDataChanged(false);
		}

		public bool FillAliasComboBox(DevExpress.XtraEditors.ComboBoxEdit sender, bool bRefresh)
		{
			// An existing list with no refresh request is reused without calling the handler and
			// counts as success. With no handler attached, the result is false.
			if (!bRefresh && sender.Properties.Items.Count > 0) return true;

			bool result = false;

			if (FillAliasesItems != null)
			{
				ComboEventArgs args = new ComboEventArgs();
				args.ComboBox = sender;
				args.ConnectParameters = ConnectParameters;
				try
				{
					// On success, the current alias is announced through RegisterNewServer and
					// DataChanged is raised. On any exception the alias list and text are cleared
					// and the exception is rethrown.
					FillAliasesItems(this, args);
					bool bWasInProgress = InProgress;
					InProgress = true;
					try
					{
					}
					finally
					{
						InProgress = bWasInProgress;
					}
					result = args.ReturnState;
					AddServerItem(DBAlias);
				}
				catch
				{
					ClearAliasesComboBox(sender);
					throw;
				}
			}
			return result;
		}

		private bool FillSchemasComboBox(DevExpress.XtraEditors.ComboBoxEdit sender)
		{
			bool result = false;

			if (FillSchemasItems != null)
			{
				// Kept so the same schema can be reselected after the handler replaces the items.
				// If it is no longer listed, the first item is selected instead.
				string sTemp = sender.Text;	// Save it!
				ComboEventArgs args = new ComboEventArgs();
				args.ComboBox = sender;
				args.ConnectParameters = ConnectParameters;

				try
				{
					FillSchemasItems(this, args);
					bool bWasInProgress = InProgress;
					InProgress = true;
					try
					{
					}
					finally
					{
						InProgress = bWasInProgress;
					}
					result = args.ReturnState;
				}
				catch
				{
					ClearSchemasComboBox(sender);
					throw;
				}

				if (!FilledByOtherThread)
				{
					int index = sender.Properties.Items.IndexOf(sTemp);
					if (index >= 0)
						sender.SelectedIndex = index;
					else
						sender.SelectedIndex = 0;
				}
			}

			return result;
		}

		private void ClearAliasesComboBox(DevExpress.XtraEditors.ComboBoxEdit sender)
		{
			sender.Properties.Items.Clear();
			sender.Text = string.Empty;
			// The ConnectParameters getter re-copies every control value before this field is
			// overwritten.
			ConnectParameters.DBAlias = string.Empty;
		}

		private void ClearSchemasComboBox(DevExpress.XtraEditors.ComboBoxEdit sender)
		{
			sender.Properties.Items.Clear();
			sender.Text = EmptySchemaText;
			ConnectParameters.CurrentSchema = EmptySchemaText;
		}

		private void cbSchema_EditValueChanged( object sender, EventArgs e )
		{
			if (!InProgress)
			{
				OnDataChanged(true);
			}
		}

		private void teHost_EditValueChanged( object sender, EventArgs e )
		{
			DevExpress.XtraEditors.TextEdit temp = (DevExpress.XtraEditors.TextEdit)sender;
			if (!InProgress)
			{
				OnDataChanged(true);
				// Only an alias change clears the schemas, since the list belongs to the chosen
				// alias; a login edit keeps it.
				if ((object)cbAlias==sender)
				{
					ClearSchemasComboBox(cbSchema);
				}
			}
		}

		private void cbSchema_QueryPopUp( object sender, CancelEventArgs e )
		{
			DevExpress.XtraEditors.ComboBoxEdit combo = (DevExpress.XtraEditors.ComboBoxEdit)sender;
			// A count of one or less, such as just a placeholder, triggers a refill when the list
			// is opened, but never while a refresh is running.
			if(combo.Properties.Items.Count <= 1 && !this.Refreshing)
				DoRefresh();
        }
		private void DoRefresh()
		{
			// A false fill result resets the schema to EmptySchemaText. DataChanged is raised
			// either way. The cursor is always restored, but Refreshing stays set when another
			// thread fills the list.
			Cursor.Current = Cursors.WaitCursor;
			Refreshing = true;
			try
			{
				if (!FillSchemasComboBox(cbSchema)) 
				{
					ClearSchemasComboBox(cbSchema);
				}
				OnDataChanged(false);
			}
			finally
			{
				if (!FilledByOtherThread)
				{
					Refreshing = false;
				}
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		#region Additional Methods
        /// <summary>
        /// Refresh the description box with additional details of the selected alias.
        /// </summary>
		public void RefreshAliasDetails()
		{
			try
			{
				// Tag is read as a SortedList keyed by alias text with string[] values. The first
				// element is dropped, so {"X","a","b"} shows the lines "a" and "b". If no entry
				// matches, the memo is left unchanged, and any exception, including one from an
				// empty array, is swallowed.
				if (cbAlias.Text != string.Empty && cbAlias.Tag!=null && cbAlias.Tag is SortedList && ((SortedList)cbAlias.Tag).ContainsKey(cbAlias.Text))
				{
					string[] details = (string[])((SortedList)cbAlias.Tag)[cbAlias.Text];
					string[] temp = new string[details.Length - 1];
					for (int i = 0; i < temp.Length; i++)
						temp[i] = details[i + 1];
					meInfo.Lines = temp;
				}
			}
			catch{}
		}
		#endregion
    }
}

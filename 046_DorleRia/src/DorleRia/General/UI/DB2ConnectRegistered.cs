/*
 * Provides a panel for picking a registered database alias, entering a login and password,
 * choosing a schema, and viewing catalog details for the chosen alias. The host fills the alias
 * and schema combos through the FillAliasesItems and FillSchemasItems delegates. Each editor
 * change goes through OnDataChanged, which sets whether the schema combo and Refresh button are
 * enabled. It then raises DataChanged with ConnectParameters, whose getter first copies the
 * editors into the shared m_ConnectParameters object. The InProgress flag stops those
 * notifications while PrepareConnection loads a connection into the editors. The Refreshing flag
 * keeps a schema reload from starting while one is already running.
 */
using System;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.UI.Base;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for DB2ConnectRegistered.
	/// </summary>
	public class DB2ConnectRegistered : UCBaseDC
	{	
		#region UI component creation
		public static readonly string res_DB2ConnectDBCatalog = Properties.Resources.CommonUI_Refreshing;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.TextEdit teLogin;
		private DevExpress.XtraEditors.TextEdit tePassword;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Shared parameters object; every read of ConnectParameters overwrites its fields from the
		/// editors, and the ConnectParameters setter replaces it.
		/// </summary>
		private ConnectParams m_ConnectParameters;
		private string m_EmptySchemaText;
		private DevExpress.XtraEditors.SimpleButton btnRefresh;
		private DevExpress.XtraEditors.ComboBoxEdit cbSchema;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.MemoEdit meInfo;
		/// <summary>
		/// While true, the schema, login, password and alias change handlers skip OnDataChanged.
		/// </summary>
		private bool m_InProgress;
		private bool m_Refreshing;
		private FillComboEventHandler m_FillSchemasItems = null;
		private DevExpress.XtraEditors.GroupControl gbInfo;
		private DevExpress.XtraEditors.ComboBoxEdit cbAlias;
		/// <summary>
		/// When true, DoRefresh leaves Refreshing set and FillSchemasComboBox does not reselect an
		/// item, leaving both to whoever fills the list.
		/// </summary>
		private bool m_FilledByOtherThread = false;
		public bool m_HideSchemas = false;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlSchema;
		private System.Windows.Forms.Panel pnlRefresh;
		/// <summary>
		/// Login text the schema list was last loaded for, compared in cbSchema_QueryPopUp to
		/// decide on a reload.
		/// </summary>
		private string m_Login;
		public FillComboEventHandler FillAliasesItems;

		public DB2ConnectRegistered()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent because it subscribes to events of the controls
			// created there.
			MyInitializeComponents();
		}

		/// <summary>
		/// Wires handlers, starts with an empty ConnectParams, then calls OnDataChanged(false) so
		/// the enabled state matches the empty editors (no alias, so schema and Refresh start
		/// disabled).
		/// </summary>
		private void MyInitializeComponents()
		{
			// 
			// EmptySchemaText
			// 
			EmptySchemaText = string.Empty;
			//
			//m_ConnectParameters
			//
			m_ConnectParameters = new ConnectParams();
			// 
			// Events layout
			// 
			this.cbAlias.EditValueChanged += new EventHandler(teHost_EditValueChanged);
			this.teLogin.EditValueChanged += new EventHandler(teLogin_EditValueChanged);
			this.tePassword.TextChanged += new EventHandler(tePassword_TextChanged);
			this.cbSchema.EditValueChanged += new EventHandler(cbSchema_EditValueChanged);
			this.btnRefresh.Click += new EventHandler(btnRefresh_Click);
			this.cbSchema.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.cbSchema_QueryPopUp);
			// Alias text changes refresh the catalog memo, even while InProgress is set.
			this.cbAlias.TextChanged += new EventHandler(cbAlias_TextChanged);
			this.SizeChanged += new EventHandler(DB2ConnectDBRegistered_SizeChanged);
			//
			// State
			//
			OnDataChanged(false);
		}
		

		/// <summary>
		// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
					
			} 
			base.Dispose( disposing );
		}	
		
		/// <summary>
		/// Lays out pnlTop (alias, login, password) docked top, pnlSchema below it, pnlRefresh at
		/// the bottom and gbInfo filling the rest; cbAlias text editing is disabled so an alias can
		/// only be picked from its list.
		/// </summary>
		private void InitializeComponent()
		{
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.teLogin = new DevExpress.XtraEditors.TextEdit();
			this.tePassword = new DevExpress.XtraEditors.TextEdit();
			this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
			this.cbSchema = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.meInfo = new DevExpress.XtraEditors.MemoEdit();
			this.gbInfo = new DevExpress.XtraEditors.GroupControl();
			this.cbAlias = new DevExpress.XtraEditors.ComboBoxEdit();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.pnlSchema = new System.Windows.Forms.Panel();
			this.pnlRefresh = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.teLogin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSchema.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.meInfo.Properties)).BeginInit();
			this.gbInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbAlias.Properties)).BeginInit();
			this.pnlTop.SuspendLayout();
			this.pnlSchema.SuspendLayout();
			this.pnlRefresh.SuspendLayout();
			this.SuspendLayout();
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 29);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "&Login:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(0, 54);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 19);
			this.label6.TabIndex = 4;
			this.label6.Text = "&Password:";
			// 
			// teLogin
			// 
			this.teLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.teLogin.EditValue = "";
			this.teLogin.Location = new System.Drawing.Point(96, 25);
			this.teLogin.Name = "teLogin";
			this.teLogin.Size = new System.Drawing.Size(151, 20);
			this.teLogin.TabIndex = 1;
			// 
			// tePassword
			// 
			this.tePassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tePassword.EditValue = "";
			this.tePassword.Location = new System.Drawing.Point(96, 49);
			this.tePassword.Name = "tePassword";
			this.tePassword.Properties.PasswordChar = '*';
			this.tePassword.Size = new System.Drawing.Size(151, 20);
			this.tePassword.TabIndex = 2;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.Location = new System.Drawing.Point(169, 4);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(75, 23);
			this.btnRefresh.TabIndex = 0;
			this.btnRefresh.Text = "&Refresh";
			// 
			// cbSchema
			// 
			this.cbSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbSchema.EditValue = "";
			this.cbSchema.Location = new System.Drawing.Point(96, 0);
			this.cbSchema.Name = "cbSchema";
			this.cbSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbSchema.Size = new System.Drawing.Size(151, 20);
			this.cbSchema.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 19);
			this.label1.TabIndex = 6;
			this.label1.Text = "&Schema:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 19);
			this.label2.TabIndex = 0;
			this.label2.Text = "Registered as:";
			// 
			// meInfo
			// 
			this.meInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.meInfo.EditValue = "";
			this.meInfo.Location = new System.Drawing.Point(3, 16);
			this.meInfo.Name = "meInfo";
			this.meInfo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.meInfo.Properties.ReadOnly = true;
			this.meInfo.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.meInfo.Properties.WordWrap = false;
			this.meInfo.Size = new System.Drawing.Size(241, 108);
			this.meInfo.TabIndex = 0;
			// 
			// gbInfo
			// 
			this.gbInfo.Controls.Add(this.meInfo);
			this.gbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbInfo.Location = new System.Drawing.Point(0, 96);
			this.gbInfo.Name = "gbInfo";
			this.gbInfo.Size = new System.Drawing.Size(247, 127);
			this.gbInfo.TabIndex = 2;
			this.gbInfo.TabStop = false;
			this.gbInfo.Text = "Catalog &Information";
			// 
			// cbAlias
			// 
			this.cbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbAlias.EditValue = "";
			this.cbAlias.Location = new System.Drawing.Point(96, 1);
			this.cbAlias.Name = "cbAlias";
			this.cbAlias.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbAlias.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbAlias.Size = new System.Drawing.Size(151, 20);
			this.cbAlias.TabIndex = 0;
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.cbAlias);
			this.pnlTop.Controls.Add(this.tePassword);
			this.pnlTop.Controls.Add(this.label2);
			this.pnlTop.Controls.Add(this.label5);
			this.pnlTop.Controls.Add(this.label6);
			this.pnlTop.Controls.Add(this.teLogin);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(247, 72);
			this.pnlTop.TabIndex = 0;
			// 
			// pnlSchema
			// 
			this.pnlSchema.Controls.Add(this.cbSchema);
			this.pnlSchema.Controls.Add(this.label1);
			this.pnlSchema.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSchema.Location = new System.Drawing.Point(0, 72);
			this.pnlSchema.Margin = new System.Windows.Forms.Padding(0);
			this.pnlSchema.Name = "pnlSchema";
			this.pnlSchema.Size = new System.Drawing.Size(247, 24);
			this.pnlSchema.TabIndex = 1;
			// 
			// pnlRefresh
			// 
			this.pnlRefresh.Controls.Add(this.btnRefresh);
			this.pnlRefresh.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlRefresh.Location = new System.Drawing.Point(0, 223);
			this.pnlRefresh.Margin = new System.Windows.Forms.Padding(0);
			this.pnlRefresh.Name = "pnlRefresh";
			this.pnlRefresh.Size = new System.Drawing.Size(247, 30);
			this.pnlRefresh.TabIndex = 3;
			// 
			// DB2ConnectRegistered
			// 
			this.Controls.Add(this.gbInfo);
			this.Controls.Add(this.pnlSchema);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.pnlRefresh);
			this.Name = "DB2ConnectRegistered";
			this.Size = new System.Drawing.Size(247, 253);
			((System.ComponentModel.ISupportInitialize)(this.teLogin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSchema.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.meInfo.Properties)).EndInit();
			this.gbInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbAlias.Properties)).EndInit();
			this.pnlTop.ResumeLayout(false);
			this.pnlSchema.ResumeLayout(false);
			this.pnlRefresh.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public properties
		public bool CanChangeAlias
		{
			get{return this.cbAlias.Enabled;}
			set{this.cbAlias.Enabled = value;}
		}
		public bool CanChangeLogin
		{
			get{return this.teLogin.Enabled;}
			set{this.teLogin.Enabled = value;}
		}

		/// <summary>
		/// Enabling is always applied; disabling only takes effect when the password box holds
		/// non-blank text, so an empty password stays editable.
		/// </summary>
		public bool CanChangePassword
		{
			get{return this.tePassword.Enabled;}
			set
			{
				if (value)
				{
					this.tePassword.Enabled = value;
				}
				else
				{
					if (tePassword.Text.Trim().Length>0)
					{
						tePassword.Enabled = value;
					}
				}
			}
		}

		/// <summary>
		/// Hiding also makes Schema return empty and makes ThreeStateFillStatus ignore the schema.
		/// </summary>
		public bool HideSchemas
		{
			get{return m_HideSchemas;}
			set
			{
				m_HideSchemas = value;
				ApplyNewStyle(value);
			}
		}

		public bool FilledByOtherThread
		{
			get{return m_FilledByOtherThread;}
			set{m_FilledByOtherThread = value;}
		}

		/// <summary>
		/// The &amp;= means setting false never re-enables the button; it is re-enabled only by
		/// OnDataChanged.
		/// </summary>
		public bool Refreshing
		{
			get{return m_Refreshing;}
			set
			{
				m_Refreshing = value;
				this.btnRefresh.Enabled &= !value;
			}
		}

		public string DisplayName  { 

			get 
			{ 
				return cbAlias.Text;
			} 

			set 
			{  
				cbAlias.Text = value;
			} 
		}

		public string DefaultSchemaAuth { get; set; }

		/// <summary>
		/// The getter returns empty unless the selected item is a ConnectParams; the setter selects
		/// the first item whose ToString equals the value and leaves the selection unchanged when
		/// none matches.
		/// </summary>
		public string DBAlias  { 

			get 
			{ 
				if  ( AliasesList.SelectedItem != null && AliasesList.SelectedItem is ConnectParams ) 
				{
					return ((ConnectParams)AliasesList.SelectedItem).DBAlias;
				}
				else
				{
					return string.Empty ;
				}
			} 

			set 
			{ 
				foreach (object item in cbAlias.Properties.Items)
				{
					if (item.ToString()==value)
					{
						cbAlias.SelectedItem = item;
						break;
					}
				}
			} 
		}

		/// <summary>
		/// The setter shows an empty string as "&lt;NONE&gt;"; since EmptySchemaText starts empty,
		/// ThreeStateFillStatus counts "&lt;NONE&gt;" as a schema unless the host sets
		/// EmptySchemaText to it.
		/// </summary>
		public string Schema  { 

			get 
			{ 
				if (m_HideSchemas)
				{
					return string.Empty;
				}
				else
				{
					return SchemaList.Text;
				}
			} 

			set 
			{ 
				this.cbSchema.Text = value ==""? "<NONE>" : value;
			} 
		}

		public DevExpress.XtraEditors.ComboBoxEdit SchemaList
		{
			get{return cbSchema;}
		}
		
		public string Login  { 

			get 
			{ 
				return teLogin.Text;
			} 

			set 
			{  
				teLogin.Text = value;
			} 
		}

		public string Password  { 

			get 
			{ 
				return tePassword.Text;
			} 

			set 
			{  
				tePassword.Text = value;
			} 
		}

		public bool IsFilled 
		{
			get
			{
				return (ThreeStateFillStatus == ConnectDialogFillStatus.Filled);
			}
		}

		/// <summary>
		/// Credentials pass when the login is non-empty or the password is empty, e.g. login "",
		/// password "x" gives NotFilled. With schemas shown, a schema equal to EmptySchemaText or
		/// blank yields EmptySchema before credentials are checked.
		/// </summary>
		public ConnectDialogFillStatus ThreeStateFillStatus
		{
			get
			{
				if (m_HideSchemas)
				{
					if (DisplayName.Length>0)
					{
						if (Login.Length>0 || (Login.Length==0 && Password.Length==0))
						{
							return ConnectDialogFillStatus.Filled;
						}
					}
					return ConnectDialogFillStatus.NotFilled;
				}
				else
				{
					if (Schema!= EmptySchemaText && Schema.Trim().Length>0)
					{
						if (DisplayName.Length>0)
						{
							if (Login.Length>0 || (Login.Length==0 && Password.Length==0))
							{
								if (Schema!= EmptySchemaText)
								{
									return ConnectDialogFillStatus.Filled;
								}
							}
						}
						return ConnectDialogFillStatus.NotFilled;
					}
					else
					{
						return ConnectDialogFillStatus.EmptySchema;
					}
				}
			}
		}

		public string EmptySchemaText
		{
			get{return m_EmptySchemaText;}
			set{ m_EmptySchemaText = value;}
		}

		// for internal use only
		public bool InProgress 
		{
			// Only stores the value; no notification is raised when it changes.
			set
			{
				if (m_InProgress!=value)
				{
					m_InProgress = value;
				}
			}
			get{return m_InProgress;}
		}

		/// <summary>
		/// Reading calls AssignParameters, so callers get the same object refreshed from the
		/// editors; assigning loads the new object into the editors via PrepareConnection.
		/// </summary>
		public ConnectParams ConnectParameters 
		{
			get
			{
				AssignParameters();
				return m_ConnectParameters;
			}
			set
			{
				m_ConnectParameters = value;
				PrepareConnection(value);
			}
		}


		public DevExpress.XtraEditors.ComboBoxEdit AliasesList { 
			get { return this.cbAlias; }
		}

		public string CustomConnectionString { get; set; }

		public bool UseCustomConnString { get; set; }

		#endregion 
		#region Init / Apply connection

		private void DB2ConnectDBRegistered_SizeChanged(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Shows or hides the schema row and the Refresh button together.
		/// </summary>
		private void ApplyNewStyle(bool hide)
		{
			pnlSchema.Visible = !hide;
			pnlRefresh.Visible = !hide;
		}
		
		private void cbAlias_TextChanged(object sender, EventArgs e)
		{
			RefreshAliasDetails();
		}

		#endregion
		
		#region Events
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			DoRefresh();
		}

		#endregion

		/// <summary>
		/// If no ConnectParams item is selected, the fallback DBAlias is always empty, since that
		/// getter tests the same condition; DisplayName then comes from the combo text. The
		/// connection type and ConnectByDBAlias are set the same way on every call.
		/// </summary>
		private void AssignParameters()
		{
			m_ConnectParameters.Login = Login;
			m_ConnectParameters.Password = Password;
			m_ConnectParameters.DefaultSchemaAuth = DefaultSchemaAuth;
			m_ConnectParameters.CustomConnectionString = CustomConnectionString;
			m_ConnectParameters.UseCustomConnString = UseCustomConnString;
			if (AliasesList.SelectedItem != null && AliasesList.SelectedItem is ConnectParams )
			{
				m_ConnectParameters.DBAlias = ((ConnectParams)AliasesList.SelectedItem).DBAlias;
				m_ConnectParameters.DisplayName = ((ConnectParams)AliasesList.SelectedItem).DisplayName;
			}
			else
			{
				m_ConnectParameters.DBAlias = this.DBAlias;
				m_ConnectParameters.DisplayName = this.DisplayName;
			}
			if (m_HideSchemas)
			{
				m_ConnectParameters.CurrentSchema = string.Empty;
			}
			else
			{
				m_ConnectParameters.CurrentSchema = Schema;
			} 
			m_ConnectParameters.ConnectionType = DorleRia.Schema.Common.PlInterfaces.ConnectionTypeInd.DBAlias;
			// now we can establish connection only by this way
			m_ConnectParameters.ConnectByDBAlias = true;  
		}

		/// <summary>
		/// InProgress suppresses a DataChanged per editor, and a single OnDataChanged follows.
		/// Clearing the schema items makes the next popup reload them. DBAlias only selects an
		/// alias already in the list, so aliases must be loaded first.
		/// </summary>
		public void PrepareConnection(ConnectParams connect)
		{
			InProgress = true;
			try
			{
				cbSchema.Properties.Items.Clear();
				Login = connect.Login;
				Password = connect.Password;
				Schema = connect.CurrentSchema;
				DBAlias = connect.DBAlias;
				DefaultSchemaAuth = connect.DefaultSchemaAuth;
				CustomConnectionString = connect.CustomConnectionString;
				UseCustomConnString = connect.UseCustomConnString;
			}
			finally
			{
				InProgress = false;
			}
			OnDataChanged(false);
		}
		
		/// <summary>
		/// Copies the editors into the given object; unlike AssignParameters it leaves DisplayName
		/// and the connection type untouched.
		/// </summary>
		public void ApplyConnection(ConnectParams connect)
		{
			connect.Login = Login;
			connect.Password = Password;
			connect.CurrentSchema = Schema;
			connect.DBAlias = DBAlias;
			connect.DefaultSchemaAuth = DefaultSchemaAuth;
			connect.CustomConnectionString = CustomConnectionString;
			connect.UseCustomConnString = UseCustomConnString;
		}
		#region Controls events
		
		/// <summary>
		/// Schema and Refresh are enabled only when an alias is shown and the credentials pass the
		/// same test as ThreeStateFillStatus; hostChanged is true only for alias edits.
		/// </summary>
		private void OnDataChanged(bool hostChanged)
		{
			cbSchema.Enabled = ((Login.Length>0 || (Login.Length==0 && Password.Length ==0)) && DisplayName.Length>0);
			btnRefresh.Enabled = cbSchema.Enabled;
			if (DataChanged!=null)
			{
				ServerEventArgs eventArgs = new ServerEventArgs();
				eventArgs.HostIsChanged = hostChanged; 
				eventArgs.ConnectParameters = this.ConnectParameters;
				DataChanged(this,eventArgs);
			}
		}
		
		/// <summary>
		/// Without bRefresh, a non-empty combo returns true without calling the host. Without a
		/// handler the result is false. If the handler throws, the combo and alias are cleared and
		/// the exception is rethrown.
		/// </summary>
		public bool FillAliasComboBox(DevExpress.XtraEditors.ComboBoxEdit sender, bool bRefresh)
		{
			if (!bRefresh && sender.Properties.Items.Count > 0)
			{
				return true;
			}

			bool bState = false;
			
			if (FillAliasesItems != null)
			{
				ComboEventArgs comboEvent = new ComboEventArgs();
				comboEvent.ComboBox = sender;
				comboEvent.ConnectParameters = this.ConnectParameters;
				try
				{
					FillAliasesItems(this,comboEvent);
					bool bInProgress = InProgress;
					InProgress = true;
					try
					{
					}
					finally
					{
						InProgress = bInProgress;
					}
					bState = comboEvent.ReturnState;
				}
				catch
				{
					ClearAliasesComboBox(sender);
					throw;
				}
			}
			return bState;
		}

		/// <summary>
		/// Remembers the current text, lets the host fill the list, then reselects that text or
		/// falls back to index 0; e.g. "SALES" in ["ADMIN","SALES"] selects index 1, "X" selects
		/// "ADMIN". Handler exceptions propagate to DoRefresh.
		/// </summary>
		private bool FillSchemasComboBox(DevExpress.XtraEditors.ComboBoxEdit sender)
		{
			bool bState = false;

			if (FillSchemasItems != null)
			{
				string prevSchema = sender.Text;
				ComboEventArgs comboEvent = new ComboEventArgs();
				comboEvent.ComboBox = sender;
				comboEvent.ConnectParameters = this.ConnectParameters;
					FillSchemasItems(this,comboEvent);
					bool bInProgress = InProgress;
					InProgress = true;
					try
					{
					}
					finally
					{
						InProgress = bInProgress;
					}
					bState = comboEvent.ReturnState;

				if (!FilledByOtherThread)
				{
					int idx = sender.Properties.Items.IndexOf(prevSchema);
					if (idx >=0)
					{
						sender.SelectedIndex = idx;
					}
					else
					{
						sender.SelectedIndex = 0;
					}
				}

			}
			return bState;
		}

		/// <summary>
		/// Raised by OnDataChanged with the refreshed ConnectParameters.
		/// </summary>
		public event ServerEventHandler DataChanged;
		private void ClearAliasesComboBox(DevExpress.XtraEditors.ComboBoxEdit sender)
		{
			sender.Properties.Items.Clear();
			sender.Text = string.Empty;
			ConnectParameters.DBAlias = string.Empty;
		}
        
		private void cbSchema_EditValueChanged(object sender, EventArgs e)
		{
			if (!InProgress)
			{
				OnDataChanged(false);
			}
		}

		private void teLogin_EditValueChanged(object sender, EventArgs e)
		{
			if (!InProgress)
			{
				 OnDataChanged(false);
			}
		}
        
		private void tePassword_TextChanged(object sender, EventArgs e)
		{
			if (!InProgress)
			{
				OnDataChanged(false);
			}
		}

		private void teHost_EditValueChanged(object sender, EventArgs e)
		{
			if (!InProgress)
			{
				 OnDataChanged(true);
			}
		}

		private void cbSchema_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			DevExpress.XtraEditors.ComboBoxEdit combo = (DevExpress.XtraEditors.ComboBoxEdit)sender;
			// Reloads when the list has at most one item or the login changed since the last load,
			// and never while a refresh is running.
			if (combo.Properties.Items.Count <=1 || teLogin.Text!=m_Login)
			{
				if (!Refreshing)
				{
					// The old items are removed before DoRefresh loads the new ones; the text is
					// kept so the previous schema can be reselected. m_Login records which login
					// the load was made for.
					cbSchema.Properties.Items.Clear();
					DoRefresh();
					m_Login = teLogin.Text;
				}
			}
		}
		/// <summary>
		/// Uses the same "&lt;NONE&gt;" text the Schema setter shows for an empty schema.
		/// </summary>
		private void ClearSchemasComboBox(DevExpress.XtraEditors.ComboBoxEdit sender)
		{
			sender.Properties.Items.Clear();
			sender.Text = "<NONE>";
		}
        
		/// <summary>
		/// Refreshing disables Refresh and blocks popup reloads while the host fills schemas. A
		/// false result resets the combo to "&lt;NONE&gt;". The finally restores the cursor even on
		/// exceptions but keeps Refreshing set when FilledByOtherThread is true.
		/// </summary>
		private void DoRefresh()
		{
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
		public FillComboEventHandler FillSchemasItems
		{
			get{return m_FillSchemasItems;}
			set{m_FillSchemasItems = value;}
		}

		#endregion
		
		/// <summary>
		/// Looks up the alias in a SortedList stored in cbAlias.Tag and shows its string[] without
		/// the first element; e.g. ["a","b","c"] shows lines "b" and "c". An alias not in the list
		/// leaves the memo unchanged, and any exception is swallowed.
		/// </summary>
		public void RefreshAliasDetails()
		{
			try
			{
				if (ConnectParameters.ConnectByDBAlias)
				{
					if (!string.IsNullOrEmpty(ConnectParameters.DBAlias) && cbAlias.Tag != null 
						&& cbAlias.Tag is System.Collections.SortedList 
						&& ((System.Collections.SortedList)cbAlias.Tag).ContainsKey(ConnectParameters.DBAlias))
					{
						string[] details = (string[])((System.Collections.SortedList)cbAlias.Tag)[ConnectParameters.DBAlias];
						string[] toShow = new string[details.Length-1];
						
						for (int i=0; i<toShow.Length; i++)
						{
							toShow[i] = details[i+1];
						}
						meInfo.Lines = toShow;
					}
				}
				else
				{
					meInfo.Text = string.Empty;
				}
			}
			catch
			{
			}
		}

	}
}

namespace DorleRia.General.UI
{
  partial class OraConnectSnap : Base.UCBaseDC
  {
    private UCConnectSnapshot m_connectSnapshot;
    private OraConnectDB m_connectDB;
    private OraConnectDBCatalog m_ConnectDBCatalogConnect;
    private System.Windows.Forms.Label lblConnType;
    private DB2ConnectRegistered m_ConnectDBReg;
    private System.Windows.Forms.PictureBox pbConnect;
    private System.Windows.Forms.Panel panel1;
    private DevExpress.XtraEditors.ComboBoxEdit cbConnections;
    
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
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
      DorleRia.General.UI.ConnectParams connectParams1 = new DorleRia.General.UI.ConnectParams();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OraConnectSnap));
      this.m_connectSnapshot = new DorleRia.General.UI.UCConnectSnapshot();
      this.m_connectDB = new DorleRia.General.UI.OraConnectDB();
      this.m_ConnectDBCatalogConnect = new DorleRia.General.UI.OraConnectDBCatalog();
      this.lblConnType = new System.Windows.Forms.Label();
      this.m_ConnectDBReg = new DorleRia.General.UI.DB2ConnectRegistered();
      this.pbConnect = new System.Windows.Forms.PictureBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.cbConnections = new DevExpress.XtraEditors.ComboBoxEdit();
      ((System.ComponentModel.ISupportInitialize)(this.pbConnect)).BeginInit();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbConnections.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // m_connectSnapshot
      // 
      this.m_connectSnapshot.DialogFilter = "Ora Schema Snapshot Files (*.Orasnp;*.xml)|*.Orasnp;*.xml";
      this.m_connectSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_connectSnapshot.FileText = "";
      this.m_connectSnapshot.GUID = null;
      this.m_connectSnapshot.Location = new System.Drawing.Point(0, 32);
      this.m_connectSnapshot.Name = "m_connectSnapshot";
      this.m_connectSnapshot.Size = new System.Drawing.Size(314, 316);
      this.m_connectSnapshot.TabIndex = 1;
      this.m_connectSnapshot.Visible = false;
      // 
      // m_connectDB
      // 
      this.m_connectDB.CurrentDB = "";
      this.m_connectDB.DataSource = "";
      this.m_connectDB.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_connectDB.EmptySchemaText = "<NONE>";
      this.m_connectDB.FilledByOtherThread = true;
      this.m_connectDB.GUID = null;
      this.m_connectDB.HideSchemas = false;
      this.m_connectDB.InProgress = false;
      this.m_connectDB.Location = new System.Drawing.Point(0, 32);
      this.m_connectDB.Login = "";
      this.m_connectDB.Name = "m_connectDB";
      this.m_connectDB.Password = "";
      this.m_connectDB.Port = "1521";
      this.m_connectDB.Refreshing = false;
      this.m_connectDB.Size = new System.Drawing.Size(314, 316);
      this.m_connectDB.TabIndex = 0;
      // 
      // m_ConnectDBCatalogConnect
      // 
      this.m_ConnectDBCatalogConnect.DBAlias = "";
      this.m_ConnectDBCatalogConnect.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_ConnectDBCatalogConnect.EmptySchemaText = "<NONE>";
      this.m_ConnectDBCatalogConnect.FilledByOtherThread = true;
      this.m_ConnectDBCatalogConnect.FillSchemasItems = null;
      this.m_ConnectDBCatalogConnect.GUID = null;
      this.m_ConnectDBCatalogConnect.HideSchemas = false;
      this.m_ConnectDBCatalogConnect.InProgress = false;
      this.m_ConnectDBCatalogConnect.Location = new System.Drawing.Point(0, 32);
      this.m_ConnectDBCatalogConnect.Login = "";
      this.m_ConnectDBCatalogConnect.Name = "m_ConnectDBCatalogConnect";
      this.m_ConnectDBCatalogConnect.Password = "";
      this.m_ConnectDBCatalogConnect.Refreshing = false;
      this.m_ConnectDBCatalogConnect.Schema = "";
      this.m_ConnectDBCatalogConnect.Size = new System.Drawing.Size(314, 316);
      this.m_ConnectDBCatalogConnect.TabIndex = 2;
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
      // m_ConnectDBReg
      // 
      connectParams1.CACertFileName = null;
      connectParams1.CertFileName = null;
      connectParams1.ConnectByDBAlias = true;
      connectParams1.CryptedPassword = "llpqtyqogzE=";
      connectParams1.CurrentDB = "";
      connectParams1.CurrentSchema = "";
      connectParams1.DataSource = "";
      connectParams1.DBAlias = "";
      connectParams1.DisplayName = "";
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
      this.m_ConnectDBReg.ConnectParameters = connectParams1;
      this.m_ConnectDBReg.DisplayName = "";
      this.m_ConnectDBReg.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_ConnectDBReg.EmptySchemaText = "";
      this.m_ConnectDBReg.FilledByOtherThread = true;
      this.m_ConnectDBReg.FillSchemasItems = null;
      this.m_ConnectDBReg.GUID = null;
      this.m_ConnectDBReg.HideSchemas = false;
      this.m_ConnectDBReg.InProgress = false;
      this.m_ConnectDBReg.Location = new System.Drawing.Point(0, 32);
      this.m_ConnectDBReg.Login = "";
      this.m_ConnectDBReg.Name = "m_ConnectDBReg";
      this.m_ConnectDBReg.Password = "";
      this.m_ConnectDBReg.Refreshing = false;
      this.m_ConnectDBReg.Schema = "";
      this.m_ConnectDBReg.Size = new System.Drawing.Size(314, 316);
      this.m_ConnectDBReg.TabIndex = 10;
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
      // panel1
      // 
      this.panel1.Controls.Add(this.lblConnType);
      this.panel1.Controls.Add(this.pbConnect);
      this.panel1.Controls.Add(this.cbConnections);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(314, 32);
      this.panel1.TabIndex = 6;
      // 
      // cbConnections
      // 
      this.cbConnections.Anchor = System.Windows.Forms.AnchorStyles.Top
                  | System.Windows.Forms.AnchorStyles.Left
                  | System.Windows.Forms.AnchorStyles.Right;
      this.cbConnections.EditValue = "Full connection";
      this.cbConnections.Location = new System.Drawing.Point(96, 6);
      this.cbConnections.Name = "cbConnections";
      this.cbConnections.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbConnections.Properties.Items.AddRange(new object[] {
            "Catalog connection",
            "Full connection",
            "Offline snapshot"});
      this.cbConnections.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.cbConnections.Size = new System.Drawing.Size(218, 20);
      this.cbConnections.TabIndex = 3;
      // 
      // OraConnectSnap
      // 
      this.Controls.Add(this.m_ConnectDBCatalogConnect);
      this.Controls.Add(this.m_connectDB);
      this.Controls.Add(this.m_connectSnapshot);
      this.Controls.Add(this.m_ConnectDBReg);
      this.Controls.Add(this.panel1);
      this.Name = "OraConnectSnap";
      this.Size = new System.Drawing.Size(314, 348);
      ((System.ComponentModel.ISupportInitialize)(this.pbConnect)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbConnections.Properties)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
  }
}

namespace DorleRia.General.UI.DB2ConnectDlg
{
	partial class DB2GroupedConnectDB
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2GroupedConnectDB));
			this.gbConnect = new DevExpress.XtraEditors.GroupControl();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.dB2ConnectDB1 = new DB2ConnectFull();
			((System.ComponentModel.ISupportInitialize)(this.gbConnect)).BeginInit();
			this.gbConnect.SuspendLayout();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbConnect
			// 
			this.gbConnect.Controls.Add(this.pnlMain);
			resources.ApplyResources(this.gbConnect, "gbConnect");
			this.gbConnect.Name = "gbConnect";
			this.gbConnect.Enter += new System.EventHandler(this.gbConnect_Enter);
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.dB2ConnectDB1);
			resources.ApplyResources(this.pnlMain, "pnlMain");
			this.pnlMain.Name = "pnlMain";
			// 
			// dB2ConnectDB1
			// 
			this.dB2ConnectDB1.CurrentDB = "";
			this.dB2ConnectDB1.DataSource = "";
			resources.ApplyResources(this.dB2ConnectDB1, "dB2ConnectDB1");
			this.dB2ConnectDB1.EmptySchemaText = "<NONE>";
			this.dB2ConnectDB1.FilledByOtherThread = false;
			this.dB2ConnectDB1.GUID = null;
			this.dB2ConnectDB1.HideSchemas = false;
			this.dB2ConnectDB1.InProgress = false;
			this.dB2ConnectDB1.Login = "";
			this.dB2ConnectDB1.Name = "dB2ConnectDB1";
			this.dB2ConnectDB1.Password = "";
			this.dB2ConnectDB1.Port = "0";
			this.dB2ConnectDB1.Refreshing = false;
			// 
			// DB2GroupedConnectDB
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.gbConnect);
			this.Name = "DB2GroupedConnectDB";
			((System.ComponentModel.ISupportInitialize)(this.gbConnect)).EndInit();
			this.gbConnect.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraEditors.GroupControl gbConnect;
		private System.Windows.Forms.Panel pnlMain;
		private DB2ConnectFull dB2ConnectDB1;
	}
}

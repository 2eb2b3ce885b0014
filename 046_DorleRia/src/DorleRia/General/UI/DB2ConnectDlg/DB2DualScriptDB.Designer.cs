namespace DorleRia.General.UI.DB2ConnectDlg
{
	partial class DB2DualScriptDB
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2DualScriptDB));
			this.m_DB2GroupedSnapConnectDB_Source = new DB2GroupedSnapConnectDB();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.dB2GrSchemasList = new DB2GroupedSchemasList();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_DB2GroupedSnapConnectDB_Source
			// 
			this.m_DB2GroupedSnapConnectDB_Source.GUID = null;
			this.m_DB2GroupedSnapConnectDB_Source.HeaderText = "Source";
			this.m_DB2GroupedSnapConnectDB_Source.HideSchemas = false;
			this.m_DB2GroupedSnapConnectDB_Source.IsSource = true;
			resources.ApplyResources(this.m_DB2GroupedSnapConnectDB_Source, "m_DB2GroupedSnapConnectDB_Source");
			this.m_DB2GroupedSnapConnectDB_Source.Name = "m_DB2GroupedSnapConnectDB_Source";
			this.m_DB2GroupedSnapConnectDB_Source.Refreshing = false;
			this.m_DB2GroupedSnapConnectDB_Source.SelectedConnection = DorleRia.General.UI.ConnectType.CatalogConnect;
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.dB2GrSchemasList);
			this.pnlMain.Controls.Add(this.m_DB2GroupedSnapConnectDB_Source);
			resources.ApplyResources(this.pnlMain, "pnlMain");
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Resize += new System.EventHandler(this.pnlMain_Resize);
			// 
			// dB2GrSchemasList
			// 
			this.dB2GrSchemasList.GUID = null;
			this.dB2GrSchemasList.HeaderText = "Schema\'s list";
			resources.ApplyResources(this.dB2GrSchemasList, "dB2GrSchemasList");
			this.dB2GrSchemasList.Name = "dB2GrSchemasList";
			// 
			// DB2DualScriptDB
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.pnlMain);
			this.Name = "DB2DualScriptDB";
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DB2GroupedSnapConnectDB m_DB2GroupedSnapConnectDB_Source;
	}
}

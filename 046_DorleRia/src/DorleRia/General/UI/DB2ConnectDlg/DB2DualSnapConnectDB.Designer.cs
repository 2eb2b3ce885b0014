namespace DorleRia.General.UI.DB2ConnectDlg
{
	partial class DB2DualSnapConnectDB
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
			this.m_DB2GroupedSnapConnectDB_Source = new DB2GroupedSnapConnectDB();
			this.m_DB2GroupedSnapConnectDB_Target = new DB2GroupedSnapConnectDB();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_DB2GroupedSnapConnectDB_Source
			// 
			this.m_DB2GroupedSnapConnectDB_Source.GUID = null;
			this.m_DB2GroupedSnapConnectDB_Source.HeaderText = "Source";
			this.m_DB2GroupedSnapConnectDB_Source.HideSchemas = false;
			this.m_DB2GroupedSnapConnectDB_Source.IsSource = true;
			this.m_DB2GroupedSnapConnectDB_Source.Location = new System.Drawing.Point(11, 11);
			this.m_DB2GroupedSnapConnectDB_Source.Name = "m_DB2GroupedSnapConnectDB_Source";
			this.m_DB2GroupedSnapConnectDB_Source.Refreshing = false;
			this.m_DB2GroupedSnapConnectDB_Source.SelectedConnection = DorleRia.General.UI.ConnectType.CatalogConnect;
			this.m_DB2GroupedSnapConnectDB_Source.Size = new System.Drawing.Size(244, 293);
			this.m_DB2GroupedSnapConnectDB_Source.TabIndex = 0;
			// 
			// m_DB2GroupedSnapConnectDB_Target
			// 
			this.m_DB2GroupedSnapConnectDB_Target.GUID = null;
			this.m_DB2GroupedSnapConnectDB_Target.HeaderText = "Target";
			this.m_DB2GroupedSnapConnectDB_Target.HideSchemas = false;
			this.m_DB2GroupedSnapConnectDB_Target.IsSource = false;
			this.m_DB2GroupedSnapConnectDB_Target.Location = new System.Drawing.Point(265, 11);
			this.m_DB2GroupedSnapConnectDB_Target.Name = "m_DB2GroupedSnapConnectDB_Target";
			this.m_DB2GroupedSnapConnectDB_Target.Refreshing = false;
			this.m_DB2GroupedSnapConnectDB_Target.SelectedConnection = DorleRia.General.UI.ConnectType.CatalogConnect;
			this.m_DB2GroupedSnapConnectDB_Target.Size = new System.Drawing.Size(244, 293);
			this.m_DB2GroupedSnapConnectDB_Target.TabIndex = 1;
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.m_DB2GroupedSnapConnectDB_Source);
			this.pnlMain.Controls.Add(this.m_DB2GroupedSnapConnectDB_Target);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Padding = new System.Windows.Forms.Padding(11);
			this.pnlMain.Size = new System.Drawing.Size(520, 320);
			this.pnlMain.TabIndex = 2;
			this.pnlMain.Resize += new System.EventHandler(this.pnlMain_Resize);
			// 
			// DB2DualSnapConnectDB
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.pnlMain);
			this.Name = "DB2DualSnapConnectDB";
			this.Size = new System.Drawing.Size(520, 320);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DB2GroupedSnapConnectDB m_DB2GroupedSnapConnectDB_Source;
		private DB2GroupedSnapConnectDB m_DB2GroupedSnapConnectDB_Target;
	}
}

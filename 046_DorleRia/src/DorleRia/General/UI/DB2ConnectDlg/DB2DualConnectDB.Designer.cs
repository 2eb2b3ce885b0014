namespace DorleRia.General.UI.DB2ConnectDlg
{
	partial class DB2DualConnectDB
	{
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		///  Clean up any resources being used.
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
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dB2GroupedConnectDB2 = new DB2GroupedConnectDB();
			this.dB2GroupedConnectDB3 = new DB2GroupedConnectDB();
			this.SuspendLayout();
			// 
			// dB2GroupedConnectDB2
			// 
			this.dB2GroupedConnectDB2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dB2GroupedConnectDB2.GUID = null;
			this.dB2GroupedConnectDB2.HeaderText = "Source";
			this.dB2GroupedConnectDB2.Location = new System.Drawing.Point(0, 0);
			this.dB2GroupedConnectDB2.Name = "dB2GroupedConnectDB2";
			this.dB2GroupedConnectDB2.Size = new System.Drawing.Size(264, 192);
			this.dB2GroupedConnectDB2.TabIndex = 0;
			// 
			// dB2GroupedConnectDB3
			// 
			this.dB2GroupedConnectDB3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dB2GroupedConnectDB3.GUID = null;
			this.dB2GroupedConnectDB3.HeaderText = "Target";
			this.dB2GroupedConnectDB3.Location = new System.Drawing.Point(272, 0);
			this.dB2GroupedConnectDB3.Name = "dB2GroupedConnectDB3";
			this.dB2GroupedConnectDB3.Size = new System.Drawing.Size(264, 192);
			this.dB2GroupedConnectDB3.TabIndex = 1;
			// 
			// DB2DualConnectDB
			// 
			this.Controls.Add(this.dB2GroupedConnectDB3);
			this.Controls.Add(this.dB2GroupedConnectDB2);
			this.Name = "DB2DualConnectDB";
			this.Size = new System.Drawing.Size(536, 200);
			this.ResumeLayout(false);

		}

		#endregion

		private DB2GroupedConnectDB dB2GroupedConnectDB2;
		private DB2GroupedConnectDB dB2GroupedConnectDB3;
	}
}

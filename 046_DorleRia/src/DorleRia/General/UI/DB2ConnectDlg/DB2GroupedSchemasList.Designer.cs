namespace DorleRia.General.UI.DB2ConnectDlg
{
	partial class DB2GroupedSchemasList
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2GroupedSchemasList));
			this.gbSchemas = new DevExpress.XtraEditors.GroupControl();
			this.dB2SList = new DB2SchemasScriptList();
			((System.ComponentModel.ISupportInitialize)(this.gbSchemas)).BeginInit();
			this.gbSchemas.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSchemas
			// 
			this.gbSchemas.Controls.Add(this.dB2SList);
			resources.ApplyResources(this.gbSchemas, "gbSchemas");
			this.gbSchemas.Name = "gbSchemas";
			// 
			// dB2SList
			// 
			resources.ApplyResources(this.dB2SList, "dB2SList");
			this.dB2SList.GUID = null;
			this.dB2SList.IsDatebaseScripting = false;
			this.dB2SList.Name = "dB2SList";
			// 
			// DB2GroupedSchemasList
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.gbSchemas);
			this.Name = "DB2GroupedSchemasList";
			((System.ComponentModel.ISupportInitialize)(this.gbSchemas)).EndInit();
			this.gbSchemas.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DB2SchemasScriptList dB2SList;
		private DevExpress.XtraEditors.GroupControl gbSchemas;
	}
}

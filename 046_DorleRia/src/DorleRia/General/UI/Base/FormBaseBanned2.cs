using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DorleRia.General.SysInterfaces;
namespace DorleRia.General.UI.Base
{
	/// <summary>
	/// Summary description for FormBaseBanned.
	/// </summary>
	public class FormBaseBanned2 : FormBaseSC
	{
		#region Controls
		/// <summary>
		/// The main panel on top of which user panels will be placed in.
		/// </summary>
		private System.Windows.Forms.Panel pnlTop;

		/// <summary>
		/// The label where the main header is written.
		/// </summary>
		private System.Windows.Forms.Label lblMainHeader;
		/// <summary>
		/// The label where the header of a panel is written.
		/// </summary>
		private System.Windows.Forms.Label lblHeader;
		/// <summary>
		/// The banner at north.
		/// </summary>
		private System.Windows.Forms.PictureBox pbMain;
		
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		/// <summary>
		/// btnOk is protected so derived forms can attach their own handling. btnCancel carries
		/// DialogResult.Cancel, which closes the form when it is shown modally.
		/// </summary>
		protected DevExpress.XtraEditors.SimpleButton btnOk;
		///<summary>
		/// The main panel in which user controls are added.
		/// </summary>
		protected System.Windows.Forms.Panel pnlMain;
		private System.ComponentModel.IContainer components;
		#endregion  Controls
		/// <summary>
		/// Position, size, docking and text of the banner, header labels, buttons and main panel
		/// come from the resource file through ApplyResources, not from code in
		/// InitializeComponent.
		/// </summary>
		public FormBaseBanned2(): base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#region Properties
		/// <summary>
		/// The caption of the header.
		/// </summary>
		public string MainHeaderText
		{
			get {return this.lblMainHeader.Text;}
			set {this.lblMainHeader.Text = value;}
		}
		/// <summary>
		/// The caption of the header.
		/// </summary>
		public string HeaderText
		{
			get {return this.lblHeader.Text;}
			set {this.lblHeader.Text = value;}
		}
		/// <summary>
		/// The image for top banner.
		/// </summary>
		public System.Drawing.Image TopBanner
		{
			get {return this.pbMain.Image;}
			set {this.pbMain.Image = value;}
		}
		/// <summary>
		/// The panel where controls will be added to.
		/// </summary>
		public System.Windows.Forms.Panel PanelMain
		{
			get {return pnlMain;}
			// Assigning only replaces the reference; the panel already added to the form's
			// controls stays there.
			set {pnlMain = value;}
		}
		#endregion
		#region Cleaning up resources
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBaseBanned2));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblMainHeader = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pbMain = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMain)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTop.Controls.Add(this.lblMainHeader);
            this.pnlTop.Controls.Add(this.lblHeader);
            this.pnlTop.Controls.Add(this.pbMain);
            resources.ApplyResources(this.pnlTop, "pnlTop");
            this.pnlTop.Name = "pnlTop";
            // 
            // lblMainHeader
            // 
            resources.ApplyResources(this.lblMainHeader, "lblMainHeader");
            this.lblMainHeader.Name = "lblMainHeader";
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            // 
            // pbMain
            // 
            resources.ApplyResources(this.pbMain, "pbMain");
            this.pbMain.Name = "pbMain";
            this.pbMain.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label6
            // 
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            // 
            // pnlMain
            // 
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            // 
            // FormBaseBanned2
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlTop);
            this.Name = "FormBaseBanned2";
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbMain)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}

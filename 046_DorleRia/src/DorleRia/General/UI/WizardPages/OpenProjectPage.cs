/*
 * Shows a wizard page that summarizes the project being opened: its path, its two connections as
 * source and target, and its description. Both constructors run the designer layout, then
 * MyInitializeComponent, then set the page GUID. MyInitializeComponent sets the banner image, adds
 * a CNSCommander control and raises OnChanged. Callers fill the summary through File and
 * BindDescription and read the user's choice through IsOpenProject.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.ComponentModel;
using Quest.Windows.UI;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.Sys;

namespace DorleRia.General.UI.WizardPages
{
    public class OpenProjectPage : WizardBaseSC
	{
		#region Windows Form Designer generated code
		
		public OpenProjectPage() : base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			MyInitializeComponent();
            GUID = "8A79EE4B-D180-409d-BE47-D0A482FF995E";
		}

        public OpenProjectPage(CNSParameters link)
            : base(link)
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			MyInitializeComponent();
            GUID = "8A79EE4B-D180-409d-BE47-D0A482FF995E";
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.Panel pnl_back;
		private System.Windows.Forms.Panel pnlMain;
		private DorleRia.Schema.Common.Pl.CNSCommander cnscmder;
		private System.Windows.Forms.Label lblLine;
		private System.Windows.Forms.Label lblOpening;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private System.Windows.Forms.Label lblSelect;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.Label lblSource;
		private System.Windows.Forms.Label lblPathmsg;
		private RadioGroup rgLoad;
		private System.Windows.Forms.Label lblDescriptionmsg;
		private System.Windows.Forms.Label lblTargetmsg;
		private System.Windows.Forms.Label lblSummary;
		private System.Windows.Forms.Label lblSourcemsg;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only when called from Dispose, then lets the base
			// page release its own resources.
			if( disposing )
			{
				if (!(components == null))
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
            this.pnl_back = new System.Windows.Forms.Panel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.rgLoad = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblSelect = new System.Windows.Forms.Label();
            this.lblDescriptionmsg = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblTargetmsg = new System.Windows.Forms.Label();
            this.lblTarget = new System.Windows.Forms.Label();
            this.lblSourcemsg = new System.Windows.Forms.Label();
            this.lblSummary = new System.Windows.Forms.Label();
            this.lblSource = new System.Windows.Forms.Label();
            this.lblPathmsg = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblOpening = new System.Windows.Forms.Label();
            this.pnl_back.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgLoad.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnl_back
            // 
            this.pnl_back.Controls.Add(this.pnlMain);
            this.pnl_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_back.Location = new System.Drawing.Point(0, 0);
            this.pnl_back.Name = "pnl_back";
            this.pnl_back.Padding = new System.Windows.Forms.Padding(11);
            this.pnl_back.Size = new System.Drawing.Size(504, 276);
            this.pnl_back.TabIndex = 20;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.rgLoad);
            this.pnlMain.Controls.Add(this.labelControl2);
            this.pnlMain.Controls.Add(this.labelControl1);
            this.pnlMain.Controls.Add(this.lblSelect);
            this.pnlMain.Controls.Add(this.lblDescriptionmsg);
            this.pnlMain.Controls.Add(this.lblDescription);
            this.pnlMain.Controls.Add(this.lblTargetmsg);
            this.pnlMain.Controls.Add(this.lblTarget);
            this.pnlMain.Controls.Add(this.lblSourcemsg);
            this.pnlMain.Controls.Add(this.lblSummary);
            this.pnlMain.Controls.Add(this.lblSource);
            this.pnlMain.Controls.Add(this.lblPathmsg);
            this.pnlMain.Controls.Add(this.lblLine);
            this.pnlMain.Controls.Add(this.lblOpening);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(11, 11);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(482, 254);
            this.pnlMain.TabIndex = 0;
            // 
            // rgLoad
            // 
            this.rgLoad.EditValue = true;
            this.rgLoad.Location = new System.Drawing.Point(17, 205);
            this.rgLoad.Name = "rgLoad";
            this.rgLoad.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgLoad.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Load project now"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Edit project settings and load")});
            this.rgLoad.Size = new System.Drawing.Size(429, 45);
            this.rgLoad.TabIndex = 3;
            this.rgLoad.Visible = false;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.LineVisible = true;
            this.labelControl2.Location = new System.Drawing.Point(17, 81);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(462, 13);
            this.labelControl2.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.LineVisible = true;
            this.labelControl1.Location = new System.Drawing.Point(17, 81);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(462, 13);
            this.labelControl1.TabIndex = 2;
            // 
            // lblSelect
            // 
            this.lblSelect.AutoSize = true;
            this.lblSelect.Location = new System.Drawing.Point(14, 189);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Size = new System.Drawing.Size(145, 13);
            this.lblSelect.TabIndex = 0;
            this.lblSelect.Text = "Select an option to continue:";
            this.lblSelect.Visible = false;
            // 
            // lblDescriptionmsg
            // 
            this.lblDescriptionmsg.AutoSize = true;
            this.lblDescriptionmsg.Location = new System.Drawing.Point(92, 140);
            this.lblDescriptionmsg.Name = "lblDescriptionmsg";
            this.lblDescriptionmsg.Size = new System.Drawing.Size(89, 13);
            this.lblDescriptionmsg.TabIndex = 0;
            this.lblDescriptionmsg.Text = "lblDescriptionmsg";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(14, 140);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(64, 13);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Description:";
            // 
            // lblTargetmsg
            // 
            this.lblTargetmsg.AutoSize = true;
            this.lblTargetmsg.Location = new System.Drawing.Point(92, 118);
            this.lblTargetmsg.Name = "lblTargetmsg";
            this.lblTargetmsg.Size = new System.Drawing.Size(68, 13);
            this.lblTargetmsg.TabIndex = 0;
            this.lblTargetmsg.Text = "lblTargetmsg";
            // 
            // lblTarget
            // 
            this.lblTarget.AutoSize = true;
            this.lblTarget.Location = new System.Drawing.Point(14, 118);
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.Size = new System.Drawing.Size(43, 13);
            this.lblTarget.TabIndex = 0;
            this.lblTarget.Text = "Target:";
            // 
            // lblSourcemsg
            // 
            this.lblSourcemsg.AutoSize = true;
            this.lblSourcemsg.Location = new System.Drawing.Point(92, 97);
            this.lblSourcemsg.Name = "lblSourcemsg";
            this.lblSourcemsg.Size = new System.Drawing.Size(69, 13);
            this.lblSourcemsg.TabIndex = 0;
            this.lblSourcemsg.Text = "lblSourcemsg";
            // 
            // lblSummary
            // 
            this.lblSummary.AutoSize = true;
            this.lblSummary.Location = new System.Drawing.Point(14, 65);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(51, 13);
            this.lblSummary.TabIndex = 0;
            this.lblSummary.Text = "Summary";
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(14, 97);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(44, 13);
            this.lblSource.TabIndex = 0;
            this.lblSource.Text = "Source:";
            // 
            // lblPathmsg
            // 
            this.lblPathmsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPathmsg.Location = new System.Drawing.Point(14, 22);
            this.lblPathmsg.Name = "lblPathmsg";
            this.lblPathmsg.Size = new System.Drawing.Size(456, 43);
            this.lblPathmsg.TabIndex = 0;
            this.lblPathmsg.Text = "lblPathmsg";
            // 
            // lblLine
            // 
            this.lblLine.Location = new System.Drawing.Point(14, 108);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(100, 10);
            this.lblLine.TabIndex = 1;
            // 
            // lblOpening
            // 
            this.lblOpening.AutoSize = true;
            this.lblOpening.Location = new System.Drawing.Point(14, 0);
            this.lblOpening.Name = "lblOpening";
            this.lblOpening.Size = new System.Drawing.Size(141, 13);
            this.lblOpening.TabIndex = 0;
            this.lblOpening.Text = "You are currently oppening:";
            // 
            // OpenProjectPage
            // 
            this.Controls.Add(this.pnl_back);
            this.Name = "OpenProjectPage";
            this.Size = new System.Drawing.Size(504, 276);
            this.pnl_back.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgLoad.Properties)).EndInit();
            this.ResumeLayout(false);

		}


		#region My InitializeComponent
		/// <summary>
		/// Adds the commander directly to the page, outside pnlMain, and raises OnChanged once the
		/// page is built.
		/// </summary>
		private void MyInitializeComponent()
		{
			TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.select.gif");
			this.cnscmder = new DorleRia.Schema.Common.Pl.CNSCommander();
			this.cnscmder.Location = new System.Drawing.Point(400, 168);
			this.cnscmder.Name = "cnscmder";
			this.cnscmder.Size = new System.Drawing.Size(75, 23);
			this.cnscmder.TabIndex = 13;
			this.cnscmder.Text = "cnsmCommander1";
			this.Controls.Add(this.cnscmder);

			OnChanged(new WizardControlEventArgs(this));
		}
		#endregion 
		#endregion

		/// <summary>
		/// Adds no checks of its own; the base page's result is returned as is.
		/// </summary>
		public override bool IsValid()
		{
            bool result = base.IsValid();
			return result;
		}

		/// <summary>
		/// The path lives only in the label's text, so reading returns whatever the label currently
		/// shows.
		/// </summary>
		public string File
		{ 
			get { return lblPathmsg.Text; }
			set { lblPathmsg.Text = value; }
		}

		private string Source
		{ 
			get { return lblSourcemsg.Text; }
			set { lblSourcemsg.Text = value; }
		}

		private string Target
		{ 
			get { return lblTargetmsg.Text; }
			set { lblTargetmsg.Text = value; }
		}

		private string Description
		{ 
			get { return lblDescriptionmsg.Text; }
			set { lblDescriptionmsg.Text = value; }
		}

		/// <summary>
		/// True when the first radio item, "Load project now", is selected; rgLoad starts with
		/// EditValue true, which matches that item.
		/// </summary>
		public bool IsOpenProject
		{
			get
			{
				return rgLoad.SelectedIndex == 0;
			}
		}

		public void BindDescription(ICNSProject icnsProject)
		{
			// A null project shows a placeholder for both connections and clears the description.
			if(icnsProject == null)
			{
				Source = "[undefined]";
				Target = "[undefined]";
				Description = string.Empty;
				return;
			}

			// The project must expose both connections and ProjectOptions, since they are
			// dereferenced without null checks.
			Source = icnsProject.Connection1.GetFullDef(".", false);
			Target = icnsProject.Connection2.GetFullDef(".", false);
			Description = icnsProject.ProjectOptions.ProjectDescription;
		}
	}
}

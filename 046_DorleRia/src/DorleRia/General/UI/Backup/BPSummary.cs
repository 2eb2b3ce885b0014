/*
 * Shows a wizard step that lists backup settings as caption and value pairs for review before
 * Finish. Callers push each setting in as a string through the properties, which read and write a
 * value label's Text, and can hide three optional rows. Caption labels sit in a left-docked panel
 * and value labels in a fill-docked panel beside it. A row lines up only while both panels hold
 * their labels in the same order and at the same height.
 */
using System;
using System.Drawing;

using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Windows.UI.Wizard;

namespace DorleRia.General.UI.Backup
{
	/// <summary>
	/// Summary description for BPSummary.
	/// </summary>
	public class BPSummary : WizardStepControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblText;
		/// <summary>
		/// Fields ending in an underscore are fixed caption labels in panel2; each plain-named twin
		/// in panel3 shows the value for the same row.
		/// </summary>
		private System.Windows.Forms.Label lblBackupDatabase_;
		private System.Windows.Forms.Label lblSizeOfBuffers;
		private System.Windows.Forms.Label lblSizeOfBuffers_;
		private System.Windows.Forms.Label lblNumberOfBuffers;
		private System.Windows.Forms.Label lblNumberOfBuffers_;
		private System.Windows.Forms.Label lblParallelism;
		private System.Windows.Forms.Label lblParallelism_;
		private System.Windows.Forms.Label lblIncludeLogfile;
		private System.Windows.Forms.Label lblIncludeLogfile_;
		private System.Windows.Forms.Label lblCompress;
		private System.Windows.Forms.Label lblCompress_;
		private System.Windows.Forms.Label lblAvailability;
		private System.Windows.Forms.Label lblAvailability_;
		private System.Windows.Forms.Label lblBackupType;
		private System.Windows.Forms.Label lblBackupType_;
		private System.Windows.Forms.Label lblBackupLocation;
		private System.Windows.Forms.Label lblBackupLocation_;
		private System.Windows.Forms.Label lblImageMedia;
		private System.Windows.Forms.Label lblImageMedia_;
		private System.Windows.Forms.Label lblBackupDatabase;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label lblNumberOfPerfomances_;
		private System.Windows.Forms.Label lblNumberOfPerfomances;
		private System.Windows.Forms.Label lblProviderDLL_;
		private System.Windows.Forms.Label lblProviderDLL;
		private System.Windows.Forms.Button btnShowCommand;

		/// <summary>
		/// Each string property passes straight through to its value label's Text, so a getter
		/// returns whatever was last set, or the designer text "null" if nothing was.
		/// </summary>
		public string BackupDatabase
		{
			get{ return lblBackupDatabase.Text;}
			set{ lblBackupDatabase.Text = value;}
		}

		public string ImageMedia
		{
			get{ return lblImageMedia.Text;}
			set{ lblImageMedia.Text = value;}
		}

		public string NumberOfPerfomances
		{
			get{ return lblNumberOfPerfomances.Text;}
			set{ lblNumberOfPerfomances.Text = value;}
		}
		
		public string BackupLocation
		{
			get{ return lblBackupLocation.Text;}
			set{ lblBackupLocation.Text = value;}
		}

		public string ProviderDLLFile
		{
			get{ return lblProviderDLL.Text;}
			set{ lblProviderDLL.Text = value;}
		}
		
		public string BackupType
		{
			get{ return lblBackupType.Text;}
			set{ lblBackupType.Text = value;}
		}
		
		public string Availability
		{
			get{ return lblAvailability.Text;}
			set{ lblAvailability.Text = value;}
		}

		public string Compress
		{
			get{ return lblCompress.Text;}
			set{ lblCompress.Text = value;}
		}
		
		public string IncludeLogfile
		{
			get{ return lblIncludeLogfile.Text;}
			set{ lblIncludeLogfile.Text = value;}
		}

		public string Parallelism
		{
			get{ return lblParallelism.Text;}
			set{ lblParallelism.Text = value;}
		}

		public string NumberOfBuffers
		{
			get{ return lblNumberOfBuffers.Text;}
			set{ lblNumberOfBuffers.Text = value;}
		}
		
		public string SizeOfBuffers
		{
			get{ return lblSizeOfBuffers.Text;}
			set{ lblSizeOfBuffers.Text = value;}
		}

		/// <summary>
		/// The setter hides or shows the value and caption labels together. Both are docked to the
		/// top, so a hidden row gives up its height in both panels and the rows below stay aligned.
		/// The getter reads only the value label.
		/// </summary>
		public bool BackupLocationVisible
		{
			get{ return lblBackupLocation.Visible;}
			set{ lblBackupLocation.Visible = lblBackupLocation_.Visible = value;}
		}

		public bool ProviderDLLVisible
		{
			get{ return lblProviderDLL.Visible;}
			set{ lblProviderDLL.Visible = lblProviderDLL_.Visible = value;}
		}

		public bool NumberOfPerfomancesVisible
		{
			get{ return lblNumberOfPerfomances.Visible;}
			set{ lblNumberOfPerfomances.Visible = lblNumberOfPerfomances_.Visible = value;}
		}



		/// <summary>
		/// InitializeComponent has to run before any property is used, because every property
		/// dereferences a label field that it creates.
		/// </summary>
		public BPSummary()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void btnShowCommand_Click(object sender, System.EventArgs e)
		{
		}

		#region Component Designer generated code
		/// <summary>
		/// Top-docked labels stack in reverse order of Controls.Add, so the label added last
		/// (Backup Database) ends up at the top. A new row must be added at the same position in
		/// both panels.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BPSummary));
			this.lblText = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lblSizeOfBuffers = new System.Windows.Forms.Label();
			this.lblNumberOfBuffers = new System.Windows.Forms.Label();
			this.lblParallelism = new System.Windows.Forms.Label();
			this.lblIncludeLogfile = new System.Windows.Forms.Label();
			this.lblCompress = new System.Windows.Forms.Label();
			this.lblAvailability = new System.Windows.Forms.Label();
			this.lblBackupType = new System.Windows.Forms.Label();
			this.lblProviderDLL = new System.Windows.Forms.Label();
			this.lblBackupLocation = new System.Windows.Forms.Label();
			this.lblNumberOfPerfomances = new System.Windows.Forms.Label();
			this.lblImageMedia = new System.Windows.Forms.Label();
			this.lblBackupDatabase = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblSizeOfBuffers_ = new System.Windows.Forms.Label();
			this.lblNumberOfBuffers_ = new System.Windows.Forms.Label();
			this.lblParallelism_ = new System.Windows.Forms.Label();
			this.lblIncludeLogfile_ = new System.Windows.Forms.Label();
			this.lblCompress_ = new System.Windows.Forms.Label();
			this.lblAvailability_ = new System.Windows.Forms.Label();
			this.lblBackupType_ = new System.Windows.Forms.Label();
			this.lblProviderDLL_ = new System.Windows.Forms.Label();
			this.lblBackupLocation_ = new System.Windows.Forms.Label();
			this.lblNumberOfPerfomances_ = new System.Windows.Forms.Label();
			this.lblImageMedia_ = new System.Windows.Forms.Label();
			this.lblBackupDatabase_ = new System.Windows.Forms.Label();
			this.btnShowCommand = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblText
			// 
			this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblText.Location = new System.Drawing.Point(3, 0);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(474, 40);
			this.lblText.TabIndex = 0;
			this.lblText.Text = resources.GetString("lblText.Text");
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.btnShowCommand);
			this.panel1.Controls.Add(this.lblText);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(480, 391);
			this.panel1.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.panel3);
			this.groupBox1.Controls.Add(this.panel2);
			this.groupBox1.Location = new System.Drawing.Point(6, 43);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(471, 255);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.lblSizeOfBuffers);
			this.panel3.Controls.Add(this.lblNumberOfBuffers);
			this.panel3.Controls.Add(this.lblParallelism);
			this.panel3.Controls.Add(this.lblIncludeLogfile);
			this.panel3.Controls.Add(this.lblCompress);
			this.panel3.Controls.Add(this.lblAvailability);
			this.panel3.Controls.Add(this.lblBackupType);
			this.panel3.Controls.Add(this.lblProviderDLL);
			this.panel3.Controls.Add(this.lblBackupLocation);
			this.panel3.Controls.Add(this.lblNumberOfPerfomances);
			this.panel3.Controls.Add(this.lblImageMedia);
			this.panel3.Controls.Add(this.lblBackupDatabase);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(137, 17);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(331, 235);
			this.panel3.TabIndex = 3;
			// 
			// lblSizeOfBuffers
			// 
			this.lblSizeOfBuffers.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblSizeOfBuffers.Location = new System.Drawing.Point(0, 220);
			this.lblSizeOfBuffers.Name = "lblSizeOfBuffers";
			this.lblSizeOfBuffers.Size = new System.Drawing.Size(331, 20);
			this.lblSizeOfBuffers.TabIndex = 10;
			this.lblSizeOfBuffers.Text = "null";
			// 
			// lblNumberOfBuffers
			// 
			this.lblNumberOfBuffers.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNumberOfBuffers.Location = new System.Drawing.Point(0, 200);
			this.lblNumberOfBuffers.Name = "lblNumberOfBuffers";
			this.lblNumberOfBuffers.Size = new System.Drawing.Size(331, 20);
			this.lblNumberOfBuffers.TabIndex = 9;
			this.lblNumberOfBuffers.Text = "null";
			// 
			// lblParallelism
			// 
			this.lblParallelism.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblParallelism.Location = new System.Drawing.Point(0, 180);
			this.lblParallelism.Name = "lblParallelism";
			this.lblParallelism.Size = new System.Drawing.Size(331, 20);
			this.lblParallelism.TabIndex = 8;
			this.lblParallelism.Text = "null";
			// 
			// lblIncludeLogfile
			// 
			this.lblIncludeLogfile.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblIncludeLogfile.Location = new System.Drawing.Point(0, 160);
			this.lblIncludeLogfile.Name = "lblIncludeLogfile";
			this.lblIncludeLogfile.Size = new System.Drawing.Size(331, 20);
			this.lblIncludeLogfile.TabIndex = 7;
			this.lblIncludeLogfile.Text = "null";
			// 
			// lblCompress
			// 
			this.lblCompress.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblCompress.Location = new System.Drawing.Point(0, 140);
			this.lblCompress.Name = "lblCompress";
			this.lblCompress.Size = new System.Drawing.Size(331, 20);
			this.lblCompress.TabIndex = 6;
			this.lblCompress.Text = "null";
			// 
			// lblAvailability
			// 
			this.lblAvailability.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblAvailability.Location = new System.Drawing.Point(0, 120);
			this.lblAvailability.Name = "lblAvailability";
			this.lblAvailability.Size = new System.Drawing.Size(331, 20);
			this.lblAvailability.TabIndex = 5;
			this.lblAvailability.Text = "null";
			// 
			// lblBackupType
			// 
			this.lblBackupType.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblBackupType.Location = new System.Drawing.Point(0, 100);
			this.lblBackupType.Name = "lblBackupType";
			this.lblBackupType.Size = new System.Drawing.Size(331, 20);
			this.lblBackupType.TabIndex = 4;
			this.lblBackupType.Text = "null";
			// 
			// lblProviderDLL
			// 
			this.lblProviderDLL.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblProviderDLL.Location = new System.Drawing.Point(0, 80);
			this.lblProviderDLL.Name = "lblProviderDLL";
			this.lblProviderDLL.Size = new System.Drawing.Size(331, 20);
			this.lblProviderDLL.TabIndex = 11;
			this.lblProviderDLL.Text = "null";
			// 
			// lblBackupLocation
			// 
			this.lblBackupLocation.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblBackupLocation.Location = new System.Drawing.Point(0, 60);
			this.lblBackupLocation.Name = "lblBackupLocation";
			this.lblBackupLocation.Size = new System.Drawing.Size(331, 20);
			this.lblBackupLocation.TabIndex = 3;
			this.lblBackupLocation.Text = "null";
			// 
			// lblNumberOfPerfomances
			// 
			this.lblNumberOfPerfomances.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNumberOfPerfomances.Location = new System.Drawing.Point(0, 40);
			this.lblNumberOfPerfomances.Name = "lblNumberOfPerfomances";
			this.lblNumberOfPerfomances.Size = new System.Drawing.Size(331, 20);
			this.lblNumberOfPerfomances.TabIndex = 2;
			this.lblNumberOfPerfomances.Text = "null";
			// 
			// lblImageMedia
			// 
			this.lblImageMedia.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblImageMedia.Location = new System.Drawing.Point(0, 20);
			this.lblImageMedia.Name = "lblImageMedia";
			this.lblImageMedia.Size = new System.Drawing.Size(331, 20);
			this.lblImageMedia.TabIndex = 1;
			this.lblImageMedia.Text = "null";
			// 
			// lblBackupDatabase
			// 
			this.lblBackupDatabase.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblBackupDatabase.Location = new System.Drawing.Point(0, 0);
			this.lblBackupDatabase.Name = "lblBackupDatabase";
			this.lblBackupDatabase.Size = new System.Drawing.Size(331, 20);
			this.lblBackupDatabase.TabIndex = 0;
			this.lblBackupDatabase.Text = "null";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.lblSizeOfBuffers_);
			this.panel2.Controls.Add(this.lblNumberOfBuffers_);
			this.panel2.Controls.Add(this.lblParallelism_);
			this.panel2.Controls.Add(this.lblIncludeLogfile_);
			this.panel2.Controls.Add(this.lblCompress_);
			this.panel2.Controls.Add(this.lblAvailability_);
			this.panel2.Controls.Add(this.lblBackupType_);
			this.panel2.Controls.Add(this.lblProviderDLL_);
			this.panel2.Controls.Add(this.lblBackupLocation_);
			this.panel2.Controls.Add(this.lblNumberOfPerfomances_);
			this.panel2.Controls.Add(this.lblImageMedia_);
			this.panel2.Controls.Add(this.lblBackupDatabase_);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(3, 17);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(134, 235);
			this.panel2.TabIndex = 2;
			// 
			// lblSizeOfBuffers_
			// 
			this.lblSizeOfBuffers_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblSizeOfBuffers_.Location = new System.Drawing.Point(0, 220);
			this.lblSizeOfBuffers_.Name = "lblSizeOfBuffers_";
			this.lblSizeOfBuffers_.Size = new System.Drawing.Size(134, 20);
			this.lblSizeOfBuffers_.TabIndex = 10;
			this.lblSizeOfBuffers_.Text = "Size of Buffers:";
			// 
			// lblNumberOfBuffers_
			// 
			this.lblNumberOfBuffers_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNumberOfBuffers_.Location = new System.Drawing.Point(0, 200);
			this.lblNumberOfBuffers_.Name = "lblNumberOfBuffers_";
			this.lblNumberOfBuffers_.Size = new System.Drawing.Size(134, 20);
			this.lblNumberOfBuffers_.TabIndex = 9;
			this.lblNumberOfBuffers_.Text = "Number of Buffers:";
			// 
			// lblParallelism_
			// 
			this.lblParallelism_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblParallelism_.Location = new System.Drawing.Point(0, 180);
			this.lblParallelism_.Name = "lblParallelism_";
			this.lblParallelism_.Size = new System.Drawing.Size(134, 20);
			this.lblParallelism_.TabIndex = 8;
			this.lblParallelism_.Text = "Parallelism:";
			// 
			// lblIncludeLogfile_
			// 
			this.lblIncludeLogfile_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblIncludeLogfile_.Location = new System.Drawing.Point(0, 160);
			this.lblIncludeLogfile_.Name = "lblIncludeLogfile_";
			this.lblIncludeLogfile_.Size = new System.Drawing.Size(134, 20);
			this.lblIncludeLogfile_.TabIndex = 7;
			this.lblIncludeLogfile_.Text = "Include log file:";
			// 
			// lblCompress_
			// 
			this.lblCompress_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblCompress_.Location = new System.Drawing.Point(0, 140);
			this.lblCompress_.Name = "lblCompress_";
			this.lblCompress_.Size = new System.Drawing.Size(134, 20);
			this.lblCompress_.TabIndex = 6;
			this.lblCompress_.Text = "Compress:";
			// 
			// lblAvailability_
			// 
			this.lblAvailability_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblAvailability_.Location = new System.Drawing.Point(0, 120);
			this.lblAvailability_.Name = "lblAvailability_";
			this.lblAvailability_.Size = new System.Drawing.Size(134, 20);
			this.lblAvailability_.TabIndex = 5;
			this.lblAvailability_.Text = "Availability:";
			// 
			// lblBackupType_
			// 
			this.lblBackupType_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblBackupType_.Location = new System.Drawing.Point(0, 100);
			this.lblBackupType_.Name = "lblBackupType_";
			this.lblBackupType_.Size = new System.Drawing.Size(134, 20);
			this.lblBackupType_.TabIndex = 4;
			this.lblBackupType_.Text = "Backup Type:";
			// 
			// lblProviderDLL_
			// 
			this.lblProviderDLL_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblProviderDLL_.Location = new System.Drawing.Point(0, 80);
			this.lblProviderDLL_.Name = "lblProviderDLL_";
			this.lblProviderDLL_.Size = new System.Drawing.Size(134, 20);
			this.lblProviderDLL_.TabIndex = 11;
			this.lblProviderDLL_.Text = "Provider DLL";
			// 
			// lblBackupLocation_
			// 
			this.lblBackupLocation_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblBackupLocation_.Location = new System.Drawing.Point(0, 60);
			this.lblBackupLocation_.Name = "lblBackupLocation_";
			this.lblBackupLocation_.Size = new System.Drawing.Size(134, 20);
			this.lblBackupLocation_.TabIndex = 3;
			this.lblBackupLocation_.Text = "Backup Location:";
			// 
			// lblNumberOfPerfomances_
			// 
			this.lblNumberOfPerfomances_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNumberOfPerfomances_.Location = new System.Drawing.Point(0, 40);
			this.lblNumberOfPerfomances_.Name = "lblNumberOfPerfomances_";
			this.lblNumberOfPerfomances_.Size = new System.Drawing.Size(134, 20);
			this.lblNumberOfPerfomances_.TabIndex = 2;
			this.lblNumberOfPerfomances_.Text = "Number of Performances:";
			// 
			// lblImageMedia_
			// 
			this.lblImageMedia_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblImageMedia_.Location = new System.Drawing.Point(0, 20);
			this.lblImageMedia_.Name = "lblImageMedia_";
			this.lblImageMedia_.Size = new System.Drawing.Size(134, 20);
			this.lblImageMedia_.TabIndex = 1;
			this.lblImageMedia_.Text = "Image Media:";
			// 
			// lblBackupDatabase_
			// 
			this.lblBackupDatabase_.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblBackupDatabase_.Location = new System.Drawing.Point(0, 0);
			this.lblBackupDatabase_.Name = "lblBackupDatabase_";
			this.lblBackupDatabase_.Size = new System.Drawing.Size(134, 20);
			this.lblBackupDatabase_.TabIndex = 0;
			this.lblBackupDatabase_.Text = "Backup Database:";
			// 
			// btnShowCommand
			// 
			this.btnShowCommand.Location = new System.Drawing.Point(6, 304);
			this.btnShowCommand.Name = "btnShowCommand";
			this.btnShowCommand.Size = new System.Drawing.Size(106, 23);
			this.btnShowCommand.TabIndex = 2;
			this.btnShowCommand.Text = "Show Command";
			this.btnShowCommand.UseVisualStyleBackColor = true;
			this.btnShowCommand.Click += new System.EventHandler(this.btnShowCommand_Click);
			// 
			// BPSummary
			// 
			this.BannerCaption = "Summary";
			this.BannerText = "Review the actions that will take place when you click Finish";
			this.Caption = "Summary";
			this.Controls.Add(this.panel1);
			this.Name = "BPSummary";
			this.Size = new System.Drawing.Size(480, 391);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

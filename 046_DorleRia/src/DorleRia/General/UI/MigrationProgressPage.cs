/*
 * Presents a progress control with a job list as a wizard page, exposing it both as its concrete
 * type and through the IMultiProgress interface. The help identifier reported by GUID switches on
 * the compare management mode, and a change event is raised once at construction. The designer
 * enables abort, full refresh and the extended error page while leaving the control's
 * LinkParameters null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quest.Windows.UI;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;



namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for MigrationProgressPage.
	/// </summary>
	public class MigrationProgressPage : WizardBaseSC
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnl_back;
  		private DorleRia.General.UI.ProgressWListCtrl migrationProgressCtrl1;
        private bool m_Applying = false;

        public IMultiProgress ProgressStatusCtrl
        {
            // Uses an as cast, so this returns null if the control does not implement
            // IMultiProgress.
            get { return this.migrationProgressCtrl1 as IMultiProgress; }
        }

		public MigrationProgressPage():base()
		{			
			InitializeComponent();
			MyInitializeComponent();
		}

		public MigrationProgressPage(
            CNSParameters link):base(link)
		{			
			InitializeComponent();
			MyInitializeComponent();                       
		}

        public override string GUID
        {
            get
            {                
                // Reads LinkParameters.UsedBy on each access, so the identifier follows the
                // current mode rather than the one at construction.
                if (this.LinkParameters.UsedBy.ManageMode == ManageModeInd.Compare)
                {
                    return @"22AF7238-E6CF-4609-B14A-A6AA23B3B4E3";
                }
                return @"0ECEFFA5-A217-42ab-8CCF-B2AA5E6F9C5F"; 
            }
        } 

		/// <summary>
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnl_back = new System.Windows.Forms.Panel();
            this.migrationProgressCtrl1 = new DorleRia.General.UI.ProgressWListCtrl();
            this.pnl_back.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_back
            // 
            this.pnl_back.Controls.Add(this.migrationProgressCtrl1);
            this.pnl_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_back.Location = new System.Drawing.Point(0, 0);
            this.pnl_back.Name = "pnl_back";
            this.pnl_back.Size = new System.Drawing.Size(480, 352);
            this.pnl_back.TabIndex = 20;
            // 
            // migrationProgressCtrl1
            // 
            this.migrationProgressCtrl1.AbortEnable = true;
            this.migrationProgressCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.migrationProgressCtrl1.FullRefresh = true;
            this.migrationProgressCtrl1.LinkParameters = null;
            this.migrationProgressCtrl1.ListVisible = true;
            this.migrationProgressCtrl1.Location = new System.Drawing.Point(0, 0);
            this.migrationProgressCtrl1.Name = "migrationProgressCtrl1";
            this.migrationProgressCtrl1.SelectedPage = 0;
            this.migrationProgressCtrl1.ShowExtendedErrorPage = false;
            this.migrationProgressCtrl1.Size = new System.Drawing.Size(480, 352);
            this.migrationProgressCtrl1.TabIndex = 0;
            this.migrationProgressCtrl1.UseExtendedErrorPage = true;
            // 
            // MigrationProgressPage
            // 
            this.Controls.Add(this.pnl_back);
            this.Name = "MigrationProgressPage";
            this.Size = new System.Drawing.Size(480, 352);
            this.pnl_back.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void MyInitializeComponent()
		{
            this.Resize += new System.EventHandler(this.pnlWait_Resize);
            OnChanged(new WizardControlEventArgs(this));
		}

        /// <summary>
        /// Off controll at center
        /// </summary>
        private void pnlWait_Resize(object sender, System.EventArgs e)
        {
            Point pnt = new Point();
            // Centers pnl_back: for a 500-wide page and a 480-wide panel, X is (500 - 480) / 2 =
            // 10.
            pnt.X = (this.Width - this.pnl_back.Width) / 2;
            pnt.Y = (this.Height - this.pnl_back.Height) / 2;
            this.pnl_back.Location = pnt;
        }

        public bool Applying
        {
            get { return m_Applying; }
            set { m_Applying = value; }
        }

		public ProgressWListCtrl MigrationProgress
		{ 
			get {return this.migrationProgressCtrl1;}
		}
	}
}

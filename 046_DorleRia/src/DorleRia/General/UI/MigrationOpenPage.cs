/*
 * Places the migration open control inside a padded, page-filling panel and presents it as a
 * wizard page, exposing it through MigrationOptions. A wizard change event is raised once at
 * construction, and on resize the inner panel is recentered within the page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quest.Windows.UI;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.Sys;



namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for MigrationOpenPage.
	/// </summary>
	public class MigrationOpenPage : WizardBaseSC
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnl_back;
        private DorleRia.General.UI.MigrationOpenCtrl migrationOpenCtrl1;
        private bool m_Applying = false;

		public MigrationOpenPage():base()
		{			
			InitializeComponent();
			MyInitializeComponent();
		}

		/// <summary>
		/// Passes the link parameters to the base page; the parameterless constructor above calls
		/// the base constructor without them.
		/// </summary>
		public MigrationOpenPage(CNSParameters link):base(link)
		{			
			InitializeComponent();
			MyInitializeComponent();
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
            this.migrationOpenCtrl1 = new DorleRia.General.UI.MigrationOpenCtrl();
            this.pnl_back.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_back
            // 
            this.pnl_back.Controls.Add(this.migrationOpenCtrl1);
            this.pnl_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_back.Location = new System.Drawing.Point(0, 0);
            this.pnl_back.Name = "pnl_back";
            this.pnl_back.Padding = new System.Windows.Forms.Padding(11);
            this.pnl_back.Size = new System.Drawing.Size(480, 352);
            this.pnl_back.TabIndex = 20;
            // 
            // migrationOptionsCtrl1
            // 
            this.migrationOpenCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.migrationOpenCtrl1.GUID = null;
            this.migrationOpenCtrl1.Location = new System.Drawing.Point(11, 11);
            this.migrationOpenCtrl1.Name = "migrationOptionsCtrl1";
            this.migrationOpenCtrl1.Size = new System.Drawing.Size(460, 330);
            this.migrationOpenCtrl1.TabIndex = 0;
            // 
            // MigrationOptionsPage
            // 
            this.Controls.Add(this.pnl_back);
            this.Name = "MigrationOptionsPage";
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
            // With the panel docked to fill, its size matches the page, so a 480 by 352 page gives
            // an offset of (0, 0).
            pnt.X = (this.Width - this.pnl_back.Width) / 2;
            pnt.Y = (this.Height - this.pnl_back.Height) / 2;
            this.pnl_back.Location = pnt;
        }

        public bool Applying
        {
            get { return m_Applying; }
            set { m_Applying = value; }
        }

        public MigrationOpenCtrl MigrationOptions
        {
            get { return migrationOpenCtrl1; }
        }
	}
}

/*
 * Wraps the save control in a padded, page-filling panel as a wizard page and exposes it through
 * MigrationOptions. Its GUID is a single constant, unlike the mode-dependent pages, and is passed
 * to the help system when the user asks for help on this page. A change event is raised once at
 * construction, and resize recenters the inner panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quest.Windows.UI;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.Sys;

using DorleRia.General.UI.Help;
using HelpEventHandler = System.Windows.Forms.HelpEventHandler;
using DorleRia.Schema.DB2.DBModel;


namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for MigrationSaveProjectPage.
	/// </summary>
	public class MigrationSaveProjectPage : WizardBaseSC
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnl_back;
        private DorleRia.General.UI.MigrationSaveCtrl migrationSaveProjectCtrl1;
        private bool m_Applying = false;

		public MigrationSaveProjectPage(CNSParameters link):base(link)
		{			
			InitializeComponent();
			MyInitializeComponent();
		}

		public override string GUID
		{
			get 
			{
				return @"EB4E15C3-436C-4b59-B38F-AE9BD8DD354D"; 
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
            this.migrationSaveProjectCtrl1 = new DorleRia.General.UI.MigrationSaveCtrl();
            this.pnl_back.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_back
            // 
            this.pnl_back.Controls.Add(this.migrationSaveProjectCtrl1);
            this.pnl_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_back.Location = new System.Drawing.Point(0, 0);
            this.pnl_back.Name = "pnl_back";
            this.pnl_back.Padding = new System.Windows.Forms.Padding(11);
            this.pnl_back.Size = new System.Drawing.Size(484, 319);
            this.pnl_back.TabIndex = 20;
            // 
            // migrationSaveProjectCtrl1
            // 
            this.migrationSaveProjectCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.migrationSaveProjectCtrl1.GUID = null;
            this.migrationSaveProjectCtrl1.Location = new System.Drawing.Point(11, 11);
            this.migrationSaveProjectCtrl1.Name = "migrationSaveProjectCtrl1";
            this.migrationSaveProjectCtrl1.Size = new System.Drawing.Size(462, 300);
            this.migrationSaveProjectCtrl1.TabIndex = 0;
            // 
            // MigrationSaveProjectPage
            // 
            this.Controls.Add(this.pnl_back);
            this.Name = "MigrationSaveProjectPage";
            this.Size = new System.Drawing.Size(484, 319);
            this.pnl_back.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void MyInitializeComponent()
		{
            this.Resize += new System.EventHandler(this.pnlWait_Resize);
            OnChanged(new WizardControlEventArgs(this));
			this.HelpRequested += new HelpEventHandler(this.MigrationAdvanceOptions_HelpRequested);
		}

		private void MigrationAdvanceOptions_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// Shows help for the constant GUID identifier; the second argument is passed as true
			// on every request.
			DorleRia.General.UI.Help.HelpSystem.Instance.ShowHelp(GUID, true);
		}

        /// <summary>
        /// Off controll at center
        /// </summary>
        private void pnlWait_Resize(object sender, System.EventArgs e)
        {
            Point pnt = new Point();
            // With pnl_back docked to fill, a 484 by 319 page gives an offset of (0, 0).
            pnt.X = (this.Width - this.pnl_back.Width) / 2;
            pnt.Y = (this.Height - this.pnl_back.Height) / 2;
            this.pnl_back.Location = pnt;
        }

        public bool Applying
        {
            get { return m_Applying; }
            set { m_Applying = value; }
        }

        public MigrationSaveCtrl MigrationOptions
        {
            get { return migrationSaveProjectCtrl1; }
        }
	}
}

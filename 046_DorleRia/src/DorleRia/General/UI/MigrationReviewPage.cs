/*
 * Shows the migration review control as a wizard page with a hidden wait panel that SetState
 * toggles. The link parameters go straight to the review control rather than to the base page. The
 * help identifier reported by GUID is chosen from their management mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quest.Windows.UI;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.Sys;

using DorleRia.Schema.DB2.DBModel;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for MigrationReviewPage.
	/// </summary>
	public class MigrationReviewPage : WizardBaseSC
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnl_back;
		private MigrationReviewCtrl m_MigrationReviewCtrl;
        private DevExpress.XtraWaitForm.ProgressPanel pnlWait;


		public MigrationReviewPage(CNSParameters link)
		{			
			InitializeComponent();
			// The link must be passed here because GUID later reads it back from the control's
			// Parameters.
			MyInitializeComponent(link);
		}

        public override string GUID
        {
            get 
            {
                if (this.MigrationControl.Parameters.UsedBy.ManageMode == ManageModeInd.Compare)
                {
                    return @"665A152D-1BD2-405b-AD12-A01B4A86D8C7";
                }
                return @"29007EE0-5BBA-40e3-B41F-EDDACEBB3BA1"; 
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
            this.pnlWait = new DevExpress.XtraWaitForm.ProgressPanel();
            this.m_MigrationReviewCtrl = new DorleRia.General.UI.MigrationReviewCtrl();
            this.pnl_back.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_back
            // 
            this.pnl_back.Controls.Add(this.pnlWait);
            this.pnl_back.Controls.Add(this.m_MigrationReviewCtrl);
            this.pnl_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_back.Location = new System.Drawing.Point(0, 0);
            this.pnl_back.Name = "pnl_back";
            this.pnl_back.Size = new System.Drawing.Size(480, 352);
            this.pnl_back.TabIndex = 20;
            // 
            // pnlWait
            // 
            this.pnlWait.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlWait.Appearance.Options.UseBackColor = true;
            this.pnlWait.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.pnlWait.AppearanceCaption.Options.UseFont = true;
            this.pnlWait.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.pnlWait.AppearanceDescription.Options.UseFont = true;
            this.pnlWait.Caption = "Please wait...";
            this.pnlWait.Description = "";
            this.pnlWait.Location = new System.Drawing.Point(140, 157);
            this.pnlWait.Name = "pnlWait";
            this.pnlWait.Size = new System.Drawing.Size(200, 39);
            this.pnlWait.TabIndex = 86;
            this.pnlWait.Visible = false;
            // 
            // m_MigrationReviewCtrl
            // 
            this.m_MigrationReviewCtrl.DataSource = null;
            this.m_MigrationReviewCtrl.Db2TestPath = null;
            this.m_MigrationReviewCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MigrationReviewCtrl.GUID = null;
            this.m_MigrationReviewCtrl.IsEmtyTablesTarget = false;
            this.m_MigrationReviewCtrl.IsForceDrop = false;
            this.m_MigrationReviewCtrl.IsReserve = false;
            this.m_MigrationReviewCtrl.Location = new System.Drawing.Point(0, 0);
            this.m_MigrationReviewCtrl.MigratePermissions = false;
            this.m_MigrationReviewCtrl.MinimumSize = new System.Drawing.Size(460, 300);
            this.m_MigrationReviewCtrl.Multiple = false;
            this.m_MigrationReviewCtrl.Name = "m_MigrationReviewCtrl";
            this.m_MigrationReviewCtrl.PreservePermissions = false;
            this.m_MigrationReviewCtrl.SelectionValidating = null;
            this.m_MigrationReviewCtrl.Size = new System.Drawing.Size(480, 352);
            this.m_MigrationReviewCtrl.TabIndex = 0;
            this.m_MigrationReviewCtrl.UsedBy = false;
            this.m_MigrationReviewCtrl.Uses = false;
            // 
            // MigrationReviewPage
            // 
            this.Controls.Add(this.pnl_back);
            this.Name = "MigrationReviewPage";
            this.Size = new System.Drawing.Size(480, 352);
            this.pnl_back.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Parameters is set before LoadUISettings is called and before GUID can be read through
		/// it.
		/// </summary>
		private void MyInitializeComponent(CNSParameters link)
		{
			this.Resize += new System.EventHandler(this.pnlWait_Resize);
            OnChanged(new WizardControlEventArgs(this));            
            
            this.MigrationControl.Parameters = link;
			this.MigrationControl.LoadUISettings();
		}

        /// <summary>
        /// Off controll at center
        /// </summary>
        private void pnlWait_Resize(object sender, System.EventArgs e)
        {
            Point pnt = new Point();
            pnt.X = (this.Width - this.pnlWait.Width) / 2;
            // Fully centers the wait panel: on a 480 by 352 page with a 200 by 39 panel it lands
            // at (140, 156).
            pnt.Y = (this.Height - this.pnlWait.Height) / 2;
            this.pnlWait.Location = pnt;
        }

		public void SetState(bool bWait)
		{
			// Only shows or hides the panel; the cursor and the review control are left as they
			// are.
			this.pnlWait.Visible = bWait;
		}

		public MigrationReviewCtrl MigrationControl
		{
			get {return m_MigrationReviewCtrl;}
		}
	}
}

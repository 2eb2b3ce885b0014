/*
 * Hosts the migration mapping control as a wizard page and combines its validity with the base
 * page's. ApplyParameters must be called with a root manager so the control gets a Mapping object
 * and runs InitMapping. Changes in the control's validity are forwarded as wizard change events.
 * The help identifier reported through GUID depends on whether the link parameters are in compare
 * mode.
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
	/// Summary description for MappingPage.
	/// </summary>
	public class MappingPage : WizardBaseSC
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnl_back;
		private DorleRia.General.UI.MigrationMappingCtrl mappingCtrl1;
        private bool m_Applying = false;


		public MappingPage(CNSParameters link):base(link)
		{			
			InitializeComponent();
			MyInitializeComponent();
            GUID = @"7250CC47-C735-4748-846B-2541FC36E250";
		}

		public MappingPage()
		{			
			InitializeComponent();
			MyInitializeComponent();
            GUID = @"7250CC47-C735-4748-846B-2541FC36E250";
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
            this.mappingCtrl1 = new DorleRia.General.UI.MigrationMappingCtrl();
            this.pnl_back.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_back
            // 
            this.pnl_back.Controls.Add(this.mappingCtrl1);
            this.pnl_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_back.Location = new System.Drawing.Point(0, 0);
            this.pnl_back.Name = "pnl_back";
            this.pnl_back.Size = new System.Drawing.Size(480, 352);
            this.pnl_back.TabIndex = 20;
            // 
            // mappingCtrl1
            // 
            this.mappingCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mappingCtrl1.GUID = null;
            this.mappingCtrl1.LinkParameters = null;
            this.mappingCtrl1.Location = new System.Drawing.Point(0, 0);
            this.mappingCtrl1.MappingLink = null;
            this.mappingCtrl1.MappingList = null;
            this.mappingCtrl1.MigrationMode = DorleRia.General.UI.MigrationModeInd.None;
            this.mappingCtrl1.Name = "mappingCtrl1";
            this.mappingCtrl1.RootManager = null;
            this.mappingCtrl1.Size = new System.Drawing.Size(480, 352);
            this.mappingCtrl1.TabIndex = 0;
            this.mappingCtrl1.TargetUpDownButtonVisible = true;
            // 
            // MappingPage
            // 
            this.Controls.Add(this.pnl_back);
            this.Name = "MappingPage";
            this.Size = new System.Drawing.Size(480, 352);
            this.pnl_back.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void MyInitializeComponent()
		{
			this.Resize += new System.EventHandler(this.pnlWait_Resize);
            OnChanged(new WizardControlEventArgs(this));
            this.mappingCtrl1.IsValidChanged += new System.EventHandler(this.mappingCtrl1_IsValidChanged);
			this.mappingCtrl1.LinkParameters = base.LinkParameters;
			this.mappingCtrl1.PageChanged +=new EventHandler(this.MappingTabChanged);        
		}

        public override string GUID
        {            
            get 
            {
                // Returns one of two constant identifiers chosen by ManageMode: the compare one
                // for Compare, the other for every other mode.
                if (this.LinkParameters.UsedBy.ManageMode == ManageModeInd.Compare)
                {
                    return @"5F659A2F-5342-4904-A383-C310828BF884";
                }
                return @"8F01497B-05C0-4f2a-8660-D61DD8CAB7DF"; 
            }            
        }

        private void MappingTabChanged(object sender, EventArgs e)
        {           
            GUID = @"5F659A2F-5342-4904-A383-C310828BF884";
        }
        
		private void mappingCtrl1_IsValidChanged(object sender, System.EventArgs e)
		{
            OnChanged(new WizardControlEventArgs(this));
		}

        /// <summary>
        /// Off controll at center
        /// </summary>
        private void pnlWait_Resize(object sender, System.EventArgs e)
        {
            Point pnt = new Point();
            pnt.X = (this.Width - this.pnl_back.Width) / 2;
            pnt.Y = (this.Height - this.pnl_back.Height) / 2;
            this.pnl_back.Location = pnt;
        }

		public override bool IsValid()
        {
			// Both the base page and the mapping control must report valid; the control is asked
			// only when the base check passes.
			bool result = base.IsValid() && mappingCtrl1.IsValid();
			return result;
		}

		public void ApplyParameters(ICNSRootManager rootMngr)
		{
			// RootManager is assigned before the Mapping is built from it and LinkParameters, and
			// InitMapping runs last so it sees both.
			mappingCtrl1.RootManager = rootMngr;
			mappingCtrl1.MappingLink = new Mapping(rootMngr, LinkParameters);
			mappingCtrl1.InitMapping();
		}

        public bool Applying
        {
            get { return m_Applying; }
            set { m_Applying = value; }
        }

		public MigrationMappingCtrl MappingControl
		{
			get { return mappingCtrl1; }
		}
	}
}

/*
 * Wraps a filter editor in a wizard page and reports the editor's state to the wizard. The
 * editor's Initialized flag doubles as the page's validity. SetBlockState, Connect2Servers and
 * SetUnBlockState clear it while work runs and set it again afterward. Validation changes in the
 * editor are forwarded as page change events. A wait panel is shown during blocking work and kept
 * in place on resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quest.Windows.UI;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.Sys;
using DorleRia.General.UI.Filter;

using DorleRia.Schema.DB2.DBModel;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for FilterPage.
	/// </summary>
	public class FilterPage : WizardBaseSC
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnl_back;
		private DorleRia.General.UI.Filter.GeneralFilterComponent gfComponent;
		private System.Windows.Forms.ImageList ilMisc;
		private DevExpress.XtraWaitForm.ProgressPanel pnlWait;
        private bool m_Applying = false;

		public FilterPage(CNSParameters link):base(link)
		{
			//
			// Required designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, since it wires events on the editor created
			// there and hands the editor this page's LinkParameters.
			MyInitializeComponent();

			GUID =  @"4CB0D293-D49A-4fed-BDDB-1D5B5A954BE1";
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterPage));
			this.pnl_back = new System.Windows.Forms.Panel();
			this.gfComponent = new DorleRia.General.UI.Filter.GeneralFilterComponent();
			this.ilMisc = new System.Windows.Forms.ImageList(this.components);
			this.pnlWait = new DevExpress.XtraWaitForm.ProgressPanel();
			this.pnl_back.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_back
			// 
			this.pnl_back.Controls.Add(this.pnlWait);
			this.pnl_back.Controls.Add(this.gfComponent);
			resources.ApplyResources(this.pnl_back, "pnl_back");
			this.pnl_back.Name = "pnl_back";
			// 
			// gfComponent
			// 
			resources.ApplyResources(this.gfComponent, "gfComponent");
			this.gfComponent.Filter = null;
			this.gfComponent.Initialized = false;
			this.gfComponent.IsValidated = false;
			this.gfComponent.LinkParameters = null;
			this.gfComponent.Name = "gfComponent";
			this.gfComponent.ShowHintText = true;
			// 
			// ilMisc
			// 
			this.ilMisc.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMisc.ImageStream")));
			this.ilMisc.TransparentColor = System.Drawing.Color.Transparent;
			this.ilMisc.Images.SetKeyName(0, "double_right.ico");
			this.ilMisc.Images.SetKeyName(1, "double_left.ico");
			this.ilMisc.Images.SetKeyName(2, "right.ico");
			this.ilMisc.Images.SetKeyName(3, "left.ico");
			// 
			// pnlWait
			// 
			this.pnlWait.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("pnlWait.Appearance.BackColor")));
			this.pnlWait.Appearance.Options.UseBackColor = true;
			this.pnlWait.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
			this.pnlWait.AppearanceCaption.Options.UseFont = true;
			this.pnlWait.AppearanceDescription.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
			this.pnlWait.AppearanceDescription.Options.UseFont = true;
			resources.ApplyResources(this.pnlWait, "pnlWait");
			this.pnlWait.Description = "";
			this.pnlWait.Name = "pnlWait";
			// 
			// FilterPage
			// 
			this.Controls.Add(this.pnl_back);
			this.Name = "FilterPage";
			resources.ApplyResources(this, "$this");
			this.pnl_back.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private void MyInitializeComponent()
		{
			this.Resize += new System.EventHandler(this.pnlWait_Resize);
			this.gfComponent.ValidationChanged += new System.EventHandler(this.gfComponent_ValidationChanged);
			this.gfComponent.LinkParameters = this.LinkParameters;
		}

		private void gfComponent_ValidationChanged(object sender, System.EventArgs e)
		{
            OnChanged(new WizardControlEventArgs(this));
		}

		private void pnlWait_Resize(object sender, System.EventArgs e)
		{

			Point pnt = new Point();
			pnt.X = (this.Width - pnlWait.Width)/2;
			// X centers the panel, but Y puts its bottom edge at the page's vertical middle: for a
			// height of 352 and a panel height of 39, Y is 176 - 39 = 137.
			pnt.Y = this.Height/2 - pnlWait.Height;
			pnlWait.Location = pnt;
		}
		public Cursor SetBlockState()
		{

			// The previous cursor is returned so the caller can pass it back to SetUnBlockState;
			// clearing Initialized also makes IsValid return false until then.
			Cursor scr = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			gfComponent.Initialized = false;
			pnlWait.Visible = true;
			this.Refresh();
			return scr;
		}
		public void SetUnBlockState(Cursor currentcursor)
		{
			Cursor.Current = currentcursor;
			pnlWait.Visible = false;
			gfComponent.Initialized = true;

		}

		public void Connect2Servers()
		{
			gfComponent.Initialized = false;
			try
			{
				LinkParameters.SourceServer.Connection.Connect();
                // The source is always connected; the target only when a data source or alias
                // differs from an empty string, and a null value also passes this test.
                if (LinkParameters.TargetServer.Connection.Parameters.DataSource != string.Empty ||
                    LinkParameters.TargetServer.Connection.Parameters.DBAlias != string.Empty)
                {
                    LinkParameters.TargetServer.Connection.Connect();
                }
			}
			finally
			{
				// Restores Initialized even when a connection throws; the exception still reaches
				// the caller.
				gfComponent.Initialized = true;
			}
		}

        public bool Applying
        {
            get { return m_Applying; }
            set { m_Applying = value; }
        }

		public override bool IsValid()
		{
			return gfComponent.Initialized;
		}

		public bool IsValidated
		{
			get {return gfComponent.IsValidated;}
		}

		public ImageList PicList
		{
			get {return ilMisc;}
		}

		public GeneralFilterComponent FilterComponent
		{
			get {return gfComponent;}
		}
	}
}

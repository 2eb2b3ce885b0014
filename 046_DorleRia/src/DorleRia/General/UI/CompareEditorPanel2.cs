/*
 * Builds a compare panel. A text diff view and a report panel share the top area, with the report
 * panel brought to the front, and a bottom tab strip holds two syntax editors, one per tab.
 * Callers set LinkParameters before the control is created so OnCreateControl can give every
 * editor the assembly name and the syntax language; without it the editors stay unconfigured.
 * UpdateTextDiff feeds two scripts to the diff view and switches to one-sided mode when either is
 * blank. StateChanged and the image list are routed to the inner controls, so callers need not
 * know the layout.
 */
using DevExpress.Utils;
using DevExpress.XtraTab;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.ComparePanel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DorleRia.General.UI;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
 /// <summary>
 /// Summary description for CompareEditorPanel2.
 /// </summary>
	public class CompareEditorPanel2 : DorleRia.General.UI.UserControlStyled 
	{
    /// <summary>
    /// Null until a caller sets LinkParameters; it is read by OnCreateControl and UpdateTextDiff.
    /// </summary>
    private CNSCtlParameters m_cnsctrlparams = null;
    private DevExpress.Utils.ImageCollection m_imageList = null;

    private System.Windows.Forms.Panel MainPanel;
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraTab.XtraTabControl xTabControl;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
    private DevExpress.XtraEditors.GroupControl gcSync1;
    protected UISyntaxEditorWMess syncEditorScript2;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
    private DevExpress.XtraEditors.GroupControl gcSync2;
    protected UISyntaxEditorWMess syncEditorScript1;
    private DevExpress.XtraEditors.SplitterControl spltMain;
    private System.Windows.Forms.Panel pnlTop;
    private DorleRia.General.UI.ComparePanel.DiffReportPanel diffReportPnl;
    private Quest.Toad.Diff.DiffControl diffControl;
    /// <summary>
    /// False until the first UpdateTextDiff call picks the diff language; it is never reset, so
    /// that choice lasts for the life of the control.
    /// </summary>
    private bool syntaxLanguageIsInit;

		/// <summary>
		/// One handler is attached to both editors, so it runs when either changes state; removing
		/// it detaches it from both.
		/// </summary>
		public event System.EventHandler StateChanged
		{
			add
			{
				SyncControl1.StateChanged += value;
				SyncControl2.StateChanged += value;
			}
			remove
			{
				SyncControl1.StateChanged -= value;
				SyncControl2.StateChanged -= value;
			}
		}
		

		public CompareEditorPanel2()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			MyInitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The panel is hidden first, then each editor is taken out of the control tree before
			// it is disposed, ahead of the designer container and the base class.
			if( disposing )
			{
				// physically remove UI components before exit
				this.Visible = false;
				this.Controls.Remove(this.syncEditorScript1);
				this.syncEditorScript1.Dispose();
				this.Controls.Remove(this.syncEditorScript2);
				this.syncEditorScript2.Dispose();
				m_imageList = null;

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
		/// 
		private void InitializeComponent()
		{
			this.MainPanel = new System.Windows.Forms.Panel();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.diffControl = new Quest.Toad.Diff.DiffControl();
			this.diffReportPnl = new DorleRia.General.UI.ComparePanel.DiffReportPanel();
			this.spltMain = new DevExpress.XtraEditors.SplitterControl();
			this.xTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.gcSync1 = new DevExpress.XtraEditors.GroupControl();
			this.syncEditorScript1 = new DorleRia.General.UI.UISyntaxEditorWMess();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.gcSync2 = new DevExpress.XtraEditors.GroupControl();
			this.syncEditorScript2 = new DorleRia.General.UI.UISyntaxEditorWMess();
			this.MainPanel.SuspendLayout();
			this.pnlTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xTabControl)).BeginInit();
			this.xTabControl.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcSync1)).BeginInit();
			this.gcSync1.SuspendLayout();
			this.xtraTabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcSync2)).BeginInit();
			this.gcSync2.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainPanel
			// 
			this.MainPanel.Controls.Add(this.pnlTop);
			this.MainPanel.Controls.Add(this.spltMain);
			this.MainPanel.Controls.Add(this.xTabControl);
			this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainPanel.Location = new System.Drawing.Point(0, 0);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Size = new System.Drawing.Size(352, 392);
			this.MainPanel.TabIndex = 4;
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.diffControl);
			this.pnlTop.Controls.Add(this.diffReportPnl);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(352, 142);
			this.pnlTop.TabIndex = 7;
			// 
			// diffControl
			// 
			this.diffControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.diffControl.IgnoreCase = false;
			this.diffControl.IgnoreSpaces = false;
			this.diffControl.Location = new System.Drawing.Point(0, 0);
			this.diffControl.MinimumSize = new System.Drawing.Size(180, 144);
			this.diffControl.Name = "textDiff";
			this.diffControl.Size = new System.Drawing.Size(352, 144);
			this.diffControl.TabIndex = 2;
			this.diffControl.TrimSpaces = false;
			// 
			// diffReportPnl
			// 
			this.diffReportPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.diffReportPnl.GUID = null;
			this.diffReportPnl.Location = new System.Drawing.Point(0, 0);
			this.diffReportPnl.Name = "diffReportPnl";
			this.diffReportPnl.ObjectType = "Object Type:";
			this.diffReportPnl.Size = new System.Drawing.Size(352, 142);
			this.diffReportPnl.TabIndex = 1;
			// 
			// spltMain
			// 
			this.spltMain.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.spltMain.Location = new System.Drawing.Point(0, 142);
			this.spltMain.Name = "spltMain";
			this.spltMain.Size = new System.Drawing.Size(352, 5);
			this.spltMain.TabIndex = 6;
			this.spltMain.TabStop = false;
			// 
			// xTabControl
			// 
			this.xTabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.xTabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
			this.xTabControl.Location = new System.Drawing.Point(0, 147);
			this.xTabControl.Name = "xTabControl";
			this.xTabControl.SelectedTabPage = this.xtraTabPage1;
			this.xTabControl.Size = new System.Drawing.Size(352, 245);
			this.xTabControl.TabIndex = 5;
			this.xTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.gcSync1);
			this.xtraTabPage1.ImageIndex = 20;
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Size = new System.Drawing.Size(346, 217);
			this.xtraTabPage1.Text = "Sync1";
			// 
			// gcSync1
			// 
			this.gcSync1.Controls.Add(this.syncEditorScript1);
			this.gcSync1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcSync1.Location = new System.Drawing.Point(0, 0);
			this.gcSync1.Name = "gcSync1";
			this.gcSync1.Size = new System.Drawing.Size(346, 217);
			this.gcSync1.TabIndex = 0;
			this.gcSync1.Text = "Sync1";
			// 
			// syncEditorScript1
			// 
			this.syncEditorScript1.BindArray = null;
			this.syncEditorScript1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.syncEditorScript1.Location = new System.Drawing.Point(2, 21);
			this.syncEditorScript1.Manager = null;
			this.syncEditorScript1.Name = "syncEditorScript1";
			this.syncEditorScript1.ObjectTypeName = "Object type";
			this.syncEditorScript1.Size = new System.Drawing.Size(342, 194);
			this.syncEditorScript1.TabIndex = 2;
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.Controls.Add(this.gcSync2);
			this.xtraTabPage2.ImageIndex = 19;
			this.xtraTabPage2.Name = "xtraTabPage2";
			this.xtraTabPage2.Size = new System.Drawing.Size(346, 217);
			this.xtraTabPage2.Text = "Sync2";
			// 
			// gcSync2
			// 
			this.gcSync2.Controls.Add(this.syncEditorScript2);
			this.gcSync2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcSync2.Location = new System.Drawing.Point(0, 0);
			this.gcSync2.Name = "gcSync2";
			this.gcSync2.Size = new System.Drawing.Size(346, 217);
			this.gcSync2.TabIndex = 1;
			this.gcSync2.Text = "Sync2";
			// 
			// syncEditorScript2
			// 
			this.syncEditorScript2.BindArray = null;
			this.syncEditorScript2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.syncEditorScript2.Location = new System.Drawing.Point(2, 21);
			this.syncEditorScript2.Manager = null;
			this.syncEditorScript2.Name = "syncEditorScript2";
			this.syncEditorScript2.ObjectTypeName = "Object type";
			this.syncEditorScript2.Size = new System.Drawing.Size(342, 194);
			this.syncEditorScript2.TabIndex = 1;
			// 
			// CompareEditorPanel2
			// 
			this.Controls.Add(this.MainPanel);
			this.Name = "CompareEditorPanel2";
			this.Size = new System.Drawing.Size(352, 392);
			this.MainPanel.ResumeLayout(false);
			this.pnlTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xTabControl)).EndInit();
			this.xTabControl.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcSync1)).EndInit();
			this.gcSync1.ResumeLayout(false);
			this.xtraTabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcSync2)).EndInit();
			this.gcSync2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		#endregion 

		/// <summary>
		/// Runs after the designer code. The report panel and the diff control both fill pnlTop, so
		/// bringing the report to the front makes it the one shown at start.
		/// </summary>
		private void MyInitializeComponent()
		{
      diffReportPnl.Visible = true;
      diffReportPnl.BringToFront();
		}

    protected override void OnCreateControl()
    {
      base.OnCreateControl();

			// LinkParameters must be assigned before the control is created. Its InstanceAssembly
			// must also be set, because GetName is called on it.
			if (LinkParameters == null)
				return;

			// Each editor gets the assembly name as a parameter and the default language, loaded
			// with the optional language stream.
			SyncControl1.SyntaxEditor.AddParameter(SyntaxEditorAdv.Parameters.AssemblyName, true
				, LinkParameters.InstanceAssembly.GetName(), null);
			SyncControl1.SyntaxEditor.SetSyntaxLanguage(LinkParameters.DefaultSynLanguage, true, LinkParameters.ToadLanguageStream);

			SyncControl2.SyntaxEditor.AddParameter(SyntaxEditorAdv.Parameters.AssemblyName, true
				, LinkParameters.InstanceAssembly.GetName(), null);
			SyncControl2.SyntaxEditor.SetSyntaxLanguage(LinkParameters.DefaultSynLanguage, true, LinkParameters.ToadLanguageStream);

			syncScript1.AddParameter(SyntaxEditorAdv.Parameters.AssemblyName, true
        , LinkParameters.InstanceAssembly.GetName(), null);
			syncScript1.SetSyntaxLanguage(LinkParameters.DefaultSynLanguage, true, LinkParameters.ToadLanguageStream);

      syncScript2.AddParameter(SyntaxEditorAdv.Parameters.AssemblyName, true
        , LinkParameters.InstanceAssembly.GetName(), null);
			syncScript2.SetSyntaxLanguage(LinkParameters.DefaultSynLanguage, true, LinkParameters.ToadLanguageStream);
		}
		 
		public DevExpress.Utils.ImageCollection SyncImageList 
		{
			get
			{
				return m_imageList;
			}
			set
			{
				m_imageList = value;
				// The Sync1 tab uses image index 20 of this collection and the Sync2 tab uses
				// index 19.
				xTabControl.Images = value;
			}
		}
		/// <summary>
		/// The editor wrapper on the Sync1 tab; SyncControl2 is the one on the Sync2 tab.
		/// </summary>
		public UISyntaxEditorWMess SyncControl1 
		{
			get
			{
				return syncEditorScript1;
			}
		}
		
		public UISyntaxEditorWMess SyncControl2 
    {
			get
			{
				return syncEditorScript2;
			}
		}

    /// <summary>
    /// Shortcut to the inner SyntaxEditor of each wrapper.
    /// </summary>
    public UISyntaxEditor syncScript1
		{
			get
			{
				return syncEditorScript1.SyntaxEditor;
			}
		}

		public UISyntaxEditor syncScript2
		{
			get
			{
				return syncEditorScript2.SyntaxEditor;
			}
		}

    public DiffReportPanel ReportPanel
    {
      get
      {
        return diffReportPnl;
      }
    }

    public CNSCtlParameters LinkParameters
    {
      get
      {
        return m_cnsctrlparams;
      }
      set
      {
        m_cnsctrlparams = value;
      }
    }

    /// <summary>
    /// Shows the two scripts in the diff view. If one side is blank or whitespace, it compares an
    /// empty string with the other script and marks it with a 3-pixel strip, red when only the
    /// right script has text and green when only the left has. For example, left "" and right
    /// "SELECT 1" gives a red strip and CompareStrings("", "SELECT 1").
    /// </summary>
    public void UpdateTextDiff(string leftScript, string rightScript)
    {
	    if(!syntaxLanguageIsInit)
	    {
		    // Runs once and needs LinkParameters to be a CNSParameters object, or the cast fails.
		    // DB2_LUW selects the first language name and any other database type selects the
		    // second.
		    diffControl.SetSyntaxLanguage(((CNSParameters)(object)LinkParameters).SourceServer.DBType == DBInd.DB2_LUW ? "SQL (DB2)" : "SQL (DB2ZOS)");
		    syntaxLanguageIsInit = true;
	    }
	    if (string.IsNullOrWhiteSpace(leftScript) || string.IsNullOrWhiteSpace(rightScript))
      {
        bool single_left = string.IsNullOrWhiteSpace(leftScript);
        if (single_left)
	        diffControl.SwitchToEmbeddedReadonlyMode(null, new Panel()
	        {
		        Height = 3,
		        BorderStyle = BorderStyle.None,
		        BackColor = Color.Red
	        });
        else
					diffControl.SwitchToEmbeddedReadonlyMode(null, new Panel()
					{
						Height = 3,
						BorderStyle = BorderStyle.None,
						BackColor = Color.Green
					});

				diffControl.SingleSideMode = true;
				// When single_left is true the right script is shown, otherwise the left one. If
				// both scripts are blank, the code also lands here with single_left true.
				diffControl.CompareStrings(string.Empty, single_left ? rightScript : leftScript);
			}
      else
      {
	      // Both scripts have text: a green strip for the left side and a red one for the right.
	      diffControl.SwitchToEmbeddedReadonlyMode(new Panel()
	      {
		      Height = 3,
		      BorderStyle = BorderStyle.None,
		      BackColor = Color.Green
	      }, new Panel()
	      {
		      Height = 3,
		      BorderStyle = BorderStyle.None,
		      BackColor = Color.Red
	      });
				diffControl.SingleSideMode = false;
				diffControl.CompareStrings(leftScript, rightScript);
			}

		}
    }
}

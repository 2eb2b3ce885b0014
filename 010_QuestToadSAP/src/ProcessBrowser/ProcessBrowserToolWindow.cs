/*
 * A tool window hosting the same process browser control, set up like the document version but
 * without a Guid or connection checks.
 */
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Quest.Toad.Gui;

namespace Quest.Toad.SAP.ProcessBrowser
{
	public class ProcessBrowserToolWindow : ToolWinControl
	{
		private IContainer components;
		private Quest.Toad.SAP.ProcessBrowser.ProcessBrowserControl sessionBrowserControl1;

		public ProcessBrowserToolWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Uses the same localized caption key as ProcessBrowserDocument.
			Caption = Quest.Toad.Util.Global.GetString("Process Browser");
		}

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose; the base dispose always runs
			// afterwards.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessBrowserToolWindow));
			this.sessionBrowserControl1 = new Quest.Toad.SAP.ProcessBrowser.ProcessBrowserControl();
			this.SuspendLayout();
			// 
			// sessionBrowserControl1
			// 
			this.sessionBrowserControl1.Data = null;
			resources.ApplyResources(this.sessionBrowserControl1, "sessionBrowserControl1");
			this.helpTopicProvider.SetHelpFile(this.sessionBrowserControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.sessionBrowserControl1, "Session_Browser.htm");
			this.sessionBrowserControl1.LockData = null;
			this.sessionBrowserControl1.MonitoringEnabled = false;
			this.sessionBrowserControl1.Name = "sessionBrowserControl1";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.sessionBrowserControl1);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "Session_Browser.htm");
			this.Name = "SessionBrowserToolWindow";
			this.ResumeLayout(false);
		}
		#endregion
	}
}

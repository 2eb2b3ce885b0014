/*
 * A document window that hosts a single process browser control. It only accepts connections whose
 * type is "Sybase", and it always reports itself as refreshable.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Gui;

namespace Quest.Toad.SAP.ProcessBrowser
{
	public class ProcessBrowserDocument : ActionDocument
	{
		private System.ComponentModel.IContainer components;
		private Quest.Toad.SAP.ProcessBrowser.ProcessBrowserControl sessionBrowserControl1;

		public ProcessBrowserDocument()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Caption = Quest.Toad.Util.Global.GetString("Process Browser");
			// The same fixed Guid is assigned on every construction, so all instances share one
			// identifier.
			Guid = new Guid( "EBA93772-E367-4ac4-8EFE-A4C5D2F277E7" );
		}

		#region ActionDocument derived members

		public override bool CurrentConnectionDocument
		{
			get { return false; }
		}

		public override bool CanHandle( IConnection connection )
		{
			// The comparison ignores case, so a type of "SYBASE" is accepted. A null connection
			// returns false rather than throwing.
			return connection != null && connection.Type.Equals( "Sybase", StringComparison.InvariantCultureIgnoreCase );
		}

		public override bool CanRefresh
		{
			get { return true; }
		}

		public override void DoRefresh()
		{
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose; the base class is called in
			// both cases.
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

		#region Windows Form designer
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessBrowserDocument));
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
			this.Name = "SessionBrowserDocument";
			this.ResumeLayout(false);
		}
		#endregion
	}
}

/*
 * Builds a DB2 dialog for flushing an event monitor. Initialize binds a new
 * EventMonitorFlushProperties object to the property grid. GetScript later reads that object's
 * Buffer choice to build a FLUSH EVENT MONITOR statement followed by COMMIT. Each statement ends
 * with the configured statement terminator. NotifySuccess shows a confirmation message, and
 * Initialize must run before GetScript, since properties is set only there.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.DB2.Common;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.EventMonitor
{
	/// <summary>
	/// Form for flushing an event monitor.
	/// </summary>
	public sealed class EventMonitorFlushForm : DB2BaseDoeForm
	{
		#region Fields (7) 

		/// <summary>
		/// Holds the user's flush options; stays null until Initialize runs, so GetScript would
		/// throw if called first.
		/// </summary>
		private EventMonitorFlushProperties properties;
		private System.ComponentModel.IContainer components;
		private DoePageControl doePageControl1;
		private LivePropertyGrid propertyGrid;
		private Panel panel1;
		private SimpleButton btnAdd;
		private SimpleButton btnRemove;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Initializes a new instance of the <see cref="EventMonitorFlushForm"/> class.
		/// </summary>
		public EventMonitorFlushForm()
		{
			InitializeComponent();
		}

		#endregion Constructors 

		#region Properties (1) 

		protected override Type TrlType
		{
			get { return typeof(BaseTrl); }
		}

		#endregion Properties 

		#region Methods (6) 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// Detaches the handler attached in InitializeComponent, so the grid no longer
				// references this form.
				propertyGrid.PropertyValueChanged -= new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
			}
			base.Dispose(disposing);
		}

		protected override void Initialize()
		{
			base.Initialize();
			DatabaseType = "Event Monitor";
			properties = new EventMonitorFlushProperties(Connection);
			propertyGrid.SelectedObject = properties;
			RegisterObject(properties);
			helpTopicProvider.SetHelpFile(doePageControl1, "TS90.chm");
			helpTopicProvider.SetHelpTopic(doePageControl1, "34");
			Text = "Flush Event Monitor";
			Operation = GlobalString.FlushEventMonitor;
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			NotificationInfo notification = new NotificationInfo(ObjectActivity.Alter, Trl);
			// The monitor name comes from the parsed object and is double-quoted; for example,
			// with Buffer set to Yes and a terminator of ";", the result is FLUSH EVENT MONITOR
			// "name" BUFFER;.
			string sql = "FLUSH EVENT MONITOR " + DB2TrlParser.DoubleQuote(Trl.Parser.DatabaseObject);
			if (properties.Buffer == YesNoEnum.Yes)
			{
				sql += " BUFFER";
			}
			sql += DB2Settings.Instance.StatementTerminator;
			notification.Append(sql);
			// Two line breaks leave a blank line between the flush statement and the COMMIT.
			notification.Append(Environment.NewLine + Environment.NewLine);
			notification.Append("COMMIT" + DB2Settings.Instance.StatementTerminator);
			script.NotificationInfo.Add(notification);
			// Only the flush statement is passed here, not the COMMIT that follows it in the
			// script.
			SetExecuteButtonText(sql);
			return script;
		}

		protected override void NotifySuccess()
		{
			ConfirmationForm.Show(Confirmations.EventMonitorFlushed, ConfirmationButtons.Ok, Global.ApplicationTitle, Global.GetString("Event monitor successfully flushed"));
		}

		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventMonitorFlushForm));
			this.doePageControl1 = new DoePageControl();
			this.propertyGrid = new LivePropertyGrid();
			this.panel1 = new Panel();
			this.btnAdd = new SimpleButton();
			this.btnRemove = new SimpleButton();
			this.doePageControl1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// doePageControl1
			// 
			this.doePageControl1.Controls.Add(this.propertyGrid);
			resources.ApplyResources(this.doePageControl1, "doePageControl1");
			this.helpTopicProvider.SetHelpFile(this.doePageControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControl1, "");
			this.doePageControl1.ImageIndex = 44;
			this.doePageControl1.Name = "doePageControl1";
			this.doePageControl1.ShowLabel = false;
			this.doePageControl1.ShowPage = true;
			// 
			// propertyGrid
			// 
			resources.ApplyResources(this.propertyGrid, "propertyGrid");
			this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = PropertySort.Categorized;
			this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnAdd);
			this.panel1.Controls.Add(this.btnRemove);
			resources.ApplyResources(this.panel1, "panel1");
			this.helpTopicProvider.SetHelpFile(this.panel1, "");
			this.helpTopicProvider.SetHelpTopic(this.panel1, "");
			this.panel1.Name = "panel1";
			// 
			// btnAdd
			// 
			this.globalImageListManager.SetGlobalImages(this.btnAdd, null);
			this.helpTopicProvider.SetHelpFile(this.btnAdd, "");
			this.helpTopicProvider.SetHelpTopic(this.btnAdd, "");
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			// 
			// btnRemove
			// 
			this.globalImageListManager.SetGlobalImages(this.btnRemove, null);
			this.helpTopicProvider.SetHelpFile(this.btnRemove, "");
			this.helpTopicProvider.SetHelpTopic(this.btnRemove, "");
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Name = "btnRemove";
			// 
			// EventMonitorFlushForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.doePageControl1);
			this.Controls.Add(this.panel1);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.KeepMarqueeBar = true;
			this.Name = "EventMonitorFlushForm";
			this.Pages.AddRange(new DoePageControl[] {
				this.doePageControl1});
			this.ShowSqlPage = true;
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.doePageControl1, 0);
			this.doePageControl1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#endregion Methods 
	}
}

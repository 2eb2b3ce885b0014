/*
 * Extends BaseDoeForm with an optional schedule-job page and a per-page button that opens a page's
 * script in a new SQL document. When that page is shown and not set to execute immediately,
 * ScriptModifier returns the script of a separate scheduling form instead of this form's own
 * script. That scheduling form is created lazily by CreateEventEditForm, shared by ScriptModifier
 * and SpecifyScheduling, and disposed when this form closes. After background execution,
 * SybaseDoeCustomTagArgs in CustomModeTag decide which object trl listeners are told about.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Data.Providers;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.Doe.ASE.ScheduleJob;
using Quest.Toad.SAP.Doe.SA.Event;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl;
using Sybase.Data.AseClient;
using DevExpress.XtraBars;
using Quest.Toad.Trl;
using Quest.Toad.Notification;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe
{
	public class SybaseBaseDoeForm : BaseDoeForm
	{
		private ScheduleJobPageControl scheduleJobPageControl;
		private bool? showScheduleJobPage;
		private SybaseBaseDoeForm eventEditForm;
		private IContainer components;


		public SybaseBaseDoeForm()
		{
			InitializeComponent();
		}


		#region public properties

		[Category("DOE")]
		[Description("Add a page for showing execution method before the sql script page")]
		public bool? ShowScheduleJobPage
		{
			get
			{
				return this.showScheduleJobPage;
			}
			set
			{
				// The handler and Trl are attached only when ShowOrHidePage returns true; a null
				// or false result leaves the page control unwired.
				var originalValue = ShowOrHidePage<ScheduleJobPageControl>(value, null, null, ref showScheduleJobPage, ref this.scheduleJobPageControl);

				if (originalValue != null && originalValue == true)
				{
					scheduleJobPageControl.Trl = this.Trl;
					scheduleJobPageControl.SpecifyScheduleEvent += this.SpecifyScheduling;
				}
			}
		}

		#endregion

		#region Overrides

		protected override void Initialize()
		{
			var trl = Trl as ISupportScheduleJob;

			// Initialize always starts with the schedule page hidden.
			this.ShowScheduleJobPage = false;

			this.FormClosing += this.OnClosing;

			// Only pages that contain an editor control somewhere below them get the
			// open-in-editor button.
			foreach (DoePageControl doePageControl in this.Pages)
			{
				if (this.FindEditor(doePageControl) != null)
				{
					this.SendToEditorBarButtonCreate(doePageControl);
				}
			}
		}

		public override ITrl Trl
		{
			get
			{
				return base.Trl;
			}
			set
			{
				// An OBJECTLIST trl is replaced when Trls is non-empty. The new trl is built from
				// the first entry's BaseTrl/Type, with /Schema added when the schema is non-empty,
				// so BaseTrl "x", Type "Table", Schema "db1" gives "x/Table/db1". The current
				// Trl's connection and scheme are used, so a Trl must already be set.
				if (value != null && value.Parser.Type.Equals("OBJECTLIST", StringComparison.InvariantCultureIgnoreCase) && Trls.Count > 0)
				{
					var tempTrl = Trls[0];
					if (String.IsNullOrEmpty(tempTrl.Parser.Schema))
					{
						base.Trl = this.Trl.Connection.Scheme.ImplementTrl(tempTrl.Parser.BaseTrl + "/" + tempTrl.Parser.Type, this.Trl.Connection);
					}
					else
					{
						base.Trl = this.Trl.Connection.Scheme.ImplementTrl(tempTrl.Parser.BaseTrl + "/" + tempTrl.Parser.Type + "/" + tempTrl.Parser.Schema, this.Trl.Connection);
					}
				}
				else
				{
					base.Trl = value;
				}
			}
		}

		protected override ScriptInfo ScriptModifier(ScriptInfo originalScript)
		{
			// The original script passes through when execution is immediate or the page flag is
			// null or false; only a scheduled run swaps in the scheduling form's script.
			if ((scheduleJobPageControl != null && scheduleJobPageControl.IsExecuteImmediately) ||
				(!showScheduleJobPage.HasValue || !ShowScheduleJobPage.Value))
				return originalScript;

			if (eventEditForm == null)
			{
				eventEditForm = CreateEventEditForm();
			}
			return eventEditForm.GetScript();
		}


		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			var tagArgs = this.CustomModeTag as SybaseDoeCustomTagArgs;
			if (tagArgs != null)
			{
				if (tagArgs.OnShownAction != null)
				{
					tagArgs.OnShownAction(this);
				}
				// PageIndex is applied after OnShownAction runs, so the tag's initial page wins
				// over any page the action selects.
				PageIndex = tagArgs.PageIndexInitial;
			}
		}


		protected override void BackgroundExecutionFinished(object sender, ScriptEngineDoneArgs e)
		{
			base.BackgroundExecutionFinished(sender, e);
			var tagArgs = this.CustomModeTag as SybaseDoeCustomTagArgs;

			if (tagArgs != null && tagArgs.TrlToRefresh != null)
			{
				// The refresh target gets Create, Alter or Refresh, checked in that order; Alter
				// is separately announced for this form's own Trl with a null sender.
				ObjectActivity oa;
				if (IsCreate)
					oa = ObjectActivity.Create;
				else if (IsAlter)
					oa = ObjectActivity.Alter;
				else
					oa = ObjectActivity.Refresh;
				NotificationManager.DBObjectAlert(this, tagArgs.TrlToRefresh, oa);
			}

			if (IsAlter == true)
			{
				NotificationManager.DBObjectAlert(null, Trl, ObjectActivity.Alter);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Local methods and properties

		private SybaseBaseDoeForm CreateEventEditForm()
		{
			// SybaseProvider connections get a job-and-schedule form carrying this form's script
			// as the job command; other connections get an event form that receives the script as
			// SQL. Both open in create mode, tagged "DOESchedule", and are named after this form's
			// title plus a bracketed timestamp.
			if (this.Trl.Connection.Provider is SybaseProvider)
			{
				var form = new SchedJobEditForm()
				{
					Connection = (Quest.Toad.Db.Connection)this.Trl.Connection
				};
				form.SetTrl(this.Trl);
				form.SetCreateAction(true);
				form.SetScheduleName(this.Text + "-[" + DateTime.Now.ToString("yyyy-MM-dd-HH:ss:mm") + "]");
				form.SetJobName(this.Text + "-[" + DateTime.Now.ToString("yyyy-MM-dd-HH:ss:mm") + "]");
				form.SetJobCommand(this.GetScript().ToString());
				form.CustomModeTag = "DOESchedule";
				return form;
			}
			else
			{
				var form = new EventEditForm()
					{ Connection = (Quest.Toad.Db.Connection)this.Trl.Connection };
				form.SetEventName(this.Text + "-[" + DateTime.Now.ToString("yyyy-MM-dd-HH:ss:mm") + "]");
				form.SetTrl(this.Trl);
				form.SetCreateAction(true);
				form.CustomModeTag = "DOESchedule";
				form.ReceiveSql(this.GetScript());
				return form;
			}
		}

		/// <summary>
		/// Clearing the field after disposal makes any later request build a fresh scheduling form.
		/// </summary>
		private void OnClosing(object sender, FormClosingEventArgs e)
		{
			if (this.eventEditForm != null)
			{
				this.eventEditForm.Dispose();
				this.eventEditForm = null;
			}
		}

		private void scriptToEditorButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			string scriptString = String.Empty;
			// Only the first editor found under the active page is read; with no editor or empty
			// text, no document is opened.
			var editor = FindEditor(ActivePage);
			if (editor != null)
			{
				scriptString = editor.Editor.Text;
			}

			if (!String.IsNullOrEmpty(scriptString))
			{
				ISqlDocument sqlDocument = SqlDocument.NewSqlDocument();
				sqlDocument.SetConnection(Connection);
				sqlDocument.ReceiveSqlResetCursor(scriptString);
			}
		}

		private void SpecifyScheduling(object sender, EventArgs args)
		{
			// CreateEventEditForm needs Trl.Connection, so scheduling does nothing without a Trl.
			if (this.Trl == null)
				return;

			if (eventEditForm == null)
			{
				eventEditForm = CreateEventEditForm();
			}
			eventEditForm.ShowDialog();
		}

		#endregion

		#region Searching for editor control in page


		private void SendToEditorBarButtonCreate(DoePageControl page)
		{
			DevExpress.XtraBars.BarButtonItem barButton = new DevExpress.XtraBars.BarButtonItem();
			barButton = new DevExpress.XtraBars.BarButtonItem();
			barButton.ImageIndex = 278;
			barButton.PaintStyle = BarItemPaintStyle.Standard;
			barButton.Hint = Global.GetString("Open script in editor");
			barButton.ItemClick += this.scriptToEditorButton_ItemClick;
			page.AddBarItem(barButton);
		}

		/// <summary>
		/// Depth-first search of the child controls that returns the first EditorControl found, or
		/// null.
		/// </summary>
		private Editor.EditorControl FindEditor(Control main)
		{

			foreach (Control control in main.Controls)
			{
				if (control is Editor.EditorControl)
				{
					return (Editor.EditorControl)control;
				}
				else if (FindEditor(control) != null)
				{
					return FindEditor(control);
				}
			}

			return null;
		}

		#endregion

		/// <summary>
		/// Goes through the Trl override, so the OBJECTLIST redirect applies here too.
		/// </summary>
		public void SetTrl(ITrl trl)
		{
			this.Trl = trl;
		}

		public void SetCreateAction(bool b)
		{
			this.IsCreate = b;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SybaseBaseDoeForm));
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// SybaseBaseDoeForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.Name = "SybaseBaseDoeForm";
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}

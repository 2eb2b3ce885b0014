/*
 * Editor form for creating or altering a SAP HANA trigger. Initialize fills the schema,
 * table/view, action-time and level lists. When creating from an existing trigger or altering one,
 * it also copies that trigger's settings into the controls and the transition data. Changing the
 * schema reloads the table and view choices. GetScript validates the input, then has
 * SAPHanaSqlBuilder emit a drop (on alter) and a create statement. The static SetTriggersIsEnable
 * toggles the enabled state of a batch of triggers and reports the outcome in one dialog.
 */
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Gui;
using Quest.Toad.GlobalizedProperties;
using DevExpress.XtraEditors;
using Quest.Toad.Editor;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Trigger
{
	public class TriggerEditForm : SAPHanaBaseDoeForm
	{
		/// <summary>
		/// Created in Initialize and shared with transitionEditControl. GetScript reads its trigger
		/// name when dropping and its transitions for the REFERENCING clause.
		/// </summary>
		private TriggerEditData context;
		/// <summary>
		/// Shown in the Options property grid. Its Except value is passed to CreateTrigger.
		/// </summary>
		private OptionTriggerProperties optionProperties;
		public TriggerEditForm()
		{
			InitializeComponent();
			this.DatabaseType = Global.GetString("Trigger");
		}

		/// <summary>
		/// Accepts any object kind.
		/// </summary>
		protected override bool HandleType(ITrl trl)
		{
			return true;
		}

		protected override void Initialize()
		{
			// Do not initialize if in design mode
			if (Global.InDesignMode)
				return;

			// Must exist before LoadReferencing and transitionEditControl.LoadData, both later in
			// this method.
			this.context = new TriggerEditData(this.Trl);
			listSchema.Properties.LargeImages = listSchema.Properties.SmallImages = GlobalImageListManager.ImageList;
			this.cbeTables.Properties.LargeImages = this.cbeTables.Properties.SmallImages = GlobalImageListManager.ImageList;

			foreach (ITrl trl in new SchemaListTrl(this.Trl.Connection).GetTrls())
			{
				this.listSchema.Properties.Items.Add(new ImageComboBoxItem(trl.Name, trl, trl.ImageIndex()));
			}
			this.cbAction.Properties.Items.Add(TriggerActionTime.BEFORE.ToString());
			this.cbAction.Properties.Items.Add(TriggerActionTime.AFTER.ToString());
			this.cbAction.Properties.Items.Add(TriggerActionTime.INSTEAD_OF.ToString().Replace("_", " "));
			// Defaults to BEFORE, the first item added.
			this.cbAction.SelectedIndex = 0;

			this.cbForEach.Properties.Items.Add(TriggerLevelCalling.ROW);
			this.cbForEach.Properties.Items.Add(TriggerLevelCalling.STATEMENT);

			this.triggerEditControl.Connection = this.Trl.Connection;
			this.triggerEditControl.SelectedDatabase = this.Trl.Parser.Schema;

			this.optionProperties = new OptionTriggerProperties(this.Trl);
			this.propertyOptions.SelectedObject = this.optionProperties;

			this.listSchema.EditValue = (new SchemaListTrl(Trl.Connection).GetTrls()).Where(x => x.Name == Trl.Parser.Schema).FirstOrDefault();
			if ((IsCreateLike || IsAlter) && this.Trl.Parser != null)
			{
				var trigger = this.Trl as TriggerTrl;
				if (trigger != null)
				{
					// A create-like copy keeps every setting except the name, which the user must
					// type.
					this.teName.Text = IsCreateLike ? string.Empty : trigger.Name;
					// Looks for a table with the trigger's table name first, then a view. It is
					// null when neither matches.
					this.cbeTables.EditValue = (object)new TableListTrl(this.listSchema.SelectedItem.ToString(), Trl.Connection).GetTrls().Where(x => x.Name == trigger.TriggerData.TableName).FirstOrDefault()
						?? new ViewListTrl(this.listSchema.SelectedItem.ToString(), Trl.Connection).GetTrls().Where(x => x.Name == trigger.TriggerData.TableName).FirstOrDefault();
					this.cbAction.SelectedItem = trigger.TriggerActionTime.ToString().Replace("_", " ");
					this.cbForEach.SelectedItem = trigger.TriggerLevelCalling;
					this.ceDelete.Checked = trigger.TriggerEvents.Contains(TriggerEvent.DELETE);
					this.ceInsert.Checked = trigger.TriggerEvents.Contains(TriggerEvent.INSERT);
					this.ceUpdate.Checked = trigger.TriggerEvents.Contains(TriggerEvent.UPDATE);
					this.triggerEditControl.Editor.Text = trigger.TriggerBody;

					// Fills context with the existing trigger's transitions before they are loaded
					// into the transition page at the end.
					context.LoadReferencing(trigger.GetTriggerTransition());
				}
			}
			else if(IsCreate)
			{
				// DEFAULT is offered only for a plain create, placed first and preselected.
				this.cbForEach.Properties.Items.Insert(0, TriggerLevelCalling.DEFAULT);
				this.cbForEach.SelectedIndex = 0;
			}

			this.transitionEditControl.LoadData(context);
		}

		/// <summary>
		/// The first trigger decides the direction: the target state is the opposite of its
		/// IsEnable. Each trigger not already in that state gets its TriggerEnableSql executed. For
		/// example, with [enabled, disabled, enabled] the target is disabled, so the two enabled
		/// triggers run their SQL and the disabled one is skipped.
		/// </summary>
		public static void SetTriggersIsEnable(object sender, ITrl[] trls)
		{
			StringBuilder result = new StringBuilder();
			try
			{
				int trlIndex = 0;
				bool triggersEnableOrDisable = false;
				foreach (ITrl item in trls)
				{
					TriggerTrl trigger = item as TriggerTrl;
					string sql = trigger.TriggerEnableSql;
					if (trlIndex == 0)
					{
						triggersEnableOrDisable = !trigger.IsEnable;
					}

					try
					{
						// Triggers already in the target state run nothing and add no message.
						if (trigger.IsEnable != triggersEnableOrDisable)
						{
							item.Connection.Execute(sql, null);
							// Names the object as the parser's first Extra entry, a dot, then
							// DatabaseObject.
							result.Append(Global.GetString("{0} of {1}.{2} was successful.\n", trigger.EnableType, item.Parser.Extra[0], item.Parser.DatabaseObject));
							NotificationManager.DBObjectAlert(sender, trigger, ObjectActivity.AlterTrigger);
						}
					}
					catch (Exception ex)
					{
						// The per-trigger catch records the error and lets the loop continue with
						// the next trigger.
						result.Append(Global.GetString("\n{0} of {1}.{2} was not successful and had the following error.\n{3}\n", trigger.EnableType, item.Parser.Extra[0], item.Parser.DatabaseObject, ex.Message));
					}
					trlIndex++;
				}
			}
			finally
			{
				// Runs even if an exception leaves the loop. The text is empty when no trigger
				// changed state.
				ConfirmationForm.Show(Confirmations.InstantHelpTip, ConfirmationButtons.OK, Global.ApplicationTitle, result.ToString());
			}
		}

		/// <summary>
		/// Adds one ScriptError, tied to the General page and a control, for each of these: empty
		/// name, no table selected, empty body, or no event checked. Valid input adds nothing.
		/// </summary>
		private void CheckForErrors(ScriptInfo script)
		{
			if (string.IsNullOrEmpty(teName.Text))
			{
				ScriptError error = new ScriptError(Global.GetString("Missing trigger name"), Global.GetString("You need to enter a trigger name"), pageGeneral, teName, null);
				script.Errors.Add(error);
			}

			if (this.cbeTables.SelectedItem == null)
			{
				ScriptError error = new ScriptError(Global.GetString("Missing trigger table"), Global.GetString("You need to enter a trigger table"), pageGeneral, cbeTables, null);
				script.Errors.Add(error);
			}

			if (string.IsNullOrEmpty(this.triggerEditControl.Editor.Text))
			{
				ScriptError error = new ScriptError(Global.GetString("Missing trigger body"), Global.GetString("You need to enter a trigger body"), pageGeneral, triggerEditControl, null);
				script.Errors.Add(error);
			}

			if (string.IsNullOrEmpty(GetEventString()))
			{
				ScriptError error = new ScriptError(Global.GetString("Missing trigger events"), Global.GetString("You need to enter a trigger events"), pageGeneral, triggerEditControl, null);
				script.Errors.Add(error);
			}
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			CheckForErrors(script);

			ObjectActivity activity = this.IsAlter ? ObjectActivity.AlterTrigger : ObjectActivity.CreateTrigger;

			// With any error, the script carries only the default error notification and no SQL.
			if (script.Errors.Count > 0)
			{
				script.NotificationInfo.Add(GetDefualtError(activity, this.Trl));
				return script;
			}
			NotificationInfo notifyInfo = new NotificationInfo(activity, this.Trl);

			SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(this.Connection);
			if (this.IsAlter)
			{
				// On alter, the drop uses the original schema and context.Name. The create below
				// uses the schema and name currently in the controls, so renaming or moving the
				// trigger works through drop-then-create.
				builder.DropTrigger(this.Trl.Parser.Schema, this.context.Name);
			}

			// Uses the selected table or view's ObjectName, or an empty string when nothing is
			// selected.
			string tableName = this.cbeTables.EditValue != null ? (this.cbeTables.EditValue as ITrl).ObjectName() : string.Empty;
			// An empty REFERENCING clause when there are no transitions.
			string referencing = !string.IsNullOrEmpty(this.context.TransitionCollection.GetReferencingSql(this.context.VariableType)) ? this.context.TransitionCollection.GetReferencingSql(this.context.VariableType) : string.Empty;
			// cbForEach items are TriggerLevelCalling values, so the cast holds for any selected
			// item.
			builder.CreateTrigger(this.listSchema.SelectedItem.ToString(), this.teName.Text, tableName, this.cbAction.SelectedItem.ToString().Replace("_", " "), GetEventString(), 
				referencing, (TriggerLevelCalling)this.cbForEach.SelectedItem, this.triggerEditControl.Editor.Text, this.optionProperties.Except);

			notifyInfo.Append(builder.ToString());
			script.NotificationInfo.Add(notifyInfo);

			return script;

		}

		/// <summary>
		/// Joins the captions of the checked boxes in upper case, in the order Insert, Update,
		/// Delete, with " OR " between them. With Insert and Delete checked it returns "INSERT OR
		/// DELETE". With none checked it returns an empty string, which CheckForErrors rejects.
		/// </summary>
		private string GetEventString()
		{
			string events = string.Empty;
			if (this.ceInsert.Checked)
			{
				events = this.ceInsert.Text.ToUpper();
			}
			if (this.ceUpdate.Checked)
			{
				events += string.IsNullOrEmpty(events) ? this.ceUpdate.Text.ToUpper() : " OR " + this.ceUpdate.Text.ToUpper();
			}
			if (this.ceDelete.Checked)
			{
				events += string.IsNullOrEmpty(events) ? this.ceDelete.Text.ToUpper() : " OR " + this.ceDelete.Text.ToUpper();
			}

			return events;
		}

		/// <summary>
		/// Does nothing when no schema is selected.
		/// </summary>
		private void listSchema_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.listSchema.SelectedIndex != -1)
			{
				// Clears first so tables from the previously chosen schema do not remain.
				this.cbeTables.Properties.Items.Clear();
				foreach (ITrl trl in new TableListTrl(this.listSchema.SelectedItem.ToString(), Trl.Connection).GetTrls())
				{
					this.cbeTables.Properties.Items.Add(new ImageComboBoxItem(trl.Name, trl, trl.ImageIndex()));
				}
				foreach (ITrl trl in new ViewListTrl(this.listSchema.SelectedItem.ToString(), Trl.Connection).GetTrls())
				{
					this.cbeTables.Properties.Items.Add(new ImageComboBoxItem(trl.Name, trl, trl.ImageIndex()));
				}

				// Points the body editor at the chosen schema.
				this.triggerEditControl.SelectedDatabase = this.listSchema.SelectedItem.ToString();

			}
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private DoePageControl pageGeneral;
		private DoePageControl pageTransitionList;
		/// <summary>
		/// Edits the transitions held in context on the Transitions page.
		/// </summary>
		private TransitionEditControl transitionEditControl;
		private TextEdit teName;
		private LabelControl labelControl3;
		private CheckEdit ceDelete;
		private CheckEdit ceUpdate;
		private LabelControl lcBody;
		private CheckEdit ceInsert;
		private LabelControl labelControl1;
		private ToadLabel queryLabel;
		/// <summary>
		/// Holds the trigger body text that GetScript passes to CreateTrigger.
		/// </summary>
		private EditorControl triggerEditControl;
		/// <summary>
		/// Holds action-time strings.
		/// </summary>
		private ComboBoxEdit cbAction;
		private ImageComboBoxEdit cbeTables;
		private ImageComboBoxEdit listSchema;
		private LabelControl labelControl5;
		private LabelControl labelControl4;
		/// <summary>
		/// Holds TriggerLevelCalling values rather than strings.
		/// </summary>
		private ComboBoxEdit cbForEach;
		private LabelControl lcForEach;
		private LivePropertyGrid propertyOptions;
		private DoePageControl pageOptions;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pageGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.cbAction = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbeTables = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.listSchema = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.ceDelete = new DevExpress.XtraEditors.CheckEdit();
            this.ceUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.lcBody = new DevExpress.XtraEditors.LabelControl();
            this.pageOptions = new Quest.Toad.Doe.Base.DoePageControl();
            this.propertyOptions = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.ceInsert = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.queryLabel = new Quest.Toad.Controls.ToadLabel();
            this.triggerEditControl = new Quest.Toad.Editor.EditorControl();
            this.pageTransitionList = new Quest.Toad.Doe.Base.DoePageControl();
            this.transitionEditControl = new Quest.Toad.SAPHana.Doe.SAPHana.Trigger.TransitionEditControl();
            this.lcForEach = new DevExpress.XtraEditors.LabelControl();
            this.cbForEach = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeTables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDelete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceInsert.Properties)).BeginInit();
            this.pageTransitionList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbForEach.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // pageGeneral
            // 
            this.pageGeneral.Controls.Add(this.cbForEach);
            this.pageGeneral.Controls.Add(this.lcForEach);
            this.pageGeneral.Controls.Add(this.cbAction);
            this.pageGeneral.Controls.Add(this.cbeTables);
            this.pageGeneral.Controls.Add(this.listSchema);
            this.pageGeneral.Controls.Add(this.labelControl5);
            this.pageGeneral.Controls.Add(this.teName);
            this.pageGeneral.Controls.Add(this.labelControl4);
            this.pageGeneral.Controls.Add(this.labelControl3);
            this.pageGeneral.Controls.Add(this.ceDelete);
            this.pageGeneral.Controls.Add(this.ceUpdate);
            this.pageGeneral.Controls.Add(this.lcBody);
            this.pageGeneral.Controls.Add(this.ceInsert);
            this.pageGeneral.Controls.Add(this.labelControl1);
            this.pageGeneral.Controls.Add(this.queryLabel);
            this.pageGeneral.Controls.Add(this.triggerEditControl);
            this.pageGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.pageGeneral, "");
            this.pageGeneral.ImageIndex = 44;
            this.pageGeneral.Location = new System.Drawing.Point(144, 31);
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.ShowLabel = false;
            this.pageGeneral.ShowPage = true;
            this.pageGeneral.Size = new System.Drawing.Size(480, 365);
            this.pageGeneral.TabIndex = 7;
            this.pageGeneral.Text = "General";
            // 
            // cbAction
            // 
            this.cbAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbAction, "");
            this.helpTopicProvider.SetHelpTopic(this.cbAction, "");
            this.cbAction.Location = new System.Drawing.Point(79, 87);
            this.cbAction.Name = "cbAction";
            this.cbAction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAction.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbAction.Size = new System.Drawing.Size(398, 20);
            this.cbAction.TabIndex = 30;
            // 
            // cbeTables
            // 
            this.cbeTables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbeTables, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeTables, "");
            this.cbeTables.Location = new System.Drawing.Point(79, 61);
            this.cbeTables.Name = "cbeTables";
            this.cbeTables.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeTables.Size = new System.Drawing.Size(398, 20);
            this.cbeTables.TabIndex = 29;
            // 
            // listSchema
            // 
            this.listSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.listSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.listSchema, "");
            this.listSchema.Location = new System.Drawing.Point(79, 35);
            this.listSchema.Name = "listSchema";
            this.listSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.listSchema.Size = new System.Drawing.Size(398, 20);
            this.listSchema.TabIndex = 28;
            this.listSchema.SelectedIndexChanged += new System.EventHandler(this.listSchema_SelectedIndexChanged);
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            this.labelControl5.Location = new System.Drawing.Point(9, 64);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(30, 13);
            this.labelControl5.TabIndex = 27;
            this.labelControl5.Text = "Object:";
            // 
            // teName
            // 
            this.teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Location = new System.Drawing.Point(79, 9);
            this.teName.Name = "teName";
            this.teName.Size = new System.Drawing.Size(398, 20);
            this.teName.TabIndex = 26;
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            this.labelControl4.Location = new System.Drawing.Point(9, 38);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(41, 13);
            this.labelControl4.TabIndex = 25;
            this.labelControl4.Text = "Schema:";
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new System.Drawing.Point(9, 12);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(31, 13);
            this.labelControl3.TabIndex = 24;
            this.labelControl3.Text = "Name:";
            // 
            // ceDelete
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDelete, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDelete, "");
            this.ceDelete.Location = new System.Drawing.Point(210, 113);
            this.ceDelete.Name = "ceDelete";
            this.ceDelete.Properties.Caption = "Delete";
            this.ceDelete.Size = new System.Drawing.Size(60, 19);
            this.ceDelete.TabIndex = 23;
            // 
            // ceUpdate
            // 
            this.helpTopicProvider.SetHelpFile(this.ceUpdate, "");
            this.helpTopicProvider.SetHelpTopic(this.ceUpdate, "");
            this.ceUpdate.Location = new System.Drawing.Point(144, 113);
            this.ceUpdate.Name = "ceUpdate";
            this.ceUpdate.Properties.Caption = "Update";
            this.ceUpdate.Size = new System.Drawing.Size(60, 19);
            this.ceUpdate.TabIndex = 22;
            // 
            // lcBody
            // 
            this.helpTopicProvider.SetHelpFile(this.lcBody, "");
            this.helpTopicProvider.SetHelpTopic(this.lcBody, "");
            this.lcBody.Location = new System.Drawing.Point(48, 120);
            this.lcBody.Name = "lcBody";
            this.lcBody.Size = new System.Drawing.Size(20, 13);
            this.lcBody.TabIndex = 21;
            this.lcBody.Text = "For:";
            // 
            // pageOptions
            // 
            this.pageOptions.Controls.Add(this.propertyOptions);
            this.pageOptions.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.pageOptions, "");
            this.pageOptions.ImageIndex = 44;
            this.pageOptions.Location = new System.Drawing.Point(144, 31);
            this.pageOptions.Name = "pageOptions";
            this.pageOptions.ShowLabel = false;
            this.pageOptions.ShowPage = true;
            this.pageOptions.Size = new System.Drawing.Size(480, 365);
            this.pageOptions.TabIndex = 6;
            this.pageOptions.Text = "Options";
            // 
            // propertyOptions
            // 
            this.propertyOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.propertyOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyOptions, "");
            this.propertyOptions.HelpVisible = true;
            this.propertyOptions.Location = new System.Drawing.Point(0, 0);
            this.propertyOptions.Name = "propertyOptions";
            this.propertyOptions.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyOptions.Size = new System.Drawing.Size(480, 365);
            this.propertyOptions.TabIndex = 0;
            // 
            // ceInsert
            // 
            this.helpTopicProvider.SetHelpFile(this.ceInsert, "");
            this.helpTopicProvider.SetHelpTopic(this.ceInsert, "");
            this.ceInsert.Location = new System.Drawing.Point(78, 113);
            this.ceInsert.Name = "ceInsert";
            this.ceInsert.Properties.Caption = "Insert";
            this.ceInsert.Size = new System.Drawing.Size(60, 19);
            this.ceInsert.TabIndex = 20;
            this.ceInsert.Tag = "";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(9, 90);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(59, 13);
            this.labelControl1.TabIndex = 19;
            this.labelControl1.Text = "Action Time:";
            // 
            // queryLabel
            // 
            this.queryLabel.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
            this.queryLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.queryLabel.Location = new System.Drawing.Point(6, 140);
            this.queryLabel.Name = "queryLabel";
            this.queryLabel.Size = new System.Drawing.Size(72, 13);
            this.queryLabel.TabIndex = 18;
            this.queryLabel.Text = "Trigger Body:";
            this.queryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // triggerEditControl
            // 
            this.triggerEditControl.AllowDrop = true;
            this.triggerEditControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.triggerEditControl.AutoList = true;
            this.triggerEditControl.EditorForm = null;
            this.triggerEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.triggerEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.triggerEditControl, "");
            this.triggerEditControl.HighlightDateRangeLabels = false;
            this.triggerEditControl.HighPerformanceMode = false;
            this.triggerEditControl.Location = new System.Drawing.Point(5, 162);
            this.triggerEditControl.Name = "triggerEditControl";
            this.triggerEditControl.ReadOnly = false;
            this.triggerEditControl.ReplaceContentOnFileDrop = false;
            this.triggerEditControl.Size = new System.Drawing.Size(472, 200);
            this.triggerEditControl.TabIndex = 17;
            this.triggerEditControl.UseGlobalSettings = false;
            // 
            // pageTransitionList
            // 
            this.pageTransitionList.Controls.Add(this.transitionEditControl);
            this.pageTransitionList.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageTransitionList, "");
            this.helpTopicProvider.SetHelpTopic(this.pageTransitionList, "");
            this.pageTransitionList.ImageIndex = 44;
            this.pageTransitionList.Location = new System.Drawing.Point(144, 31);
            this.pageTransitionList.Name = "pageTransitionList";
            this.pageTransitionList.ShowLabel = false;
            this.pageTransitionList.ShowPage = true;
            this.pageTransitionList.Size = new System.Drawing.Size(480, 365);
            this.pageTransitionList.TabIndex = 9;
            this.pageTransitionList.Text = "Transitions";
            // 
            // transitionEditControl
            // 
            this.transitionEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.transitionEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.transitionEditControl, "");
            this.transitionEditControl.Location = new System.Drawing.Point(0, 0);
            this.transitionEditControl.Name = "transitionEditControl";
            this.transitionEditControl.Size = new System.Drawing.Size(480, 365);
            this.transitionEditControl.TabIndex = 0;
            // 
            // lcForEach
            // 
            this.lcForEach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.lcForEach, "");
            this.helpTopicProvider.SetHelpTopic(this.lcForEach, "");
            this.lcForEach.Location = new System.Drawing.Point(305, 116);
            this.lcForEach.Name = "lcForEach";
            this.lcForEach.Size = new System.Drawing.Size(46, 13);
            this.lcForEach.TabIndex = 31;
            this.lcForEach.Text = "For Each:";
            // 
            // cbForEach
            // 
            this.cbForEach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbForEach, "");
            this.helpTopicProvider.SetHelpTopic(this.cbForEach, "");
            this.cbForEach.Location = new System.Drawing.Point(357, 113);
            this.cbForEach.Name = "cbForEach";
            this.cbForEach.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbForEach.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbForEach.Size = new System.Drawing.Size(120, 20);
            this.cbForEach.TabIndex = 32;
            // 
            // TriggerEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.pageTransitionList);
            this.Controls.Add(this.pageGeneral);
            this.Controls.Add(this.pageOptions);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "TriggerEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.pageGeneral,
            this.pageTransitionList,
            this.pageOptions});
            this.ShowSqlPage = true;
            this.Text = "TriggerEditForm";
            this.Controls.SetChildIndex(this.pageGeneral, 0);
            this.Controls.SetChildIndex(this.pageTransitionList, 0);
            this.Controls.SetChildIndex(this.pageOptions, 0);
            this.pageOptions.ResumeLayout(false);
            this.pageGeneral.ResumeLayout(false);
            this.pageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeTables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDelete.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceInsert.Properties)).EndInit();
            this.pageTransitionList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbForEach.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}

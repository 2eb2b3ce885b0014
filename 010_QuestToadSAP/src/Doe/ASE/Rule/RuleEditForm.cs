/*
 * Builds the script that creates or alters a rule for an ASE connection. Initialize fills the
 * database combo from the connection, selects the parser's schema and loads the owner combo from
 * that database's users, preselecting the current user. Alter mode on server major version 16 or
 * later also loads the existing rule and locks database, owner and name. GetScript validates first
 * and, if any check fails, returns only error notes. Otherwise it builds a Use plus CreateRule
 * batch, whose last argument is true only in alter mode. originalCondExpr keeps the loaded
 * expression so an unchanged alter yields a no-changes note instead of SQL.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Quest.Toad.Doe.Base;
using Quest.Toad.Doe;
using Quest.Toad.Trl;
using Quest.Toad.Editor;
using Quest.Toad.Editor.SyntaxHighlighting;
using Quest.Toad.Parsing;
using Quest.Toad.Controls;
using DevExpress.XtraEditors;
using Quest.Toad.Notification;
using Quest.Toad.Comparison;
using Quest.Toad.Util;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.Locking;
using Quest.Toad.SAP.SQL;


namespace Quest.Toad.SAP.Doe.ASE.Rule
{
	public sealed class RuleEditForm : SybaseBaseDoeForm
	{
		/// <summary>
		/// Set only by FillControls. Outside that path it stays null, so an alter never matches the
		/// non-empty editor text and always emits SQL.
		/// </summary>
		string originalCondExpr = null;

		#region Designer code

		private System.ComponentModel.IContainer components = null;
		private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
		private Quest.Toad.Editor.EditorControl ruleEditControl;
		private Quest.Toad.Controls.ToadLabel queryLabel;
		private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox ownerCombo;
		private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox dbCombo;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.TextEdit teName;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		#endregion


		public RuleEditForm()
		{

			InitializeComponent();
		
			DatabaseType = Global.GetString("Rule");
		}

		/// <summary>
		/// Adds one error per empty field, so both can be reported at once; each error points at
		/// the general page and the control to focus.
		/// </summary>
		private void CheckForErrors(ScriptInfo script)
		{
		
			if (string.IsNullOrEmpty(teName.Text))
			{
				ScriptError error = new ScriptError( Global.GetString("Missing rule name"), Global.GetString("You need to enter a rule name"), doeGeneral, teName,null);
				script.Errors.Add(error);
			}
			if (string.IsNullOrEmpty(ruleEditControl.Editor.Text))
			{
				ScriptError error = new ScriptError( Global.GetString("Missing rule expression"), Global.GetString("You need to enter a rule expression"), doeGeneral, ruleEditControl, null);
				script.Errors.Add(error);
			}
			
		}


		/// <summary>
		/// The handler, which the designer also attaches, is detached so selecting the schema does
		/// not fire it. It is then called once directly to fill the owner list before the current
		/// user is chosen, and reattached only after FillControls.
		/// </summary>
		protected override void Initialize()
		{


			dbCombo.SelectedIndexChanged -= dbCombo_SelectedIndexChanged;
			this.dbCombo.Trl = new DatabaseListTrl( Connection );
			this.ruleEditControl.Connection = Trl.Connection;
			this.dbCombo.SelectItemByName( Trl.Parser.Schema );
			this.dbCombo_SelectedIndexChanged(null,null);

			CurrentUserTrl trlcur = new CurrentUserTrl(Trl.Parser.Schema, base.Trl.Connection);
			// With no current user found, the owner combo keeps whatever it selected by default.
			if (trlcur.GetTrlCount() > 0)
			{

				UserTrl user = (UserTrl)((List<ITrl>)trlcur.GetTrls())[0];

				this.ownerCombo.SelectItemByName( user.Name );
			}

	
			base.Initialize();

			// Below version 16, or when creating, the fields keep the defaults set above.
			if (Connection.Version.Major >= 16 && IsAlter)
			{
				
					this.FillControls();
					DisableControlsForAlterMode();
			}
			this.dbCombo.SelectedIndexChanged += this.dbCombo_SelectedIndexChanged;
		}




		protected override bool HandleType(ITrl trl)
		{

			// Only rule objects on this form's own connection that name a database object are
			// handled.
			if ((trl.Connection == Connection) && (trl.Parser.Type == "RULE") && (!String.IsNullOrEmpty(trl.Parser.DatabaseObject)))
			{
				return true;
			}
			return false;
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			CheckForErrors(script);
			NotificationInfo notification = new NotificationInfo(ObjectActivity.Created, Trl);
			if (script.Errors.Count > 0)
			{
				notification.Append(Global.GetString("-- Errors encountered generating script"));
				notification.Append("\n");
				notification.Append(Global.GetString("-- Select items in the error list to the left"));
				script.NotificationInfo.Add(notification);
				return script;
			}




			AseSqlBuilder sql = new AseSqlBuilder(Connection);
			sql.Batch = true;
			if (this.IsAlter)
			{
			// Exact string comparison: a whitespace-only edit counts as a change and regenerates
			// the rule.
			if (originalCondExpr == this.ruleEditControl.Editor.Text)
				{
					notification.Append( Global.GetString("-- No changes detected"));
				}
				else
				{
					sql.Use(dbCombo.Text).CreateRule(teName.Text, ownerCombo.Text, this.ruleEditControl.Editor.Text, true);			
					notification.Append(sql.ToString());
				}
			}
			else
			{
				sql.Use(dbCombo.Text).CreateRule(teName.Text, ownerCombo.Text, this.ruleEditControl.Editor.Text, false);			
				notification.Append(sql.ToString());
			}

			script.NotificationInfo.Add(notification);	
			return script;
		}
	

		/// <summary>
		/// The owner comes from Parser.Extra[0]; if Trl is not a RuleTrl nothing is filled.
		/// </summary>
		private void FillControls()
		{
			var trl = Trl as RuleTrl;
			if (trl is RuleTrl )
			{

				this.dbCombo.SelectItemByName( trl.Parser.Schema );
				this.ownerCombo.SelectItemByName(trl.Parser.Extra[0]); 
				this.teName.Text = trl.Name;
				originalCondExpr = trl.GetConditionExpresion();
				this.ruleEditControl.Editor.Text = originalCondExpr;
			}
		}

		private void DisableControlsForAlterMode()
		{
			this.dbCombo.Enabled = false;
			this.ownerCombo.Enabled = false;
			this.teName.Enabled = false;
		}
	




		private void dbCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
		
		
			// Expects EditValue to hold a DatabaseTrl; its name and connection scope the new user
			// list.
			DatabaseTrl trl = (DatabaseTrl)dbCombo.EditValue;
			ownerCombo.Trl = new UserListTrl( trl.Name, trl.Connection);		

		}

		
		
		protected override void Dispose( bool disposing )
		{
		
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleEditForm));
			this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
			this.ruleEditControl = new Quest.Toad.Editor.EditorControl();
			this.queryLabel = new Quest.Toad.Controls.ToadLabel();
			this.ownerCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
			this.dbCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.teName = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.doeGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// doeGeneral
			// 
			this.doeGeneral.Controls.Add(this.ruleEditControl);
			this.doeGeneral.Controls.Add(this.queryLabel);
			this.doeGeneral.Controls.Add(this.ownerCombo);
			this.doeGeneral.Controls.Add(this.dbCombo);
			this.doeGeneral.Controls.Add(this.labelControl3);
			this.doeGeneral.Controls.Add(this.labelControl2);
			this.doeGeneral.Controls.Add(this.teName);
			this.doeGeneral.Controls.Add(this.labelControl1);
			resources.ApplyResources(this.doeGeneral, "doeGeneral");
			this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
			this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
			this.doeGeneral.ImageIndex = 44;
			this.doeGeneral.Name = "doeGeneral";
			this.doeGeneral.ShowLabel = false;
			this.doeGeneral.ShowPage = true;
			// 
			// ruleEditControl
			// 
			this.ruleEditControl.AllowDrop = true;
			resources.ApplyResources(this.ruleEditControl, "ruleEditControl");
			this.ruleEditControl.AutoList = true;
			this.ruleEditControl.EditorForm = null;
			this.ruleEditControl.Encoding = null;
			this.helpTopicProvider.SetHelpFile(this.ruleEditControl, "");
			this.helpTopicProvider.SetHelpTopic(this.ruleEditControl, "");
			this.ruleEditControl.HighlightDateRangeLabels = false;
			this.ruleEditControl.HighPerformanceMode = false;
			this.ruleEditControl.Name = "ruleEditControl";
			this.ruleEditControl.ReadOnly = false;
			this.ruleEditControl.ReplaceContentOnFileDrop = false;
			this.ruleEditControl.UseGlobalSettings = false;
			// 
			// queryLabel
			// 
			resources.ApplyResources(this.queryLabel, "queryLabel");
			this.globalImageListManager.SetGlobalImages(this.queryLabel, null);
			this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
			this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
			this.queryLabel.Name = "queryLabel";
			// 
			// ownerCombo
			// 
			resources.ApplyResources(this.ownerCombo, "ownerCombo");
			this.helpTopicProvider.SetHelpFile(this.ownerCombo, "");
			this.helpTopicProvider.SetHelpTopic(this.ownerCombo, "");
			this.ownerCombo.Name = "ownerCombo";
			this.ownerCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ownerCombo.Properties.Buttons"))))});
			this.ownerCombo.Trl = null;
			this.ownerCombo.TrlWithOwner = null;
			// 
			// dbCombo
			// 
			resources.ApplyResources(this.dbCombo, "dbCombo");
			this.helpTopicProvider.SetHelpFile(this.dbCombo, "");
			this.helpTopicProvider.SetHelpTopic(this.dbCombo, "");
			this.dbCombo.Name = "dbCombo";
			this.dbCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dbCombo.Properties.Buttons"))))});
			this.dbCombo.Trl = null;
			this.dbCombo.TrlWithOwner = null;
			this.dbCombo.SelectedIndexChanged += new System.EventHandler(this.dbCombo_SelectedIndexChanged);
			// 
			// labelControl3
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// labelControl2
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// teName
			// 
			resources.ApplyResources(this.teName, "teName");
			this.helpTopicProvider.SetHelpFile(this.teName, "");
			this.helpTopicProvider.SetHelpTopic(this.teName, "");
			this.teName.Name = "teName";
			// 
			// labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doeGeneral);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.Name = "RuleEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral});
			this.ShowSqlPage = true;
			this.Controls.SetChildIndex(this.doeGeneral, 0);
			this.doeGeneral.ResumeLayout(false);
			this.doeGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

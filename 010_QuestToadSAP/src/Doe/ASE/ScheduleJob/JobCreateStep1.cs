/*
 * A wizard-step control that collects a job's name, its description and whether the job's SQL
 * should come from a JS template. It starts with a few default command lines. Those lines are
 * replaced only when the template dialog closes with OK. The template name is stored through its
 * property, so CommandChanges shows whether that name differed from the one before.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob {
	public class JobCreateStep1 : BaseUserControl {
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.PanelControl plAll;
		private DevExpress.XtraEditors.PanelControl panelControl6;
		private DevExpress.XtraEditors.SimpleButton btnCreate;
		private DevExpress.XtraEditors.CheckEdit chkUseTemplate;
		private DevExpress.XtraEditors.PanelControl panelControl7;
		private Label label5;
		private DevExpress.XtraEditors.PanelControl panelControl8;
		private DevExpress.XtraEditors.PanelControl panelControl9;
		private Label label4;
		private DevExpress.XtraEditors.PanelControl panelControl10;
		private Label label3;
		private DevExpress.XtraEditors.PanelControl panelControl11;
		private DevExpress.XtraEditors.TextEdit txtName;
		private DevExpress.XtraEditors.PanelControl plStep12;
		private Label label2;
		private DevExpress.XtraEditors.PanelControl plStep11;
		private Label label1;
		private Editor.EditorControl txtDescription;
		/// <summary>
		/// Read through JobCommands. The whole builder is swapped out, not appended to, when a
		/// template is accepted.
		/// </summary>
		System.Text.StringBuilder m_jobCommands;
		private bool m_CommandChanges;
		private string m_jsTemplateName = String.Empty;
		private ITrl m_trl;
		//--
		public JobCreateStep1() {
			InitializeComponent();
			txtDescription.Editor.ScrollBarType = ActiproSoftware.SyntaxEditor.ScrollBarType.Automatic;
			//--
			m_jobCommands = new System.Text.StringBuilder();
			m_jobCommands.AppendLine("--Set the exit_code and user_code for the job execution to default values of success.");
			m_jobCommands.AppendLine("--Modify the print statement to set these codes to some other default or dynamic value.");
			m_jobCommands.AppendLine("print \"ase_js_cmd: sp_sjobsetstatus @name='%1!',@option='exit_code=1, user_code=0'\", @js_runid");
			//--
		}
		//--
		public ITrl Trl { get { return m_trl; } set { m_trl = value; } }
		public string JobCommands { get { return m_jobCommands.ToString(); } }
		public bool CommandChanges { get { return m_CommandChanges; } }
		/// <summary>
		/// The flag is worked out against the old name before it is overwritten. For example, with
		/// "A" stored, setting "B" makes it true, but setting "A" again makes it false.
		/// </summary>
		public string JsTemplateName { get { return m_jsTemplateName; } set { m_CommandChanges = m_jsTemplateName != value; m_jsTemplateName = value; } }
		//--
		public string JobName { get { return txtName.Text; } set { txtName.Text = value; } }
		public string JobDescription { get { return txtDescription.Editor.Text; } set { txtDescription.Editor.Text = value; } }
		public bool UseJsTemplate { get { return chkUseTemplate.Checked; } set { chkUseTemplate.Checked = value; } }
		/// <summary>
		/// Write-only, and it affects only the name box, not the description or template controls.
		/// </summary>
		public bool Enable { set { txtName.Enabled = value; } }
		//--
		private void btnCreate_Click(object sender, EventArgs e) {
			JobJsTemplate form = new JobJsTemplate();
			form.Trl = m_trl;
			//--
			if (form.ShowDialog() == DialogResult.OK) {
				// A new builder is made so the default lines are dropped instead of being kept
				// ahead of the template's commands.
				m_jobCommands = new System.Text.StringBuilder();
				m_jobCommands.Append(form.Commands);
				// Set through the property so that CommandChanges is updated. A cancelled dialog
				// leaves both the commands and the flag as they were.
				JsTemplateName = form.JsTemplateName;
			}
			//--
		}

		private void chkUseTemplate_CheckedChanged(object sender, EventArgs e) {
			// The designer creates the button disabled, so it can only be used while the box is
			// ticked.
			btnCreate.Enabled = chkUseTemplate.Checked;
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Uses the null-conditional because components may never have been assigned.
			if (disposing)
				components?.Dispose();
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.plAll = new DevExpress.XtraEditors.PanelControl();
			this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
			this.btnCreate = new DevExpress.XtraEditors.SimpleButton();
			this.chkUseTemplate = new DevExpress.XtraEditors.CheckEdit();
			this.panelControl7 = new DevExpress.XtraEditors.PanelControl();
			this.label5 = new System.Windows.Forms.Label();
			this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
			this.txtDescription = new Quest.Toad.Editor.EditorControl();
			this.panelControl9 = new DevExpress.XtraEditors.PanelControl();
			this.label4 = new System.Windows.Forms.Label();
			this.panelControl10 = new DevExpress.XtraEditors.PanelControl();
			this.label3 = new System.Windows.Forms.Label();
			this.panelControl11 = new DevExpress.XtraEditors.PanelControl();
			this.txtName = new DevExpress.XtraEditors.TextEdit();
			this.plStep12 = new DevExpress.XtraEditors.PanelControl();
			this.label2 = new System.Windows.Forms.Label();
			this.plStep11 = new DevExpress.XtraEditors.PanelControl();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.plAll)).BeginInit();
			this.plAll.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
			this.panelControl6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkUseTemplate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
			this.panelControl7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
			this.panelControl8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl9)).BeginInit();
			this.panelControl9.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl10)).BeginInit();
			this.panelControl10.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl11)).BeginInit();
			this.panelControl11.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.plStep12)).BeginInit();
			this.plStep12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.plStep11)).BeginInit();
			this.plStep11.SuspendLayout();
			this.SuspendLayout();
			// 
			// plAll
			// 
			this.plAll.Controls.Add(this.panelControl6);
			this.plAll.Controls.Add(this.panelControl7);
			this.plAll.Controls.Add(this.panelControl8);
			this.plAll.Controls.Add(this.panelControl9);
			this.plAll.Controls.Add(this.panelControl10);
			this.plAll.Controls.Add(this.panelControl11);
			this.plAll.Controls.Add(this.plStep12);
			this.plAll.Controls.Add(this.plStep11);
			this.plAll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.plAll, "");
			this.helpTopicProvider.SetHelpTopic(this.plAll, "");
			this.plAll.Location = new System.Drawing.Point(0, 0);
			this.plAll.Name = "plAll";
			this.plAll.Size = new System.Drawing.Size(422, 352);
			this.plAll.TabIndex = 3;
			// 
			// panelControl6
			// 
			this.panelControl6.Controls.Add(this.btnCreate);
			this.panelControl6.Controls.Add(this.chkUseTemplate);
			this.panelControl6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.panelControl6, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl6, "");
			this.panelControl6.Location = new System.Drawing.Point(2, 272);
			this.panelControl6.Name = "panelControl6";
			this.panelControl6.Size = new System.Drawing.Size(418, 78);
			this.panelControl6.TabIndex = 7;
			// 
			// btnCreate
			// 
			this.btnCreate.Enabled = false;
			this.helpTopicProvider.SetHelpFile(this.btnCreate, "");
			this.helpTopicProvider.SetHelpTopic(this.btnCreate, "");
			this.btnCreate.Location = new System.Drawing.Point(236, 9);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(138, 23);
			this.btnCreate.TabIndex = 1;
			this.btnCreate.Text = "Create Job By Template";
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// chkUseTemplate
			// 
			this.helpTopicProvider.SetHelpFile(this.chkUseTemplate, "");
			this.helpTopicProvider.SetHelpTopic(this.chkUseTemplate, "");
			this.chkUseTemplate.Location = new System.Drawing.Point(6, 7);
			this.chkUseTemplate.Name = "chkUseTemplate";
			this.chkUseTemplate.Properties.AutoWidth = true;
			this.chkUseTemplate.Properties.Caption = "Use a JS template to create this job";
			this.chkUseTemplate.Size = new System.Drawing.Size(194, 19);
			this.chkUseTemplate.TabIndex = 0;
			this.chkUseTemplate.CheckedChanged += new System.EventHandler(this.chkUseTemplate_CheckedChanged);
			// 
			// panelControl7
			// 
			this.panelControl7.Controls.Add(this.label5);
			this.panelControl7.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl7, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl7, "");
			this.panelControl7.Location = new System.Drawing.Point(2, 232);
			this.panelControl7.Name = "panelControl7";
			this.panelControl7.Size = new System.Drawing.Size(418, 40);
			this.panelControl7.TabIndex = 6;
			// 
			// label5
			// 
			this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.label5, "");
			this.helpTopicProvider.SetHelpTopic(this.label5, "");
			this.label5.Location = new System.Drawing.Point(2, 2);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(414, 36);
			this.label5.TabIndex = 4;
			this.label5.Text = "A job can be created from scratch, i.e., you supply all the job SQL commands, " +
    "or from a job template, which constructs the SQL for you.";
			// 
			// panelControl8
			// 
			this.panelControl8.Controls.Add(this.txtDescription);
			this.panelControl8.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl8, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl8, "");
			this.panelControl8.Location = new System.Drawing.Point(2, 172);
			this.panelControl8.Name = "panelControl8";
			this.panelControl8.Size = new System.Drawing.Size(418, 60);
			this.panelControl8.TabIndex = 5;
			// 
			// txtDescription
			// 
			this.txtDescription.AllowDrop = true;
			this.txtDescription.AutoList = true;
			this.txtDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtDescription.EditorForm = null;
			this.txtDescription.Encoding = null;
			this.helpTopicProvider.SetHelpFile(this.txtDescription, "");
			this.helpTopicProvider.SetHelpTopic(this.txtDescription, "");
			this.txtDescription.HighlightDateRangeLabels = false;
			this.txtDescription.HighPerformanceMode = false;
			this.txtDescription.Location = new System.Drawing.Point(2, 2);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ReadOnly = false;
			this.txtDescription.Size = new System.Drawing.Size(414, 56);
			this.txtDescription.TabIndex = 23;
			// 
			// panelControl9
			// 
			this.panelControl9.Controls.Add(this.label4);
			this.panelControl9.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl9, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl9, "");
			this.panelControl9.Location = new System.Drawing.Point(2, 142);
			this.panelControl9.Name = "panelControl9";
			this.panelControl9.Size = new System.Drawing.Size(418, 30);
			this.panelControl9.TabIndex = 4;
			// 
			// label4
			// 
			this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.label4, "");
			this.helpTopicProvider.SetHelpTopic(this.label4, "");
			this.label4.Location = new System.Drawing.Point(2, 2);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(414, 26);
			this.label4.TabIndex = 4;
			this.label4.Text = "Description:";
			// 
			// panelControl10
			// 
			this.panelControl10.Controls.Add(this.label3);
			this.panelControl10.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl10, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl10, "");
			this.panelControl10.Location = new System.Drawing.Point(2, 102);
			this.panelControl10.Name = "panelControl10";
			this.panelControl10.Size = new System.Drawing.Size(418, 40);
			this.panelControl10.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.label3, "");
			this.helpTopicProvider.SetHelpTopic(this.label3, "");
			this.label3.Location = new System.Drawing.Point(2, 2);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(414, 36);
			this.label3.TabIndex = 3;
			this.label3.Text = "You can enter a useful comment for this job to helo remind you if its detail.";
			// 
			// panelControl11
			// 
			this.panelControl11.Controls.Add(this.txtName);
			this.panelControl11.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl11, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl11, "");
			this.panelControl11.Location = new System.Drawing.Point(2, 72);
			this.panelControl11.Name = "panelControl11";
			this.panelControl11.Size = new System.Drawing.Size(418, 30);
			this.panelControl11.TabIndex = 2;
			// 
			// txtName
			// 
			this.txtName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.txtName, "");
			this.helpTopicProvider.SetHelpTopic(this.txtName, "");
			this.txtName.Location = new System.Drawing.Point(2, 2);
			this.txtName.Name = "txtName";
			this.txtName.Properties.MaxLength = 64;
			this.txtName.Size = new System.Drawing.Size(414, 20);
			this.txtName.TabIndex = 0;
			// 
			// plStep12
			// 
			this.plStep12.Controls.Add(this.label2);
			this.plStep12.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.plStep12, "");
			this.helpTopicProvider.SetHelpTopic(this.plStep12, "");
			this.plStep12.Location = new System.Drawing.Point(2, 42);
			this.plStep12.Name = "plStep12";
			this.plStep12.Size = new System.Drawing.Size(418, 30);
			this.plStep12.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.label2, "");
			this.helpTopicProvider.SetHelpTopic(this.label2, "");
			this.label2.Location = new System.Drawing.Point(2, 2);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(414, 26);
			this.label2.TabIndex = 3;
			this.label2.Text = "Give this job a name.";
			// 
			// plStep11
			// 
			this.plStep11.Controls.Add(this.label1);
			this.plStep11.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.plStep11, "");
			this.helpTopicProvider.SetHelpTopic(this.plStep11, "");
			this.plStep11.Location = new System.Drawing.Point(2, 2);
			this.plStep11.Name = "plStep11";
			this.plStep11.Size = new System.Drawing.Size(418, 40);
			this.plStep11.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.label1, "");
			this.helpTopicProvider.SetHelpTopic(this.label1, "");
			this.label1.Location = new System.Drawing.Point(2, 2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(414, 36);
			this.label1.TabIndex = 2;
			this.label1.Text = "Welcome to Schedule Creation Wizard. This wizard helps you create a new schedule" +
    " - a time or set of times on a given day of days.";
			// 
			// JobCreateStep1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.plAll);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "JobCreateStep1";
			this.Size = new System.Drawing.Size(422, 352);
			((System.ComponentModel.ISupportInitialize)(this.plAll)).EndInit();
			this.plAll.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
			this.panelControl6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkUseTemplate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
			this.panelControl7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
			this.panelControl8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl9)).EndInit();
			this.panelControl9.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl10)).EndInit();
			this.panelControl10.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl11)).EndInit();
			this.panelControl11.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.plStep12)).EndInit();
			this.plStep12.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.plStep11)).EndInit();
			this.plStep11.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

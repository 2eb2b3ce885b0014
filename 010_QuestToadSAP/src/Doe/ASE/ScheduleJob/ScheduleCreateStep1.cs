/*
 * A page that collects a schedule's name, a free-text description and whether others may use the
 * schedule. Each public property reads or writes its control directly, so this class stores no
 * copy of the values. InitializeComponent has to run first, because it creates the controls that
 * those properties and the constructor rely on.
 */
namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob {
	using Quest.Toad.Controls;

	public class ScheduleCreateStep1 : BaseUserControl {
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.PanelControl plAll;
		private DevExpress.XtraEditors.PanelControl panelControl7;
		private DevExpress.XtraEditors.CheckEdit chkAllowOther;
		private DevExpress.XtraEditors.PanelControl panelControl5;
		private DevExpress.XtraEditors.PanelControl panelControl4;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.TextEdit txtName;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.PanelControl plStep12;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.PanelControl plStep11;
		private System.Windows.Forms.Label label1;
		private Quest.Toad.Editor.EditorControl txtDescription;

		public ScheduleCreateStep1() {
			InitializeComponent();
			// This must follow InitializeComponent, which creates txtDescription; it limits the
			// description editor to a vertical scroll bar.
			this.txtDescription.Editor.ScrollBarType = ActiproSoftware.SyntaxEditor.ScrollBarType.VerticalOnly;
		}

		/// <summary>
		/// User entry is capped at 64 characters by the MaxLength set in InitializeComponent.
		/// </summary>
		public string ScheduleName {
			get {
				return (this.txtName.Text);
			}
			set {
				this.txtName.Text = value;
			}
		}

		/// <summary>
		/// This goes through the embedded editor's text, not the wrapper control's own Text.
		/// </summary>
		public string ScheduleDescription {
			get {
				return (this.txtDescription.Editor.Text);
			}
			set {
				this.txtDescription.Editor.Text = value;
			}
		}

		public bool AlowOtherUse {
			get {
				return (this.chkAllowOther.Checked);
			}
			set {
				this.chkAllowOther.Checked = value;
			}
		}

		/// <summary>
		/// This is write-only and toggles just the name box; the description and the checkbox stay
		/// editable.
		/// </summary>
		public bool Enable {
			set {
				this.txtName.Enabled = value;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタでこのメソッドの内容を
		/// 変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.plAll = new DevExpress.XtraEditors.PanelControl();
			this.panelControl7 = new DevExpress.XtraEditors.PanelControl();
			this.chkAllowOther = new DevExpress.XtraEditors.CheckEdit();
			this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
			this.txtDescription = new Quest.Toad.Editor.EditorControl();
			this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
			this.label5 = new System.Windows.Forms.Label();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.label4 = new System.Windows.Forms.Label();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.txtName = new DevExpress.XtraEditors.TextEdit();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.label2 = new System.Windows.Forms.Label();
			this.plStep12 = new DevExpress.XtraEditors.PanelControl();
			this.label3 = new System.Windows.Forms.Label();
			this.plStep11 = new DevExpress.XtraEditors.PanelControl();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.plAll)).BeginInit();
			this.plAll.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
			this.panelControl7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkAllowOther.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
			this.panelControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
			this.panelControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.plStep12)).BeginInit();
			this.plStep12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.plStep11)).BeginInit();
			this.plStep11.SuspendLayout();
			this.SuspendLayout();
			// plAll
			this.plAll.Controls.Add(this.panelControl7);
			this.plAll.Controls.Add(this.panelControl5);
			this.plAll.Controls.Add(this.panelControl4);
			this.plAll.Controls.Add(this.panelControl3);
			this.plAll.Controls.Add(this.panelControl2);
			this.plAll.Controls.Add(this.panelControl1);
			this.plAll.Controls.Add(this.plStep12);
			this.plAll.Controls.Add(this.plStep11);
			this.plAll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.plAll, "");
			this.helpTopicProvider.SetHelpTopic(this.plAll, "");
			this.plAll.Location = new System.Drawing.Point(0, 0);
			this.plAll.Name = "plAll";
			this.plAll.Size = new System.Drawing.Size(521, 400);
			this.plAll.TabIndex = 1;
			// panelControl7
			this.panelControl7.Controls.Add(this.chkAllowOther);
			this.panelControl7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.panelControl7, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl7, "");
			this.panelControl7.Location = new System.Drawing.Point(2, 272);
			this.panelControl7.Name = "panelControl7";
			this.panelControl7.Size = new System.Drawing.Size(517, 126);
			this.panelControl7.TabIndex = 8;
			// chkAllowOther
			this.helpTopicProvider.SetHelpFile(this.chkAllowOther, "");
			this.helpTopicProvider.SetHelpTopic(this.chkAllowOther, "");
			this.chkAllowOther.Location = new System.Drawing.Point(6, 7);
			this.chkAllowOther.Name = "chkAllowOther";
			this.chkAllowOther.Properties.AutoWidth = true;
			this.chkAllowOther.Properties.Caption = "Allow others to use this schedule";
			this.chkAllowOther.Size = new System.Drawing.Size(180, 19);
			this.chkAllowOther.TabIndex = 0;
			// panelControl5
			this.panelControl5.Controls.Add(this.txtDescription);
			this.panelControl5.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl5, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl5, "");
			this.panelControl5.Location = new System.Drawing.Point(2, 212);
			this.panelControl5.Name = "panelControl5";
			this.panelControl5.Size = new System.Drawing.Size(517, 60);
			this.panelControl5.TabIndex = 6;
			// txtDescription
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
			this.txtDescription.Size = new System.Drawing.Size(513, 56);
			this.txtDescription.TabIndex = 23;
			// panelControl4
			this.panelControl4.Controls.Add(this.label5);
			this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl4, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl4, "");
			this.panelControl4.Location = new System.Drawing.Point(2, 182);
			this.panelControl4.Name = "panelControl4";
			this.panelControl4.Size = new System.Drawing.Size(517, 30);
			this.panelControl4.TabIndex = 5;
			// label5
			this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.label5, "");
			this.helpTopicProvider.SetHelpTopic(this.label5, "");
			this.label5.Location = new System.Drawing.Point(2, 2);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(513, 26);
			this.label5.TabIndex = 5;
			this.label5.Text = "Description:";
			// panelControl3
			this.panelControl3.Controls.Add(this.label4);
			this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl3, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl3, "");
			this.panelControl3.Location = new System.Drawing.Point(2, 142);
			this.panelControl3.Name = "panelControl3";
			this.panelControl3.Size = new System.Drawing.Size(517, 40);
			this.panelControl3.TabIndex = 4;
			// label4
			this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.label4, "");
			this.helpTopicProvider.SetHelpTopic(this.label4, "");
			this.label4.Location = new System.Drawing.Point(2, 2);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(513, 36);
			this.label4.TabIndex = 5;
			this.label4.Text = "You can enter a comment for this schedule to help remind you of its detail, for e" +
				"xample, \'Weekend mornings.\'";
			// panelControl2
			this.panelControl2.Controls.Add(this.txtName);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
			this.panelControl2.Location = new System.Drawing.Point(2, 112);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(517, 30);
			this.panelControl2.TabIndex = 3;
			// txtName
			this.txtName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.txtName, "");
			this.helpTopicProvider.SetHelpTopic(this.txtName, "");
			this.txtName.Location = new System.Drawing.Point(2, 2);
			this.txtName.Name = "txtName";
			this.txtName.Properties.MaxLength = 64;
			this.txtName.Size = new System.Drawing.Size(513, 20);
			this.txtName.TabIndex = 1;
			// panelControl1
			this.panelControl1.Controls.Add(this.label2);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
			this.panelControl1.Location = new System.Drawing.Point(2, 82);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(517, 30);
			this.panelControl1.TabIndex = 2;
			// label2
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.label2, "");
			this.helpTopicProvider.SetHelpTopic(this.label2, "");
			this.label2.Location = new System.Drawing.Point(2, 2);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(513, 26);
			this.label2.TabIndex = 4;
			this.label2.Text = "Give this schedule a name.";
			// plStep12
			this.plStep12.Controls.Add(this.label3);
			this.plStep12.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.plStep12, "");
			this.helpTopicProvider.SetHelpTopic(this.plStep12, "");
			this.plStep12.Location = new System.Drawing.Point(2, 42);
			this.plStep12.Name = "plStep12";
			this.plStep12.Size = new System.Drawing.Size(517, 40);
			this.plStep12.TabIndex = 1;
			// label3
			this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.label3, "");
			this.helpTopicProvider.SetHelpTopic(this.label3, "");
			this.label3.Location = new System.Drawing.Point(2, 2);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(513, 36);
			this.label3.TabIndex = 4;
			this.label3.Text = "Schedules are applied to one or more jobs to make those jobs execute at the times" +
				" defined in the schedule.";
			// plStep11
			this.plStep11.Controls.Add(this.label1);
			this.plStep11.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.plStep11, "");
			this.helpTopicProvider.SetHelpTopic(this.plStep11, "");
			this.plStep11.Location = new System.Drawing.Point(2, 2);
			this.plStep11.Name = "plStep11";
			this.plStep11.Size = new System.Drawing.Size(517, 40);
			this.plStep11.TabIndex = 0;
			// label1
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.label1, "");
			this.helpTopicProvider.SetHelpTopic(this.label1, "");
			this.label1.Location = new System.Drawing.Point(2, 2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(513, 36);
			this.label1.TabIndex = 2;
			this.label1.Text = "Welcome to Job Creation Wizard. This wizard guides you through the steps needed to" +
				" create a Job.";
			// ScheduleCreateStep1
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.plAll);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "ScheduleCreateStep1";
			this.Size = new System.Drawing.Size(521, 400);
			((System.ComponentModel.ISupportInitialize)(this.plAll)).EndInit();
			this.plAll.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
			this.panelControl7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkAllowOther.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
			this.panelControl5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
			this.panelControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.plStep12)).EndInit();
			this.plStep12.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.plStep11)).EndInit();
			this.plStep11.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

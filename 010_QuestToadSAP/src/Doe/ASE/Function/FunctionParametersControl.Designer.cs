namespace Quest.Toad.SAP.Doe.ASE.Function
{
	partial class FunctionParametersControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.simpleButtonRemove = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
			this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.repositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.livePropertyGridParameterProperties = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox)).BeginInit();
			this.SuspendLayout();
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.simpleButtonRemove);
			this.panelControl1.Controls.Add(this.simpleButtonAdd);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
			this.panelControl1.Location = new System.Drawing.Point(2, 186);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(412, 33);
			this.panelControl1.TabIndex = 2;
			// 
			// simpleButtonRemove
			// 
			this.simpleButtonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonRemove, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonRemove, "");
			this.simpleButtonRemove.Location = new System.Drawing.Point(332, 7);
			this.simpleButtonRemove.Name = "simpleButtonRemove";
			this.simpleButtonRemove.Size = new System.Drawing.Size(75, 23);
			this.simpleButtonRemove.TabIndex = 1;
			this.simpleButtonRemove.Text = "Remove";
			this.simpleButtonRemove.Click += new System.EventHandler(this.simpleButtonRemove_Click);
			// 
			// simpleButtonAdd
			// 
			this.simpleButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonAdd, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonAdd, "");
			this.simpleButtonAdd.Location = new System.Drawing.Point(251, 7);
			this.simpleButtonAdd.Name = "simpleButtonAdd";
			this.simpleButtonAdd.Size = new System.Drawing.Size(75, 23);
			this.simpleButtonAdd.TabIndex = 0;
			this.simpleButtonAdd.Text = "Add";
			this.simpleButtonAdd.Click += new System.EventHandler(this.simpleButtonAdd_Click);
			// 
			// collapsibleSplitter1
			// 
			this.collapsibleSplitter1.AnimationDelay = 20;
			this.collapsibleSplitter1.AnimationStep = 20;
			this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.collapsibleSplitter1.ControlToHide = null;
			this.collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.collapsibleSplitter1.ExpandParentForm = false;
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
			this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
			this.collapsibleSplitter1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.collapsibleSplitter1.Location = new System.Drawing.Point(0, 221);
			this.collapsibleSplitter1.Name = "collapsibleSplitter1";
			this.collapsibleSplitter1.TabIndex = 6;
			this.collapsibleSplitter1.TabStop = false;
			this.collapsibleSplitter1.UseAnimations = false;
			this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.gridControl);
			this.panelControl2.Controls.Add(this.panelControl1);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
			this.panelControl2.Location = new System.Drawing.Point(0, 0);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(416, 221);
			this.panelControl2.TabIndex = 7;
			// 
			// gridControl
			// 
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.gridControl, "");
			this.helpTopicProvider.SetHelpTopic(this.gridControl, "");
			this.gridControl.Location = new System.Drawing.Point(2, 2);
			this.gridControl.MainView = this.gridView1;
			this.gridControl.Name = "gridControl";
			this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemComboBox});
			this.gridControl.Size = new System.Drawing.Size(412, 184);
			this.gridControl.TabIndex = 3;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = true;
			// 
			// repositoryItemComboBox
			// 
			this.repositoryItemComboBox.AutoHeight = false;
			this.repositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBox.Name = "repositoryItemComboBox";
			// 
			// livePropertyGridParameterProperties
			// 
			this.livePropertyGridParameterProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.livePropertyGridParameterProperties, "");
			this.helpTopicProvider.SetHelpTopic(this.livePropertyGridParameterProperties, "");
			this.livePropertyGridParameterProperties.Location = new System.Drawing.Point(0, 230);
			this.livePropertyGridParameterProperties.Name = "livePropertyGridParameterProperties";
			this.livePropertyGridParameterProperties.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.livePropertyGridParameterProperties.Size = new System.Drawing.Size(416, 163);
			this.livePropertyGridParameterProperties.TabIndex = 8;
			this.livePropertyGridParameterProperties.ToolbarVisible = false;
			this.livePropertyGridParameterProperties.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.livePropertyGridParameterProperties_PropertyValueChanged);
			// 
			// FunctionParametersControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.livePropertyGridParameterProperties);
			this.Controls.Add(this.collapsibleSplitter1);
			this.Controls.Add(this.panelControl2);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "FunctionParametersControl";
			this.Size = new System.Drawing.Size(416, 393);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox)).EndInit();
			this.ResumeLayout(false);
		}

		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRemove;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
		private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGridParameterProperties;
		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox;
	}
}

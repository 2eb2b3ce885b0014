namespace Quest.Toad.Odbc.Scheme.RelationTab
{
    using Quest.Toad.Util;

	partial class RelationTabConfigControl
	{

		#region Windows Form Designer generated code

		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary> 
        /// Initializes the components.
        /// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelationTabConfigControl));
            this.firstColumnLabel = new DevExpress.XtraEditors.LabelControl();
            this.firstColumnEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.secondColumnLabel = new DevExpress.XtraEditors.LabelControl();
            this.secondColumnEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.thirdColumnLabel = new DevExpress.XtraEditors.LabelControl();
            this.thirdColumnEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.fourthColumnLabel = new DevExpress.XtraEditors.LabelControl();
            this.fourthColumnEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomGroup)).BeginInit();
            this.bottomGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).BeginInit();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.basicGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstColumnEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondColumnEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thirdColumnEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fourthColumnEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.helpTopicProvider.SetHelpFile(this.bottomPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.bottomPanel, "");
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.toolTip.SetSuperTip(this.bottomPanel, null);
            // 
            // bottomGroup
            // 
            this.bottomGroup.Controls.Add(this.fourthColumnLabel);
            this.bottomGroup.Controls.Add(this.fourthColumnEdit);
            this.bottomGroup.Controls.Add(this.thirdColumnLabel);
            this.bottomGroup.Controls.Add(this.thirdColumnEdit);
            this.bottomGroup.Controls.Add(this.secondColumnLabel);
            this.bottomGroup.Controls.Add(this.secondColumnEdit);
            this.bottomGroup.Controls.Add(this.firstColumnLabel);
            this.bottomGroup.Controls.Add(this.firstColumnEdit);
            this.helpTopicProvider.SetHelpFile(this.bottomGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.bottomGroup, "");
            resources.ApplyResources(this.bottomGroup, "bottomGroup");
            this.toolTip.SetSuperTip(this.bottomGroup, null);
            // 
            // dataDefinitionControl
            // 
            this.dataDefinitionControl.AllowOdbc = false;
            this.dataDefinitionControl.AllowSetSchema = true;
            this.helpTopicProvider.SetHelpFile(this.dataDefinitionControl, "");
            this.helpTopicProvider.SetHelpTopic(this.dataDefinitionControl, "");
            resources.ApplyResources(this.dataDefinitionControl, "dataDefinitionControl");
            this.toolTip.SetSuperTip(this.dataDefinitionControl, null);
            this.dataDefinitionControl.SelectedItemChanged += new Quest.Toad.Odbc.Scheme.Editor.DataDefinitionControl.SelectedItemChangedHandler(this.dataDefinitionControl_SelectedItemChanged);
            // 
            // topPanel
            // 
            this.helpTopicProvider.SetHelpFile(this.topPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.topPanel, "");
            resources.ApplyResources(this.topPanel, "topPanel");
            this.toolTip.SetSuperTip(this.topPanel, null);
            // 
            // basicGroup
            // 
            this.helpTopicProvider.SetHelpFile(this.basicGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.basicGroup, "");
            resources.ApplyResources(this.basicGroup, "basicGroup");
            this.toolTip.SetSuperTip(this.basicGroup, null);
            // 
            // firstColumnLabel
            // 
            this.helpTopicProvider.SetHelpFile(this.firstColumnLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.firstColumnLabel, "");
            resources.ApplyResources(this.firstColumnLabel, "firstColumnLabel");
            this.firstColumnLabel.Name = "firstColumnLabel";
            // 
            // firstColumnEdit
            // 
            this.helpTopicProvider.SetHelpFile(this.firstColumnEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.firstColumnEdit, "");
            resources.ApplyResources(this.firstColumnEdit, "firstColumnEdit");
            this.firstColumnEdit.Name = "firstColumnEdit";
            this.firstColumnEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // secondColumnLabel
            // 
            this.helpTopicProvider.SetHelpFile(this.secondColumnLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.secondColumnLabel, "");
            resources.ApplyResources(this.secondColumnLabel, "secondColumnLabel");
            this.secondColumnLabel.Name = "secondColumnLabel";
            // 
            // secondColumnEdit
            // 
            this.helpTopicProvider.SetHelpFile(this.secondColumnEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.secondColumnEdit, "");
            resources.ApplyResources(this.secondColumnEdit, "secondColumnEdit");
            this.secondColumnEdit.Name = "secondColumnEdit";
            this.secondColumnEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // thirdColumnLabel
            // 
            this.helpTopicProvider.SetHelpFile(this.thirdColumnLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.thirdColumnLabel, "");
            resources.ApplyResources(this.thirdColumnLabel, "thirdColumnLabel");
            this.thirdColumnLabel.Name = "thirdColumnLabel";
            // 
            // thirdColumnEdit
            // 
            resources.ApplyResources(this.thirdColumnEdit, "thirdColumnEdit");
            this.helpTopicProvider.SetHelpFile(this.thirdColumnEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.thirdColumnEdit, "");
            this.thirdColumnEdit.Name = "thirdColumnEdit";
            this.thirdColumnEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // fourthColumnLabel
            // 
            this.helpTopicProvider.SetHelpFile(this.fourthColumnLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.fourthColumnLabel, "");
            resources.ApplyResources(this.fourthColumnLabel, "fourthColumnLabel");
            this.fourthColumnLabel.Name = "fourthColumnLabel";
            // 
            // fourthColumnEdit
            // 
            resources.ApplyResources(this.fourthColumnEdit, "fourthColumnEdit");
            this.helpTopicProvider.SetHelpFile(this.fourthColumnEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.fourthColumnEdit, "");
            this.fourthColumnEdit.Name = "fourthColumnEdit";
            this.fourthColumnEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // RelationTabConfigControl
            // 
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "RelationTabConfigControl";
            this.toolTip.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bottomGroup)).EndInit();
            this.bottomGroup.ResumeLayout(false);
            this.bottomGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).EndInit();
            this.topPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.basicGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstColumnEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondColumnEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thirdColumnEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fourthColumnEdit.Properties)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

        private DevExpress.XtraEditors.LabelControl secondColumnLabel;
        private DevExpress.XtraEditors.ComboBoxEdit secondColumnEdit;
        private DevExpress.XtraEditors.LabelControl firstColumnLabel;
        private DevExpress.XtraEditors.ComboBoxEdit firstColumnEdit;
        private DevExpress.XtraEditors.LabelControl fourthColumnLabel;
        private DevExpress.XtraEditors.ComboBoxEdit fourthColumnEdit;
        private DevExpress.XtraEditors.LabelControl thirdColumnLabel;
        private DevExpress.XtraEditors.ComboBoxEdit thirdColumnEdit;
    }
}

namespace Quest.Toad.SAP.DataGenerator
{
    using DevExpress.XtraEditors;
    using Quest.Toad.Controls.Wizard;
    using Quest.Toad.GlobalizedProperties;
    using Quest.Toad.SAP.Doe.Base.Controls;
    partial class DataGeneratorWizard
    {
        private System.ComponentModel.IContainer components = null;
        private Wizard wizard1;
        private WizardPage optionsPage;
        private WizardPage columnsPage;
        private WizardPage resultPage;
        private LivePropertyGrid lpgOptions;
        private PanelControl panelControl1;
        private MultiTableTreeListControl tableTree;
        private SplitterControl splitterControl1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.GroupControl tableGroup;
        private DevExpress.XtraEditors.GroupControl columnGroup;
        private LabelControl labelControl1;
        private TextEdit teRowCount;
        private ComboBoxEdit actionComboBox;
        private LabelControl labelControl2;
        private PanelControl randomPanel;
        private PanelControl constantPanel;
        private TextEdit teMax;
        private TextEdit teMin;
        private LabelControl labelControl4;
        private LabelControl labelControl3;
        private TextEdit teConstant;
        private LabelControl labelControl5;
        private CheckEdit ceExecute;
        private CheckEdit ceEditor;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.wizard1 = new Quest.Toad.Controls.Wizard.Wizard();
            this.columnsPage = new Quest.Toad.Controls.Wizard.WizardPage();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.columnGroup = new DevExpress.XtraEditors.GroupControl();
            this.constantPanel = new DevExpress.XtraEditors.PanelControl();
            this.teConstant = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.randomPanel = new DevExpress.XtraEditors.PanelControl();
            this.teMax = new DevExpress.XtraEditors.TextEdit();
            this.teMin = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.actionComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.tableGroup = new DevExpress.XtraEditors.GroupControl();
            this.teRowCount = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.tableTree = new Quest.Toad.SAP.Doe.Base.Controls.MultiTableTreeListControl();
            this.optionsPage = new Quest.Toad.Controls.Wizard.WizardPage();
            this.lpgOptions = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.resultPage = new Quest.Toad.Controls.Wizard.WizardPage();
            this.ceExecute = new DevExpress.XtraEditors.CheckEdit();
            this.ceEditor = new DevExpress.XtraEditors.CheckEdit();
            this.wizard1.SuspendLayout();
            this.columnsPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columnGroup)).BeginInit();
            this.columnGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.constantPanel)).BeginInit();
            this.constantPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teConstant.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.randomPanel)).BeginInit();
            this.randomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teMax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableGroup)).BeginInit();
            this.tableGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teRowCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableTree)).BeginInit();
            this.optionsPage.SuspendLayout();
            this.resultPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceExecute.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEditor.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // wizard1
            // 
            this.wizard1.Controls.Add(this.optionsPage);
            this.wizard1.Controls.Add(this.resultPage);
            this.wizard1.Controls.Add(this.columnsPage);
            this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.wizard1, "");
            this.helpTopicProvider.SetHelpTopic(this.wizard1, "");
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.Pages.AddRange(new Quest.Toad.Controls.Wizard.WizardPage[] {
                    this.optionsPage,
                    this.columnsPage,
                    this.resultPage});
            this.wizard1.Size = new System.Drawing.Size(712, 443);
            this.wizard1.TabIndex = 0;
            this.wizard1.CloseFromFinish += new System.EventHandler(this.wizard1_CloseFromFinish);
            // 
            // columnsPage
            // 
            this.columnsPage.Controls.Add(this.panelControl1);
            this.columnsPage.Description = "Column customization";
            this.columnsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.columnsPage, "");
            this.helpTopicProvider.SetHelpTopic(this.columnsPage, "");
            this.columnsPage.Location = new System.Drawing.Point(0, 0);
            this.columnsPage.Name = "columnsPage";
            this.columnsPage.PageTitle = "Customize page";
            this.columnsPage.Size = new System.Drawing.Size(712, 403);
            this.columnsPage.TabIndex = 5;
            this.columnsPage.Visible = false;
            this.columnsPage.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.columnsPage_CloseFromNext);
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.xtraTabControl1);
            this.panelControl1.Controls.Add(this.splitterControl1);
            this.panelControl1.Controls.Add(this.tableTree);
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(12, 68);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(688, 332);
            this.panelControl1.TabIndex = 5;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.xtraTabControl1, null);
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
            this.xtraTabControl1.Location = new System.Drawing.Point(260, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(428, 332);
            this.xtraTabControl1.TabIndex = 2;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.columnGroup);
            this.xtraTabPage1.Controls.Add(this.tableGroup);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage1, "");
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(422, 304);
            this.xtraTabPage1.Text = "Options";
            // 
            // columnGroup
            // 
            this.columnGroup.Controls.Add(this.constantPanel);
            this.columnGroup.Controls.Add(this.randomPanel);
            this.columnGroup.Controls.Add(this.actionComboBox);
            this.columnGroup.Controls.Add(this.labelControl2);
            this.columnGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.columnGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.columnGroup, "");
            this.columnGroup.Location = new System.Drawing.Point(0, 0);
            this.columnGroup.Name = "columnGroup";
            this.columnGroup.Size = new System.Drawing.Size(422, 304);
            this.columnGroup.TabIndex = 2;
            this.columnGroup.Text = "Column options";
            this.columnGroup.Visible = false;
            // 
            // constantPanel
            // 
            this.constantPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.constantPanel.Controls.Add(this.teConstant);
            this.constantPanel.Controls.Add(this.labelControl5);
            this.helpTopicProvider.SetHelpFile(this.constantPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.constantPanel, "");
            this.constantPanel.Location = new System.Drawing.Point(0, 56);
            this.constantPanel.Name = "constantPanel";
            this.constantPanel.Size = new System.Drawing.Size(422, 31);
            this.constantPanel.TabIndex = 3;
            this.constantPanel.Visible = false;
            // 
            // teConstant
            // 
            this.helpTopicProvider.SetHelpFile(this.teConstant, "");
            this.helpTopicProvider.SetHelpTopic(this.teConstant, "");
            this.teConstant.Location = new System.Drawing.Point(105, 4);
            this.teConstant.Name = "teConstant";
            this.teConstant.Size = new System.Drawing.Size(308, 20);
            this.teConstant.TabIndex = 1;
            this.teConstant.EditValueChanged += new System.EventHandler(this.minMaxConst_EditValueChanged);
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            this.labelControl5.Location = new System.Drawing.Point(15, 7);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 13);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "Constant:";
            // 
            // randomPanel
            // 
            this.randomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.randomPanel.Controls.Add(this.teMax);
            this.randomPanel.Controls.Add(this.teMin);
            this.randomPanel.Controls.Add(this.labelControl4);
            this.randomPanel.Controls.Add(this.labelControl3);
            this.helpTopicProvider.SetHelpFile(this.randomPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.randomPanel, "");
            this.randomPanel.Location = new System.Drawing.Point(0, 56);
            this.randomPanel.Name = "randomPanel";
            this.randomPanel.Size = new System.Drawing.Size(422, 59);
            this.randomPanel.TabIndex = 2;
            // 
            // teMax
            // 
            this.helpTopicProvider.SetHelpFile(this.teMax, "");
            this.helpTopicProvider.SetHelpTopic(this.teMax, "");
            this.teMax.Location = new System.Drawing.Point(105, 30);
            this.teMax.Name = "teMax";
            this.teMax.Properties.Mask.EditMask = "d";
            this.teMax.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.teMax.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.teMax.Size = new System.Drawing.Size(308, 20);
            this.teMax.TabIndex = 3;
            this.teMax.Text = "100";
            this.teMax.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.teMax.CausesValidation = false;
            this.teMax.EditValueChanged += new System.EventHandler(this.minMaxConst_EditValueChanged);
            this.teMax.Validating += new System.ComponentModel.CancelEventHandler(this.minMax_Validating);
            this.teMax.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.minMax_InvalidValue);
            this.teMax.LostFocus += new System.EventHandler(this.minMax_LostFocus);
            // 
            // teMin
            // 
            this.helpTopicProvider.SetHelpFile(this.teMin, "");
            this.helpTopicProvider.SetHelpTopic(this.teMin, "");
            this.teMin.Location = new System.Drawing.Point(105, 4);
            this.teMin.Name = "teMin";
            this.teMin.Properties.DisplayFormat.FormatString = "d";
            this.teMin.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.teMin.Properties.Mask.EditMask = "d";
            this.teMin.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.teMin.Size = new System.Drawing.Size(308, 20);
            this.teMin.TabIndex = 2;
            this.teMin.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.teMin.CausesValidation = false;
            this.teMin.EditValueChanged += new System.EventHandler(this.minMaxConst_EditValueChanged);
            this.teMin.Validating += new System.ComponentModel.CancelEventHandler(this.minMax_Validating);
            this.teMin.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.minMax_InvalidValue);
            this.teMin.LostFocus += new System.EventHandler(this.minMax_LostFocus);
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            this.labelControl4.Location = new System.Drawing.Point(15, 37);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "Maximum:";
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new System.Drawing.Point(15, 7);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(44, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Minimum:";
            // 
            // actionComboBox
            // 
            this.actionComboBox.EditValue = "Random generate";
            this.helpTopicProvider.SetHelpFile(this.actionComboBox, "");
            this.helpTopicProvider.SetHelpTopic(this.actionComboBox, "");
            this.actionComboBox.Location = new System.Drawing.Point(105, 34);
            this.actionComboBox.Name = "actionComboBox";
            this.actionComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.actionComboBox.Properties.Items.AddRange(new object[] {
            "Random generate",
            "Constant value",
            "Set Null"});
            this.actionComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.actionComboBox.Size = new System.Drawing.Size(308, 20);
            this.actionComboBox.TabIndex = 1;
            this.actionComboBox.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(15, 37);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(34, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Action:";
            // 
            // tableGroup
            // 
            this.tableGroup.Controls.Add(this.teRowCount);
            this.tableGroup.Controls.Add(this.labelControl1);
            this.tableGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.tableGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.tableGroup, "");
            this.tableGroup.Location = new System.Drawing.Point(0, 0);
            this.tableGroup.Name = "tableGroup";
            this.tableGroup.Size = new System.Drawing.Size(422, 304);
            this.tableGroup.TabIndex = 0;
            this.tableGroup.Text = "Table options";
            this.tableGroup.Visible = false;
            // 
            // teRowCount
            // 
            this.teRowCount.EditValue = "10";
            this.helpTopicProvider.SetHelpFile(this.teRowCount, "");
            this.helpTopicProvider.SetHelpTopic(this.teRowCount, "");
            this.teRowCount.Location = new System.Drawing.Point(105, 34);
            this.teRowCount.Name = "teRowCount";
            this.teRowCount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.teRowCount.Size = new System.Drawing.Size(308, 20);
            this.teRowCount.TabIndex = 1;
            this.teRowCount.EditValueChanged += new System.EventHandler(this.teRowCount_EditValueChanged);
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(15, 37);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(57, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Row Count:";
            // 
            // splitterControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.splitterControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitterControl1, "");
            this.splitterControl1.Location = new System.Drawing.Point(255, 0);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(5, 332);
            this.splitterControl1.TabIndex = 1;
            this.splitterControl1.TabStop = false;
            // 
            // tableTree
            // 
            this.tableTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.globalImageListManager.SetGlobalImages(this.tableTree, new string[] {
                    "StateImageList"});
            this.helpTopicProvider.SetHelpFile(this.tableTree, "");
            this.helpTopicProvider.SetHelpTopic(this.tableTree, "");
            this.tableTree.Location = new System.Drawing.Point(0, 0);
            this.tableTree.Name = "tableTree";
            this.tableTree.Size = new System.Drawing.Size(255, 332);
            this.tableTree.TabIndex = 0;
            this.tableTree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tableTree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tableTree_FocusedNodeChanged);
            // 
            // optionsPage
            // 
            this.optionsPage.Controls.Add(this.lpgOptions);
            this.optionsPage.Description = "Default options";
            this.optionsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.optionsPage, "");
            this.helpTopicProvider.SetHelpTopic(this.optionsPage, "");
            this.optionsPage.Location = new System.Drawing.Point(0, 0);
            this.optionsPage.Name = "optionsPage";
            this.optionsPage.PageTitle = "Options page";
            this.optionsPage.Size = new System.Drawing.Size(712, 403);
            this.optionsPage.TabIndex = 4;
            this.optionsPage.Visible = false;
            // 
            // lpgOptions
            // 
            this.lpgOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.lpgOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.lpgOptions, "");
            this.lpgOptions.Location = new System.Drawing.Point(12, 73);
            this.lpgOptions.Name = "lpgOptions";
            this.lpgOptions.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.lpgOptions.Size = new System.Drawing.Size(688, 318);
            this.lpgOptions.TabIndex = 6;
            // 
            // resultPage
            // 
            this.resultPage.Controls.Add(this.ceExecute);
            this.resultPage.Controls.Add(this.ceEditor);
            this.resultPage.Description = "Select next action";
            this.resultPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.resultPage, "");
            this.helpTopicProvider.SetHelpTopic(this.resultPage, "");
            this.resultPage.Location = new System.Drawing.Point(0, 0);
            this.resultPage.Name = "resultPage";
            this.resultPage.PageTitle = "Page of Results";
            this.resultPage.Size = new System.Drawing.Size(712, 403);
            this.resultPage.TabIndex = 6;
            this.resultPage.Visible = false;
            this.resultPage.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.resultPage_CloseFromNext);
            // 
            // ceExecute
            // 
            this.ceExecute.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.ceExecute, "");
            this.helpTopicProvider.SetHelpTopic(this.ceExecute, "");
            this.ceExecute.Location = new System.Drawing.Point(45, 116);
            this.ceExecute.Name = "ceExecute";
            this.ceExecute.Properties.Caption = "Execute now";
            this.ceExecute.Size = new System.Drawing.Size(98, 19);
            this.ceExecute.TabIndex = 6;
            // 
            // ceEditor
            // 
            this.ceEditor.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceEditor, "");
            this.helpTopicProvider.SetHelpTopic(this.ceEditor, "");
            this.ceEditor.Location = new System.Drawing.Point(45, 91);
            this.ceEditor.Name = "ceEditor";
            this.ceEditor.Properties.Caption = "Send to Editor";
            this.ceEditor.Size = new System.Drawing.Size(126, 19);
            this.ceEditor.TabIndex = 5;
            // 
            // DataGeneratorWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 443);
            this.Controls.Add(this.wizard1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DataGeneratorWizard";
            this.Text = "Data Generator Wizard";
            this.wizard1.ResumeLayout(false);
            this.columnsPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.columnGroup)).EndInit();
            this.columnGroup.ResumeLayout(false);
            this.columnGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.constantPanel)).EndInit();
            this.constantPanel.ResumeLayout(false);
            this.constantPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teConstant.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.randomPanel)).EndInit();
            this.randomPanel.ResumeLayout(false);
            this.randomPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teMax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableGroup)).EndInit();
            this.tableGroup.ResumeLayout(false);
            this.tableGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teRowCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableTree)).EndInit();
            this.optionsPage.ResumeLayout(false);
            this.resultPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceExecute.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEditor.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

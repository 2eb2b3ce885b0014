namespace Quest.Toad.SAP.Dov {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Quest.Toad.Grid;

    partial class SpaceEstimateControl {
        private GroupControl groupControl1;
        private SimpleButton bCalculate;
        private TextEdit teRows;
        private LabelControl labelControl1;
        private ToadGridControl mainGrid;
        private PanelControl sizePanel;
        private LabelControl sizeLabel;
        private LabelControl labelControl2;

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SpaceEstimateControl));
            this.groupControl1 = new GroupControl();
            this.bCalculate = new SimpleButton();
            this.teRows = new TextEdit();
            this.labelControl1 = new LabelControl();
            this.mainGrid = new ToadGridControl();
            this.sizePanel = new PanelControl();
            this.sizeLabel = new LabelControl();
            this.labelControl2 = new LabelControl();
            ((ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((ISupportInitialize)(this.teRows.Properties)).BeginInit();
            ((ISupportInitialize)(this.sizePanel)).BeginInit();
            this.sizePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.bCalculate);
            this.groupControl1.Controls.Add(this.teRows);
            this.groupControl1.Controls.Add(this.labelControl1);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
            this.groupControl1.Name = "groupControl1";
            // 
            // bCalculate
            // 
            resources.ApplyResources(this.bCalculate, "bCalculate");
            this.helpTopicProvider.SetHelpFile(this.bCalculate, "");
            this.helpTopicProvider.SetHelpTopic(this.bCalculate, "");
            this.bCalculate.Name = "bCalculate";
            this.bCalculate.Click += new System.EventHandler(this.bCalculate_Click);
            // 
            // teRows
            // 
            resources.ApplyResources(this.teRows, "teRows");
            this.helpTopicProvider.SetHelpFile(this.teRows, "");
            this.helpTopicProvider.SetHelpTopic(this.teRows, "");
            this.teRows.Name = "teRows";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // mainGrid
            // 
            this.mainGrid.AllowSendToVisualization = true;
            this.mainGrid.AutoValidate = AutoValidate.Disable;
            this.mainGrid.ConfirmationRowDeletion = true;
            this.mainGrid.Connection = null;
            resources.ApplyResources(this.mainGrid, "mainGrid");
            this.helpTopicProvider.SetHelpFile(this.mainGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.mainGrid, "");
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.ShowContextMenu = false;
            this.mainGrid.ShowNavigatorPanelEditButtons = true;
            this.mainGrid.UseEmbeddedNavigator = true;
            // 
            // sizePanel
            // 
            this.sizePanel.Controls.Add(this.sizeLabel);
            this.sizePanel.Controls.Add(this.labelControl2);
            resources.ApplyResources(this.sizePanel, "sizePanel");
            this.helpTopicProvider.SetHelpFile(this.sizePanel, "");
            this.helpTopicProvider.SetHelpTopic(this.sizePanel, "");
            this.sizePanel.Name = "sizePanel";
            // 
            // sizeLabel
            // 
            this.sizeLabel.Appearance.Font = ((Font)(resources.GetObject("sizeLabel.Appearance.Font")));
            this.helpTopicProvider.SetHelpFile(this.sizeLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.sizeLabel, "");
            resources.ApplyResources(this.sizeLabel, "sizeLabel");
            this.sizeLabel.Name = "sizeLabel";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // SpaceEstimateControl
            // 
            this.Controls.Add(this.sizePanel);
            this.Controls.Add(this.mainGrid);
            this.Controls.Add(this.groupControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SpaceEstimateControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SpaceEstimateControl_Load);
            ((ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((ISupportInitialize)(this.teRows.Properties)).EndInit();
            ((ISupportInitialize)(this.sizePanel)).EndInit();
            this.sizePanel.ResumeLayout(false);
            this.sizePanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

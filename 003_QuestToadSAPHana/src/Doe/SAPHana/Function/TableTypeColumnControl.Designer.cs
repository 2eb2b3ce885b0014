namespace Quest.Toad.SAPHana.Doe.SAPHana.Function {
    partial class TableTypeColumnControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            simpleButtonRemove = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
            collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            panelControl2 = new DevExpress.XtraEditors.PanelControl();
            gridControl = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            repositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            livePropertyGridParameterProperties = new Toad.GlobalizedProperties.LivePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl2).BeginInit();
            panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox).BeginInit();
            SuspendLayout();
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(simpleButtonRemove);
            panelControl1.Controls.Add(simpleButtonAdd);
            panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            helpTopicProvider.SetHelpFile(panelControl1, "");
            helpTopicProvider.SetHelpTopic(panelControl1, "");
            panelControl1.Location = new System.Drawing.Point(2, 113);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(412, 34);
            panelControl1.TabIndex = 2;
            // 
            // simpleButtonRemove
            // 
            simpleButtonRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            helpTopicProvider.SetHelpFile(simpleButtonRemove, "");
            helpTopicProvider.SetHelpTopic(simpleButtonRemove, "");
            simpleButtonRemove.Location = new System.Drawing.Point(332, 6);
            simpleButtonRemove.Name = "simpleButtonRemove";
            simpleButtonRemove.Size = new System.Drawing.Size(75, 23);
            simpleButtonRemove.TabIndex = 1;
            simpleButtonRemove.Text = "Remove";
            simpleButtonRemove.Click += simpleButtonRemove_Click;
            // 
            // simpleButtonAdd
            // 
            simpleButtonAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            helpTopicProvider.SetHelpFile(simpleButtonAdd, "");
            helpTopicProvider.SetHelpTopic(simpleButtonAdd, "");
            simpleButtonAdd.Location = new System.Drawing.Point(251, 6);
            simpleButtonAdd.Name = "simpleButtonAdd";
            simpleButtonAdd.Size = new System.Drawing.Size(75, 23);
            simpleButtonAdd.TabIndex = 0;
            simpleButtonAdd.Text = "Add";
            simpleButtonAdd.Click += simpleButtonAdd_Click;
            // 
            // collapsibleSplitter1
            // 
            collapsibleSplitter1.AnimationDelay = 20;
            collapsibleSplitter1.AnimationStep = 20;
            collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            collapsibleSplitter1.ControlToHide = null;
            collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            collapsibleSplitter1.ExpandParentForm = false;
            helpTopicProvider.SetHelpFile(collapsibleSplitter1, "");
            helpTopicProvider.SetHelpTopic(collapsibleSplitter1, "");
            collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            collapsibleSplitter1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            collapsibleSplitter1.Location = new System.Drawing.Point(0, 149);
            collapsibleSplitter1.Name = "collapsibleSplitter1";
            collapsibleSplitter1.TabIndex = 6;
            collapsibleSplitter1.TabStop = false;
            collapsibleSplitter1.UseAnimations = false;
            collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // panelControl2
            // 
            panelControl2.Controls.Add(gridControl);
            panelControl2.Controls.Add(panelControl1);
            panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            helpTopicProvider.SetHelpFile(panelControl2, "");
            helpTopicProvider.SetHelpTopic(panelControl2, "");
            panelControl2.Location = new System.Drawing.Point(0, 0);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new System.Drawing.Size(416, 149);
            panelControl2.TabIndex = 7;
            // 
            // gridControl
            // 
            gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTopicProvider.SetHelpFile(gridControl, "");
            helpTopicProvider.SetHelpTopic(gridControl, "");
            gridControl.Location = new System.Drawing.Point(2, 2);
            gridControl.MainView = gridView1;
            gridControl.Name = "gridControl";
            gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemComboBox });
            gridControl.Size = new System.Drawing.Size(412, 111);
            gridControl.TabIndex = 3;
            gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.GridControl = gridControl;
            gridView1.Name = "gridView1";
            gridView1.OptionsView.ShowGroupPanel = false;
            gridView1.FocusedRowChanged += gridView1_FocusedRowChanged;
            // 
            // repositoryItemComboBox
            // 
            repositoryItemComboBox.AutoHeight = false;
            repositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            repositoryItemComboBox.Name = "repositoryItemComboBox";
            // 
            // livePropertyGridParameterProperties
            // 
            livePropertyGridParameterProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTopicProvider.SetHelpFile(livePropertyGridParameterProperties, "");
            helpTopicProvider.SetHelpTopic(livePropertyGridParameterProperties, "");
            livePropertyGridParameterProperties.Location = new System.Drawing.Point(0, 158);
            livePropertyGridParameterProperties.Name = "livePropertyGridParameterProperties";
            livePropertyGridParameterProperties.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            livePropertyGridParameterProperties.Size = new System.Drawing.Size(416, 144);
            livePropertyGridParameterProperties.TabIndex = 8;
            livePropertyGridParameterProperties.ToolbarVisible = false;
            // 
            // TableTypeColumnControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(livePropertyGridParameterProperties);
            Controls.Add(collapsibleSplitter1);
            Controls.Add(panelControl2);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "TableTypeColumnControl";
            Size = new System.Drawing.Size(416, 302);
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControl2).EndInit();
            panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox).EndInit();
            ResumeLayout(false);
        }

        #endregion
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRemove;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGridParameterProperties;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox;
    }
}

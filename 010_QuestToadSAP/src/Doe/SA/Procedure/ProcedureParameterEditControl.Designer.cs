using DevExpress.XtraGrid.Views.Grid;
using NJFLib.Controls;

namespace Quest.Toad.SAP.Doe.SA.Procedure {
    /// <summary>
    /// Control for editing procedure parameters
    /// </summary>
    internal partial class ProcedureParameterEditControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gvParameters = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonRemove = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.livePropertyGridParameterProperties = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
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
            this.panelControl2.Size = new System.Drawing.Size(359, 221);
            this.panelControl2.TabIndex = 8;
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl, "");
            this.gridControl.Location = new System.Drawing.Point(2, 2);
            this.gridControl.MainView = this.gvParameters;
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new System.Drawing.Size(355, 184);
            this.gridControl.TabIndex = 3;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvParameters});
            // 
            // gvParameters
            // 
            this.gvParameters.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gvParameters.GridControl = this.gridControl;
            this.gvParameters.Name = "gvParameters";
            this.gvParameters.OptionsBehavior.Editable = false;
            this.gvParameters.OptionsView.ShowGroupPanel = false;
            this.gvParameters.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvParameters_FocusedRowChanged);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Name";
            this.gridColumn1.FieldName = "ParameterName";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Type";
            this.gridColumn2.FieldName = "DataType";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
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
            this.panelControl1.Size = new System.Drawing.Size(355, 33);
            this.panelControl1.TabIndex = 2;
            // 
            // simpleButtonRemove
            // 
            this.simpleButtonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.simpleButtonRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonRemove, "");
            this.simpleButtonRemove.Location = new System.Drawing.Point(275, 7);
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
            this.simpleButtonAdd.Location = new System.Drawing.Point(194, 7);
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
            this.collapsibleSplitter1.TabIndex = 9;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // livePropertyGridParameterProperties
            // 
            this.livePropertyGridParameterProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.livePropertyGridParameterProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGridParameterProperties, "");
            this.livePropertyGridParameterProperties.Location = new System.Drawing.Point(0, 230);
            this.livePropertyGridParameterProperties.Name = "livePropertyGridParameterProperties";
            this.livePropertyGridParameterProperties.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.livePropertyGridParameterProperties.Size = new System.Drawing.Size(359, 146);
            this.livePropertyGridParameterProperties.TabIndex = 10;
            this.livePropertyGridParameterProperties.ToolbarVisible = false;
            // 
            // ProcedureParameterEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.livePropertyGridParameterProperties);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.panelControl2);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ProcedureParameterEditControl";
            this.Size = new System.Drawing.Size(359, 376);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraGrid.GridControl gridControl;
        private GridView gvParameters;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRemove;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
        private CollapsibleSplitter collapsibleSplitter1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private GlobalizedProperties.LivePropertyGrid livePropertyGridParameterProperties;
    }
}

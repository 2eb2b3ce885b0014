using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Controls;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    partial class AddObjectPrivilegeForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.plType = new DevExpress.XtraEditors.PanelControl();
            this.trlcbType = new TrlListComboBox();
            this.labelType = new ToadLabel();
            this.plSchema = new DevExpress.XtraEditors.PanelControl();
            this.trlcbSchema = new TrlListComboBox();
            this.labelSchema = new ToadLabel();
            this.plFilter = new DevExpress.XtraEditors.PanelControl();
            this.name = new DevExpress.XtraEditors.TextEdit();
            this.labelName = new ToadLabel();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnCancle = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.plMain = new DevExpress.XtraEditors.PanelControl();
            this.gridList = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.bandedGridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bandedGridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.checkEditGrant = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.plType)).BeginInit();
            this.plType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plSchema)).BeginInit();
            this.plSchema.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plFilter)).BeginInit();
            this.plFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.name.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plMain)).BeginInit();
            this.plMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGrant)).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // plType
            // 
            this.plType.Controls.Add(this.trlcbType);
            this.plType.Controls.Add(this.labelType);
            this.plType.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.plType, "");
            this.helpTopicProvider.SetHelpTopic(this.plType, "");
            this.plType.Location = new System.Drawing.Point(0, 0);
            this.plType.Name = "plType";
            this.plType.Size = new System.Drawing.Size(524, 27);
            this.plType.TabIndex = 0;
            // 
            // trlcbType
            // 
            this.trlcbType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.trlcbType.EditValue = "Row";
            this.helpTopicProvider.SetHelpFile(this.trlcbType, "");
            this.helpTopicProvider.SetHelpTopic(this.trlcbType, "");
            this.trlcbType.Location = new System.Drawing.Point(70, 4);
            this.trlcbType.Name = "trlcbType";
            this.trlcbType.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.trlcbType.Size = new System.Drawing.Size(442, 20);
            this.trlcbType.TabIndex = 4;
            this.trlcbType.Trl = null;
            this.trlcbType.TrlWithOwner = null;
            this.trlcbType.EditValueChanged += new System.EventHandler(this.trlcbType_EditValueChanged);
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.labelType, null);
            this.helpTopicProvider.SetHelpFile(this.labelType, "");
            this.helpTopicProvider.SetHelpTopic(this.labelType, "");
            this.labelType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelType.Location = new System.Drawing.Point(5, 8);
            this.labelType.MinimumSize = new System.Drawing.Size(58, 0);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(58, 13);
            this.labelType.TabIndex = 3;
            this.labelType.Text = "Type:";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // plSchema
            // 
            this.plSchema.Controls.Add(this.trlcbSchema);
            this.plSchema.Controls.Add(this.labelSchema);
            this.plSchema.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.plSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.plSchema, "");
            this.plSchema.Location = new System.Drawing.Point(0, 27);
            this.plSchema.Name = "plSchema";
            this.plSchema.Size = new System.Drawing.Size(524, 27);
            this.plSchema.TabIndex = 1;
            // 
            // trlcbSchema
            // 
            this.trlcbSchema.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.trlcbSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.trlcbSchema, "");
            this.trlcbSchema.Location = new System.Drawing.Point(70, 4);
            this.trlcbSchema.Name = "trlcbSchema";
            this.trlcbSchema.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.trlcbSchema.Size = new System.Drawing.Size(442, 20);
            this.trlcbSchema.TabIndex = 4;
            this.trlcbSchema.Trl = null;
            this.trlcbSchema.TrlWithOwner = null;
            this.trlcbSchema.EditValueChanged += new System.EventHandler(this.trlcbSchema_EditValueChanged);
            // 
            // labelSchema
            // 
            this.labelSchema.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.labelSchema, null);
            this.helpTopicProvider.SetHelpFile(this.labelSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.labelSchema, "");
            this.labelSchema.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSchema.Location = new System.Drawing.Point(5, 7);
            this.labelSchema.MinimumSize = new System.Drawing.Size(58, 0);
            this.labelSchema.Name = "labelSchema";
            this.labelSchema.Size = new System.Drawing.Size(58, 13);
            this.labelSchema.TabIndex = 3;
            this.labelSchema.Text = "Schema:";
            this.labelSchema.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // plFilter
            // 
            this.plFilter.Controls.Add(this.name);
            this.plFilter.Controls.Add(this.labelName);
            this.plFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.plFilter, "");
            this.helpTopicProvider.SetHelpTopic(this.plFilter, "");
            this.plFilter.Location = new System.Drawing.Point(0, 54);
            this.plFilter.Name = "plFilter";
            this.plFilter.Size = new System.Drawing.Size(524, 27);
            this.plFilter.TabIndex = 2;
            this.plFilter.Visible = false;
            // 
            // name
            // 
            this.name.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.name, "");
            this.helpTopicProvider.SetHelpTopic(this.name, "");
            this.name.Location = new System.Drawing.Point(70, 4);
            this.name.Name = "name";
            this.name.Size = new System.Drawing.Size(442, 20);
            this.name.TabIndex = 4;
            this.name.EditValueChanged += new System.EventHandler(this.name_EditValueChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.labelName, null);
            this.helpTopicProvider.SetHelpFile(this.labelName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelName, "");
            this.labelName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelName.Location = new System.Drawing.Point(5, 7);
            this.labelName.MinimumSize = new System.Drawing.Size(58, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(58, 13);
            this.labelName.TabIndex = 3;
            this.labelName.Text = "Name:";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnCancle);
            this.panelControl1.Controls.Add(this.btnOk);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 341);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(524, 31);
            this.panelControl1.TabIndex = 3;
            // 
            // btnCancle
            // 
            this.btnCancle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.globalImageListManager.SetGlobalImages(this.btnCancle, null);
            this.helpTopicProvider.SetHelpFile(this.btnCancle, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCancle, "");
            this.btnCancle.Location = new System.Drawing.Point(425, 3);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.TabIndex = 0;
            this.btnCancle.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.globalImageListManager.SetGlobalImages(this.btnOk, null);
            this.helpTopicProvider.SetHelpFile(this.btnOk, "");
            this.helpTopicProvider.SetHelpTopic(this.btnOk, "");
            this.btnOk.Location = new System.Drawing.Point(321, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            // 
            // plMain
            // 
            this.plMain.Controls.Add(this.gridList);
            this.plMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.plMain, "");
            this.helpTopicProvider.SetHelpTopic(this.plMain, "");
            this.plMain.Location = new System.Drawing.Point(0, 81);
            this.plMain.Name = "plMain";
            this.plMain.Size = new System.Drawing.Size(524, 260);
            this.plMain.TabIndex = 4;
            // 
            // gridList
            // 
            this.gridList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridList, "");
            this.helpTopicProvider.SetHelpTopic(this.gridList, "");
            this.gridList.Location = new System.Drawing.Point(2, 2);
            this.gridList.MainView = this.gridView1;
            this.gridList.Name = "gridList";
            this.gridList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.checkEditGrant });
            this.gridList.Size = new System.Drawing.Size(520, 256);
            this.gridList.TabIndex = 34;
            this.gridList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.bandedGridColumn1, this.bandedGridColumn2 });
            this.globalImageListManager.SetGlobalImages(this.gridView1, null);
            this.gridView1.GridControl = this.gridList;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // bandedGridColumn1
            // 
            this.bandedGridColumn1.Caption = "Type";
            this.bandedGridColumn1.FieldName = "Type";
            this.bandedGridColumn1.Name = "bandedGridColumn1";
            this.bandedGridColumn1.Visible = true;
            this.bandedGridColumn1.VisibleIndex = 0;
            // 
            // bandedGridColumn2
            // 
            this.bandedGridColumn2.Caption = "Name";
            this.bandedGridColumn2.FieldName = "Name";
            this.bandedGridColumn2.Name = "bandedGridColumn2";
            this.bandedGridColumn2.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn2.Visible = true;
            this.bandedGridColumn2.VisibleIndex = 1;
            // 
            // checkEditGrant
            // 
            this.checkEditGrant.AutoHeight = false;
            this.checkEditGrant.Caption = "Check";
            this.globalImageListManager.SetGlobalImages(this.checkEditGrant, null);
            this.checkEditGrant.Name = "checkEditGrant";
            // 
            // AddObjectPrivilegeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(524, 372);
            this.Controls.Add(this.plMain);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.plFilter);
            this.Controls.Add(this.plSchema);
            this.Controls.Add(this.plType);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "AddObjectPrivilegeForm";
            this.Text = "Add object privilege";
            ((System.ComponentModel.ISupportInitialize)(this.plType)).EndInit();
            this.plType.ResumeLayout(false);
            this.plType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plSchema)).EndInit();
            this.plSchema.ResumeLayout(false);
            this.plSchema.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plFilter)).EndInit();
            this.plFilter.ResumeLayout(false);
            this.plFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.name.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plMain)).EndInit();
            this.plMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGrant)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl plType;
        private DevExpress.XtraEditors.PanelControl plSchema;
        private DevExpress.XtraEditors.PanelControl plFilter;
        private TrlListComboBox trlcbType;
        private ToadLabel labelType;
        private TrlListComboBox trlcbSchema;
        private ToadLabel labelSchema;
        private DevExpress.XtraEditors.TextEdit name;
        private ToadLabel labelName;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl plMain;
        private DevExpress.XtraGrid.GridControl gridList;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn bandedGridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn bandedGridColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEditGrant;
        private DevExpress.XtraEditors.SimpleButton btnCancle;
        private DevExpress.XtraEditors.SimpleButton btnOk;
    }
}

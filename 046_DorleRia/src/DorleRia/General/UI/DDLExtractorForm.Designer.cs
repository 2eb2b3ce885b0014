namespace DorleRia.General.UI
{
    partial class DDLExtractorForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DDLExtractorForm));
            this.pnlMain = new DevExpress.XtraEditors.GroupControl();
            this.lstObjects = new DevExpress.XtraTreeList.TreeList();
            this.colTypeObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.pnlDependences = new DevExpress.XtraEditors.PanelControl();
            this.chkUsedBy = new DevExpress.XtraEditors.CheckEdit();
            this.chkUses = new DevExpress.XtraEditors.CheckEdit();
            this.pnlOptions = new DevExpress.XtraEditors.GroupControl();
            this.chkIncludeSystemObjects = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludePermissions = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludeDrop = new DevExpress.XtraEditors.CheckEdit();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnBuild = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDependences)).BeginInit();
            this.pnlDependences.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsedBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUses.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlOptions)).BeginInit();
            this.pnlOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeSystemObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludePermissions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lstObjects);
            this.pnlMain.Controls.Add(this.pnlDependences);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(5, 97);
            this.pnlMain.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlMain.LookAndFeel.UseWindowsXPTheme = true;
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(372, 263);
            this.pnlMain.TabIndex = 1;
            this.pnlMain.Text = "Objects to extract";
            // 
            // lstObjects
            // 
            this.lstObjects.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colTypeObject,
            this.colType});
            this.lstObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstObjects.Location = new System.Drawing.Point(4, 73);
            this.lstObjects.Name = "lstObjects";
            this.lstObjects.OptionsBehavior.Editable = false;
            this.lstObjects.OptionsBehavior.ResizeNodes = false;
            this.lstObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.lstObjects.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.lstObjects.OptionsView.ShowButtons = false;
            this.lstObjects.OptionsView.ShowCheckBoxes = true;
            this.lstObjects.OptionsView.ShowColumns = false;
            this.lstObjects.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.lstObjects.OptionsView.ShowHorzLines = false;
            this.lstObjects.OptionsView.ShowIndicator = false;
            this.lstObjects.OptionsView.ShowVertLines = false;
            this.lstObjects.Size = new System.Drawing.Size(364, 185);
            this.lstObjects.TabIndex = 0;
            this.lstObjects.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.lstObjects_AfterCheckNode);
            // 
            // colTypeObject
            // 
            this.colTypeObject.Caption = "TypeName";
            this.colTypeObject.FieldName = "Name";
            this.colTypeObject.Name = "colTypeObject";
            this.colTypeObject.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.colTypeObject.Visible = true;
            this.colTypeObject.VisibleIndex = 0;
            this.colTypeObject.Width = 91;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            // 
            // pnlDependences
            // 
            this.pnlDependences.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlDependences.Controls.Add(this.chkUsedBy);
            this.pnlDependences.Controls.Add(this.chkUses);
            this.pnlDependences.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDependences.Location = new System.Drawing.Point(4, 20);
            this.pnlDependences.Name = "pnlDependences";
            this.pnlDependences.Size = new System.Drawing.Size(364, 53);
            this.pnlDependences.TabIndex = 1;
            // 
            // chkUsedBy
            // 
            this.chkUsedBy.Location = new System.Drawing.Point(3, 30);
            this.chkUsedBy.Name = "chkUsedBy";
            this.chkUsedBy.Properties.Caption = "Include objects that are dependent upon those originally selected";
            this.chkUsedBy.Size = new System.Drawing.Size(347, 19);
            this.chkUsedBy.TabIndex = 1;
            this.chkUsedBy.CheckedChanged += new System.EventHandler(this.chkDep_CheckedChanged);
            // 
            // chkUses
            // 
            this.chkUses.Location = new System.Drawing.Point(3, 5);
            this.chkUses.Name = "chkUses";
            this.chkUses.Properties.Caption = "Include objects referenced by those originally selected";
            this.chkUses.Size = new System.Drawing.Size(303, 19);
            this.chkUses.TabIndex = 0;
            this.chkUses.TabStop = false;
            this.chkUses.CheckedChanged += new System.EventHandler(this.chkDep_CheckedChanged);
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.chkIncludeSystemObjects);
            this.pnlOptions.Controls.Add(this.chkIncludePermissions);
            this.pnlOptions.Controls.Add(this.chkIncludeDrop);
            this.pnlOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlOptions.Location = new System.Drawing.Point(5, 0);
            this.pnlOptions.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlOptions.LookAndFeel.UseWindowsXPTheme = true;
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(372, 97);
            this.pnlOptions.TabIndex = 0;
            this.pnlOptions.Text = "Options";
            // 
            // chkIncludeSystemObjects
            // 
            this.chkIncludeSystemObjects.Location = new System.Drawing.Point(7, 71);
            this.chkIncludeSystemObjects.Name = "chkIncludeSystemObjects";
            this.chkIncludeSystemObjects.Properties.Caption = "Include system objects";
            this.chkIncludeSystemObjects.Size = new System.Drawing.Size(172, 19);
            this.chkIncludeSystemObjects.TabIndex = 2;
            // 
            // chkIncludePermissions
            // 
            this.chkIncludePermissions.Location = new System.Drawing.Point(7, 46);
            this.chkIncludePermissions.Name = "chkIncludePermissions";
            this.chkIncludePermissions.Properties.Caption = "Include privileges";
            this.chkIncludePermissions.Size = new System.Drawing.Size(172, 19);
            this.chkIncludePermissions.TabIndex = 1;
            // 
            // chkIncludeDrop
            // 
            this.chkIncludeDrop.Location = new System.Drawing.Point(7, 21);
            this.chkIncludeDrop.Name = "chkIncludeDrop";
            this.chkIncludeDrop.Properties.Caption = "Include drop statements";
            this.chkIncludeDrop.Size = new System.Drawing.Size(172, 19);
            this.chkIncludeDrop.TabIndex = 0;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlBottom.Appearance.Options.UseBackColor = true;
            this.pnlBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlBottom.Controls.Add(this.btnBuild);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(5, 360);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(372, 31);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnBuild
            // 
            this.btnBuild.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBuild.Location = new System.Drawing.Point(211, 4);
            this.btnBuild.Name = "btnBuild";
            this.btnBuild.Size = new System.Drawing.Size(75, 23);
            this.btnBuild.TabIndex = 0;
            this.btnBuild.Text = "Build Script";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(292, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // DDLExtractorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 391);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlOptions);
            this.Controls.Add(this.pnlBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(390, 351);
            this.Name = "DDLExtractorForm";
            this.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Extract DDL";
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lstObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDependences)).EndInit();
            this.pnlDependences.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkUsedBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUses.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlOptions)).EndInit();
            this.pnlOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeSystemObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludePermissions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.SimpleButton btnBuild;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.GroupControl pnlOptions;
        private DevExpress.XtraEditors.CheckEdit chkUses;
        private DevExpress.XtraEditors.GroupControl pnlMain;
        private DevExpress.XtraEditors.CheckEdit chkUsedBy;
        private DevExpress.XtraTreeList.TreeList lstObjects;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colTypeObject;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colType;
        private DevExpress.XtraEditors.PanelControl pnlDependences;
        private DevExpress.XtraEditors.CheckEdit chkIncludePermissions;
        private DevExpress.XtraEditors.CheckEdit chkIncludeDrop;
        private DevExpress.XtraEditors.CheckEdit chkIncludeSystemObjects;
    }
}

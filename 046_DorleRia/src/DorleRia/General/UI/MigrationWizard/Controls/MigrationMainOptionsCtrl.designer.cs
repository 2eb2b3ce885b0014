#pragma warning disable CS1591

namespace DorleRia.General.UI.MigrationWizard.Controls {
    partial class MigrationMainOptionsCtrl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ceMigrateObjects = new DevExpress.XtraEditors.CheckEdit();
            ceForceDrop = new DevExpress.XtraEditors.CheckEdit();
            cePreserveData = new DevExpress.XtraEditors.CheckEdit();
            ceMigrateData = new DevExpress.XtraEditors.CheckEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ceMigrateStatistics = new DevExpress.XtraEditors.CheckEdit();
            cePerformRunstats = new DevExpress.XtraEditors.CheckEdit();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            ceReplaceExistingData = new DevExpress.XtraEditors.CheckEdit();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            label3 = new System.Windows.Forms.Label();
            ceMigratePermissions = new DevExpress.XtraEditors.CheckEdit();
            ceIncludeRefBy_UsedBy = new DevExpress.XtraEditors.CheckEdit();
            ceIncludeRefTo_Uses = new DevExpress.XtraEditors.CheckEdit();
            ceMultiple = new DevExpress.XtraEditors.CheckEdit();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            cePreservePermissions = new DevExpress.XtraEditors.CheckEdit();
            panelPreserveData = new DevExpress.XtraEditors.PanelControl();
            panelControl3 = new DevExpress.XtraEditors.PanelControl();
            ceAlwaysGenerateDmlComands = new DevExpress.XtraEditors.CheckEdit();
            panelControl4 = new DevExpress.XtraEditors.PanelControl();
            panelAlwaysGenerateDmlComands = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ceMigrateObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceForceDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePreserveData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMigrateData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMigrateStatistics.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePerformRunstats.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceReplaceExistingData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMigratePermissions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeRefBy_UsedBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeRefTo_Uses.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMultiple.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cePreservePermissions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelPreserveData)).BeginInit();
            this.panelPreserveData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceAlwaysGenerateDmlComands.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelAlwaysGenerateDmlComands)).BeginInit();
            this.panelAlwaysGenerateDmlComands.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(84, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Objects and Data";
            // 
            // ceMigrateObjects
            // 
            this.ceMigrateObjects.Location = new System.Drawing.Point(15, 23);
            this.ceMigrateObjects.Name = "ceMigrateObjects";
            this.ceMigrateObjects.Properties.Caption = "Migrate objects";
            this.ceMigrateObjects.Size = new System.Drawing.Size(166, 19);
            this.ceMigrateObjects.TabIndex = 0;
            this.ceMigrateObjects.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
            // 
            // ceForceDrop
            // 
            this.ceForceDrop.Location = new System.Drawing.Point(43, 48);
            this.ceForceDrop.Name = "ceForceDrop";
            this.ceForceDrop.Properties.Caption = "Include DROP statements";
            this.ceForceDrop.Size = new System.Drawing.Size(351, 19);
            this.ceForceDrop.TabIndex = 2;
            this.ceForceDrop.CheckedChanged += new System.EventHandler(this.ceForceDrop_CheckedChanged);
            // 
            // cePreserveData
            // 
            this.cePreserveData.Location = new System.Drawing.Point(43, 31);
            this.cePreserveData.Name = "cePreserveData";
            this.cePreserveData.Properties.Caption = "Preserve target data during synchronization";
            this.cePreserveData.Size = new System.Drawing.Size(273, 19);
            this.cePreserveData.TabIndex = 0;
            this.cePreserveData.CheckedChanged += new System.EventHandler(this.ceForceDrop_CheckedChanged);
            // 
            // ceMigrateData
            // 
            this.ceMigrateData.Location = new System.Drawing.Point(15, 3);
            this.ceMigrateData.Name = "ceMigrateData";
            this.ceMigrateData.Properties.Caption = "Migrate data";
            this.ceMigrateData.Size = new System.Drawing.Size(246, 19);
            this.ceMigrateData.TabIndex = 0;
            this.ceMigrateData.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(5, 78);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(43, 13);
            this.labelControl2.TabIndex = 5;
            this.labelControl2.Text = "Statistics";
            // 
            // ceMigrateStatistics
            // 
            this.ceMigrateStatistics.Location = new System.Drawing.Point(15, 96);
            this.ceMigrateStatistics.Name = "ceMigrateStatistics";
            this.ceMigrateStatistics.Properties.Caption = "Migrate catalog statistics ";
            this.ceMigrateStatistics.Size = new System.Drawing.Size(322, 19);
            this.ceMigrateStatistics.TabIndex = 3;
            this.ceMigrateStatistics.CheckedChanged += new System.EventHandler(this.ceMigrateStatistics_CheckedChanged);
            // 
            // cePerformRunstats
            // 
            this.cePerformRunstats.Location = new System.Drawing.Point(15, 139);
            this.cePerformRunstats.Name = "cePerformRunstats";
            this.cePerformRunstats.Properties.Caption = "Execute Runstats after synchronization";
            this.cePerformRunstats.Size = new System.Drawing.Size(429, 19);
            this.cePerformRunstats.TabIndex = 4;
            this.cePerformRunstats.CheckedChanged += new System.EventHandler(this.ceMigrateStatistics_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(54, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(397, 2);
            this.label2.TabIndex = 25;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(96, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(353, 2);
            this.label1.TabIndex = 26;
            // 
            // ceReplaceExistingData
            // 
            this.ceReplaceExistingData.Location = new System.Drawing.Point(43, 31);
            this.ceReplaceExistingData.Name = "ceReplaceExistingData";
            this.ceReplaceExistingData.Properties.Caption = "Replace existing data";
            this.ceReplaceExistingData.Size = new System.Drawing.Size(246, 19);
            this.ceReplaceExistingData.TabIndex = 1;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(5, 121);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(34, 13);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "Utilities";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(45, 128);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(406, 2);
            this.label3.TabIndex = 25;
            // 
            // ceMigratePermissions
            // 
            this.ceMigratePermissions.Location = new System.Drawing.Point(43, 73);
            this.ceMigratePermissions.Name = "ceMigratePermissions";
            this.ceMigratePermissions.Properties.Caption = "Migrate privileges";
            this.ceMigratePermissions.Size = new System.Drawing.Size(311, 19);
            this.ceMigratePermissions.TabIndex = 1;
            this.ceMigratePermissions.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
            // 
            // ceIncludeRefBy_UsedBy
            // 
            this.ceIncludeRefBy_UsedBy.Location = new System.Drawing.Point(15, 28);
            this.ceIncludeRefBy_UsedBy.Name = "ceIncludeRefBy_UsedBy";
            this.ceIncludeRefBy_UsedBy.Properties.Caption = "Include objects that are dependent upon those originally selected";
            this.ceIncludeRefBy_UsedBy.Size = new System.Drawing.Size(366, 19);
            this.ceIncludeRefBy_UsedBy.TabIndex = 1;
            // 
            // ceIncludeRefTo_Uses
            // 
            this.ceIncludeRefTo_Uses.Location = new System.Drawing.Point(15, 3);
            this.ceIncludeRefTo_Uses.Name = "ceIncludeRefTo_Uses";
            this.ceIncludeRefTo_Uses.Properties.Caption = "Include objects referenced by those originally selected";
            this.ceIncludeRefTo_Uses.Size = new System.Drawing.Size(351, 19);
            this.ceIncludeRefTo_Uses.TabIndex = 0;
            // 
            // ceMultiple
            // 
            this.ceMultiple.Location = new System.Drawing.Point(15, 53);
            this.ceMultiple.Name = "ceMultiple";
            this.ceMultiple.Properties.Caption = "Process multiple object levels (this could negatively impact performance)";
            this.ceMultiple.Size = new System.Drawing.Size(386, 19);
            this.ceMultiple.TabIndex = 2;
            // 
            // panelControl1
            // 
            this.panelControl1.AutoSize = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.ceMigrateObjects);
            this.panelControl1.Controls.Add(this.ceForceDrop);
            this.panelControl1.Controls.Add(this.ceMigratePermissions);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(485, 95);
            this.panelControl1.TabIndex = 0;
            // 
            // cePreservePermissions
            // 
            this.cePreservePermissions.Location = new System.Drawing.Point(43, 6);
            this.cePreservePermissions.Name = "cePreservePermissions";
            this.cePreservePermissions.Properties.Caption = "Preserve privileges";
            this.cePreservePermissions.Size = new System.Drawing.Size(311, 19);
            this.cePreservePermissions.TabIndex = 1;
            this.cePreservePermissions.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
            // 
            // panelPreserveData
            // 
            this.panelPreserveData.AutoSize = true;
            this.panelPreserveData.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelPreserveData.Controls.Add(this.cePreserveData);
            this.panelPreserveData.Controls.Add(this.cePreservePermissions);
            this.panelPreserveData.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPreserveData.Location = new System.Drawing.Point(0, 95);
            this.panelPreserveData.Name = "panelPreserveData";
            this.panelPreserveData.Size = new System.Drawing.Size(485, 53);
            this.panelPreserveData.TabIndex = 1;
            this.panelPreserveData.Visible = false;
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.ceMultiple);
            this.panelControl3.Controls.Add(this.label3);
            this.panelControl3.Controls.Add(this.ceIncludeRefBy_UsedBy);
            this.panelControl3.Controls.Add(this.label2);
            this.panelControl3.Controls.Add(this.labelControl2);
            this.panelControl3.Controls.Add(this.ceIncludeRefTo_Uses);
            this.panelControl3.Controls.Add(this.cePerformRunstats);
            this.panelControl3.Controls.Add(this.ceMigrateStatistics);
            this.panelControl3.Controls.Add(this.labelControl3);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl3.Location = new System.Drawing.Point(0, 226);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(485, 171);
            this.panelControl3.TabIndex = 4;
            // 
            // ceAlwaysGenerateDmlComands
            // 
            this.ceAlwaysGenerateDmlComands.Location = new System.Drawing.Point(43, 3);
            this.ceAlwaysGenerateDmlComands.Name = "ceAlwaysGenerateDmlComands";
            this.ceAlwaysGenerateDmlComands.Properties.Caption = "Always generate data manipulation commands/utilities";
            this.ceAlwaysGenerateDmlComands.Size = new System.Drawing.Size(351, 19);
            this.ceAlwaysGenerateDmlComands.TabIndex = 0;
            this.ceAlwaysGenerateDmlComands.CheckedChanged += new System.EventHandler(this.ceForceDrop_CheckedChanged);
            // 
            // panelControl4
            // 
            this.panelControl4.AutoSize = true;
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl4.Controls.Add(this.ceReplaceExistingData);
            this.panelControl4.Controls.Add(this.ceMigrateData);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl4.Location = new System.Drawing.Point(0, 148);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(485, 53);
            this.panelControl4.TabIndex = 2;
            // 
            // panelAlwaysGenerateDmlComands
            // 
            this.panelAlwaysGenerateDmlComands.AutoSize = true;
            this.panelAlwaysGenerateDmlComands.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelAlwaysGenerateDmlComands.Controls.Add(this.ceAlwaysGenerateDmlComands);
            this.panelAlwaysGenerateDmlComands.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAlwaysGenerateDmlComands.Location = new System.Drawing.Point(0, 201);
            this.panelAlwaysGenerateDmlComands.Name = "panelAlwaysGenerateDmlComands";
            this.panelAlwaysGenerateDmlComands.Size = new System.Drawing.Size(485, 25);
            this.panelAlwaysGenerateDmlComands.TabIndex = 3;
            this.panelAlwaysGenerateDmlComands.Visible = false;
            // 
            // MigrationMainOptionsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.panelAlwaysGenerateDmlComands);
            this.Controls.Add(this.panelControl4);
            this.Controls.Add(this.panelPreserveData);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.label1);
            this.Name = "MigrationMainOptionsCtrl";
            this.Size = new System.Drawing.Size(485, 397);
            ((System.ComponentModel.ISupportInitialize)(this.ceMigrateObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceForceDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePreserveData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMigrateData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMigrateStatistics.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePerformRunstats.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceReplaceExistingData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMigratePermissions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeRefBy_UsedBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeRefTo_Uses.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMultiple.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cePreservePermissions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelPreserveData)).EndInit();
            this.panelPreserveData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceAlwaysGenerateDmlComands.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelAlwaysGenerateDmlComands)).EndInit();
            this.panelAlwaysGenerateDmlComands.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit ceMigrateObjects;
        private DevExpress.XtraEditors.CheckEdit ceForceDrop;
        private DevExpress.XtraEditors.CheckEdit cePreserveData;
        private DevExpress.XtraEditors.CheckEdit ceMigrateData;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit ceMigrateStatistics;
        private DevExpress.XtraEditors.CheckEdit cePerformRunstats;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.CheckEdit ceReplaceExistingData;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.CheckEdit ceMigratePermissions;
        private DevExpress.XtraEditors.CheckEdit ceIncludeRefBy_UsedBy;
        private DevExpress.XtraEditors.CheckEdit ceIncludeRefTo_Uses;
        private DevExpress.XtraEditors.CheckEdit ceMultiple;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelPreserveData;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.CheckEdit ceAlwaysGenerateDmlComands;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.PanelControl panelAlwaysGenerateDmlComands;
        private DevExpress.XtraEditors.CheckEdit cePreservePermissions;
    }
}
#pragma warning restore CS1591

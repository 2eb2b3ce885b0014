namespace DorleRia.General.UI
{
    partial class MigrationExecutionOptionsCtrl
    {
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationExecutionOptionsCtrl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelCompareDetailsControls = new System.Windows.Forms.Panel();
            this.checkEditIgnoreEqualObjects = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditAddCompareDetails = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.panelLowerControls = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.cbeEncoding = new DevExpress.XtraEditors.ComboBoxEdit();
            this.tedScriptPath = new DevExpress.XtraEditors.TextEdit();
            this.cheSaveScript = new DevExpress.XtraEditors.CheckEdit();
            this.tedReportPath = new DevExpress.XtraEditors.TextEdit();
            this.cheGenerateReport = new DevExpress.XtraEditors.CheckEdit();
            this.cheOpenScriptInEditor = new DevExpress.XtraEditors.CheckEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.cheMigrateObjectsNow = new DevExpress.XtraEditors.CheckEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cheStopOnConflicts = new DevExpress.XtraEditors.CheckEdit();
            this.cheIgnoreConflicts = new DevExpress.XtraEditors.CheckEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelCompareDetailsControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditIgnoreEqualObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAddCompareDetails.Properties)).BeginInit();
            this.panelLowerControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeEncoding.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tedScriptPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheSaveScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tedReportPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheGenerateReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheOpenScriptInEditor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheMigrateObjectsNow.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheStopOnConflicts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheIgnoreConflicts.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panelCompareDetailsControls);
            this.panel3.Controls.Add(this.simpleButton1);
            this.panel3.Controls.Add(this.panelLowerControls);
            this.panel3.Controls.Add(this.tedReportPath);
            this.panel3.Controls.Add(this.cheGenerateReport);
            this.panel3.Controls.Add(this.cheOpenScriptInEditor);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.cheMigrateObjectsNow);
            this.panel3.Controls.Add(this.label1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panelCompareDetailsControls
            // 
            resources.ApplyResources(this.panelCompareDetailsControls, "panelCompareDetailsControls");
            this.panelCompareDetailsControls.Controls.Add(this.checkEditIgnoreEqualObjects);
            this.panelCompareDetailsControls.Controls.Add(this.checkEditAddCompareDetails);
            this.panelCompareDetailsControls.Name = "panelCompareDetailsControls";
            // 
            // checkEditIgnoreEqualObjects
            // 
            resources.ApplyResources(this.checkEditIgnoreEqualObjects, "checkEditIgnoreEqualObjects");
            this.checkEditIgnoreEqualObjects.Name = "checkEditIgnoreEqualObjects";
            this.checkEditIgnoreEqualObjects.Properties.Caption = resources.GetString("checkEditIgnoreEqualObjects.Properties.Caption");
            // 
            // checkEditAddCompareDetails
            // 
            resources.ApplyResources(this.checkEditAddCompareDetails, "checkEditAddCompareDetails");
            this.checkEditAddCompareDetails.Name = "checkEditAddCompareDetails";
            this.checkEditAddCompareDetails.Properties.Caption = resources.GetString("checkEditAddCompareDetails.Properties.Caption");
            this.checkEditAddCompareDetails.CheckedChanged += new System.EventHandler(this.checkEditAddCompareDetails_CheckedChanged);
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // panelLowerControls
            // 
            resources.ApplyResources(this.panelLowerControls, "panelLowerControls");
            this.panelLowerControls.Controls.Add(this.labelControl1);
            this.panelLowerControls.Controls.Add(this.simpleButton2);
            this.panelLowerControls.Controls.Add(this.cbeEncoding);
            this.panelLowerControls.Controls.Add(this.tedScriptPath);
            this.panelLowerControls.Controls.Add(this.cheSaveScript);
            this.panelLowerControls.Name = "panelLowerControls";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // simpleButton2
            // 
            resources.ApplyResources(this.simpleButton2, "simpleButton2");
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // cbeEncoding
            // 
            resources.ApplyResources(this.cbeEncoding, "cbeEncoding");
            this.cbeEncoding.Name = "cbeEncoding";
            this.cbeEncoding.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeEncoding.Properties.Buttons"))))});
            this.cbeEncoding.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // tedScriptPath
            // 
            resources.ApplyResources(this.tedScriptPath, "tedScriptPath");
            this.tedScriptPath.Name = "tedScriptPath";
            // 
            // cheSaveScript
            // 
            resources.ApplyResources(this.cheSaveScript, "cheSaveScript");
            this.cheSaveScript.Name = "cheSaveScript";
            this.cheSaveScript.Properties.Caption = resources.GetString("cheSaveScript.Properties.Caption");
            // 
            // tedReportPath
            // 
            resources.ApplyResources(this.tedReportPath, "tedReportPath");
            this.tedReportPath.Name = "tedReportPath";
            // 
            // cheGenerateReport
            // 
            resources.ApplyResources(this.cheGenerateReport, "cheGenerateReport");
            this.cheGenerateReport.Name = "cheGenerateReport";
            this.cheGenerateReport.Properties.Caption = resources.GetString("cheGenerateReport.Properties.Caption");
            this.cheGenerateReport.CheckedChanged += new System.EventHandler(this.checkEdit3_CheckedChanged);
            // 
            // cheOpenScriptInEditor
            // 
            resources.ApplyResources(this.cheOpenScriptInEditor, "cheOpenScriptInEditor");
            this.cheOpenScriptInEditor.Name = "cheOpenScriptInEditor";
            this.cheOpenScriptInEditor.Properties.Caption = resources.GetString("cheOpenScriptInEditor.Properties.Caption");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Name = "label2";
            // 
            // cheMigrateObjectsNow
            // 
            resources.ApplyResources(this.cheMigrateObjectsNow, "cheMigrateObjectsNow");
            this.cheMigrateObjectsNow.Name = "cheMigrateObjectsNow";
            this.cheMigrateObjectsNow.Properties.Caption = resources.GetString("cheMigrateObjectsNow.Properties.Caption");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cheStopOnConflicts);
            this.panel2.Controls.Add(this.cheIgnoreConflicts);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label6);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // cheStopOnConflicts
            // 
            resources.ApplyResources(this.cheStopOnConflicts, "cheStopOnConflicts");
            this.cheStopOnConflicts.Name = "cheStopOnConflicts";
            this.cheStopOnConflicts.Properties.Caption = resources.GetString("cheStopOnConflicts.Properties.Caption");
            this.cheStopOnConflicts.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.cheStopOnConflicts.Properties.RadioGroupIndex = 1;
            this.cheStopOnConflicts.TabStop = false;
            // 
            // cheIgnoreConflicts
            // 
            resources.ApplyResources(this.cheIgnoreConflicts, "cheIgnoreConflicts");
            this.cheIgnoreConflicts.Name = "cheIgnoreConflicts";
            this.cheIgnoreConflicts.Properties.Caption = resources.GetString("cheIgnoreConflicts.Properties.Caption");
            this.cheIgnoreConflicts.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.cheIgnoreConflicts.Properties.RadioGroupIndex = 1;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(460, 300);
            this.Name = "MigrationExecutionOptionsCtrl";
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelCompareDetailsControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditIgnoreEqualObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAddCompareDetails.Properties)).EndInit();
            this.panelLowerControls.ResumeLayout(false);
            this.panelLowerControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeEncoding.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tedScriptPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheSaveScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tedReportPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheGenerateReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheOpenScriptInEditor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheMigrateObjectsNow.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheStopOnConflicts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheIgnoreConflicts.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraEditors.CheckEdit cheSaveScript;
        private DevExpress.XtraEditors.CheckEdit cheGenerateReport;
        private DevExpress.XtraEditors.CheckEdit cheOpenScriptInEditor;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.CheckEdit cheMigrateObjectsNow;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.TextEdit tedReportPath;
        private DevExpress.XtraEditors.TextEdit tedScriptPath;
        private DevExpress.XtraEditors.CheckEdit cheStopOnConflicts;
        private DevExpress.XtraEditors.CheckEdit cheIgnoreConflicts;
        private DevExpress.XtraEditors.ComboBoxEdit cbeEncoding;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit checkEditAddCompareDetails;
        private DevExpress.XtraEditors.CheckEdit checkEditIgnoreEqualObjects;
        private System.Windows.Forms.Panel panelCompareDetailsControls;
        private System.Windows.Forms.Panel panelLowerControls;
    }
}

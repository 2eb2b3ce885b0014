using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
    partial class DataVisualizationEntryControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.beDataVisualizationDoc = new DevExpress.XtraEditors.ButtonEdit();
            this.tlblDataVisualizationDoc = new Quest.Toad.Controls.ToadLabel();
            this.beOutputFile = new DevExpress.XtraEditors.ButtonEdit();
            this.chkOverwrite = new DevExpress.XtraEditors.CheckEdit();
            this.tlblOutputFileSuffix = new Quest.Toad.Controls.ToadLabel();
            this.tlblOutputFile = new Quest.Toad.Controls.ToadLabel();
            this.cmbsSuffix = new Quest.Toad.Workflow.Activities.ComboBoxSuffix();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beDataVisualizationDoc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beOutputFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOverwrite.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // beDataVisualizationDoc
            // 
            this.beDataVisualizationDoc.AllowDrop = true;
            this.beDataVisualizationDoc.EditValue = "";
            this.beDataVisualizationDoc.Location = new System.Drawing.Point(161, 15);
            this.beDataVisualizationDoc.Name = "beDataVisualizationDoc";
            this.beDataVisualizationDoc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new DevExpress.Utils.SerializableAppearanceObject(), "Browse to select Data Visualization document (*.tdv)", null, null, true)});
            this.beDataVisualizationDoc.Properties.EditValueChangedDelay = 1000;
            this.beDataVisualizationDoc.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.beDataVisualizationDoc.Size = new System.Drawing.Size(384, 20);
            this.beDataVisualizationDoc.TabIndex = 1;
            this.beDataVisualizationDoc.ToolTipController = this.toolTipController;
            this.beDataVisualizationDoc.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beDataVisualizationDoc_ButtonClick);
            this.beDataVisualizationDoc.EditValueChanged += new System.EventHandler(this.beDataVisualizationDoc_EditValueChanged);
            // 
            // tlblDataVisualizationDoc
            // 
            this.tlblDataVisualizationDoc.AutoSize = true;
            this.tlblDataVisualizationDoc.BackColor = System.Drawing.Color.Transparent;
            this.tlblDataVisualizationDoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tlblDataVisualizationDoc.Location = new System.Drawing.Point(14, 18);
            this.tlblDataVisualizationDoc.Name = "tlblDataVisualizationDoc";
            this.tlblDataVisualizationDoc.Size = new System.Drawing.Size(144, 13);
            this.tlblDataVisualizationDoc.TabIndex = 21;
            this.tlblDataVisualizationDoc.Text = "Data Visualization document:";
            this.tlblDataVisualizationDoc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // beOutputFile
            // 
            this.beOutputFile.EditValue = "";
            this.beOutputFile.Location = new System.Drawing.Point(161, 41);
            this.beOutputFile.Name = "beOutputFile";
            this.beOutputFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new DevExpress.Utils.SerializableAppearanceObject(), "Browse to select output file type and path", null, null, true)});
            this.beOutputFile.Properties.EditValueChangedDelay = 1000;
            this.beOutputFile.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.beOutputFile.Size = new System.Drawing.Size(384, 20);
            this.beOutputFile.TabIndex = 2;
            this.beOutputFile.ToolTipController = this.toolTipController;
            this.beOutputFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beOutputFile_ButtonClick);
            this.beOutputFile.EditValueChanged += new System.EventHandler(this.beOutputFile_EditValueChanged);
            // 
            // chkOverwrite
            // 
            this.chkOverwrite.Location = new System.Drawing.Point(422, 70);
            this.chkOverwrite.Name = "chkOverwrite";
            this.chkOverwrite.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkOverwrite.Properties.Appearance.Options.UseBackColor = true;
            this.chkOverwrite.Properties.AutoWidth = true;
            this.chkOverwrite.Properties.Caption = "Overwrite output file";
            this.chkOverwrite.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkOverwrite.Size = new System.Drawing.Size(123, 19);
            this.chkOverwrite.TabIndex = 4;
            this.chkOverwrite.CheckedChanged += new System.EventHandler(this.chkOverwrite_CheckedChanged);
            // 
            // tlblOutputFileSuffix
            // 
            this.tlblOutputFileSuffix.AutoSize = true;
            this.tlblOutputFileSuffix.BackColor = System.Drawing.Color.Transparent;
            this.tlblOutputFileSuffix.Location = new System.Drawing.Point(14, 73);
            this.tlblOutputFileSuffix.Name = "tlblOutputFileSuffix";
            this.tlblOutputFileSuffix.Size = new System.Drawing.Size(92, 13);
            this.tlblOutputFileSuffix.TabIndex = 29;
            this.tlblOutputFileSuffix.Text = "Output file suffix:";
            this.tlblOutputFileSuffix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlblOutputFile
            // 
            this.tlblOutputFile.AutoSize = true;
            this.tlblOutputFile.BackColor = System.Drawing.Color.Transparent;
            this.tlblOutputFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tlblOutputFile.Location = new System.Drawing.Point(14, 44);
            this.tlblOutputFile.Name = "tlblOutputFile";
            this.tlblOutputFile.Size = new System.Drawing.Size(58, 13);
            this.tlblOutputFile.TabIndex = 28;
            this.tlblOutputFile.Text = "Output file:";
            this.tlblOutputFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbsSuffix
            // 
            this.cmbsSuffix.AutoSize = true;
            this.cmbsSuffix.Location = new System.Drawing.Point(161, 67);
            this.cmbsSuffix.Name = "cmbsSuffix";
            this.cmbsSuffix.Size = new System.Drawing.Size(227, 25);
            this.cmbsSuffix.TabIndex = 3;
            this.cmbsSuffix.SuffixChanged += new System.EventHandler(this.cmbsSuffix_SuffixChanged);
            // 
            // DataVisualizationEntryControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.cmbsSuffix);
            this.Controls.Add(this.beOutputFile);
            this.Controls.Add(this.chkOverwrite);
            this.Controls.Add(this.tlblOutputFileSuffix);
            this.Controls.Add(this.tlblOutputFile);
            this.Controls.Add(this.beDataVisualizationDoc);
            this.Controls.Add(this.tlblDataVisualizationDoc);
            this.Name = "DataVisualizationEntryControl";
            this.Size = new System.Drawing.Size(582, 98);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beDataVisualizationDoc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beOutputFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOverwrite.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private DevExpress.XtraEditors.ButtonEdit beDataVisualizationDoc;
        private Quest.Toad.Controls.ToadLabel tlblDataVisualizationDoc;
        private DevExpress.XtraEditors.ButtonEdit beOutputFile;
        private DevExpress.XtraEditors.CheckEdit chkOverwrite;
        private Quest.Toad.Controls.ToadLabel tlblOutputFileSuffix;
        private Quest.Toad.Controls.ToadLabel tlblOutputFile;
        private ComboBoxSuffix cmbsSuffix;
    }
}

namespace Quest.Toad.TextCsv
{
    partial class TextCsvConnectionControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextCsvConnectionControl));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.ceColNameHeader = new DevExpress.XtraEditors.CheckEdit();
            this.cmbDataSources = new DevExpress.XtraEditors.ComboBoxEdit();
            this.rgDelimiter = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.teCustomDelimiter = new DevExpress.XtraEditors.TextEdit();
            this.lblFileName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ceColNameHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDataSources.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgDelimiter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teCustomDelimiter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ceColNameHeader
            // 
            this.helpTopicProvider.SetHelpFile(this.ceColNameHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.ceColNameHeader, "");
            resources.ApplyResources(this.ceColNameHeader, "ceColNameHeader");
            this.ceColNameHeader.Name = "ceColNameHeader";
            this.ceColNameHeader.Properties.Caption = resources.GetString("ceColNameHeader.Properties.Caption");
            // 
            // cmbDataSources
            // 
            resources.ApplyResources(this.cmbDataSources, "cmbDataSources");
            this.helpTopicProvider.SetHelpFile(this.cmbDataSources, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbDataSources, "");
            this.cmbDataSources.Name = "cmbDataSources";
            this.cmbDataSources.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbDataSources.Properties.Buttons"))), resources.GetString("cmbDataSources.Properties.Buttons1"), ((int)(resources.GetObject("cmbDataSources.Properties.Buttons2"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons3"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons4"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbDataSources.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("cmbDataSources.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("cmbDataSources.Properties.Buttons8"), resources.GetObject("cmbDataSources.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbDataSources.Properties.Buttons10"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons11"))))});
            this.cmbDataSources.Properties.Sorted = true;
            this.cmbDataSources.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbDataSources_ButtonClick);
            this.cmbDataSources.ToolTipController = this.toolTip;
            // 
            // rgDelimiter
            // 
            resources.ApplyResources(this.rgDelimiter, "rgDelimiter");
            this.helpTopicProvider.SetHelpFile(this.rgDelimiter, "");
            this.helpTopicProvider.SetHelpTopic(this.rgDelimiter, "");
            this.rgDelimiter.Name = "rgDelimiter";
            this.rgDelimiter.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("rgDelimiter.Properties.Appearance.BackColor")));
            this.rgDelimiter.Properties.Appearance.Options.UseBackColor = true;
            this.rgDelimiter.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgDelimiter.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgDelimiter.Properties.Items"), resources.GetString("rgDelimiter.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgDelimiter.Properties.Items2"), resources.GetString("rgDelimiter.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgDelimiter.Properties.Items4"), resources.GetString("rgDelimiter.Properties.Items5"))});
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.teCustomDelimiter);
            this.groupControl1.Controls.Add(this.rgDelimiter);
            this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
            this.groupControl1.Name = "groupControl1";
            // 
            // teCustomDelimiter
            // 
            this.helpTopicProvider.SetHelpFile(this.teCustomDelimiter, "");
            this.helpTopicProvider.SetHelpTopic(this.teCustomDelimiter, "");
            resources.ApplyResources(this.teCustomDelimiter, "teCustomDelimiter");
            this.teCustomDelimiter.Name = "teCustomDelimiter";
            this.teCustomDelimiter.Properties.Mask.EditMask = resources.GetString("teCustomDelimiter.Properties.Mask.EditMask");
            this.teCustomDelimiter.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("teCustomDelimiter.Properties.Mask.MaskType")));
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.helpTopicProvider.SetHelpFile(this.lblFileName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblFileName, "");
            this.lblFileName.Name = "lblFileName";
            // 
            // TextCsvConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ceColNameHeader);
            this.Controls.Add(this.cmbDataSources);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.lblFileName);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TextCsvConnectionControl";
            ((System.ComponentModel.ISupportInitialize)(this.ceColNameHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDataSources.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgDelimiter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.teCustomDelimiter.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit ceColNameHeader;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDataSources;
        private DevExpress.XtraEditors.RadioGroup rgDelimiter;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.TextEdit teCustomDelimiter;
        private System.Windows.Forms.Label lblFileName;
    }
}

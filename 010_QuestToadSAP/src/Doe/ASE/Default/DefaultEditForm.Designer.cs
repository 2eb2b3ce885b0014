namespace Quest.Toad.SAP.Doe.ASE.Default
{
    partial class DefaultEditForm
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.defaultEditControl = new Quest.Toad.Editor.EditorControl();
            this.queryLabel = new Quest.Toad.Controls.ToadLabel();
            this.ownerCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.dbCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.defaultEditControl);
            this.doeGeneral.Controls.Add(this.queryLabel);
            this.doeGeneral.Controls.Add(this.ownerCombo);
            this.doeGeneral.Controls.Add(this.dbCombo);
            this.doeGeneral.Controls.Add(this.labelControl3);
            this.doeGeneral.Controls.Add(this.labelControl2);
            this.doeGeneral.Controls.Add(this.teName);
            this.doeGeneral.Controls.Add(this.labelControl1);
            this.doeGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // defaultEditControl
            // 
            this.defaultEditControl.AllowDrop = true;
            resources.ApplyResources(this.defaultEditControl, "defaultEditControl");
            this.defaultEditControl.AutoList = true;
            this.defaultEditControl.EditorForm = null;
            this.defaultEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.defaultEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.defaultEditControl, "");
            this.defaultEditControl.HighlightDateRangeLabels = false;
            this.defaultEditControl.HighPerformanceMode = false;
            this.defaultEditControl.Name = "defaultEditControl";
            this.defaultEditControl.ReadOnly = false;
            // 
            // queryLabel
            // 
            resources.ApplyResources(this.queryLabel, "queryLabel");
            this.globalImageListManager.SetGlobalImages(this.queryLabel, null);
            this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
            this.queryLabel.Name = "queryLabel";
            // 
            // ownerCombo
            // 
            resources.ApplyResources(this.ownerCombo, "ownerCombo");
            this.helpTopicProvider.SetHelpFile(this.ownerCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.ownerCombo, "");
            this.ownerCombo.Name = "ownerCombo";
            this.ownerCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ownerCombo.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ownerCombo.Trl = null;
            // 
            // dbCombo
            // 
            resources.ApplyResources(this.dbCombo, "dbCombo");
            this.helpTopicProvider.SetHelpFile(this.dbCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.dbCombo, "");
            this.dbCombo.Name = "dbCombo";
            this.dbCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dbCombo.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbCombo.Trl = null;
            this.dbCombo.SelectedIndexChanged += new System.EventHandler(this.dbCombo_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // teName
            // 
            resources.ApplyResources(this.teName, "teName");
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Name = "teName";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // DefaultEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "DefaultEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
        private Quest.Toad.Editor.EditorControl defaultEditControl;
        private Quest.Toad.Controls.ToadLabel queryLabel;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox ownerCombo;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox dbCombo;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit teName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
    }
}

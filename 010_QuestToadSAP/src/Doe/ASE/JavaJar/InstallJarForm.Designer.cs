using Quest.Toad.Doe.Base;
namespace Quest.Toad.SAP.Doe.ASE.JavaJar
{
    partial class InstallJarForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallJarForm));
            this.doeGeneral = new DoePageControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.dbCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.tePath = new DevExpress.XtraEditors.TextEdit();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.labelControl3);
            this.doeGeneral.Controls.Add(this.teName);
            this.doeGeneral.Controls.Add(this.labelControl1);
            this.doeGeneral.Controls.Add(this.dbCombo);
            this.doeGeneral.Controls.Add(this.labelControl2);
            this.doeGeneral.Controls.Add(this.tePath);
            this.doeGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // dbCombo
            // 
            resources.ApplyResources(this.dbCombo, "dbCombo");
            this.helpTopicProvider.SetHelpFile(this.dbCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.dbCombo, "");
            this.dbCombo.Name = "dbCombo";
            this.dbCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dbCombo.Properties.Buttons"))))});
            this.dbCombo.Trl = null;
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // tePath
            // 
            resources.ApplyResources(this.tePath, "tePath");
            this.helpTopicProvider.SetHelpFile(this.tePath, "");
            this.helpTopicProvider.SetHelpTopic(this.tePath, "");
            this.tePath.Name = "tePath";
            // 
            // teName
            // 
            resources.ApplyResources(this.teName, "teName");
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Name = "teName";
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // InstallJarForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "InstallJarForm";
            this.Pages.AddRange(new DoePageControl[] {
            this.doeGeneral});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        private DoePageControl doeGeneral;
        private DevExpress.XtraEditors.TextEdit tePath;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox dbCombo;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit teName;
    }
}

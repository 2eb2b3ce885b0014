using System.Windows.Forms;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.User
{
    partial class UserEditForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEditForm));
            this.doeGeneral = new DoePageControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.cbGroup = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.dbCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.ceGuest = new DevExpress.XtraEditors.CheckEdit();
            this.loginCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGuest.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.labelControl5);
            this.doeGeneral.Controls.Add(this.cbGroup);
            this.doeGeneral.Controls.Add(this.dbCombo);
            this.doeGeneral.Controls.Add(this.labelControl4);
            this.doeGeneral.Controls.Add(this.ceGuest);
            this.doeGeneral.Controls.Add(this.loginCombo);
            this.doeGeneral.Controls.Add(this.teName);
            this.doeGeneral.Controls.Add(this.labelControl2);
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
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // cbGroup
            // 
            resources.ApplyResources(this.cbGroup, "cbGroup");
            this.helpTopicProvider.SetHelpFile(this.cbGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.cbGroup, "");
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbGroup.Properties.Buttons"))))});
            this.cbGroup.Trl = null;
            this.cbGroup.TrlWithOwner = null;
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
            this.dbCombo.TrlWithOwner = null;
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // ceGuest
            // 
            this.helpTopicProvider.SetHelpFile(this.ceGuest, "");
            this.helpTopicProvider.SetHelpTopic(this.ceGuest, "");
            resources.ApplyResources(this.ceGuest, "ceGuest");
            this.ceGuest.Name = "ceGuest";
            this.ceGuest.Properties.Caption = resources.GetString("ceGuest.Properties.Caption");
            this.ceGuest.CheckedChanged += new System.EventHandler(this.ceGuest_CheckedChanged);
            // 
            // loginCombo
            // 
            resources.ApplyResources(this.loginCombo, "loginCombo");
            this.helpTopicProvider.SetHelpFile(this.loginCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.loginCombo, "");
            this.loginCombo.Name = "loginCombo";
            this.loginCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("loginCombo.Properties.Buttons"))))});
            this.loginCombo.Trl = null;
            this.loginCombo.TrlWithOwner = null;
            this.loginCombo.SelectedIndexChanged += new System.EventHandler(this.loginCombo_SelectedIndexChanged);
            // 
            // teName
            // 
            resources.ApplyResources(this.teName, "teName");
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Name = "teName";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "UserEditForm";
            this.Pages.AddRange(new DoePageControl[] {
            this.doeGeneral
            });
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGuest.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DoePageControl doeGeneral;
        private DevExpress.XtraEditors.TextEdit teName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox loginCombo;
        private DevExpress.XtraEditors.CheckEdit ceGuest;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox dbCombo;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox cbGroup;
    }
}

using System.ComponentModel;
using DevExpress.XtraEditors.Mask;
using Quest.Toad.Controls;
using Quest.Toad.Gui;
using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.SA.Domain
{
    partial class DomainEditForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DomainEditForm));
            this.doePageControlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.seSize = new Quest.Toad.Controls.ToadSpinEdit();
            this.lSize = new DevExpress.XtraEditors.LabelControl();
            this.sePrecision = new Quest.Toad.Controls.ToadSpinEdit();
            this.seScale = new Quest.Toad.Controls.ToadSpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.typeCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.lPrecision = new DevExpress.XtraEditors.LabelControl();
            this.rgNullable = new DevExpress.XtraEditors.RadioGroup();
            this.lScale = new DevExpress.XtraEditors.LabelControl();
            this.ceUseDefault = new DevExpress.XtraEditors.CheckEdit();
            this.ceSysDefined = new DevExpress.XtraEditors.CheckEdit();
            this.ceUserDefined = new DevExpress.XtraEditors.CheckEdit();
            this.teUserDefault = new DevExpress.XtraEditors.TextEdit();
            this.ceLiteral = new DevExpress.XtraEditors.CheckEdit();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.doePageControlDefault = new Quest.Toad.Doe.Base.DoePageControl();
            this.cbeSystemDefault = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.doePageControlCheck = new Quest.Toad.Doe.Base.DoePageControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.editorControlCheck = new Quest.Toad.Editor.EditorControl();
            this.doePageControlGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.seSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sePrecision.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgNullable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUseDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSysDefined.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUserDefined.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teUserDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLiteral.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            this.doePageControlDefault.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSystemDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            this.doePageControlCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControlGeneral
            // 
            this.doePageControlGeneral.Controls.Add(this.seSize);
            this.doePageControlGeneral.Controls.Add(this.lSize);
            this.doePageControlGeneral.Controls.Add(this.sePrecision);
            this.doePageControlGeneral.Controls.Add(this.seScale);
            this.doePageControlGeneral.Controls.Add(this.labelControl4);
            this.doePageControlGeneral.Controls.Add(this.labelControl1);
            this.doePageControlGeneral.Controls.Add(this.teName);
            this.doePageControlGeneral.Controls.Add(this.labelControl2);
            this.doePageControlGeneral.Controls.Add(this.labelControl5);
            this.doePageControlGeneral.Controls.Add(this.typeCombo);
            this.doePageControlGeneral.Controls.Add(this.lPrecision);
            this.doePageControlGeneral.Controls.Add(this.rgNullable);
            this.doePageControlGeneral.Controls.Add(this.lScale);
            this.doePageControlGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlGeneral, "");
            this.doePageControlGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlGeneral, "doePageControlGeneral");
            this.doePageControlGeneral.Name = "doePageControlGeneral";
            this.doePageControlGeneral.ShowLabel = false;
            this.doePageControlGeneral.ShowPage = true;
            // 
            // seSize
            // 
            resources.ApplyResources(this.seSize, "seSize");
            this.helpTopicProvider.SetHelpFile(this.seSize, "");
            this.helpTopicProvider.SetHelpTopic(this.seSize, "");
            this.seSize.Name = "seSize";
            this.seSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seSize.Properties.IsFloatValue = false;
            this.seSize.Properties.Mask.EditMask = resources.GetString("seSize.Properties.Mask.EditMask");
            this.seSize.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seSize.Properties.Mask.MaskType")));
            // 
            // lSize
            // 
            this.helpTopicProvider.SetHelpFile(this.lSize, "");
            this.helpTopicProvider.SetHelpTopic(this.lSize, "");
            resources.ApplyResources(this.lSize, "lSize");
            this.lSize.Name = "lSize";
            // 
            // sePrecision
            // 
            resources.ApplyResources(this.sePrecision, "sePrecision");
            this.helpTopicProvider.SetHelpFile(this.sePrecision, "");
            this.helpTopicProvider.SetHelpTopic(this.sePrecision, "");
            this.sePrecision.Name = "sePrecision";
            this.sePrecision.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePrecision.Properties.IsFloatValue = false;
            this.sePrecision.Properties.Mask.EditMask = resources.GetString("sePrecision.Properties.Mask.EditMask");
            this.sePrecision.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("sePrecision.Properties.Mask.MaskType")));
            // 
            // seScale
            // 
            resources.ApplyResources(this.seScale, "seScale");
            this.helpTopicProvider.SetHelpFile(this.seScale, "");
            this.helpTopicProvider.SetHelpTopic(this.seScale, "");
            this.seScale.Name = "seScale";
            this.seScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seScale.Properties.IsFloatValue = false;
            this.seScale.Properties.Mask.EditMask = resources.GetString("seScale.Properties.Mask.EditMask");
            this.seScale.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seScale.Properties.Mask.MaskType")));
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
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
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // typeCombo
            // 
            resources.ApplyResources(this.typeCombo, "typeCombo");
            this.helpTopicProvider.SetHelpFile(this.typeCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.typeCombo, "");
            this.typeCombo.Name = "typeCombo";
            this.typeCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("typeCombo.Properties.Buttons"))))});
            this.typeCombo.Trl = null;
            this.typeCombo.SelectedIndexChanged += new System.EventHandler(this.typeCombo_SelectedIndexChanged);
            // 
            // lPrecision
            // 
            this.helpTopicProvider.SetHelpFile(this.lPrecision, "");
            this.helpTopicProvider.SetHelpTopic(this.lPrecision, "");
            resources.ApplyResources(this.lPrecision, "lPrecision");
            this.lPrecision.Name = "lPrecision";
            // 
            // rgNullable
            // 
            resources.ApplyResources(this.rgNullable, "rgNullable");
            this.helpTopicProvider.SetHelpFile(this.rgNullable, "");
            this.helpTopicProvider.SetHelpTopic(this.rgNullable, "");
            this.rgNullable.Name = "rgNullable";
            this.rgNullable.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgNullable.Properties.Items"), resources.GetString("rgNullable.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgNullable.Properties.Items2"), resources.GetString("rgNullable.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgNullable.Properties.Items4"), resources.GetString("rgNullable.Properties.Items5"))});
            // 
            // lScale
            // 
            this.helpTopicProvider.SetHelpFile(this.lScale, "");
            this.helpTopicProvider.SetHelpTopic(this.lScale, "");
            resources.ApplyResources(this.lScale, "lScale");
            this.lScale.Name = "lScale";
            // 
            // ceUseDefault
            // 
            this.helpTopicProvider.SetHelpFile(this.ceUseDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.ceUseDefault, "");
            resources.ApplyResources(this.ceUseDefault, "ceUseDefault");
            this.ceUseDefault.Name = "ceUseDefault";
            this.ceUseDefault.Properties.Caption = resources.GetString("ceUseDefault.Properties.Caption");
            this.ceUseDefault.CheckedChanged += new System.EventHandler(this.ceUseDefault_CheckedChanged);
            // 
            // ceSysDefined
            // 
            resources.ApplyResources(this.ceSysDefined, "ceSysDefined");
            this.helpTopicProvider.SetHelpFile(this.ceSysDefined, "");
            this.helpTopicProvider.SetHelpTopic(this.ceSysDefined, "");
            this.ceSysDefined.Name = "ceSysDefined";
            this.ceSysDefined.Properties.Caption = resources.GetString("ceSysDefined.Properties.Caption");
            this.ceSysDefined.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((((((DevExpress.XtraEditors.Controls.CheckStyles.UserDefined1 | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined4) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined5) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined6) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined7) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined8)));
            this.ceSysDefined.Properties.RadioGroupIndex = 1;
            this.ceSysDefined.TabStop = false;
            this.ceSysDefined.CheckedChanged += new System.EventHandler(this.ceSysDefined_CheckedChanged);
            // 
            // ceUserDefined
            // 
            resources.ApplyResources(this.ceUserDefined, "ceUserDefined");
            this.helpTopicProvider.SetHelpFile(this.ceUserDefined, "");
            this.helpTopicProvider.SetHelpTopic(this.ceUserDefined, "");
            this.ceUserDefined.Name = "ceUserDefined";
            this.ceUserDefined.Properties.Caption = resources.GetString("ceUserDefined.Properties.Caption");
            this.ceUserDefined.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((((((DevExpress.XtraEditors.Controls.CheckStyles.UserDefined1 | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined4) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined5) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined6) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined7) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserDefined8)));
            this.ceUserDefined.Properties.RadioGroupIndex = 1;
            this.ceUserDefined.TabStop = false;
            this.ceUserDefined.CheckedChanged += new System.EventHandler(this.ceUserDefined_CheckedChanged);
            // 
            // teUserDefault
            // 
            resources.ApplyResources(this.teUserDefault, "teUserDefault");
            this.helpTopicProvider.SetHelpFile(this.teUserDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.teUserDefault, "");
            this.teUserDefault.Name = "teUserDefault";
            // 
            // ceLiteral
            // 
            resources.ApplyResources(this.ceLiteral, "ceLiteral");
            this.helpTopicProvider.SetHelpFile(this.ceLiteral, "");
            this.helpTopicProvider.SetHelpTopic(this.ceLiteral, "");
            this.ceLiteral.Name = "ceLiteral";
            this.ceLiteral.Properties.Caption = resources.GetString("ceLiteral.Properties.Caption");
            // 
            // textEdit2
            // 
            resources.ApplyResources(this.textEdit2, "textEdit2");
            this.helpTopicProvider.SetHelpFile(this.textEdit2, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit2, "");
            this.textEdit2.Name = "textEdit2";
            // 
            // doePageControlDefault
            // 
            this.doePageControlDefault.Controls.Add(this.cbeSystemDefault);
            this.doePageControlDefault.Controls.Add(this.labelControl6);
            this.doePageControlDefault.Controls.Add(this.textEdit1);
            this.doePageControlDefault.Controls.Add(this.ceUseDefault);
            this.doePageControlDefault.Controls.Add(this.ceSysDefined);
            this.doePageControlDefault.Controls.Add(this.ceUserDefined);
            this.doePageControlDefault.Controls.Add(this.teUserDefault);
            this.doePageControlDefault.Controls.Add(this.ceLiteral);
            this.doePageControlDefault.Controls.Add(this.textEdit2);
            this.doePageControlDefault.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlDefault, "");
            this.doePageControlDefault.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlDefault, "doePageControlDefault");
            this.doePageControlDefault.Name = "doePageControlDefault";
            this.doePageControlDefault.ShowLabel = false;
            this.doePageControlDefault.ShowPage = true;
            // 
            // cbeSystemDefault
            // 
            resources.ApplyResources(this.cbeSystemDefault, "cbeSystemDefault");
            this.helpTopicProvider.SetHelpFile(this.cbeSystemDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeSystemDefault, "");
            this.cbeSystemDefault.Name = "cbeSystemDefault";
            this.cbeSystemDefault.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeSystemDefault.Properties.Buttons"))))});
            this.cbeSystemDefault.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
            this.labelControl6.Name = "labelControl6";
            // 
            // textEdit1
            // 
            resources.ApplyResources(this.textEdit1, "textEdit1");
            this.helpTopicProvider.SetHelpFile(this.textEdit1, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit1, "");
            this.textEdit1.Name = "textEdit1";
            // 
            // doePageControlCheck
            // 
            this.doePageControlCheck.Controls.Add(this.labelControl3);
            this.doePageControlCheck.Controls.Add(this.editorControlCheck);
            this.doePageControlCheck.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlCheck, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlCheck, "");
            this.doePageControlCheck.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlCheck, "doePageControlCheck");
            this.doePageControlCheck.Name = "doePageControlCheck";
            this.doePageControlCheck.ShowLabel = false;
            this.doePageControlCheck.ShowPage = true;
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // editorControlCheck
            // 
            this.editorControlCheck.AllowDrop = true;
            this.editorControlCheck.AutoList = true;
            this.editorControlCheck.EditorForm = null;
            this.editorControlCheck.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editorControlCheck, "");
            this.helpTopicProvider.SetHelpTopic(this.editorControlCheck, "");
            this.editorControlCheck.HighlightDateRangeLabels = false;
            this.editorControlCheck.HighPerformanceMode = false;
            resources.ApplyResources(this.editorControlCheck, "editorControlCheck");
            this.editorControlCheck.Name = "editorControlCheck";
            this.editorControlCheck.ReadOnly = false;
            // 
            // DomainEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageControlCheck);
            this.Controls.Add(this.doePageControlDefault);
            this.Controls.Add(this.doePageControlGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "DomainEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlGeneral,
            this.doePageControlDefault,
            this.doePageControlCheck});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doePageControlGeneral, 0);
            this.Controls.SetChildIndex(this.doePageControlDefault, 0);
            this.Controls.SetChildIndex(this.doePageControlCheck, 0);
            this.doePageControlGeneral.ResumeLayout(false);
            this.doePageControlGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.seSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sePrecision.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgNullable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUseDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSysDefined.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUserDefined.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teUserDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLiteral.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            this.doePageControlDefault.ResumeLayout(false);
            this.doePageControlDefault.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSystemDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            this.doePageControlCheck.ResumeLayout(false);
            this.doePageControlCheck.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Quest.Toad.Doe.Base.DoePageControl doePageControlGeneral;
        private ToadSpinEdit seScale;
        private ToadSpinEdit sePrecision;
        private DevExpress.XtraEditors.LabelControl lScale;
        private DevExpress.XtraEditors.LabelControl lPrecision;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.RadioGroup rgNullable;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private TrlListComboBox typeCombo;
        private DevExpress.XtraEditors.TextEdit teName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit ceUseDefault;
        private DevExpress.XtraEditors.CheckEdit ceSysDefined;
        private DevExpress.XtraEditors.CheckEdit ceUserDefined;
        private DevExpress.XtraEditors.TextEdit teUserDefault;
        private DevExpress.XtraEditors.CheckEdit ceLiteral;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private Quest.Toad.Doe.Base.DoePageControl doePageControlDefault;
        private Quest.Toad.Doe.Base.DoePageControl doePageControlCheck;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private Quest.Toad.Editor.EditorControl editorControlCheck;
        private DevExpress.XtraEditors.LabelControl lSize;
        private ToadSpinEdit seSize;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.ComboBoxEdit cbeSystemDefault;
    }
}

namespace Quest.Toad.SAP.Doe.ASE.Database
{
    partial class DatabaseRestoreForm
    {
        private System.ComponentModel.IContainer components = null;
        private Quest.Toad.Doe.Base.DoePageControl doeRestore;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox trlListCombo;
        private DevExpress.XtraEditors.CheckEdit ceRemote;
        private DevExpress.XtraEditors.TextEdit tePath;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox databaseListCombo;
        private DevExpress.XtraEditors.CheckEdit ceOnline;
        private DevExpress.XtraEditors.SimpleButton simpleButtonPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraEditors.CheckEdit ceVerify;
        private DevExpress.XtraEditors.CheckEdit ceOnlyVerify;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent( )
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseRestoreForm));
            this.doeRestore = new Quest.Toad.Doe.Base.DoePageControl();
            this.ceOnlyVerify = new DevExpress.XtraEditors.CheckEdit();
            this.ceVerify = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButtonPath = new DevExpress.XtraEditors.SimpleButton();
            this.ceOnline = new DevExpress.XtraEditors.CheckEdit();
            this.databaseListCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.trlListCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.ceRemote = new DevExpress.XtraEditors.CheckEdit();
            this.tePath = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.doeRestore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceOnlyVerify.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceVerify.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOnline.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseListCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlListCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRemote.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeRestore
            // 
            this.doeRestore.Controls.Add(this.ceOnlyVerify);
            this.doeRestore.Controls.Add(this.ceVerify);
            this.doeRestore.Controls.Add(this.simpleButtonPath);
            this.doeRestore.Controls.Add(this.ceOnline);
            this.doeRestore.Controls.Add(this.databaseListCombo);
            this.doeRestore.Controls.Add(this.labelControl2);
            this.doeRestore.Controls.Add(this.trlListCombo);
            this.doeRestore.Controls.Add(this.ceRemote);
            this.doeRestore.Controls.Add(this.tePath);
            this.doeRestore.Controls.Add(this.labelControl1);
            resources.ApplyResources(this.doeRestore, "doeRestore");
            this.helpTopicProvider.SetHelpFile(this.doeRestore, "");
            this.helpTopicProvider.SetHelpTopic(this.doeRestore, "");
            this.doeRestore.ImageIndex = 44;
            this.doeRestore.Name = "doeRestore";
            this.doeRestore.ShowLabel = false;
            this.doeRestore.ShowPage = true;
            // 
            // ceOnlyVerify
            // 
            resources.ApplyResources(this.ceOnlyVerify, "ceOnlyVerify");
            this.helpTopicProvider.SetHelpFile(this.ceOnlyVerify, "");
            this.helpTopicProvider.SetHelpTopic(this.ceOnlyVerify, "");
            this.ceOnlyVerify.Name = "ceOnlyVerify";
            this.ceOnlyVerify.Properties.Caption = resources.GetString("ceOnlyVerify.Properties.Caption");
            this.ceOnlyVerify.CheckedChanged += new System.EventHandler(this.ceOnlyVerify_CheckedChanged);
            // 
            // ceVerify
            // 
            resources.ApplyResources(this.ceVerify, "ceVerify");
            this.helpTopicProvider.SetHelpFile(this.ceVerify, "");
            this.helpTopicProvider.SetHelpTopic(this.ceVerify, "");
            this.ceVerify.Name = "ceVerify";
            this.ceVerify.Properties.Caption = resources.GetString("ceVerify.Properties.Caption");
            this.ceVerify.CheckedChanged += new System.EventHandler(this.ceVerify_CheckedChanged);
            // 
            // simpleButtonPath
            // 
            this.globalImageListManager.SetGlobalImages(this.simpleButtonPath, null);
            this.helpTopicProvider.SetHelpFile(this.simpleButtonPath, ""); 
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonPath, "");
            resources.ApplyResources(this.simpleButtonPath, "simpleButtonPath");
            this.simpleButtonPath.Name = "simpleButtonPath";
            this.simpleButtonPath.Click += new System.EventHandler(this.simpleButtonPath_Click);
            // 
            // ceOnline
            //
            this.helpTopicProvider.SetHelpFile(this.ceOnline, "");
            this.helpTopicProvider.SetHelpTopic(this.ceOnline, "");
            resources.ApplyResources(this.ceOnline, "ceOnline");
            this.ceOnline.Name = "ceOnline";
            this.ceOnline.Properties.Caption = resources.GetString("ceOnline.Properties.Caption");
            // 
            // databaseListCombo
            //
            this.helpTopicProvider.SetHelpFile(this.databaseListCombo, ""); 
            this.helpTopicProvider.SetHelpTopic(this.databaseListCombo, "");
            resources.ApplyResources(this.databaseListCombo, "databaseListCombo");
            this.databaseListCombo.Name = "databaseListCombo";
            this.databaseListCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("databaseListCombo.Properties.Buttons"))))});
            this.databaseListCombo.Trl = null;
            this.databaseListCombo.TrlWithOwner = null;
            this.databaseListCombo.TextChanged += new System.EventHandler(this.databaseListCombo_TextChanged);
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, ""); 
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // trlListCombo
            // 
            resources.ApplyResources( this.trlListCombo, "trlListCombo" );
            this.helpTopicProvider.SetHelpFile(this.trlListCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.trlListCombo, "");
            this.trlListCombo.Name = "trlListCombo";
            this.trlListCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trlListCombo.Properties.Buttons"))))});
            this.trlListCombo.Trl = null;
            this.trlListCombo.TrlWithOwner = null;
            // 
            // ceRemote
            // 
            this.helpTopicProvider.SetHelpFile(this.ceRemote, "");
            this.helpTopicProvider.SetHelpTopic(this.ceRemote, "");
            resources.ApplyResources(this.ceRemote, "ceRemote");
            this.ceRemote.Name = "ceRemote";
            this.ceRemote.Properties.Caption = resources.GetString("ceRemote.Properties.Caption");
            this.ceRemote.CheckedChanged += new System.EventHandler(this.ceRemote_CheckedChanged);
            // 
            // tePath
            //
            resources.ApplyResources(this.tePath, "tePath");
            this.helpTopicProvider.SetHelpFile(this.tePath, "");
            this.helpTopicProvider.SetHelpTopic(this.tePath, "");
            this.tePath.Name = "tePath";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // DatabaseRestoreForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeRestore);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, @"Database_Browser\Navigate_Object_Editors.htm");
            this.Name = "DatabaseRestoreForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeRestore});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeRestore, 0);
            this.doeRestore.ResumeLayout(false);
            this.doeRestore.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceOnlyVerify.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceVerify.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOnline.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseListCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlListCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRemote.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout( false );
        }

        #endregion
    }
}

namespace Quest.Toad.SAPHana.Doe.SAPHana.RemoteSource
{
    sealed partial class RemoteSourceEditForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteSourceEditForm));
            this.generalPage = new Quest.Toad.Doe.Base.DoePageControl();
            this.sourcePropertyGrid = new DevExpress.XtraVerticalGrid.VGridControl();
            this.adapterNameCmb = new DevExpress.XtraEditors.ComboBoxEdit();
            this.sourceNameTxt = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.sourceNameLbl = new DevExpress.XtraEditors.LabelControl();
            this.generalPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sourcePropertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adapterNameCmb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceNameTxt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // generalPage
            // 
            this.generalPage.Controls.Add(this.sourcePropertyGrid);
            this.generalPage.Controls.Add(this.adapterNameCmb);
            this.generalPage.Controls.Add(this.sourceNameTxt);
            this.generalPage.Controls.Add(this.labelControl2);
            this.generalPage.Controls.Add(this.sourceNameLbl);
            resources.ApplyResources(this.generalPage, "generalPage");
            this.helpTopicProvider.SetHelpFile(this.generalPage, "");
            this.helpTopicProvider.SetHelpTopic(this.generalPage, "");
            this.generalPage.ImageIndex = 44;
            this.generalPage.Name = "generalPage";
            this.generalPage.ShowLabel = false;
            this.generalPage.ShowPage = true;
            // 
            // sourcePropertyGrid
            // 
            resources.ApplyResources(this.sourcePropertyGrid, "sourcePropertyGrid");
            this.globalImageListManager.SetGlobalImages(this.sourcePropertyGrid, null);
            this.helpTopicProvider.SetHelpFile(this.sourcePropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.sourcePropertyGrid, "");
            this.sourcePropertyGrid.Name = "sourcePropertyGrid";
            // 
            // adapterNameCmb
            // 
            resources.ApplyResources(this.adapterNameCmb, "adapterNameCmb");
            this.helpTopicProvider.SetHelpFile(this.adapterNameCmb, "");
            this.helpTopicProvider.SetHelpTopic(this.adapterNameCmb, "");
            this.adapterNameCmb.Name = "adapterNameCmb";
            this.adapterNameCmb.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("adapterNameCmb.Properties.Buttons"))))});
            this.adapterNameCmb.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.adapterNameCmb.SelectedIndexChanged += new System.EventHandler(this.adapterNameCmb_SelectedIndexChanged);
            // 
            // sourceNameTxt
            // 
            resources.ApplyResources(this.sourceNameTxt, "sourceNameTxt");
            this.helpTopicProvider.SetHelpFile(this.sourceNameTxt, "");
            this.helpTopicProvider.SetHelpTopic(this.sourceNameTxt, "");
            this.sourceNameTxt.Name = "sourceNameTxt";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // sourceNameLbl
            // 
            this.helpTopicProvider.SetHelpFile(this.sourceNameLbl, "");
            this.helpTopicProvider.SetHelpTopic(this.sourceNameLbl, "");
            resources.ApplyResources(this.sourceNameLbl, "sourceNameLbl");
            this.sourceNameLbl.Name = "sourceNameLbl";
            // 
            // RemoteSourceEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.generalPage);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "RemoteSourceEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.generalPage});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.generalPage, 0);
            this.generalPage.ResumeLayout(false);
            this.generalPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sourcePropertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adapterNameCmb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceNameTxt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quest.Toad.Doe.Base.DoePageControl generalPage;
        private DevExpress.XtraEditors.TextEdit sourceNameTxt;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl sourceNameLbl;
        private DevExpress.XtraVerticalGrid.VGridControl sourcePropertyGrid;
        private DevExpress.XtraEditors.ComboBoxEdit adapterNameCmb;
    }
}

namespace Quest.Toad.Odbc
{
    partial class OdbcConfigControl
{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.Odbc.OdbcConfigControl));
            this.adminGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.adminRunButton = new DevExpress.XtraEditors.SimpleButton();
            this.ceFilterOutDsns = new DevExpress.XtraEditors.CheckEdit();
            this.ceEnablePersistentCache = new DevExpress.XtraEditors.CheckEdit();
            this.tbWildCard = new DevExpress.XtraEditors.TextEdit();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lWildCard = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.adminGroupControl)).BeginInit();
            this.adminGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceFilterOutDsns.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnablePersistentCache.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbWildCard.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // adminGroupControl
            // 
            this.adminGroupControl.Controls.Add(this.adminRunButton);
            this.globalImageListManager.SetGlobalImages(this.adminGroupControl, null);
            this.helpTopicProvider.SetHelpFile(this.adminGroupControl, "");
            this.helpTopicProvider.SetHelpTopic(this.adminGroupControl, "");
            resources.ApplyResources(this.adminGroupControl, "adminGroupControl");
            this.adminGroupControl.Name = "adminGroupControl";
            // 
            // adminRunButton
            // 
            this.globalImageListManager.SetGlobalImages(this.adminRunButton, null);
            this.helpTopicProvider.SetHelpFile(this.adminRunButton, "");
            this.helpTopicProvider.SetHelpTopic(this.adminRunButton, "");
            resources.ApplyResources(this.adminRunButton, "adminRunButton");
            this.adminRunButton.Name = "adminRunButton";
            this.adminRunButton.Click += new System.EventHandler(this.adminRunButton_Click);
            // 
            // ceFilterOutDsns
            // 
            this.helpTopicProvider.SetHelpFile(this.ceFilterOutDsns, "");
            this.helpTopicProvider.SetHelpTopic(this.ceFilterOutDsns, "");
            resources.ApplyResources(this.ceFilterOutDsns, "ceFilterOutDsns");
            this.ceFilterOutDsns.Name = "ceFilterOutDsns";
            // 
            // ceFilterOutDsns.Properties
            // 
            resources.ApplyResources(this.ceFilterOutDsns.Properties, "ceFilterOutDsns.Properties");
            // 
            // ceEnablePersistentCache
            // 
            this.helpTopicProvider.SetHelpFile(this.ceEnablePersistentCache, "");
            this.helpTopicProvider.SetHelpTopic(this.ceEnablePersistentCache, "");
            resources.ApplyResources(this.ceEnablePersistentCache, "ceEnablePersistentCache");
            this.ceEnablePersistentCache.Name = "ceEnablePersistentCache";
            // 
            // ceEnablePersistentCache.Properties
            // 
            resources.ApplyResources(this.ceEnablePersistentCache.Properties, "ceEnablePersistentCache.Properties");
            // 
            // tbWildCard
            // 
            this.helpTopicProvider.SetHelpFile(this.tbWildCard, "");
            this.helpTopicProvider.SetHelpTopic(this.tbWildCard, "");
            resources.ApplyResources(this.tbWildCard, "tbWildCard");
            this.tbWildCard.Name = "tbWildCard";
            // 
            // contextMenuStrip1
            // 
            this.helpTopicProvider.SetHelpFile(this.contextMenuStrip1, "");
            this.helpTopicProvider.SetHelpTopic(this.contextMenuStrip1, "");
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // contextMenuStrip2
            // 
            this.helpTopicProvider.SetHelpFile(this.contextMenuStrip2, "");
            this.helpTopicProvider.SetHelpTopic(this.contextMenuStrip2, "");
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
            // 
            // lWildCard
            // 
            resources.ApplyResources(this.lWildCard, "lWildCard");
            this.helpTopicProvider.SetHelpFile(this.lWildCard, "");
            this.helpTopicProvider.SetHelpTopic(this.lWildCard, "");
            this.lWildCard.Name = "lWildCard";
            // 
            // OdbcConfigControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lWildCard);
            this.Controls.Add(this.tbWildCard);
            this.Controls.Add(this.ceEnablePersistentCache);
            this.Controls.Add(this.ceFilterOutDsns);
            this.Controls.Add(this.adminGroupControl);
            this.helpTopicProvider.SetHelpFile(this, "Toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "73");
            this.Name = "OdbcConfigControl";
            ((System.ComponentModel.ISupportInitialize)(this.adminGroupControl)).EndInit();
            this.adminGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceFilterOutDsns.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnablePersistentCache.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbWildCard.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl adminGroupControl;
        private DevExpress.XtraEditors.SimpleButton adminRunButton;
        private DevExpress.XtraEditors.CheckEdit ceFilterOutDsns;
        private DevExpress.XtraEditors.CheckEdit ceEnablePersistentCache;
        private DevExpress.XtraEditors.TextEdit tbWildCard;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.Label lWildCard;
    }
}

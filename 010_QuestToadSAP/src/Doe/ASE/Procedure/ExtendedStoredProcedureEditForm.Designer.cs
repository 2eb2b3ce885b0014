using Quest.Toad.Gui;

namespace Quest.Toad.SAP.Doe.ASE.Procedure {
    partial class ExtendedStoredProcedureEditForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnSearchDLL = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.txtLibraryName = new DevExpress.XtraEditors.TextEdit();
            this.ownerCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.txtESPName = new DevExpress.XtraEditors.TextEdit();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLibraryName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtESPName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.AllowBrandedIcons = false;
            this.globalImageListManager.CheckDpi = false;
            this.globalImageListManager.IconTargetSize = new System.Drawing.Size(16, 16);
            this.globalImageListManager.ImageKey = "-1";
            this.globalImageListManager.ImageSizes.AddRange(new Quest.Toad.Drawing.ImageSize[] {
            new Quest.Toad.Drawing.ImageSize(8388608, 8388608, 24, 24),
            new Quest.Toad.Drawing.ImageSize(8388608, 8388608, 32, 32),
            new Quest.Toad.Drawing.ImageSize(8388608, 8388608, 16, 16)});
            this.globalImageListManager.Images = null;
            this.globalImageListManager.MultiIcon = null;
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.labelControl2);
            this.doeGeneral.Controls.Add(this.labelControl1);
            this.doeGeneral.Controls.Add(this.btnSearchDLL);
            this.doeGeneral.Controls.Add(this.labelControl8);
            this.doeGeneral.Controls.Add(this.txtLibraryName);
            this.doeGeneral.Controls.Add(this.ownerCombo);
            this.doeGeneral.Controls.Add(this.txtESPName);
            this.doeGeneral.Description = null;
            this.globalImageListManager.SetGlobalImages(this.doeGeneral, null);
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            this.doeGeneral.Location = new System.Drawing.Point(144, 31);
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            this.doeGeneral.Size = new System.Drawing.Size(480, 365);
            this.doeGeneral.TabIndex = 7;
            this.doeGeneral.Text = "General";
            // 
            // labelControl2
            // 
            this.globalImageListManager.SetGlobalImages(this.labelControl2, null);
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(6, 48);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(36, 13);
            this.labelControl2.TabIndex = 31;
            this.labelControl2.Text = "Owner:";
            // 
            // labelControl1
            // 
            this.globalImageListManager.SetGlobalImages(this.labelControl1, null);
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(6, 22);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(34, 13);
            this.labelControl1.TabIndex = 30;
            this.labelControl1.Text = "Name: ";
            // 
            // btnSearchDLL
            // 
            this.btnSearchDLL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.globalImageListManager.SetGlobalImages(this.btnSearchDLL, null);
            this.helpTopicProvider.SetHelpFile(this.btnSearchDLL, "");
            this.helpTopicProvider.SetHelpTopic(this.btnSearchDLL, "");
            this.btnSearchDLL.Location = new System.Drawing.Point(391, 97);
            this.btnSearchDLL.Name = "btnSearchDLL";
            this.btnSearchDLL.Size = new System.Drawing.Size(75, 23);
            this.btnSearchDLL.TabIndex = 29;
            this.btnSearchDLL.Text = "Browse";
            this.btnSearchDLL.Click += new System.EventHandler(this.btnSearchDLL_Click);
            // 
            // labelControl8
            // 
            this.labelControl8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.globalImageListManager.SetGlobalImages(this.labelControl8, null);
            this.helpTopicProvider.SetHelpFile(this.labelControl8, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl8, "");
            this.labelControl8.Location = new System.Drawing.Point(6, 74);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(66, 13);
            this.labelControl8.TabIndex = 28;
            this.labelControl8.Text = "Library name:";
            // 
            // txtLibraryName
            // 
            this.txtLibraryName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.globalImageListManager.SetGlobalImages(this.txtLibraryName, null);
            this.helpTopicProvider.SetHelpFile(this.txtLibraryName, "");
            this.helpTopicProvider.SetHelpTopic(this.txtLibraryName, "");
            this.txtLibraryName.Location = new System.Drawing.Point(86, 71);
            this.txtLibraryName.Name = "txtLibraryName";
            this.txtLibraryName.Size = new System.Drawing.Size(380, 20);
            this.txtLibraryName.TabIndex = 27;
            // 
            // ownerCombo
            // 
            this.ownerCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.globalImageListManager.SetGlobalImages(this.ownerCombo, null);
            this.helpTopicProvider.SetHelpFile(this.ownerCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.ownerCombo, "");
            this.ownerCombo.Location = new System.Drawing.Point(86, 45);
            this.ownerCombo.Name = "ownerCombo";
            this.ownerCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ownerCombo.Size = new System.Drawing.Size(380, 20);
            this.ownerCombo.TabIndex = 21;
            this.ownerCombo.Trl = null;
            this.ownerCombo.TrlWithOwner = null;
            // 
            // txtESPName
            // 
            this.txtESPName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.globalImageListManager.SetGlobalImages(this.txtESPName, null);
            this.helpTopicProvider.SetHelpFile(this.txtESPName, "");
            this.helpTopicProvider.SetHelpTopic(this.txtESPName, "");
            this.txtESPName.Location = new System.Drawing.Point(86, 19);
            this.txtESPName.Name = "txtESPName";
            this.txtESPName.Size = new System.Drawing.Size(380, 20);
            this.txtESPName.TabIndex = 19;
            // 
            // ExtendedStoredProcedureEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "ExtendedStoredProcedureEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral});
            this.ShowSqlPage = true;
            this.Text = "ExtendedStoredProcedureEditForm";
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLibraryName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtESPName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox ownerCombo;
        private DevExpress.XtraEditors.TextEdit txtESPName;
        private DevExpress.XtraEditors.TextEdit txtLibraryName;
        private DevExpress.XtraEditors.SimpleButton btnSearchDLL;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
    }
}

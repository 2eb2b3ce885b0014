namespace Quest.Toad.SAPHana.Doe.SAPHana.User
{
    partial class UserProvideControl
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
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabPSW = new DevExpress.XtraTab.XtraTabPage();
            this.plPSW = new DevExpress.XtraEditors.PanelControl();
            this.ckPSW = new DevExpress.XtraEditors.CheckEdit();
            this.confirmPasswordEdit = new DevExpress.XtraEditors.TextEdit();
            this.lbComfirmPsw = new Quest.Toad.Controls.ToadLabel();
            this.passwordEdit = new DevExpress.XtraEditors.TextEdit();
            this.lbPsw = new Quest.Toad.Controls.ToadLabel();
            this.ckDisablePSWLifeTime = new DevExpress.XtraEditors.CheckEdit();
            this.ckForceChangePassword = new DevExpress.XtraEditors.CheckEdit();
            this.tabKerberos = new DevExpress.XtraTab.XtraTabPage();
            this.plKerberos = new DevExpress.XtraEditors.PanelControl();
            this.lbExternalID = new Quest.Toad.Controls.ToadLabel();
            this.ceKeberos = new DevExpress.XtraEditors.CheckEdit();
            this.txtExternalID = new DevExpress.XtraEditors.TextEdit();
            this.tabSaml = new DevExpress.XtraTab.XtraTabPage();
            this.gridSaml = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.ckSaml = new DevExpress.XtraEditors.CheckEdit();
            this.tabIssuer = new DevExpress.XtraTab.XtraTabPage();
            this.pl509 = new DevExpress.XtraEditors.PanelControl();
            this.gridIssue = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView2 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.plX509 = new DevExpress.XtraEditors.PanelControl();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.ck509 = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tabPSW.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plPSW)).BeginInit();
            this.plPSW.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckPSW.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmPasswordEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckDisablePSWLifeTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckForceChangePassword.Properties)).BeginInit();
            this.tabKerberos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plKerberos)).BeginInit();
            this.plKerberos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceKeberos.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExternalID.Properties)).BeginInit();
            this.tabSaml.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSaml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckSaml.Properties)).BeginInit();
            this.tabIssuer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pl509)).BeginInit();
            this.pl509.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridIssue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plX509)).BeginInit();
            this.plX509.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ck509.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tabPSW;
            this.xtraTabControl1.Size = new System.Drawing.Size(567, 452);
            this.xtraTabControl1.TabIndex = 1;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPSW,
            this.tabKerberos,
            this.tabSaml,
            this.tabIssuer});
            // 
            // tabPSW
            // 
            this.tabPSW.Controls.Add(this.plPSW);
            this.helpTopicProvider.SetHelpFile(this.tabPSW, "");
            this.helpTopicProvider.SetHelpTopic(this.tabPSW, "");
            this.tabPSW.Name = "tabPSW";
            this.tabPSW.Size = new System.Drawing.Size(561, 424);
            this.tabPSW.Text = "Password";
            // 
            // plPSW
            // 
            this.plPSW.Controls.Add(this.ckPSW);
            this.plPSW.Controls.Add(this.confirmPasswordEdit);
            this.plPSW.Controls.Add(this.lbComfirmPsw);
            this.plPSW.Controls.Add(this.passwordEdit);
            this.plPSW.Controls.Add(this.lbPsw);
            this.plPSW.Controls.Add(this.ckDisablePSWLifeTime);
            this.plPSW.Controls.Add(this.ckForceChangePassword);
            this.plPSW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.plPSW, "");
            this.helpTopicProvider.SetHelpTopic(this.plPSW, "");
            this.plPSW.Location = new System.Drawing.Point(0, 0);
            this.plPSW.Name = "plPSW";
            this.plPSW.Size = new System.Drawing.Size(561, 424);
            this.plPSW.TabIndex = 0;
            // 
            // ckPSW
            // 
            this.ckPSW.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ckPSW, "");
            this.helpTopicProvider.SetHelpTopic(this.ckPSW, "");
            this.ckPSW.Location = new System.Drawing.Point(5, 5);
            this.ckPSW.Name = "ckPSW";
            this.ckPSW.Properties.Caption = "Password";
            this.ckPSW.Size = new System.Drawing.Size(75, 19);
            this.ckPSW.TabIndex = 31;
            this.ckPSW.CheckedChanged += new System.EventHandler(this.ckPSW_CheckedChanged);
            // 
            // confirmPasswordEdit
            // 
            this.confirmPasswordEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.confirmPasswordEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.confirmPasswordEdit, "");
            this.confirmPasswordEdit.Location = new System.Drawing.Point(107, 56);
            this.confirmPasswordEdit.Name = "confirmPasswordEdit";
            this.confirmPasswordEdit.Properties.PasswordChar = '*';
            this.confirmPasswordEdit.Size = new System.Drawing.Size(442, 20);
            this.confirmPasswordEdit.TabIndex = 28;
            // 
            // lbComfirmPsw
            // 
            this.lbComfirmPsw.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.lbComfirmPsw, "");
            this.helpTopicProvider.SetHelpTopic(this.lbComfirmPsw, "");
            this.lbComfirmPsw.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbComfirmPsw.Location = new System.Drawing.Point(4, 59);
            this.lbComfirmPsw.Name = "lbComfirmPsw";
            this.lbComfirmPsw.Size = new System.Drawing.Size(97, 13);
            this.lbComfirmPsw.TabIndex = 30;
            this.lbComfirmPsw.Text = "Confirm password:";
            this.lbComfirmPsw.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // passwordEdit
            // 
            this.passwordEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.passwordEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.passwordEdit, "");
            this.passwordEdit.Location = new System.Drawing.Point(107, 30);
            this.passwordEdit.Name = "passwordEdit";
            this.passwordEdit.Properties.PasswordChar = '*';
            this.passwordEdit.Size = new System.Drawing.Size(442, 20);
            this.passwordEdit.TabIndex = 27;
            // 
            // lbPsw
            // 
            this.lbPsw.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.lbPsw, "");
            this.helpTopicProvider.SetHelpTopic(this.lbPsw, "");
            this.lbPsw.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbPsw.Location = new System.Drawing.Point(4, 33);
            this.lbPsw.Name = "lbPsw";
            this.lbPsw.Size = new System.Drawing.Size(57, 13);
            this.lbPsw.TabIndex = 29;
            this.lbPsw.Text = "Password:";
            this.lbPsw.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ckDisablePSWLifeTime
            // 
            this.helpTopicProvider.SetHelpFile(this.ckDisablePSWLifeTime, "");
            this.helpTopicProvider.SetHelpTopic(this.ckDisablePSWLifeTime, "");
            this.ckDisablePSWLifeTime.Location = new System.Drawing.Point(5, 107);
            this.ckDisablePSWLifeTime.Name = "ckDisablePSWLifeTime";
            this.ckDisablePSWLifeTime.Properties.Caption = "Disable Password LifeTime";
            this.ckDisablePSWLifeTime.Size = new System.Drawing.Size(157, 19);
            this.ckDisablePSWLifeTime.TabIndex = 24;
            this.ckDisablePSWLifeTime.Visible = false;
            // 
            // ckForceChangePassword
            // 
            this.helpTopicProvider.SetHelpFile(this.ckForceChangePassword, "");
            this.helpTopicProvider.SetHelpTopic(this.ckForceChangePassword, "");
            this.ckForceChangePassword.Location = new System.Drawing.Point(5, 82);
            this.ckForceChangePassword.Name = "ckForceChangePassword";
            this.ckForceChangePassword.Properties.Caption = "Force Change Password";
            this.ckForceChangePassword.Size = new System.Drawing.Size(145, 19);
            this.ckForceChangePassword.TabIndex = 25;
            // 
            // tabKerberos
            // 
            this.tabKerberos.Controls.Add(this.plKerberos);
            this.helpTopicProvider.SetHelpFile(this.tabKerberos, "");
            this.helpTopicProvider.SetHelpTopic(this.tabKerberos, "");
            this.tabKerberos.Name = "tabKerberos";
            this.tabKerberos.Size = new System.Drawing.Size(561, 424);
            this.tabKerberos.Text = "Kerberos";
            // 
            // plKerberos
            // 
            this.plKerberos.Controls.Add(this.lbExternalID);
            this.plKerberos.Controls.Add(this.ceKeberos);
            this.plKerberos.Controls.Add(this.txtExternalID);
            this.plKerberos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.plKerberos, "");
            this.helpTopicProvider.SetHelpTopic(this.plKerberos, "");
            this.plKerberos.Location = new System.Drawing.Point(0, 0);
            this.plKerberos.Name = "plKerberos";
            this.plKerberos.Size = new System.Drawing.Size(561, 424);
            this.plKerberos.TabIndex = 4;
            // 
            // lbExternalID
            // 
            this.lbExternalID.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.lbExternalID, "");
            this.helpTopicProvider.SetHelpTopic(this.lbExternalID, "");
            this.lbExternalID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbExternalID.Location = new System.Drawing.Point(4, 31);
            this.lbExternalID.Name = "lbExternalID";
            this.lbExternalID.Size = new System.Drawing.Size(65, 13);
            this.lbExternalID.TabIndex = 25;
            this.lbExternalID.Text = "External ID:";
            this.lbExternalID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceKeberos
            // 
            this.helpTopicProvider.SetHelpFile(this.ceKeberos, "");
            this.helpTopicProvider.SetHelpTopic(this.ceKeberos, "");
            this.ceKeberos.Location = new System.Drawing.Point(5, 5);
            this.ceKeberos.Name = "ceKeberos";
            this.ceKeberos.Properties.Caption = "Keberos";
            this.ceKeberos.Size = new System.Drawing.Size(64, 19);
            this.ceKeberos.TabIndex = 23;
            this.ceKeberos.CheckedChanged += new System.EventHandler(this.ceKeberos_CheckedChanged);
            // 
            // txtExternalID
            // 
            this.txtExternalID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExternalID.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.txtExternalID, "");
            this.helpTopicProvider.SetHelpTopic(this.txtExternalID, "");
            this.txtExternalID.Location = new System.Drawing.Point(107, 28);
            this.txtExternalID.Name = "txtExternalID";
            this.txtExternalID.Size = new System.Drawing.Size(440, 20);
            this.txtExternalID.TabIndex = 24;
            // 
            // tabSaml
            // 
            this.tabSaml.Controls.Add(this.gridSaml);
            this.tabSaml.Controls.Add(this.panelControl2);
            this.helpTopicProvider.SetHelpFile(this.tabSaml, "");
            this.helpTopicProvider.SetHelpTopic(this.tabSaml, "");
            this.tabSaml.Name = "tabSaml";
            this.tabSaml.Size = new System.Drawing.Size(561, 424);
            this.tabSaml.Text = "Saml Provider";
            // 
            // gridSaml
            // 
            this.gridSaml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSaml.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.gridSaml, "");
            this.helpTopicProvider.SetHelpTopic(this.gridSaml, "");
            this.gridSaml.Location = new System.Drawing.Point(0, 29);
            this.gridSaml.MainView = this.advBandedGridView1;
            this.gridSaml.Name = "gridSaml";
            this.gridSaml.Size = new System.Drawing.Size(561, 395);
            this.gridSaml.TabIndex = 31;
            this.gridSaml.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView1});
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.advBandedGridView1.GridControl = this.gridSaml;
            this.advBandedGridView1.Name = "advBandedGridView1";
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.ckSaml);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(561, 29);
            this.panelControl2.TabIndex = 30;
            // 
            // ckSaml
            // 
            this.helpTopicProvider.SetHelpFile(this.ckSaml, "");
            this.helpTopicProvider.SetHelpTopic(this.ckSaml, "");
            this.ckSaml.Location = new System.Drawing.Point(6, 6);
            this.ckSaml.Name = "ckSaml";
            this.ckSaml.Properties.Caption = "SAML";
            this.ckSaml.Size = new System.Drawing.Size(75, 19);
            this.ckSaml.TabIndex = 0;
            this.ckSaml.CheckedChanged += new System.EventHandler(this.ckSaml_CheckedChanged);
            // 
            // tabIssuer
            // 
            this.tabIssuer.Controls.Add(this.pl509);
            this.helpTopicProvider.SetHelpFile(this.tabIssuer, "");
            this.helpTopicProvider.SetHelpTopic(this.tabIssuer, "");
            this.tabIssuer.Name = "tabIssuer";
            this.tabIssuer.PageVisible = false;
            this.tabIssuer.Size = new System.Drawing.Size(561, 424);
            this.tabIssuer.Text = "X509";
            // 
            // pl509
            // 
            this.pl509.Controls.Add(this.gridIssue);
            this.pl509.Controls.Add(this.plX509);
            this.pl509.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.pl509, "");
            this.helpTopicProvider.SetHelpTopic(this.pl509, "");
            this.pl509.Location = new System.Drawing.Point(0, 0);
            this.pl509.Name = "pl509";
            this.pl509.Size = new System.Drawing.Size(561, 424);
            this.pl509.TabIndex = 0;
            // 
            // gridIssue
            // 
            this.gridIssue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridIssue.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.gridIssue, "");
            this.helpTopicProvider.SetHelpTopic(this.gridIssue, "");
            this.gridIssue.Location = new System.Drawing.Point(2, 31);
            this.gridIssue.MainView = this.advBandedGridView2;
            this.gridIssue.Name = "gridIssue";
            this.gridIssue.Size = new System.Drawing.Size(557, 391);
            this.gridIssue.TabIndex = 32;
            this.gridIssue.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView2});
            // 
            // advBandedGridView2
            // 
            this.advBandedGridView2.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand2});
            this.advBandedGridView2.GridControl = this.gridIssue;
            this.advBandedGridView2.Name = "advBandedGridView2";
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "gridBand1";
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.VisibleIndex = 0;
            // 
            // plX509
            // 
            this.plX509.Controls.Add(this.btnAdd);
            this.plX509.Controls.Add(this.btnRemove);
            this.plX509.Controls.Add(this.btnImport);
            this.plX509.Controls.Add(this.ck509);
            this.plX509.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.plX509, "");
            this.helpTopicProvider.SetHelpTopic(this.plX509, "");
            this.plX509.Location = new System.Drawing.Point(2, 2);
            this.plX509.Name = "plX509";
            this.plX509.Size = new System.Drawing.Size(557, 29);
            this.plX509.TabIndex = 31;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.btnAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAdd, "");
            this.btnAdd.Location = new System.Drawing.Point(477, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 25;
            this.btnAdd.Text = "Add Manually";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.btnRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemove, "");
            this.btnRemove.Location = new System.Drawing.Point(396, 3);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 25;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.btnImport, "");
            this.helpTopicProvider.SetHelpTopic(this.btnImport, "");
            this.btnImport.Location = new System.Drawing.Point(315, 3);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 25;
            this.btnImport.Text = "Import...";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // ck509
            // 
            this.helpTopicProvider.SetHelpFile(this.ck509, "");
            this.helpTopicProvider.SetHelpTopic(this.ck509, "");
            this.ck509.Location = new System.Drawing.Point(5, 5);
            this.ck509.Name = "ck509";
            this.ck509.Properties.Caption = "X509";
            this.ck509.Size = new System.Drawing.Size(64, 19);
            this.ck509.TabIndex = 24;
            this.ck509.CheckedChanged += new System.EventHandler(this.ck509_CheckedChanged);
            // 
            // UserProvideControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "UserProvideControl";
            this.Size = new System.Drawing.Size(567, 452);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tabPSW.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plPSW)).EndInit();
            this.plPSW.ResumeLayout(false);
            this.plPSW.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckPSW.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmPasswordEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckDisablePSWLifeTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckForceChangePassword.Properties)).EndInit();
            this.tabKerberos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plKerberos)).EndInit();
            this.plKerberos.ResumeLayout(false);
            this.plKerberos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceKeberos.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExternalID.Properties)).EndInit();
            this.tabSaml.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSaml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckSaml.Properties)).EndInit();
            this.tabIssuer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pl509)).EndInit();
            this.pl509.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridIssue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plX509)).EndInit();
            this.plX509.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ck509.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tabSaml;
        private DevExpress.XtraTab.XtraTabPage tabPSW;
        private DevExpress.XtraGrid.GridControl gridSaml;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.CheckEdit ckSaml;
        private DevExpress.XtraTab.XtraTabPage tabKerberos;
        private DevExpress.XtraTab.XtraTabPage tabIssuer;
        private DevExpress.XtraEditors.PanelControl plPSW;
        private DevExpress.XtraEditors.PanelControl plKerberos;
        private DevExpress.XtraEditors.PanelControl pl509;
        private Quest.Toad.Controls.ToadLabel lbExternalID;
        private DevExpress.XtraEditors.CheckEdit ceKeberos;
        private DevExpress.XtraEditors.TextEdit txtExternalID;
        private DevExpress.XtraEditors.CheckEdit ckDisablePSWLifeTime;
        private DevExpress.XtraEditors.CheckEdit ckForceChangePassword;
        private DevExpress.XtraEditors.CheckEdit ck509;
        private DevExpress.XtraEditors.PanelControl plX509;
        private DevExpress.XtraGrid.GridControl gridIssue;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.CheckEdit ckPSW;
        private DevExpress.XtraEditors.TextEdit confirmPasswordEdit;
        private Quest.Toad.Controls.ToadLabel lbComfirmPsw;
        private DevExpress.XtraEditors.TextEdit passwordEdit;
        private Quest.Toad.Controls.ToadLabel lbPsw;
    }
}

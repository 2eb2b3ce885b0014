namespace Quest.Toad.SAP.Doe.SA.Database
{
    public class IQServerControl : Quest.Toad.SAP.Doe.Base.Controls.BaseUserControlWithTrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public IQServerControl()
        {
            InitializeComponent();
        }

        public bool SaveScript
        {
            get { return this.checkEdit_saveScript.Checked; }
        }

        public bool StartUpDatabaseAutomatically
        {
            get { return this.checkEdit_startupNewDatabaseAuto.Checked; }
        }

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
            this.checkEdit_startupNewDatabaseAuto = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit_saveScript = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_startupNewDatabaseAuto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_saveScript.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // checkEdit_startupNewDatabaseAuto
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit_startupNewDatabaseAuto, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit_startupNewDatabaseAuto, "");
            this.checkEdit_startupNewDatabaseAuto.Location = new System.Drawing.Point(19, 43);
            this.checkEdit_startupNewDatabaseAuto.Name = "checkEdit_startupNewDatabaseAuto";
            this.checkEdit_startupNewDatabaseAuto.Properties.Caption = "Start up the new database automatically";
            this.checkEdit_startupNewDatabaseAuto.Size = new System.Drawing.Size(222, 19);
            this.checkEdit_startupNewDatabaseAuto.TabIndex = 3;
            // 
            // checkEdit_saveScript
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit_saveScript, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit_saveScript, "");
            this.checkEdit_saveScript.Location = new System.Drawing.Point(19, 20);
            this.checkEdit_saveScript.Name = "checkEdit_saveScript";
            this.checkEdit_saveScript.Properties.Caption = "Create sql script(requires agent)";
            this.checkEdit_saveScript.Size = new System.Drawing.Size(180, 19);
            this.checkEdit_saveScript.TabIndex = 2;
            // 
            // IQServerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkEdit_startupNewDatabaseAuto);
            this.Controls.Add(this.checkEdit_saveScript);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "IQServerControl";
            this.Size = new System.Drawing.Size(354, 219);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_startupNewDatabaseAuto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_saveScript.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit checkEdit_startupNewDatabaseAuto;
        private DevExpress.XtraEditors.CheckEdit checkEdit_saveScript;
    }
}

using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Toad.DB2.Doe
{
    partial class UserAuthoritiesControl
    {
        public DevExpress.XtraEditors.CheckEdit CheckAdminAuth;
        public DevExpress.XtraEditors.CheckEdit CheckDataAccess;
        public DevExpress.XtraEditors.CheckEdit CheckAccessControl;
        public DevExpress.XtraEditors.CheckEdit CheckConnect;
        public DevExpress.XtraEditors.CheckEdit CheckConnect2;
        public DevExpress.XtraEditors.CheckEdit CheckAccess;
        public DevExpress.XtraEditors.CheckEdit CheckExplain;
        public DevExpress.XtraEditors.CheckEdit CheckSecAdm;
        public DevExpress.XtraEditors.CheckEdit CheckSQLAdmin;
        public DevExpress.XtraEditors.CheckEdit CheckWLMAdmin;
        public DevExpress.XtraEditors.CheckEdit CheckCreateTables;
        public DevExpress.XtraEditors.CheckEdit CheckCreateSchema;
        public DevExpress.XtraEditors.CheckEdit CheckCreatePackages;
        public DevExpress.XtraEditors.CheckEdit CheckRegisterRoutines;
        public DevExpress.XtraEditors.CheckEdit CheckCreateRoutines;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAuthoritiesControl));
            this.CheckConnect2 = new DevExpress.XtraEditors.CheckEdit();
            this.CheckCreateRoutines = new DevExpress.XtraEditors.CheckEdit();
            this.CheckAccess = new DevExpress.XtraEditors.CheckEdit();
            this.CheckCreateSchema = new DevExpress.XtraEditors.CheckEdit();
            this.CheckAdminAuth = new DevExpress.XtraEditors.CheckEdit();
            this.CheckRegisterRoutines = new DevExpress.XtraEditors.CheckEdit();
            this.CheckCreatePackages = new DevExpress.XtraEditors.CheckEdit();
            this.CheckCreateTables = new DevExpress.XtraEditors.CheckEdit();
            this.CheckConnect = new DevExpress.XtraEditors.CheckEdit();
            this.CheckSecAdm = new DevExpress.XtraEditors.CheckEdit();
            this.CheckDataAccess = new DevExpress.XtraEditors.CheckEdit();
            this.CheckAccessControl = new DevExpress.XtraEditors.CheckEdit();
            this.CheckExplain = new DevExpress.XtraEditors.CheckEdit();
            this.CheckSQLAdmin = new DevExpress.XtraEditors.CheckEdit();
            this.CheckWLMAdmin = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckConnect2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckCreateRoutines.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckAccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckCreateSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckAdminAuth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckRegisterRoutines.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckCreatePackages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckCreateTables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckConnect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckSecAdm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckDataAccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckAccessControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckExplain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckSQLAdmin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckWLMAdmin.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // CheckConnect2
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckConnect2, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckConnect2, "");
            resources.ApplyResources(this.CheckConnect2, "CheckConnect2");
            this.CheckConnect2.Name = "CheckConnect2";
            this.CheckConnect2.Properties.Caption = resources.GetString("CheckConnect2.Properties.Caption");
            this.CheckConnect2.Tag = "5";
            this.CheckConnect2.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckCreateRoutines
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckCreateRoutines, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckCreateRoutines, "");
            resources.ApplyResources(this.CheckCreateRoutines, "CheckCreateRoutines");
            this.CheckCreateRoutines.Name = "CheckCreateRoutines";
            this.CheckCreateRoutines.Properties.Caption = resources.GetString("CheckCreateRoutines.Properties.Caption");
            this.CheckCreateRoutines.Tag = "12";
            this.CheckCreateRoutines.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckAccess
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckAccess, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckAccess, "");
            resources.ApplyResources(this.CheckAccess, "CheckAccess");
            this.CheckAccess.Name = "CheckAccess";
            this.CheckAccess.Properties.Caption = resources.GetString("CheckAccess.Properties.Caption");
            this.CheckAccess.Tag = "6";
            this.CheckAccess.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckCreateSchema
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckCreateSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckCreateSchema, "");
            resources.ApplyResources(this.CheckCreateSchema, "CheckCreateSchema");
            this.CheckCreateSchema.Name = "CheckCreateSchema";
            this.CheckCreateSchema.Properties.Caption = resources.GetString("CheckCreateSchema.Properties.Caption");
            this.CheckCreateSchema.Tag = "9";
            this.CheckCreateSchema.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckAdminAuth
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckAdminAuth, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckAdminAuth, "");
            resources.ApplyResources(this.CheckAdminAuth, "CheckAdminAuth");
            this.CheckAdminAuth.Name = "CheckAdminAuth";
            this.CheckAdminAuth.Properties.Caption = resources.GetString("CheckAdminAuth.Properties.Caption");
            this.CheckAdminAuth.Tag = "1";
            this.CheckAdminAuth.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckRegisterRoutines
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckRegisterRoutines, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckRegisterRoutines, "");
            resources.ApplyResources(this.CheckRegisterRoutines, "CheckRegisterRoutines");
            this.CheckRegisterRoutines.Name = "CheckRegisterRoutines";
            this.CheckRegisterRoutines.Properties.Caption = resources.GetString("CheckRegisterRoutines.Properties.Caption");
            this.CheckRegisterRoutines.Tag = "11";
            this.CheckRegisterRoutines.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckCreatePackages
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckCreatePackages, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckCreatePackages, "");
            resources.ApplyResources(this.CheckCreatePackages, "CheckCreatePackages");
            this.CheckCreatePackages.Name = "CheckCreatePackages";
            this.CheckCreatePackages.Properties.Caption = resources.GetString("CheckCreatePackages.Properties.Caption");
            this.CheckCreatePackages.Tag = "10";
            this.CheckCreatePackages.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckCreateTables
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckCreateTables, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckCreateTables, "");
            resources.ApplyResources(this.CheckCreateTables, "CheckCreateTables");
            this.CheckCreateTables.Name = "CheckCreateTables";
            this.CheckCreateTables.Properties.Caption = resources.GetString("CheckCreateTables.Properties.Caption");
            this.CheckCreateTables.Tag = "8";
            this.CheckCreateTables.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckConnect
            //             
            this.helpTopicProvider.SetHelpFile(this.CheckConnect, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckConnect, "");
            resources.ApplyResources(this.CheckConnect, "CheckConnect");
            this.CheckConnect.Name = "CheckConnect";
            this.CheckConnect.Properties.Caption = resources.GetString("CheckConnect.Properties.Caption");
            this.CheckConnect.Tag = "4";
            this.CheckConnect.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckSecAdm
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckSecAdm, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckSecAdm, "");
            resources.ApplyResources(this.CheckSecAdm, "CheckSecAdm");
            this.CheckSecAdm.Name = "CheckSecAdm";
            this.CheckSecAdm.Properties.Caption = resources.GetString("CheckSecAdm.Properties.Caption");
            this.CheckSecAdm.Tag = "13";
            this.CheckSecAdm.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckDataAccess
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckDataAccess, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckDataAccess, "");
            resources.ApplyResources(this.CheckDataAccess, "CheckDataAccess");
            this.CheckDataAccess.Name = "CheckDataAccess";
            this.CheckDataAccess.Properties.Caption = resources.GetString("CheckDataAccess.Properties.Caption");
            this.CheckDataAccess.Tag = "2";
            this.CheckDataAccess.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckAccessControl
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckAccessControl, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckAccessControl, "");
            resources.ApplyResources(this.CheckAccessControl, "CheckAccessControl");
            this.CheckAccessControl.Name = "CheckAccessControl";
            this.CheckAccessControl.Properties.Caption = resources.GetString("CheckAccessControl.Properties.Caption");
            this.CheckAccessControl.Tag = "3";
            this.CheckAccessControl.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckExplain
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckExplain, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckExplain, "");
            resources.ApplyResources(this.CheckExplain, "CheckExplain");
            this.CheckExplain.Name = "CheckExplain";
            this.CheckExplain.Properties.Caption = resources.GetString("CheckExplain.Properties.Caption");
            this.CheckExplain.Tag = "7";
            this.CheckExplain.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckSQLAdmin
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckSQLAdmin, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckSQLAdmin, "");
            resources.ApplyResources(this.CheckSQLAdmin, "CheckSQLAdmin");
            this.CheckSQLAdmin.Name = "CheckSQLAdmin";
            this.CheckSQLAdmin.Properties.Caption = resources.GetString("CheckSQLAdmin.Properties.Caption");
            this.CheckSQLAdmin.Tag = "14";
            this.CheckSQLAdmin.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // CheckWLMAdmin
            // 
            this.helpTopicProvider.SetHelpFile(this.CheckWLMAdmin, "");
            this.helpTopicProvider.SetHelpTopic(this.CheckWLMAdmin, "");
            resources.ApplyResources(this.CheckWLMAdmin, "CheckWLMAdmin");
            this.CheckWLMAdmin.Name = "CheckWLMAdmin";
            this.CheckWLMAdmin.Properties.Caption = resources.GetString("CheckWLMAdmin.Properties.Caption");
            this.CheckWLMAdmin.Tag = "15";
            this.CheckWLMAdmin.CheckedChanged += new System.EventHandler(this.CheckConnect_CheckedChanged);
            // 
            // UserAuthoritiesControl
            // 
            this.Controls.Add(this.CheckWLMAdmin);
            this.Controls.Add(this.CheckExplain);
            this.Controls.Add(this.CheckAccessControl);
            this.Controls.Add(this.CheckDataAccess);
            this.Controls.Add(this.CheckConnect2);
            this.Controls.Add(this.CheckCreateRoutines);
            this.Controls.Add(this.CheckAccess);
            this.Controls.Add(this.CheckCreateSchema);
            this.Controls.Add(this.CheckAdminAuth);
            this.Controls.Add(this.CheckRegisterRoutines);
            this.Controls.Add(this.CheckCreatePackages);
            this.Controls.Add(this.CheckCreateTables);
            this.Controls.Add(this.CheckConnect);
            this.Controls.Add(this.CheckSecAdm);
            this.Controls.Add(this.CheckSQLAdmin);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "UserAuthoritiesControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.CheckConnect2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckCreateRoutines.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckAccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckCreateSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckAdminAuth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckRegisterRoutines.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckCreatePackages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckCreateTables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckConnect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckSecAdm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckDataAccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckAccessControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckExplain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckSQLAdmin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckWLMAdmin.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

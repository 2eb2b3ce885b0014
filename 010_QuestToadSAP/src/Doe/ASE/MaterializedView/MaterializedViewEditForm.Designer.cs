using System;
using System.ComponentModel;
using Quest.Toad.Controls;
using Quest.Toad.Doe.Base;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.SAP.Doe.ASE.Controls;
using DevExpress.XtraEditors;
namespace Quest.Toad.SAP.Doe.ASE.MaterializedView
{
  partial class MaterializedViewEditForm
  {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

    #region windows form designer generated code
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterializedViewEditForm));
            this.generalPage = new Quest.Toad.Doe.Base.DoePageControl();
            this.ckOptimizer = new DevExpress.XtraEditors.CheckEdit();
            this.ckStatus = new DevExpress.XtraEditors.CheckEdit();
            this.ckManual = new DevExpress.XtraEditors.CheckEdit();
            this.ckImmediate = new DevExpress.XtraEditors.CheckEdit();
            this.txtColumns = new DevExpress.XtraEditors.TextEdit();
            this.txtConstraintName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.queryLabel = new Quest.Toad.Controls.ToadLabel();
            this.nameControl = new Quest.Toad.SAP.Doe.ASE.Controls.NameDatabaseOwnerControl();
            this.viewEditControl = new Quest.Toad.Editor.EditorControl();
            this.generalPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckOptimizer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckManual.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckImmediate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtColumns.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConstraintName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // generalPage
            // 
            this.generalPage.Controls.Add(this.ckOptimizer);
            this.generalPage.Controls.Add(this.ckStatus);
            this.generalPage.Controls.Add(this.ckManual);
            this.generalPage.Controls.Add(this.ckImmediate);
            this.generalPage.Controls.Add(this.txtColumns);
            this.generalPage.Controls.Add(this.txtConstraintName);
            this.generalPage.Controls.Add(this.labelControl3);
            this.generalPage.Controls.Add(this.labelControl2);
            this.generalPage.Controls.Add(this.labelControl1);
            this.generalPage.Controls.Add(this.queryLabel);
            this.generalPage.Controls.Add(this.nameControl);
            this.generalPage.Controls.Add(this.viewEditControl);
            resources.ApplyResources(this.generalPage, "generalPage");
            this.helpTopicProvider.SetHelpFile(this.generalPage, "");
            this.helpTopicProvider.SetHelpTopic(this.generalPage, "");
            this.generalPage.ImageIndex = 44;
            this.generalPage.Name = "generalPage";
            this.generalPage.ShowLabel = false;
            this.generalPage.ShowPage = true;
            // 
            // ckOptimizer
            // 
            this.helpTopicProvider.SetHelpFile(this.ckOptimizer, "");
            this.helpTopicProvider.SetHelpTopic(this.ckOptimizer, "");
            resources.ApplyResources(this.ckOptimizer, "ckOptimizer");
            this.ckOptimizer.Name = "ckOptimizer";
            this.ckOptimizer.Properties.Caption = resources.GetString("ckOptimizer.Properties.Caption");            
            // 
            // ckStatus
            // 
            resources.ApplyResources(this.ckStatus, "ckStatus");
            this.helpTopicProvider.SetHelpFile(this.ckStatus, "");
            this.helpTopicProvider.SetHelpTopic(this.ckStatus, "");
            this.ckStatus.Name = "ckStatus";
            this.ckStatus.Properties.Caption = resources.GetString("ckStatus.Properties.Caption");            
            // 
            // ckManual
            // 
            this.helpTopicProvider.SetHelpFile(this.ckManual, "");
            this.helpTopicProvider.SetHelpTopic(this.ckManual, "");
            resources.ApplyResources(this.ckManual, "ckManual");
            this.ckManual.Name = "ckManual";
            this.ckManual.Properties.Caption = resources.GetString("ckManual.Properties.Caption");
            this.ckManual.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Circular;
            this.ckManual.Properties.RadioGroupIndex = 1;
            this.ckManual.TabStop = false;
            // 
            // ckImmediate
            // 
            resources.ApplyResources(this.ckImmediate, "ckImmediate");
            this.helpTopicProvider.SetHelpFile(this.ckImmediate, "");
            this.helpTopicProvider.SetHelpTopic(this.ckImmediate, "");
            this.ckImmediate.Name = "ckImmediate";
            this.ckImmediate.Properties.Caption = resources.GetString("ckImmediate.Properties.Caption");
            this.ckImmediate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Circular;
            this.ckImmediate.Properties.RadioGroupIndex = 1;

            resources.ApplyResources(this.txtColumns, "txtColumns");
            this.helpTopicProvider.SetHelpFile(this.txtColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.txtColumns, "");
            this.txtColumns.Name = "txtColumns";

            resources.ApplyResources(this.txtConstraintName, "txtConstraintName");
            this.helpTopicProvider.SetHelpFile(this.txtConstraintName, "");
            this.helpTopicProvider.SetHelpTopic(this.txtConstraintName, "");
            this.txtConstraintName.Name = "txtConstraintName";

            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

            resources.ApplyResources(this.queryLabel, "queryLabel");
            this.globalImageListManager.SetGlobalImages(this.queryLabel, null);
            this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
            this.queryLabel.Name = "queryLabel";

            resources.ApplyResources(this.nameControl, "nameControl");
            this.helpTopicProvider.SetHelpFile(this.nameControl, "");
            this.helpTopicProvider.SetHelpTopic(this.nameControl, "");
            this.nameControl.Name = "nameControl";
            this.nameControl.NameLabel = "Name:";
            this.nameControl.ObjectName = "";
            this.nameControl.ObjectOwner = "";
            this.nameControl.ObjectSchema = "";
            this.nameControl.OwnerLabel = "Owner:";
            this.nameControl.SchemaLabel = "Database:";
            this.nameControl.ShowDatabase = true;
            this.nameControl.ShowName = true;
            this.nameControl.ShowOwner = true;
            this.nameControl.DatabaseChanged += new System.EventHandler(this.nameControl_DatabaseChanged);

            // 
            // viewEditControl
            // 
            this.viewEditControl.AllowDrop = true;
            resources.ApplyResources(this.viewEditControl, "viewEditControl");
            this.viewEditControl.AutoList = true;
            this.viewEditControl.EditorForm = null;
            this.viewEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.viewEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.viewEditControl, "");
            this.viewEditControl.HighlightDateRangeLabels = false;
            this.viewEditControl.HighPerformanceMode = false;
            this.viewEditControl.Name = "viewEditControl";
            this.viewEditControl.ReadOnly = false;
            this.viewEditControl.ReplaceContentOnFileDrop = false;
            this.viewEditControl.UseGlobalSettings = false;
            // 
            // MaterializedViewEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.generalPage);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, @"Database_Browser\Navigate_Object_Editors.htm");
            this.Name = "MaterializedViewEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.generalPage});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.generalPage, 0);
            this.generalPage.ResumeLayout(false);
            this.generalPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckOptimizer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckManual.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckImmediate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtColumns.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConstraintName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

    }
    #endregion

    private DoePageControl generalPage;
    private Quest.Toad.Editor.EditorControl viewEditControl;
    private ToadLabel queryLabel;
    private NameDatabaseOwnerControl nameControl;
    private CheckEdit ckOptimizer;
    private CheckEdit ckStatus;
    private CheckEdit ckManual;
    private CheckEdit ckImmediate;
    private TextEdit txtConstraintName;
    private LabelControl labelControl2;
    private LabelControl labelControl1;
    private TextEdit txtColumns;
    private LabelControl labelControl3;
  }
}

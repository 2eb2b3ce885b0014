using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe
{
    partial class CreateStmtCacheTableZosForm
    {
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateStmtCacheTableZosForm));
      this.pageProperties = new Quest.Toad.Doe.Base.DoePageControl();
      this.pnlTableCreator = new System.Windows.Forms.Panel();
      this.edtComment = new DevExpress.XtraEditors.TextEdit();
      this.lblComment = new System.Windows.Forms.Label();
      this.tablespaceListControl = new Quest.Toad.DB2.Doe.ObjectListControl();
      this.databaseListControl = new Quest.Toad.DB2.Doe.ObjectListControl();
      this.lblObjectSchema = new System.Windows.Forms.Label();
      this.lblObjectName = new System.Windows.Forms.Label();
      this.lblSchema = new System.Windows.Forms.Label();
      this.schemaListControl = new Quest.Toad.DB2.Doe.SchemaListControl();
      this.pageProperties.SuspendLayout();
      this.pnlTableCreator.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtComment.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // toolTip
      // 
      this.globalImageListManager.SetGlobalImages(this.toolTip, null);
      // 
      // pageProperties
      // 
      this.pageProperties.Controls.Add(this.pnlTableCreator);
      this.pageProperties.Description = null;
      this.helpTopicProvider.SetHelpFile(this.pageProperties, "");
      this.helpTopicProvider.SetHelpTopic(this.pageProperties, "");
      this.pageProperties.ImageIndex = 44;
      resources.ApplyResources(this.pageProperties, "pageProperties");
      this.pageProperties.Name = "pageProperties";
      this.pageProperties.ShowLabel = false;
      this.pageProperties.ShowPage = true;
      this.pnlTableCreator.Controls.Add(this.edtComment);
      this.pnlTableCreator.Controls.Add(this.lblComment);
      this.pnlTableCreator.Controls.Add(this.tablespaceListControl);
      this.pnlTableCreator.Controls.Add(this.databaseListControl);
      this.pnlTableCreator.Controls.Add(this.lblObjectSchema);
      this.pnlTableCreator.Controls.Add(this.lblObjectName);
      this.pnlTableCreator.Controls.Add(this.lblSchema);
      this.pnlTableCreator.Controls.Add(this.schemaListControl);
      resources.ApplyResources(this.pnlTableCreator, "pnlTableCreator");
      this.helpTopicProvider.SetHelpFile(this.pnlTableCreator, "");
      this.helpTopicProvider.SetHelpTopic(this.pnlTableCreator, "");
      this.pnlTableCreator.Name = "pnlTableCreator";
      this.pnlTableCreator.TabStop = true;
      // 
      // edtComment
      // 
      resources.ApplyResources(this.edtComment, "edtComment");
      this.helpTopicProvider.SetHelpFile(this.edtComment, "");
      this.helpTopicProvider.SetHelpTopic(this.edtComment, "");
      this.edtComment.Name = "edtComment";
      // 
      // lblComment
      // 
      this.globalImageListManager.SetGlobalImages(this.lblComment, null);
      this.helpTopicProvider.SetHelpFile(this.lblComment, "");
      this.helpTopicProvider.SetHelpTopic(this.lblComment, "");
      resources.ApplyResources(this.lblComment, "lblComment");
      this.lblComment.Name = "lblComment";
      this.lblComment.TabStop = true;
      // 
      // tablespaceListControl
      // 
      resources.ApplyResources(this.tablespaceListControl, "tablespaceListControl");
      this.tablespaceListControl.Connection = null;
      this.helpTopicProvider.SetHelpFile(this.tablespaceListControl, "");
      this.helpTopicProvider.SetHelpTopic(this.tablespaceListControl, "");
      this.tablespaceListControl.ListTrl = null;
      this.tablespaceListControl.Name = "tablespaceListControl";
      this.tablespaceListControl.ObjectName = "";
      // 
      // databaseListControl
      // 
      resources.ApplyResources(this.databaseListControl, "databaseListControl");
      this.databaseListControl.Connection = null;
      this.helpTopicProvider.SetHelpFile(this.databaseListControl, "");
      this.helpTopicProvider.SetHelpTopic(this.databaseListControl, "");
      this.databaseListControl.ListTrl = null;
      this.databaseListControl.Name = "databaseListControl";
      this.databaseListControl.ObjectName = "";
      this.databaseListControl.ObjectChanged += new System.EventHandler(this.databaseListControl_ObjectChanged);
      // 
      // lblObjectSchema
      // 
      this.globalImageListManager.SetGlobalImages(this.lblObjectSchema, null);
      this.helpTopicProvider.SetHelpFile(this.lblObjectSchema, "");
      this.helpTopicProvider.SetHelpTopic(this.lblObjectSchema, "");
      resources.ApplyResources(this.lblObjectSchema, "lblObjectSchema");
      this.lblObjectSchema.Name = "lblObjectSchema";
      this.lblObjectSchema.TabStop = true;
      // 
      // lblObjectName
      // 
      this.globalImageListManager.SetGlobalImages(this.lblObjectName, null);
      this.helpTopicProvider.SetHelpFile(this.lblObjectName, "");
      this.helpTopicProvider.SetHelpTopic(this.lblObjectName, "");
      resources.ApplyResources(this.lblObjectName, "lblObjectName");
      this.lblObjectName.Name = "lblObjectName";
      this.lblObjectName.TabStop = true;
      // 
      // lblSchema
      // 
      this.globalImageListManager.SetGlobalImages(this.lblSchema, null);
      this.helpTopicProvider.SetHelpFile(this.lblSchema, "");
      this.helpTopicProvider.SetHelpTopic(this.lblSchema, "");
      resources.ApplyResources(this.lblSchema, "lblSchema");
      this.lblSchema.Name = "lblSchema";
      this.lblSchema.TabStop = true;
      // 
      // schemaListControl
      // 
      resources.ApplyResources(this.schemaListControl, "schemaListControl");
      this.schemaListControl.Connection = null;
      this.helpTopicProvider.SetHelpFile(this.schemaListControl, "");
      this.helpTopicProvider.SetHelpTopic(this.schemaListControl, "");
      this.schemaListControl.Name = "schemaListControl";
      this.schemaListControl.SchemaName = "";
      // 
      // CreateStmtCacheTableZosForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pageProperties);
      this.DatabaseObject = "";
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.KeepMarqueeBar = true;
      this.Name = "CreateStmtCacheTableZosForm";
      this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.pageProperties});
      this.ShowSqlPage = true;
      this.TopPanel = this.pnlTableCreator;
      this.Controls.SetChildIndex(this.pageProperties, 0);
      this.pageProperties.ResumeLayout(false);
      this.pnlTableCreator.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edtComment.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }
    }
}

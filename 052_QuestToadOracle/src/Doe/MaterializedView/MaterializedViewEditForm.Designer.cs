using Quest.Toad.Gui;
namespace Quest.Toad.Oracle.Doe.MaterializedView
{
   partial class MaterializedViewEditForm
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      private Quest.Toad.Doe.Base.DoePageControl doePageQuery;
      private System.Windows.Forms.Panel panelTitle;
      private System.Windows.Forms.Panel panelQuery;
      private MaterializedViewQueryControl queryControl;
      private Quest.Toad.Doe.Base.DoePageControl doePageBasicInfo;
      private Quest.Toad.Doe.Base.DoePageControl doePageRefreshInfo;
      private Quest.Toad.Doe.Base.DoePageControl doePagePhysAttributes;
      private Quest.Toad.Doe.Base.DoePageControl doePageIndexPhysAttributes;
      private Quest.Toad.Doe.Base.DoePageControl doePagePartitions;
      private Quest.Toad.Doe.Base.DoePageControl doePageSubPartitionTemplate;
      private Quest.Toad.GlobalizedProperties.LivePropertyGrid mviewPhysicalPropertiesControl;
      private Quest.Toad.GlobalizedProperties.LivePropertyGrid mviewIndexPhysicalPropertiesControl;
      private Quest.Toad.GlobalizedProperties.LivePropertyGrid mviewBasicPropertiesControl;
      private Quest.Toad.GlobalizedProperties.LivePropertyGrid mviewRefreshPropertiesControl;
      private Quest.Toad.Doe.Base.DoePageControl doePageOverflowPhysAttributes;
      private Quest.Toad.GlobalizedProperties.LivePropertyGrid mviewOverflowPhysicalPropertiesControl;
      private Quest.Toad.Oracle.Doe.Partitions.PartitionsCreateAlterControl mviewPartitionsControl;
      private Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.SubPartitionTemplateControl mviewSubPartitionTemplateControl;
      private MaterializedViewNameSchemaTypeControl mviewNameSchemaTypeControl;
      private System.Windows.Forms.ErrorProvider errorProvider;

      #region Windows Form Designer generated code
      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterializedViewEditForm));
         this.doePageQuery = new Quest.Toad.Doe.Base.DoePageControl();
         this.panelQuery = new System.Windows.Forms.Panel();
         this.queryControl = new Quest.Toad.Oracle.Doe.MaterializedView.MaterializedViewQueryControl();
         this.panelTitle = new System.Windows.Forms.Panel();
         this.mviewNameSchemaTypeControl = new Quest.Toad.Oracle.Doe.MaterializedView.MaterializedViewNameSchemaTypeControl();
         this.doePageBasicInfo = new Quest.Toad.Doe.Base.DoePageControl();
         this.mviewBasicPropertiesControl = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
         this.doePageRefreshInfo = new Quest.Toad.Doe.Base.DoePageControl();
         this.mviewRefreshPropertiesControl = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
         this.doePagePhysAttributes = new Quest.Toad.Doe.Base.DoePageControl();
         this.mviewPhysicalPropertiesControl = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
         this.doePageIndexPhysAttributes = new Quest.Toad.Doe.Base.DoePageControl();
         this.mviewIndexPhysicalPropertiesControl = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
         this.doePagePartitions = new Quest.Toad.Doe.Base.DoePageControl();
         this.mviewPartitionsControl = new Quest.Toad.Oracle.Doe.Partitions.PartitionsCreateAlterControl();
         this.doePageSubPartitionTemplate = new Quest.Toad.Doe.Base.DoePageControl();
         this.mviewSubPartitionTemplateControl = new Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.SubPartitionTemplateControl();
         this.doePageOverflowPhysAttributes = new Quest.Toad.Doe.Base.DoePageControl();
         this.mviewOverflowPhysicalPropertiesControl = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
         this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
         this.doePageQuery.SuspendLayout();
         this.panelQuery.SuspendLayout();
         this.panelTitle.SuspendLayout();
         this.doePageBasicInfo.SuspendLayout();
         this.doePageRefreshInfo.SuspendLayout();
         this.doePagePhysAttributes.SuspendLayout();
         this.doePageIndexPhysAttributes.SuspendLayout();
         this.doePagePartitions.SuspendLayout();
         this.doePageSubPartitionTemplate.SuspendLayout();
         this.doePageOverflowPhysAttributes.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // doePageQuery
         // 
         this.doePageQuery.Controls.Add(this.panelQuery);
         this.doePageQuery.Controls.Add(this.panelTitle);
         this.doePageQuery.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePageQuery, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageQuery, "");
         this.doePageQuery.ImageIndex = 44;
         resources.ApplyResources(this.doePageQuery, "doePageQuery");
         this.doePageQuery.Name = "doePageQuery";
         this.doePageQuery.ShowLabel = false;
         this.doePageQuery.ShowPage = true;
         // 
         // panelQuery
         // 
         this.panelQuery.Controls.Add(this.queryControl);
         resources.ApplyResources(this.panelQuery, "panelQuery");
         this.helpTopicProvider.SetHelpFile(this.panelQuery, "");
         this.helpTopicProvider.SetHelpTopic(this.panelQuery, "");
         this.panelQuery.Name = "panelQuery";
         this.panelQuery.TabStop = true;
         // 
         // queryControl
         // 
         this.queryControl.ColumnsListString = "";
         resources.ApplyResources(this.queryControl, "queryControl");
         this.helpTopicProvider.SetHelpFile(this.queryControl, "");
         this.helpTopicProvider.SetHelpTopic(this.queryControl, "");
         this.queryControl.Name = "queryControl";
         this.queryControl.Query = "";
         this.queryControl.QueryInEditor = "";
         this.queryControl.ReadOnly = false;
         // 
         // panelTitle
         // 
         this.panelTitle.Controls.Add(this.mviewNameSchemaTypeControl);
         resources.ApplyResources(this.panelTitle, "panelTitle");
         this.helpTopicProvider.SetHelpFile(this.panelTitle, "");
         this.helpTopicProvider.SetHelpTopic(this.panelTitle, "");
         this.panelTitle.Name = "panelTitle";
         this.panelTitle.TabStop = true;
         // 
         // mviewNameSchemaTypeControl
         // 
         resources.ApplyResources(this.mviewNameSchemaTypeControl, "mviewNameSchemaTypeControl");
         this.helpTopicProvider.SetHelpFile(this.mviewNameSchemaTypeControl, "");
         this.helpTopicProvider.SetHelpTopic(this.mviewNameSchemaTypeControl, "");
         this.mviewNameSchemaTypeControl.Name = "mviewNameSchemaTypeControl";
         // 
         // doePageBasicInfo
         // 
         this.doePageBasicInfo.Controls.Add(this.mviewBasicPropertiesControl);
         this.doePageBasicInfo.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePageBasicInfo, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageBasicInfo, "");
         this.doePageBasicInfo.ImageIndex = 44;
         resources.ApplyResources(this.doePageBasicInfo, "doePageBasicInfo");
         this.doePageBasicInfo.Name = "doePageBasicInfo";
         this.doePageBasicInfo.ShowLabel = false;
         this.doePageBasicInfo.ShowPage = true;
         // 
         // mviewBasicPropertiesControl
         //
         resources.ApplyResources(this.mviewBasicPropertiesControl, "mviewBasicPropertiesControl");
         this.helpTopicProvider.SetHelpFile(this.mviewBasicPropertiesControl, "");
         this.helpTopicProvider.SetHelpTopic(this.mviewBasicPropertiesControl, "");
         this.mviewBasicPropertiesControl.Name = "mviewBasicPropertiesControl";
         this.mviewBasicPropertiesControl.PropertySort = System.Windows.Forms.PropertySort.Categorized;
         this.mviewBasicPropertiesControl.TabStop = false;
         this.mviewBasicPropertiesControl.ToolbarVisible = false;
         // 
         // doePageRefreshInfo
         // 
         this.doePageRefreshInfo.Controls.Add(this.mviewRefreshPropertiesControl);
         this.doePageRefreshInfo.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePageRefreshInfo, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageRefreshInfo, "");
         this.doePageRefreshInfo.ImageIndex = 44;
         resources.ApplyResources(this.doePageRefreshInfo, "doePageRefreshInfo");
         this.doePageRefreshInfo.Name = "doePageRefreshInfo";
         this.doePageRefreshInfo.ShowLabel = false;
         this.doePageRefreshInfo.ShowPage = true;
         // 
         // mviewRefreshPropertiesControl
         // 
         resources.ApplyResources(this.mviewRefreshPropertiesControl, "mviewRefreshPropertiesControl");
         this.helpTopicProvider.SetHelpFile(this.mviewRefreshPropertiesControl, "");
         this.helpTopicProvider.SetHelpTopic(this.mviewRefreshPropertiesControl, "");
         this.mviewRefreshPropertiesControl.Name = "mviewRefreshPropertiesControl";
         this.mviewRefreshPropertiesControl.PropertySort = System.Windows.Forms.PropertySort.Categorized;
         this.mviewRefreshPropertiesControl.TabStop = false;
         this.mviewRefreshPropertiesControl.ToolbarVisible = false;
         // 
         // doePagePhysAttributes
         // 
         this.doePagePhysAttributes.Controls.Add(this.mviewPhysicalPropertiesControl);
         this.doePagePhysAttributes.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePagePhysAttributes, "");
         this.helpTopicProvider.SetHelpTopic(this.doePagePhysAttributes, "");
         this.doePagePhysAttributes.ImageIndex = 44;
         resources.ApplyResources(this.doePagePhysAttributes, "doePagePhysAttributes");
         this.doePagePhysAttributes.Name = "doePagePhysAttributes";
         this.doePagePhysAttributes.ShowLabel = false;
         this.doePagePhysAttributes.ShowPage = true;
         // 
         // mviewPhysicalPropertiesControl
         // 
         resources.ApplyResources(this.mviewPhysicalPropertiesControl, "mviewPhysicalPropertiesControl");
         this.helpTopicProvider.SetHelpFile(this.mviewPhysicalPropertiesControl, "");
         this.helpTopicProvider.SetHelpTopic(this.mviewPhysicalPropertiesControl, "");
         this.mviewPhysicalPropertiesControl.Name = "mviewPhysicalPropertiesControl";
         this.mviewPhysicalPropertiesControl.PropertySort = System.Windows.Forms.PropertySort.Categorized;
         this.mviewPhysicalPropertiesControl.TabStop = false;
         this.mviewPhysicalPropertiesControl.ToolbarVisible = false;
         // 
         // doePageIndexPhysAttributes
         // 
         this.doePageIndexPhysAttributes.Controls.Add(this.mviewIndexPhysicalPropertiesControl);
         this.doePageIndexPhysAttributes.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePageIndexPhysAttributes, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageIndexPhysAttributes, "");
         this.doePageIndexPhysAttributes.ImageIndex = 44;
         resources.ApplyResources(this.doePageIndexPhysAttributes, "doePageIndexPhysAttributes");
         this.doePageIndexPhysAttributes.Name = "doePageIndexPhysAttributes";
         this.doePageIndexPhysAttributes.ShowLabel = false;
         this.doePageIndexPhysAttributes.ShowPage = true;
         // 
         // mviewIndexPhysicalPropertiesControl
         // 
         resources.ApplyResources(this.mviewIndexPhysicalPropertiesControl, "mviewIndexPhysicalPropertiesControl");
         this.helpTopicProvider.SetHelpFile(this.mviewIndexPhysicalPropertiesControl, "");
         this.helpTopicProvider.SetHelpTopic(this.mviewIndexPhysicalPropertiesControl, "");
         this.mviewIndexPhysicalPropertiesControl.Name = "mviewIndexPhysicalPropertiesControl";
         this.mviewIndexPhysicalPropertiesControl.PropertySort = System.Windows.Forms.PropertySort.Categorized;
         this.mviewIndexPhysicalPropertiesControl.TabStop = false;
         this.mviewIndexPhysicalPropertiesControl.ToolbarVisible = false;
         // 
         // doePagePartitions
         // 
         this.doePagePartitions.Controls.Add(this.mviewPartitionsControl);
         this.doePagePartitions.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePagePartitions, "");
         this.helpTopicProvider.SetHelpTopic(this.doePagePartitions, "");
         this.doePagePartitions.ImageIndex = 44;
         resources.ApplyResources(this.doePagePartitions, "doePagePartitions");
         this.doePagePartitions.Name = "doePagePartitions";
         this.doePagePartitions.ShowLabel = false;
         this.doePagePartitions.ShowPage = true;
         // 
         // mviewPartitionsControl
         // 
         resources.ApplyResources(this.mviewPartitionsControl, "mviewPartitionsControl");
         this.helpTopicProvider.SetHelpFile(this.mviewPartitionsControl, "");
         this.helpTopicProvider.SetHelpTopic(this.mviewPartitionsControl, "");
         this.mviewPartitionsControl.Name = "mviewPartitionsControl";
         this.mviewPartitionsControl.TabStop = false;
         // 
         // doePageSubPartitionTemplate
         // 
         this.doePageSubPartitionTemplate.Controls.Add(this.mviewSubPartitionTemplateControl);
         this.doePageSubPartitionTemplate.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePageSubPartitionTemplate, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageSubPartitionTemplate, "");
         this.doePageSubPartitionTemplate.ImageIndex = 44;
         resources.ApplyResources(this.doePageSubPartitionTemplate, "doePageSubPartitionTemplate");
         this.doePageSubPartitionTemplate.Name = "doePageSubPartitionTemplate";
         this.doePageSubPartitionTemplate.ShowLabel = false;
         this.doePageSubPartitionTemplate.ShowPage = true;
         // 
         // mviewSubPartitionTemplateControl
         // 
         resources.ApplyResources(this.mviewSubPartitionTemplateControl, "mviewSubPartitionTemplateControl");
         this.helpTopicProvider.SetHelpFile(this.mviewSubPartitionTemplateControl, "");
         this.helpTopicProvider.SetHelpTopic(this.mviewSubPartitionTemplateControl, "");
         this.mviewSubPartitionTemplateControl.Name = "mviewSubPartitionTemplateControl";
         this.mviewSubPartitionTemplateControl.TabStop = false;
         // 
         // doePageOverflowPhysAttributes
         // 
         this.doePageOverflowPhysAttributes.Controls.Add(this.mviewOverflowPhysicalPropertiesControl);
         this.doePageOverflowPhysAttributes.Description = null;
         resources.ApplyResources(this.doePageOverflowPhysAttributes, "doePageOverflowPhysAttributes");
         this.helpTopicProvider.SetHelpFile(this.doePageOverflowPhysAttributes, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageOverflowPhysAttributes, "");
         this.doePageOverflowPhysAttributes.ImageIndex = 44;
         this.doePageOverflowPhysAttributes.Name = "doePageOverflowPhysAttributes";
         this.doePageOverflowPhysAttributes.ShowLabel = false;
         this.doePageOverflowPhysAttributes.ShowPage = false;
         // 
         // mviewOverflowPhysicalPropertiesControl
         // 
         resources.ApplyResources(this.mviewOverflowPhysicalPropertiesControl, "mviewOverflowPhysicalPropertiesControl");
         this.helpTopicProvider.SetHelpFile(this.mviewOverflowPhysicalPropertiesControl, "");
         this.helpTopicProvider.SetHelpTopic(this.mviewOverflowPhysicalPropertiesControl, "");
         this.mviewOverflowPhysicalPropertiesControl.Name = "mviewOverflowPhysicalPropertiesControl";
         this.mviewOverflowPhysicalPropertiesControl.PropertySort = System.Windows.Forms.PropertySort.Categorized;
         this.mviewOverflowPhysicalPropertiesControl.TabStop = false;
         this.mviewOverflowPhysicalPropertiesControl.ToolbarVisible = false;
         // 
         // errorProvider
         // 
         this.errorProvider.ContainerControl = this;
         // 
         // MaterializedViewEditForm
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.doePageQuery);
         this.Controls.Add(this.doePageOverflowPhysAttributes);
         this.Controls.Add(this.doePageIndexPhysAttributes);
         this.Controls.Add(this.doePagePartitions);
         this.Controls.Add(this.doePageSubPartitionTemplate);
         this.Controls.Add(this.doePagePhysAttributes);
         this.Controls.Add(this.doePageRefreshInfo);
         this.Controls.Add(this.doePageBasicInfo);
         this.DoubleBuffered = true;
         this.helpTopicProvider.SetHelpFile(this, "");
         this.helpTopicProvider.SetHelpTopic(this, "");
         this.Name = "MaterializedViewEditForm";
         this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageQuery,
            this.doePageBasicInfo,
            this.doePageRefreshInfo,
            this.doePagePhysAttributes,
            this.doePageOverflowPhysAttributes,
            this.doePageIndexPhysAttributes,
            this.doePagePartitions,
            this.doePageSubPartitionTemplate});
         this.ShowSqlPage = true;
         this.Load += new System.EventHandler(this.MaterializedViewEditForm_Load);
         this.ActivePageChanged += new System.EventHandler(this.MaterializedViewEditForm_ActivePageChanged);
         this.Controls.SetChildIndex(this.doePageBasicInfo, 0);
         this.Controls.SetChildIndex(this.doePageRefreshInfo, 0);
         this.Controls.SetChildIndex(this.doePagePhysAttributes, 0);
         this.Controls.SetChildIndex(this.doePageSubPartitionTemplate, 0);
         this.Controls.SetChildIndex(this.doePagePartitions, 0);
         this.Controls.SetChildIndex(this.doePageIndexPhysAttributes, 0);
         this.Controls.SetChildIndex(this.doePageOverflowPhysAttributes, 0);
         this.Controls.SetChildIndex(this.doePageQuery, 0);
         this.doePageQuery.ResumeLayout(false);
         this.panelQuery.ResumeLayout(false);
         this.panelTitle.ResumeLayout(false);
         this.doePageBasicInfo.ResumeLayout(false);
         this.doePageRefreshInfo.ResumeLayout(false);
         this.doePagePhysAttributes.ResumeLayout(false);
         this.doePageIndexPhysAttributes.ResumeLayout(false);
         this.doePagePartitions.ResumeLayout(false);
         this.doePageSubPartitionTemplate.ResumeLayout(false);
         this.doePageOverflowPhysAttributes.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion
      #endregion
   }
}

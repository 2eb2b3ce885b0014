#region Using Directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Partitions;

#endregion

namespace Quest.Toad.Oracle.Doe.MaterializedViewLog
{
    partial class MaterializedViewLogEditForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private DoePageControl doeGeneralPage;
        private DoePageControl doePhysicalPage;
        private DoePageControl doePartitionsPage;
        private DoePageControl doeSubpartitionPage;

        #region Windows Form Designer generated code

        /// <summary>
        /// Code supporting generated support for the Designer
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MaterializedViewLogEditForm));
            this.doeGeneralPage = new Quest.Toad.Doe.Base.DoePageControl();
            this.livePropertyGrid1 = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePhysicalPage = new Quest.Toad.Doe.Base.DoePageControl();
            this.livePropertyGrid_Physical = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePartitionsPage = new Quest.Toad.Doe.Base.DoePageControl();
            this.doeSubpartitionPage = new Quest.Toad.Doe.Base.DoePageControl();
            this.partitionsControl = new Quest.Toad.Oracle.Doe.Partitions.PartitionsCreateAlterControl();
            this.subPartitionTemplateControl = new Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.SubPartitionTemplateControl();
            this.doeGeneralPage.SuspendLayout();
            this.doePhysicalPage.SuspendLayout();
            this.doePartitionsPage.SuspendLayout();
            this.doeSubpartitionPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doeGeneralPage
            // 
            this.doeGeneralPage.Controls.Add(this.livePropertyGrid1);
            this.doeGeneralPage.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeGeneralPage, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneralPage, "");
            this.doeGeneralPage.ImageIndex = 44;
            resources.ApplyResources(this.doeGeneralPage, "doeGeneralPage");
            this.doeGeneralPage.Name = "doeGeneralPage";
            this.doeGeneralPage.ShowLabel = false;
            this.doeGeneralPage.ShowPage = true;
            // 
            // livePropertyGrid1
            // 
            resources.ApplyResources(this.livePropertyGrid1, "livePropertyGrid1");
            this.helpTopicProvider.SetHelpFile(this.livePropertyGrid1, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGrid1, "");
            this.livePropertyGrid1.Name = "livePropertyGrid1";
            this.livePropertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.livePropertyGrid1.TabStop = false;
            // 
            // doePhysicalPage
            // 
            this.doePhysicalPage.Controls.Add(this.livePropertyGrid_Physical);
            this.doePhysicalPage.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePhysicalPage, "");
            this.helpTopicProvider.SetHelpTopic(this.doePhysicalPage, "");
            this.doePhysicalPage.ImageIndex = 44;
            resources.ApplyResources(this.doePhysicalPage, "doePhysicalPage");
            this.doePhysicalPage.Name = "doePhysicalPage";
            this.doePhysicalPage.ShowLabel = false;
            this.doePhysicalPage.ShowPage = true;
            // 
            // livePropertyGrid_Physical
            // 
            resources.ApplyResources(this.livePropertyGrid_Physical, "livePropertyGrid_Physical");
            this.helpTopicProvider.SetHelpFile(this.livePropertyGrid_Physical, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGrid_Physical, "");
            this.livePropertyGrid_Physical.Name = "livePropertyGrid_Physical";
            this.livePropertyGrid_Physical.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.livePropertyGrid_Physical.TabStop = false;
            // 
            // doePartitionsPage
            // 
            this.doePartitionsPage.Controls.Add(this.partitionsControl);
            this.doePartitionsPage.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePartitionsPage, "");
            this.helpTopicProvider.SetHelpTopic(this.doePartitionsPage, "");
            this.doePartitionsPage.ImageIndex = 44;
            resources.ApplyResources(this.doePartitionsPage, "doePartitionsPage");
            this.doePartitionsPage.Name = "doePartitionsPage";
            this.doePartitionsPage.ShowLabel = false;
            this.doePartitionsPage.ShowPage = true;
            // 
            // doeSubpartitionPage
            // 
            this.doeSubpartitionPage.Controls.Add(this.subPartitionTemplateControl);
            this.doeSubpartitionPage.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeSubpartitionPage, "");
            this.helpTopicProvider.SetHelpTopic(this.doeSubpartitionPage, "");
            this.doeSubpartitionPage.ImageIndex = 44;
            resources.ApplyResources(this.doeSubpartitionPage, "doeSubpartitionPage");
            this.doeSubpartitionPage.Name = "doeSubpartitionPage";
            this.doeSubpartitionPage.ShowLabel = false;
            this.doeSubpartitionPage.ShowPage = true;
            // 
            // partitionsControl
            // 
            resources.ApplyResources(this.partitionsControl, "partitionsControl");
            this.helpTopicProvider.SetHelpFile(this.partitionsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.partitionsControl, "");
            this.partitionsControl.Name = "partitionsControl";
            this.partitionsControl.TabStop = false;
            // 
            // subPartitionTemplateControl
            // 
            resources.ApplyResources(this.subPartitionTemplateControl, "subPartitionTemplateControl");
            this.helpTopicProvider.SetHelpFile(this.subPartitionTemplateControl, "");
            this.helpTopicProvider.SetHelpTopic(this.subPartitionTemplateControl, "");
            this.subPartitionTemplateControl.Name = "subPartitionTemplateControl";
            // 
            // MaterializedViewLogEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeGeneralPage);
            this.Controls.Add(this.doeSubpartitionPage);
            this.Controls.Add(this.doePartitionsPage);
            this.Controls.Add(this.doePhysicalPage);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "MaterializedViewLogEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneralPage,
            this.doePhysicalPage,
            this.doePartitionsPage,
            this.doeSubpartitionPage});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doePhysicalPage, 0);
            this.Controls.SetChildIndex(this.doePartitionsPage, 0);
            this.Controls.SetChildIndex(this.doeSubpartitionPage, 0);
            this.Controls.SetChildIndex(this.doeGeneralPage, 0);
            this.doeGeneralPage.ResumeLayout(false);
            this.doePhysicalPage.ResumeLayout(false);
            this.doePartitionsPage.ResumeLayout(false);
            this.doeSubpartitionPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private LivePropertyGrid livePropertyGrid1;
        private LivePropertyGrid livePropertyGrid_Physical;
        private PartitionsCreateAlterControl partitionsControl;
        private Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.SubPartitionTemplateControl subPartitionTemplateControl;
    }
}

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    using DevExpress.XtraEditors;
    using Quest.Toad.Doe.Base;
    using Quest.Toad.SAP.Doe.ASE.Controls;
    using Quest.Toad.SAP.Doe.Base.Controls;

    partial class TableEditForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Form Components

        private DoePageControl doePageControlColumns;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelColumns;
        private Quest.Toad.SAP.Doe.ASE.Table.TableColumnsControl tableColumnsControl;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private DoePageControl doePageControlTable;
        private TableConstraintsControl tableConstraintsControl;
        private NameDatabaseOwnerControl nameDatabaseControl;
        private DoePageControl doePageControlUsage;
        private TrlListComboBox trlListComboBoxSegment;
        private LabelControl labelControl1;
        private DoePageControl pagePartition;
        private DoePageControl pageOptions;
        private DataPartitionControl dataPartitionControl1;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyOptions;
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableEditForm));
            this.doePageControlColumns = new Quest.Toad.Doe.Base.DoePageControl();
            this.panelColumns = new System.Windows.Forms.Panel();
            this.tableColumnsControl = new TableColumnsControl();
            this.panelTop = new System.Windows.Forms.Panel();
            this.nameDatabaseControl = new Quest.Toad.SAP.Doe.ASE.Controls.NameDatabaseOwnerControl();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.doePageControlTable = new Quest.Toad.Doe.Base.DoePageControl();
            this.tableConstraintsControl = new TableConstraintsControl();
            this.doePageControlUsage = new Quest.Toad.Doe.Base.DoePageControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.trlListComboBoxSegment = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.pagePartition = new Quest.Toad.Doe.Base.DoePageControl();
            this.dataPartitionControl1 = new DataPartitionControl();
            this.pageOptions = new Quest.Toad.Doe.Base.DoePageControl();
            this.propertyOptions = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePageControlColumns.SuspendLayout();
            this.panelColumns.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.doePageControlTable.SuspendLayout();
            this.doePageControlUsage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlListComboBoxSegment.Properties)).BeginInit();
            this.pagePartition.SuspendLayout();
            this.pageOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControlColumns
            // 
            this.doePageControlColumns.Controls.Add(this.panelColumns);
            this.doePageControlColumns.Controls.Add(this.panelTop);
            this.doePageControlColumns.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlColumns, "");
            this.doePageControlColumns.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlColumns, "doePageControlColumns");
            this.doePageControlColumns.Name = "doePageControlColumns";
            this.doePageControlColumns.ShowLabel = false;
            this.doePageControlColumns.ShowPage = true;
            // 
            // panelColumns
            // 
            this.panelColumns.Controls.Add(this.tableColumnsControl);
            resources.ApplyResources(this.panelColumns, "panelColumns");
            this.helpTopicProvider.SetHelpFile(this.panelColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.panelColumns, "");
            this.panelColumns.Name = "panelColumns";
            this.panelColumns.TabStop = true;
            // 
            // tableColumnsControl
            // 
            resources.ApplyResources(this.tableColumnsControl, "tableColumnsControl");
            this.helpTopicProvider.SetHelpFile(this.tableColumnsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.tableColumnsControl, "");
            this.tableColumnsControl.IsAlter = false;
            this.tableColumnsControl.IsCreateLike = false;
            this.tableColumnsControl.Name = "tableColumnsControl";
            this.tableColumnsControl.Trl = null;
            this.tableColumnsControl.ColumnChanged += new System.EventHandler<ColumnChangedEventArgs>(this.tableColumnsControl_ColumnChanged);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.nameDatabaseControl);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.helpTopicProvider.SetHelpFile(this.panelTop, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
            this.panelTop.Name = "panelTop";
            this.panelTop.TabStop = true;
            // 
            // nameDatabaseControl
            // 
            resources.ApplyResources(this.nameDatabaseControl, "nameDatabaseControl");
            this.helpTopicProvider.SetHelpFile(this.nameDatabaseControl, "");
            this.helpTopicProvider.SetHelpTopic(this.nameDatabaseControl, "");
            this.nameDatabaseControl.Name = "nameDatabaseControl";
            this.nameDatabaseControl.NameLabel = "Name:";
            this.nameDatabaseControl.ObjectName = "";
            this.nameDatabaseControl.ObjectOwner = "";
            this.nameDatabaseControl.ObjectSchema = "";
            this.nameDatabaseControl.OwnerLabel = "Owner:";
            this.nameDatabaseControl.SchemaLabel = "Database:";
            this.nameDatabaseControl.ShowDatabase = true;
            this.nameDatabaseControl.ShowName = true;
            this.nameDatabaseControl.ShowOwner = true;
            this.nameDatabaseControl.DatabaseObjectChanged += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.nameDatabaseControl_DatabaseObjectChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // doePageControlTable
            // 
            this.doePageControlTable.Controls.Add(this.tableConstraintsControl);
            this.doePageControlTable.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlTable, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlTable, "");
            this.doePageControlTable.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlTable, "doePageControlTable");
            this.doePageControlTable.Name = "doePageControlTable";
            this.doePageControlTable.ShowLabel = false;
            this.doePageControlTable.ShowPage = true;
            // 
            // tableConstraintsControl
            // 
            this.tableConstraintsControl.Columns = null;
            resources.ApplyResources(this.tableConstraintsControl, "tableConstraintsControl");
            this.helpTopicProvider.SetHelpFile(this.tableConstraintsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.tableConstraintsControl, "");
            this.tableConstraintsControl.IsAlter = false;
            this.tableConstraintsControl.Name = "tableConstraintsControl";
            this.tableConstraintsControl.TabStop = false;
            this.tableConstraintsControl.Trl = null;
            // 
            // doePageControlUsage
            // 
            this.doePageControlUsage.Controls.Add(this.trlListComboBoxSegment);
            this.doePageControlUsage.Controls.Add(this.labelControl1);
            this.doePageControlUsage.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlUsage, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlUsage, "");
            this.doePageControlUsage.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlUsage, "doePageControlUsage");
            this.doePageControlUsage.Name = "doePageControlUsage";
            this.doePageControlUsage.ShowLabel = false;
            this.doePageControlUsage.ShowPage = true;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // pagePartition
            // 
            this.pagePartition.Controls.Add(this.dataPartitionControl1);
            this.pagePartition.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pagePartition, "");
            this.helpTopicProvider.SetHelpTopic(this.pagePartition, "");
            this.pagePartition.ImageIndex = 44;
            resources.ApplyResources(this.pagePartition, "pagePartition");
            this.pagePartition.Name = "pagePartition";
            this.pagePartition.Text = "Partitions";
            this.pagePartition.ShowLabel = false;
            this.pagePartition.ShowPage = true;
            // 
            // pageOptions
            // 
            this.pageOptions.Controls.Add(this.propertyOptions);
            this.pageOptions.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.pageOptions, "");
            this.pageOptions.ImageIndex = 44;
            resources.ApplyResources(this.pageOptions, "pageOptions");
            this.pageOptions.Name = "pageOptions";
            this.pageOptions.Text = "Options";
            this.pageOptions.ShowLabel = false;
            this.pageOptions.ShowPage = true;
      
            // 
            // propertyOptions
            // 
            resources.ApplyResources(this.propertyOptions, "propertyOptions");
            this.helpTopicProvider.SetHelpFile(this.propertyOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyOptions, "");
            this.propertyOptions.Name = "propertyOptions";
            this.propertyOptions.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.toolTip.SetSuperTip(this.propertyOptions, null);
            this.propertyOptions.ToolbarVisible = true;
            this.propertyOptions.HelpVisible = true;
            this.propertyOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // dataPartitionControl1
            // 
            this.dataPartitionControl1.Columns = null;
            resources.ApplyResources(this.dataPartitionControl1, "dataPartitionControl1");
            this.helpTopicProvider.SetHelpFile(this.dataPartitionControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.dataPartitionControl1, "");
            this.dataPartitionControl1.IsAlter = false;
            this.dataPartitionControl1.IsCreate = false;
            this.dataPartitionControl1.Name = "dataPartitionControl1";
            this.dataPartitionControl1.Trl = null;
            this.dataPartitionControl1.PType = PartitionType.RoundRobin;
            this.dataPartitionControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            //           
            // trlListComboBoxSegment
            // 
            this.helpTopicProvider.SetHelpFile(this.trlListComboBoxSegment, "");
            this.helpTopicProvider.SetHelpTopic(this.trlListComboBoxSegment, "");
            resources.ApplyResources(this.trlListComboBoxSegment, "trlListComboBoxSegment");
            this.trlListComboBoxSegment.Name = "trlListComboBoxSegment";
            this.trlListComboBoxSegment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trlListComboBox1.Properties.Buttons"))))});
            this.trlListComboBoxSegment.Trl = null;
            // 
            // TableEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pagePartition);
            this.Controls.Add(this.pageOptions);
            this.Controls.Add(this.doePageControlUsage);
            this.Controls.Add(this.doePageControlColumns);
            this.Controls.Add(this.doePageControlTable);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "TableEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlColumns,
            this.doePageControlTable,
            this.doePageControlUsage,
            this.pagePartition,
            this.pageOptions});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.TopPanel = this.panelTop;
            this.Load += new System.EventHandler(this.TableEditForm_Load);
            this.SelectErrorContext += new Quest.Toad.Doe.SelectErrorContextHandler(this.TableEditForm_SelectErrorContext);
            this.ActivePageChanged += new System.EventHandler(TableEditForm_ActivePageChanged);
            this.Controls.SetChildIndex(this.doePageControlTable, 0);
            this.Controls.SetChildIndex(this.doePageControlColumns, 0);
            this.Controls.SetChildIndex(this.doePageControlUsage, 0);
            this.Controls.SetChildIndex(this.pagePartition, 0);
            this.Controls.SetChildIndex(this.pageOptions, 0);
            this.doePageControlColumns.ResumeLayout(false);
            this.panelColumns.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.doePageControlTable.ResumeLayout(false);
            this.doePageControlUsage.ResumeLayout(false);
            this.doePageControlUsage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlListComboBoxSegment.Properties)).EndInit();
            this.pagePartition.ResumeLayout(false);
            this.pageOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}

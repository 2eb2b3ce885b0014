namespace Quest.Toad.SAPHana.Doe.SAPHana.Table {
	partial class TableEditForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			this.tableColumnsControl = new Quest.Toad.SAPHana.Doe.SAPHana.Table.TableColumnsControl();
			this.panelTop = new System.Windows.Forms.Panel();
			this.nameSchemaTypeControl = new Quest.Toad.SAPHana.Controls.NameSchemaTypeControl();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.doePageControlTable = new Quest.Toad.Doe.Base.DoePageControl();
			this.tableConstraintsControl = new Quest.Toad.SAPHana.Doe.SAPHana.Table.TableConstraintsControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.doePageControlSeries = new Quest.Toad.Doe.Base.DoePageControl();
			this.seriesOptions = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.doePageControlColumns.SuspendLayout();
			this.panelColumns.SuspendLayout();
			this.panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.doePageControlTable.SuspendLayout();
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
			this.tableColumnsControl.ColumnChanged += new System.EventHandler<Quest.Toad.SAPHana.Doe.SAPHana.Table.ColumnChangedEventArgs>(this.tableColumnsControl_ColumnChanged);
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.nameSchemaTypeControl);
			resources.ApplyResources(this.panelTop, "panelTop");
			this.helpTopicProvider.SetHelpFile(this.panelTop, "");
			this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
			this.panelTop.Name = "panelTop";
			this.panelTop.TabStop = true;
			// 
			// nameSchemaTypeControl
			// 
			resources.ApplyResources(this.nameSchemaTypeControl, "nameSchemaTypeControl");
			this.helpTopicProvider.SetHelpFile(this.nameSchemaTypeControl, "");
			this.helpTopicProvider.SetHelpTopic(this.nameSchemaTypeControl, "");
			this.nameSchemaTypeControl.Name = "nameSchemaTypeControl";
			this.nameSchemaTypeControl.NameLabel = "Name:";
			this.nameSchemaTypeControl.ObjectName = "";
			this.nameSchemaTypeControl.ObjectSchema = "";
			this.nameSchemaTypeControl.TypeLabel = "Type:";
			this.nameSchemaTypeControl.SchemaLabel = "Schema:";
			this.nameSchemaTypeControl.ShowSchema = true;
			this.nameSchemaTypeControl.ShowName = true;
			this.nameSchemaTypeControl.ShowType = true;
			this.nameSchemaTypeControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nameSchemaTypeControl.TypeControl.EditValueChanged += new System.EventHandler(this.TypeControl_EditValueChanged);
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
			this.tableConstraintsControl.IsCreate = false;
			this.tableConstraintsControl.Name = "tableConstraintsControl";
			this.tableConstraintsControl.TabStop = false;
			this.tableConstraintsControl.Trl = null;
			// 
			// labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// doePageControlSeries
			// 
			this.doePageControlSeries.Controls.Add(this.seriesOptions);
			resources.ApplyResources(this.doePageControlSeries, "doePageControlSeries");
			this.helpTopicProvider.SetHelpFile(this.doePageControlSeries, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControlSeries, "");
			this.doePageControlSeries.ImageIndex = 44;
			this.doePageControlSeries.Name = "doePageControlSeries";
			this.doePageControlSeries.ShowLabel = false;
			this.doePageControlSeries.ShowPage = true;
			// 
			// seriesOptions
			// 
			resources.ApplyResources(this.seriesOptions, "seriesOptions");
			this.helpTopicProvider.SetHelpFile(this.seriesOptions, "");
			this.helpTopicProvider.SetHelpTopic(this.seriesOptions, "");
			this.seriesOptions.Name = "seriesOptions";
			this.seriesOptions.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			// 
			// TableEditForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doePageControlSeries);
			this.Controls.Add(this.doePageControlColumns);
			this.Controls.Add(this.doePageControlTable);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.Name = "TableEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlColumns,
            this.doePageControlTable,
            this.doePageControlSeries});
			this.ShowRefresh = false;
			this.ShowSqlPage = true;
			this.TopPanel = this.panelTop;
			this.Load += new System.EventHandler(this.TableEditForm_Load);
			this.SelectErrorContext += new Quest.Toad.Doe.SelectErrorContextHandler(this.TableEditForm_SelectErrorContext);
			this.ActivePageChanged += new System.EventHandler(this.TableEditForm_ActivePageChanged);
			this.Controls.SetChildIndex(this.doePageControlTable, 0);
			this.Controls.SetChildIndex(this.doePageControlColumns, 0);
			this.Controls.SetChildIndex(this.doePageControlSeries, 0);
			this.doePageControlColumns.ResumeLayout(false);
			this.panelColumns.ResumeLayout(false);
			this.panelTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.doePageControlTable.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private Quest.Toad.Doe.Base.DoePageControl doePageControlColumns;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelColumns;
		private TableColumnsControl tableColumnsControl;
		private Quest.Toad.SAPHana.Controls.NameSchemaTypeControl nameSchemaTypeControl;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlTable;
		private TableConstraintsControl tableConstraintsControl;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlSeries;
		private GlobalizedProperties.LivePropertyGrid seriesOptions;
	}
}

using System;
namespace Quest.Toad.Odbc.Doe.Table
{
    partial class TableEditForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;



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
            this.tableColumnsControl = CreateTableColumnsControl();
            this.panelTop = new System.Windows.Forms.Panel();
            this.flowLayoutPanelTempTable = new System.Windows.Forms.FlowLayoutPanel();
            this.checkEditTemporary = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDefault = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditLocal = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditGlobal = new DevExpress.XtraEditors.CheckEdit();
            this.nameSchemaControl = new Quest.Toad.Doe.Components.NameSchemaControl();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.doePageControlTable = new Quest.Toad.Doe.Base.DoePageControl();
            this.tableConstraintsControl = CreateTableConstraintsControl();
            this.doePageControlColumns.SuspendLayout();
            this.panelColumns.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.flowLayoutPanelTempTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditTemporary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLocal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGlobal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.doePageControlTable.SuspendLayout();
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
            this.panelTop.Controls.Add(this.flowLayoutPanelTempTable);
            this.panelTop.Controls.Add(this.nameSchemaControl);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.helpTopicProvider.SetHelpFile(this.panelTop, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
            this.panelTop.Name = "panelTop";
            this.panelTop.TabStop = true;
            // 
            // flowLayoutPanelTempTable
            // 
            this.flowLayoutPanelTempTable.Controls.Add(this.checkEditTemporary);
            this.flowLayoutPanelTempTable.Controls.Add(this.checkEditDefault);
            this.flowLayoutPanelTempTable.Controls.Add(this.checkEditLocal);
            this.flowLayoutPanelTempTable.Controls.Add(this.checkEditGlobal);
            resources.ApplyResources(this.flowLayoutPanelTempTable, "flowLayoutPanelTempTable");
            this.helpTopicProvider.SetHelpFile(this.flowLayoutPanelTempTable, "");
            this.helpTopicProvider.SetHelpTopic(this.flowLayoutPanelTempTable, "");
            this.flowLayoutPanelTempTable.Name = "flowLayoutPanelTempTable";
            // 
            // checkEditTemporary
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEditTemporary, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditTemporary, "");
            resources.ApplyResources(this.checkEditTemporary, "checkEditTemporary");
            this.checkEditTemporary.Name = "checkEditTemporary";
            this.checkEditTemporary.Properties.Caption = resources.GetString("checkEditTemporary.Properties.Caption");
            this.checkEditTemporary.CheckedChanged += new System.EventHandler(this.checkEditTemporary_CheckedChanged);
            // 
            // checkEditDefault
            // 
            resources.ApplyResources(this.checkEditDefault, "checkEditDefault");
            this.helpTopicProvider.SetHelpFile(this.checkEditDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditDefault, "");
            this.checkEditDefault.Name = "checkEditDefault";
            this.checkEditDefault.Properties.Caption = resources.GetString("checkEditDefault.Properties.Caption");
            this.checkEditDefault.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditDefault.Properties.RadioGroupIndex = 0;
            // 
            // checkEditLocal
            // 
            resources.ApplyResources(this.checkEditLocal, "checkEditLocal");
            this.helpTopicProvider.SetHelpFile(this.checkEditLocal, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditLocal, "");
            this.checkEditLocal.Name = "checkEditLocal";
            this.checkEditLocal.Properties.Caption = resources.GetString("checkEditLocal.Properties.Caption");
            this.checkEditLocal.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditLocal.Properties.RadioGroupIndex = 0;
            this.checkEditLocal.TabStop = false;
            // 
            // checkEditGlobal
            // 
            resources.ApplyResources(this.checkEditGlobal, "checkEditGlobal");
            this.helpTopicProvider.SetHelpFile(this.checkEditGlobal, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditGlobal, "");
            this.checkEditGlobal.Name = "checkEditGlobal";
            this.checkEditGlobal.Properties.Caption = resources.GetString("checkEditGlobal.Properties.Caption");
            this.checkEditGlobal.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditGlobal.Properties.RadioGroupIndex = 0;
            this.checkEditGlobal.TabStop = false;
            // 
            // nameSchemaControl
            // 
            resources.ApplyResources(this.nameSchemaControl, "nameSchemaControl");
            this.helpTopicProvider.SetHelpFile(this.nameSchemaControl, "");
            this.helpTopicProvider.SetHelpTopic(this.nameSchemaControl, "");
            this.nameSchemaControl.Name = "nameSchemaControl";
            this.nameSchemaControl.NameLabel = "Name:";
            this.nameSchemaControl.ObjectName = "";
            this.nameSchemaControl.ObjectSchema = "";
            this.nameSchemaControl.SchemaLabel = "Schema:";
            this.nameSchemaControl.ShowName = true;
            this.nameSchemaControl.ShowSchema = true;
            this.nameSchemaControl.DatabaseObjectChanged += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.nameSchemaControl_DatabaseObjectChanged);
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
            this.tableConstraintsControl.Name = "tableConstraintsControl";
            this.tableConstraintsControl.TabStop = false;
            this.tableConstraintsControl.Trl = null;
            // 
            // TableEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageControlColumns);
            this.Controls.Add(this.doePageControlTable);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "TableEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlColumns,
            this.doePageControlTable});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.TopPanel = this.panelTop;
            this.Load += new System.EventHandler(this.TableEditForm_Load);
            this.SelectErrorContext += new Quest.Toad.Doe.SelectErrorContextHandler(this.TableEditForm_SelectErrorContext);
            this.Controls.SetChildIndex(this.doePageControlTable, 0);
            this.Controls.SetChildIndex(this.doePageControlColumns, 0);
            this.doePageControlColumns.ResumeLayout(false);
            this.panelColumns.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.flowLayoutPanelTempTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditTemporary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLocal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGlobal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.doePageControlTable.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Quest.Toad.Doe.Base.DoePageControl doePageControlColumns;
        private System.Windows.Forms.Panel panelTop;
        private Quest.Toad.Doe.Components.NameSchemaControl nameSchemaControl;
        private System.Windows.Forms.Panel panelColumns;
        private TableColumnsControl tableColumnsControl;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Quest.Toad.Doe.Base.DoePageControl doePageControlTable;
        private TableConstraintsControl tableConstraintsControl;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelTempTable;
        private DevExpress.XtraEditors.CheckEdit checkEditDefault;
        private DevExpress.XtraEditors.CheckEdit checkEditLocal;
        private DevExpress.XtraEditors.CheckEdit checkEditGlobal;
        private DevExpress.XtraEditors.CheckEdit checkEditTemporary;
    }
}

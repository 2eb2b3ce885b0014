namespace Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate
{
   partial class SubPartitionTemplateControl
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if ( disposing && ( components != null ) )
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubPartitionTemplateControl));
         panel1 = new System.Windows.Forms.Panel();
         partitionAttrGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
         panel2 = new System.Windows.Forms.Panel();
         subpartListGrid = new Grid.ToadGridControl();
         buttonTablespaces = new DevExpress.XtraEditors.SimpleButton();
         buttonAutoAdd = new DevExpress.XtraEditors.SimpleButton();
         label1 = new System.Windows.Forms.Label();
         buttonAdd = new DevExpress.XtraEditors.SimpleButton();
         buttonDelete = new DevExpress.XtraEditors.SimpleButton();
         splitter1 = new System.Windows.Forms.Splitter();

         panel1.SuspendLayout();
         panel2.SuspendLayout();
         SuspendLayout();

         //------------------------
         // panel1
         //------------------------
         panel1.Controls.Add(partitionAttrGrid);
         resources.ApplyResources(panel1, "panel1");
         panel1.Name = "panel1";

         //------------------------
         // partitionAttrGrid
         //------------------------
         resources.ApplyResources(partitionAttrGrid, "partitionAttrGrid");
         partitionAttrGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
         partitionAttrGrid.Name = "partitionAttrGrid";
         partitionAttrGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
         partitionAttrGrid.ToolbarVisible = false;

         //------------------------
         // panel2
         //------------------------
         panel2.Controls.Add(subpartListGrid);
         panel2.Controls.Add(buttonTablespaces);
         panel2.Controls.Add(buttonAutoAdd);
         panel2.Controls.Add(label1);
         panel2.Controls.Add(buttonAdd);
         panel2.Controls.Add(buttonDelete);
         resources.ApplyResources(panel2, "panel2");
         panel2.Name = "panel2";

         //------------------------
         // subpartListGrid
         //------------------------
         subpartListGrid.AllowCardView = true;
         subpartListGrid.AllowDeleteRow = true;
         subpartListGrid.AllowFilter = Grid.SettingOverride.No;
         subpartListGrid.AllowFooter = Grid.SettingOverride.No;
         subpartListGrid.AllowGridView = true;
         subpartListGrid.AllowGroup = Grid.SettingOverride.Yes;
         subpartListGrid.AllowInsertRow = true;
         subpartListGrid.AllowOpenAsChart = false;
         subpartListGrid.AllowOpenInPivotGrid = false;
         subpartListGrid.AllowOpenInReportDesigner = true;
         subpartListGrid.AllowOpenInTableBrowser = true;
         subpartListGrid.AllowSaveToXSD = true;
         subpartListGrid.AllowSort = Grid.SettingOverride.No;
         resources.ApplyResources(subpartListGrid, "subpartListGrid");
         subpartListGrid.AutoBestFit = Grid.SettingOverride.No;
         subpartListGrid.AutoPopulateColumns = true;
         subpartListGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
         subpartListGrid.ColumnAutoWidth = true;
         subpartListGrid.Connection = null;
         subpartListGrid.DataSource = null;
         subpartListGrid.DefaultSchema = null;
         subpartListGrid.DisposeOldSource = true;
         subpartListGrid.Editable = true;
         subpartListGrid.ForceReadAll = false;
         subpartListGrid.ForceSingleClickEditing = false;
         subpartListGrid.Name = "subpartListGrid";
         subpartListGrid.ShowContextMenu = false;
         subpartListGrid.ShowNavigatorPanel = Grid.SettingOverride.Yes;
         subpartListGrid.ShowNavigatorPanelEditButtons = true;
         subpartListGrid.UseEmbeddedNavigator = false;
         subpartListGrid.Load += new System.EventHandler(subpartListGrid_Load);

         //------------------------
         // buttonTablespaces
         //------------------------
         resources.ApplyResources(buttonTablespaces, "buttonTablespaces");
         buttonTablespaces.Name = "buttonTablespaces";
         buttonTablespaces.Click += new System.EventHandler(buttonTablespaces_Click);

         //------------------------
         // buttonAutoAdd
         //------------------------
         resources.ApplyResources(buttonAutoAdd, "buttonAutoAdd");
         buttonAutoAdd.Name = "buttonAutoAdd";
         buttonAutoAdd.Click += new System.EventHandler(buttonAutoAdd_Click);

         //------------------------
         // label1
         //------------------------
         resources.ApplyResources(label1, "label1");
         label1.Name = "label1";

         //------------------------
         // buttonAdd
         //------------------------
         resources.ApplyResources(buttonAdd, "buttonAdd");
         buttonAdd.Name = "buttonAdd";
         buttonAdd.Click += new System.EventHandler(buttonAdd_Click);

         //------------------------
         // buttonDelete
         //------------------------
         resources.ApplyResources(buttonDelete, "buttonDelete");
         buttonDelete.Name = "buttonDelete";
         buttonDelete.Click += new System.EventHandler(buttonDelete_Click);

         //------------------------
         // splitter1
         //------------------------
         splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
         resources.ApplyResources(splitter1, "splitter1");
         splitter1.Name = "splitter1";
         splitter1.TabStop = false;

         //------------------------
         // SubPartitionTemplateControl
         //------------------------
         resources.ApplyResources(this, "$this");
         AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         Controls.Add(splitter1);
         Controls.Add(panel2);
         Controls.Add(panel1);
         Name = "SubPartitionTemplateControl";

         panel1.ResumeLayout(false);
         panel2.ResumeLayout(false);
         panel2.PerformLayout();
         ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.Splitter splitter1;
      private Quest.Toad.GlobalizedProperties.LivePropertyGrid partitionAttrGrid;
      private DevExpress.XtraEditors.SimpleButton buttonTablespaces;
      private DevExpress.XtraEditors.SimpleButton buttonAutoAdd;
      private System.Windows.Forms.Label label1;
      private DevExpress.XtraEditors.SimpleButton buttonAdd;
      private DevExpress.XtraEditors.SimpleButton buttonDelete;
      private Grid.ToadGridControl subpartListGrid;
   }
}

using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using DevExpress.XtraGrid.Views.Grid;

namespace Quest.Toad.Oracle.Doe.Partitions
{
  public sealed class PartitionAddEditControl : Quest.Toad.Controls.BaseUserControl
  {
    AttrPartitionRecord _partitionRecord = null;
    System.Collections.ArrayList _columnList = null;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox upperBoundEditor;
    private DevExpress.XtraGrid.Views.Grid.GridView _baseView;

    public PartitionAddEditControl()
    {
      InitializeComponent();
      CustomInit();
    }

    private void CustomInit()
    {
      this.gridUpperBound.AllowGroup = Quest.Toad.Grid.SettingOverride.Yes;
      this._columnList = new System.Collections.ArrayList();
      this.upperBoundEditor = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this._baseView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this._baseView.Columns.AddRange(new  DevExpress.XtraGrid.Columns.GridColumn[] {
        new DevExpress.XtraGrid.Columns.GridColumn(), new DevExpress.XtraGrid.Columns.GridColumn(), new DevExpress.XtraGrid.Columns.GridColumn()});

      DevExpress.XtraGrid.Columns.GridColumn gc= this._baseView.Columns[0];
      gc.FieldName = "ColumnName";
      gc.Caption = Global.GetString("Column Name");
      setColumnOptions(gc);
      gc.VisibleIndex = 0;
      gc.OptionsColumn.AllowEdit = true;
      gc.OptionsColumn.ReadOnly = false;


      gc = this._baseView.Columns[1];
      gc.FieldName = "DataType";
      gc.Caption = Global.GetString("Type");
      setColumnOptions(gc);
      gc.VisibleIndex = 1;

      gc = this._baseView.Columns[2];
      gc.FieldName = "UpperBound";
      gc.Caption = Global.GetString("Upper Bound");
      gc.ColumnEdit = this.upperBoundEditor;
      setColumnOptions(gc);
      gc.VisibleIndex = 2;

      this.gridViewUpperBound.OptionsMenu.EnableColumnMenu = false;
      this.gridViewUpperBound.OptionsMenu.EnableFooterMenu = false;
      this.gridViewUpperBound.OptionsMenu.EnableGroupPanelMenu = false;
      this.gridViewUpperBound.OptionsView.ShowFooter = false;
      this.gridViewUpperBound.OptionsView.ShowGroupPanel = false;
      this.gridViewUpperBound.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
      this.gridViewUpperBound.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
      this.gridViewUpperBound.OptionsCustomization.AllowFilter = false;
      this.gridViewUpperBound.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewUpperBound.OptionsSelection.MultiSelect = false;
      this.gridViewUpperBound.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
    }


    public GridView gridViewUpperBound
    {
        get
        {
            return (GridView)gridUpperBound.GridControl.MainView;
        }
    }


    public void ActivateControl(AttrPartitionRecord partitionRecord)
    {
      _partitionRecord = partitionRecord;

      if (_partitionRecord.ParentAttributes.ActionType != Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Alter)
      {
          tabControl.TabPages.Remove(tabPageAlterOptions);
      } else if (_partitionRecord.IsAdded){
          tabControl.TabPages.Remove(tabPageAlterOptions);
      }
      else
      {
          alterOptionsLpg.SelectedObject = _partitionRecord.AlterAllocateOptions;
          _partitionRecord.AlterAllocateOptions.OnPropertiesUpdated(this, null);
      }

      _columnList.Clear();
      if (_partitionRecord.ParentAttributes.AttrPartition.PartitionColumns != null && _partitionRecord.ParentAttributes.AttrPartition.PartitionColumns.Length > 0)
      {
        string[] columnNames = _partitionRecord.ParentAttributes.AttrPartition.PartitionColumns.Split(',');
        foreach (var item in columnNames)
        {
          //we must get the Columnname and the datatype
          foreach (object rec in partitionRecord.ParentAttributes.ParentObjectColumnsList)
          {
            string columnNameX = "";
            string dataType = "";
            System.Reflection.PropertyInfo[] props = rec.GetType().GetProperties(); 
            foreach (PropertyInfo pr in props)
            {
              if (pr.Name == "ColumnName")
              {
                columnNameX = pr.GetValue(rec, null).ToString();
              }
              if (pr.Name == "DataType")
              {
                dataType = pr.GetValue(rec, null).ToString();
              }   
            }
            if (columnNameX.Trim() == item.Trim())
            {
              AttrParedDownColumn record = new AttrParedDownColumn(columnNameX, dataType);
              _columnList.Add(record);
            }
          }
        }
        if (_partitionRecord.UpperBound != null && _partitionRecord.UpperBound.Length > 0)
        {
          string[] upperBounds = _partitionRecord.UpperBound.Split(',');
          for (int i = 0; i < upperBounds.Length; i++)
          {
            if (i < _columnList.Count)
            {
              AttrParedDownColumn record = (AttrParedDownColumn) _columnList[i];
              record.UpperBound = upperBounds[i].Trim();
            }
          }          
        }
      }
      gridUpperBound.DataSource = _columnList;
      InitGrid();

      //STORAGE
      PhysicalAttrLPG.SelectedObject = _partitionRecord.StoragePhysical;
      //SUBPARTITIONS
      partitionSubpartitionAddEditControl.ActivateControl(partitionRecord);
  




      textBoxPartitionName.Text = _partitionRecord.PartitionName;
      if (_partitionRecord.ParentAttributes.AttrPartition.SubpartitionColumns.Length < 1)
      {
          partitionSubpartitionAddEditControl.Enabled = false;
      }
      else {
          partitionSubpartitionAddEditControl.Enabled = true;
      }


      upperBoundEditor.Items.Clear();
      if (_partitionRecord.ParentAttributes.AttrPartition.PartitionsType == Enums.EnumPartitionType.Range)
      {
        upperBoundEditor.Items.Add("MAXVALUE");
      }
      else if (_partitionRecord.ParentAttributes.AttrPartition.PartitionsType == Quest.Toad.Oracle.Doe.Partitions.Enums.EnumPartitionType.List)
      {
          upperBoundEditor.Items.Add("DEFAULT");
          this.gridViewUpperBound.Columns["UpperBound"].Caption = Global.GetString("Values");
      }
    }

    private void InitGrid()
    {
      this.gridViewUpperBound.Synchronize(this._baseView, DevExpress.XtraGrid.Views.Base.SynchronizationMode.Visual);
    }

    private static void setColumnOptions(DevExpress.XtraGrid.Columns.GridColumn gc)
    {
      gc.OptionsColumn.AllowSize = false;
      gc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      gc.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
      gc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      gc.OptionsFilter.AllowAutoFilter = false;
      gc.OptionsFilter.AllowFilter = false;
    }

    public string UpperBound
    {
      get
      {
        var sb = new System.Text.StringBuilder();
        if (_columnList != null && _columnList.Count > 0)
        {
          for (int i = 0; i < _columnList.Count; i++)
          {
            AttrParedDownColumn record = (AttrParedDownColumn) _columnList[i];
            if (i > 0) {
              sb.Append (", ");
                
            }
            

            sb.Append(record.UpperBound);
          }
        }
        return sb.ToString();
      }
    }

    public string PartitionName
    {
        get
        {
            return textBoxPartitionName.Text;
        }
    }

    private void gridUpperBound_Load(object sender, EventArgs e)
    {
      this.InitGrid();
    }

    private void textBoxPartitionName_TextChanged(object sender, EventArgs e)
    {
      if (_partitionRecord != null)
      {
        _partitionRecord.PartitionName = textBoxPartitionName.Text;
      }
    }

    #region Component Designer generated code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartitionAddEditControl));
      this.panel1 = new System.Windows.Forms.Panel();
      this.textBoxPartitionName = new DevExpress.XtraEditors.TextEdit();
      this.label1 = new System.Windows.Forms.Label();
      this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tabPageGeneral = new System.Windows.Forms.TabPage();
      this.gridUpperBound = new Quest.Toad.Grid.ToadGridControl();
      this.tabPageStorage = new System.Windows.Forms.TabPage();
      this.PhysicalAttrLPG = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
      this.tabPageAlterOptions = new System.Windows.Forms.TabPage();
      this.alterOptionsLpg = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
      this.tabPageSubPartitions = new System.Windows.Forms.TabPage();
      this.partitionSubpartitionAddEditControl = new PartitionSubpartitionAddEditControl();
      this.panel1.SuspendLayout();
      this.textBoxPartitionName.Properties.BeginInit();
      this.tabControl.SuspendLayout();
      this.tabPageGeneral.SuspendLayout();
      this.tabPageStorage.SuspendLayout();
      this.tabPageAlterOptions.SuspendLayout();
      this.tabPageSubPartitions.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
     
      this.helpTopicProvider.SetHelpFile(this.panel1, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.panel1, "using_attributes_for_partitions.htm");
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this.textBoxPartitionName);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Name = "panel1";
      // 
      // textBoxPartitionName
      // 
     
      this.helpTopicProvider.SetHelpFile(this.textBoxPartitionName, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.textBoxPartitionName, "using_attributes_for_partitions.htm");
      resources.ApplyResources(this.textBoxPartitionName, "textBoxPartitionName");
      this.textBoxPartitionName.Name = "textBoxPartitionName";
      this.textBoxPartitionName.TextChanged += new System.EventHandler(this.textBoxPartitionName_TextChanged);
      // 
      // label1
      // 
     
      this.helpTopicProvider.SetHelpFile(this.label1, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.label1, "using_attributes_for_partitions.htm");
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // tabControl
      // 
      resources.ApplyResources(this.tabControl, "tabControl");
     
      this.tabControl.Controls.Add(this.tabPageGeneral);
      this.tabControl.Controls.Add(this.tabPageStorage);
      this.tabControl.Controls.Add(this.tabPageAlterOptions);
      this.tabControl.Controls.Add(this.tabPageSubPartitions);
      this.helpTopicProvider.SetHelpFile(this.tabControl, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.tabControl, "using_attributes_for_partitions.htm");
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      // 
      // tabPageGeneral
      // 
      this.tabPageGeneral.Controls.Add(this.gridUpperBound);
      this.helpTopicProvider.SetHelpFile(this.tabPageGeneral, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.tabPageGeneral, "using_attributes_for_partitions.htm");
      resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
      this.tabPageGeneral.Name = "tabPageGeneral";
      this.tabPageGeneral.UseVisualStyleBackColor = true;
      // 
      // gridUpperBound
      // 
     
      this.gridUpperBound.AllowCardView = true;
      this.gridUpperBound.AllowDeleteRow = true;
      this.gridUpperBound.AllowFilter = Quest.Toad.Grid.SettingOverride.No;
      this.gridUpperBound.AllowFooter = Quest.Toad.Grid.SettingOverride.No;
      this.gridUpperBound.AllowGridView = true;
      this.gridUpperBound.AllowGroup = Quest.Toad.Grid.SettingOverride.No;
      this.gridUpperBound.AllowInsertRow = true;
      this.gridUpperBound.AllowOpenAsChart = false;
      this.gridUpperBound.AllowOpenInPivotGrid = false;
      this.gridUpperBound.AllowOpenInReportDesigner = false;
      this.gridUpperBound.AllowOpenInTableBrowser = false;
      this.gridUpperBound.AllowSaveToXSD = true;
      this.gridUpperBound.AllowSort = Quest.Toad.Grid.SettingOverride.No;
      this.gridUpperBound.AutoBestFit = Quest.Toad.Grid.SettingOverride.No;
      this.gridUpperBound.AutoPopulateColumns = true;
      this.gridUpperBound.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.gridUpperBound.ColumnAutoWidth = true;
      this.gridUpperBound.Connection = null;
      this.gridUpperBound.DataSource = null;
      this.gridUpperBound.DefaultSchema = null;
      this.gridUpperBound.DisposeOldSource = true;
      resources.ApplyResources(this.gridUpperBound, "gridUpperBound");
      this.gridUpperBound.Editable = true;
      this.gridUpperBound.ForceReadAll = false;
      this.gridUpperBound.ForceSingleClickEditing = false;
      this.helpTopicProvider.SetHelpFile(this.gridUpperBound, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.gridUpperBound, "using_attributes_for_partitions.htm");
      this.gridUpperBound.Name = "gridUpperBound";
      this.gridUpperBound.ShowContextMenu = false;
      this.gridUpperBound.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Yes;
      this.gridUpperBound.ShowNavigatorPanelEditButtons = false;
      this.gridUpperBound.UseEmbeddedNavigator = false;
      // 
      // tabPageStorage
      // 
      this.tabPageStorage.Controls.Add(this.PhysicalAttrLPG);
      this.helpTopicProvider.SetHelpFile(this.tabPageStorage, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.tabPageStorage, "using_attributes_for_partitions.htm");
      resources.ApplyResources(this.tabPageStorage, "tabPageStorage");
      this.tabPageStorage.Name = "tabPageStorage";
      this.tabPageStorage.UseVisualStyleBackColor = true;
      // 
      // PhysicalAttrLPG
      // 
      resources.ApplyResources(this.PhysicalAttrLPG, "PhysicalAttrLPG");
     
      this.helpTopicProvider.SetHelpFile(this.PhysicalAttrLPG, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.PhysicalAttrLPG, "using_attributes_for_partitions.htm");
      this.PhysicalAttrLPG.Name = "PhysicalAttrLPG";
      this.PhysicalAttrLPG.PropertySort = System.Windows.Forms.PropertySort.Categorized;
      this.PhysicalAttrLPG.ToolbarVisible = false;
      // 
      // tabPageAlterOptions
      // 
      this.tabPageAlterOptions.Controls.Add(this.alterOptionsLpg);
      this.helpTopicProvider.SetHelpFile(this.tabPageAlterOptions, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.tabPageAlterOptions, "using_attributes_for_partitions.htm");
      resources.ApplyResources(this.tabPageAlterOptions, "tabPageAlterOptions");
      this.tabPageAlterOptions.Name = "tabPageAlterOptions";
      this.tabPageAlterOptions.UseVisualStyleBackColor = true;
      // 
      // alterOptionsLpg
      // 
      resources.ApplyResources(this.alterOptionsLpg, "alterOptionsLpg");
     
      this.helpTopicProvider.SetHelpFile(this.alterOptionsLpg, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.alterOptionsLpg, "using_attributes_for_partitions.htm");
      this.alterOptionsLpg.Name = "alterOptionsLpg";
      this.alterOptionsLpg.PropertySort = System.Windows.Forms.PropertySort.Categorized;
      this.alterOptionsLpg.ToolbarVisible = false;
      // 
      // tabPageSubPartitions
      // 
      this.tabPageSubPartitions.Controls.Add(this.partitionSubpartitionAddEditControl);
      this.helpTopicProvider.SetHelpFile(this.tabPageSubPartitions, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.tabPageSubPartitions, "using_attributes_for_partitions.htm");
      resources.ApplyResources(this.tabPageSubPartitions, "tabPageSubPartitions");
      this.tabPageSubPartitions.Name = "tabPageSubPartitions";
      this.tabPageSubPartitions.UseVisualStyleBackColor = true;
      // 
      // partitionSubpartitionAddEditControl
      // 
      resources.ApplyResources(this.partitionSubpartitionAddEditControl, "partitionSubpartitionAddEditControl");
     
      this.helpTopicProvider.SetHelpFile(this.partitionSubpartitionAddEditControl, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this.partitionSubpartitionAddEditControl, "using_attributes_for_partitions.htm");
      this.partitionSubpartitionAddEditControl.Name = "partitionSubpartitionAddEditControl";
      // 
      // PartitionAddEditControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
     
      this.Controls.Add(this.tabControl);
      this.Controls.Add(this.panel1);
      this.helpTopicProvider.SetHelpFile(this, "partitions.chm");
      this.helpTopicProvider.SetHelpTopic(this, "using_attributes_for_partitions.htm");
      this.Name = "PartitionAddEditControl";
      this.panel1.ResumeLayout(false);
      this.textBoxPartitionName.Properties.EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabPageGeneral.ResumeLayout(false);
      this.tabPageStorage.ResumeLayout(false);
      this.tabPageAlterOptions.ResumeLayout(false);
      this.tabPageSubPartitions.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    private System.Windows.Forms.Panel panel1;

    private System.Windows.Forms.Label label1;
    private System.ComponentModel.BackgroundWorker backgroundWorker1;

    #region Fields
    internal System.ComponentModel.IContainer components;
    internal System.Windows.Forms.TabControl tabControl;
    internal System.Windows.Forms.TabPage tabPageGeneral;
    internal System.Windows.Forms.TabPage tabPageStorage;
    internal System.Windows.Forms.TabPage tabPageAlterOptions;
    internal System.Windows.Forms.TabPage tabPageSubPartitions;
    internal Quest.Toad.Grid.ToadGridControl gridUpperBound;
    internal Quest.Toad.GlobalizedProperties.LivePropertyGrid PhysicalAttrLPG;
    internal Quest.Toad.GlobalizedProperties.LivePropertyGrid alterOptionsLpg;
    internal PartitionSubpartitionAddEditControl partitionSubpartitionAddEditControl;
    internal DevExpress.XtraEditors.TextEdit textBoxPartitionName;
    #endregion

  }
}

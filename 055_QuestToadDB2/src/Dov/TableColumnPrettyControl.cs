/*
 * Shows a table's columns as a read-only DevExpress grid bound to the FastTable of a BaseSqlTrl,
 * and turns grid rows into trls for other objects. Assigning the Trl property subscribes to the
 * trl's Updated event and binds its table through SetDataSource. SetDataSource adds an IMG_KEY
 * icon value to each row, fills the image combo box with those values, and shows one of two column
 * layouts. The layout depends on whether the data has a COLNAME column. Static factory methods
 * build column, alias, period, pending-DDL and dependency trls from single rows, and GetDataTrls
 * maps the selected rows to trls through the current ShowListTrl's CreateTrlCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.UI;
using Quest.Toad.Util;
using Quest.Toad.Grid;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.HelpSupport;
using Quest.Toad.Util.Gtm;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;

namespace Quest.Toad.DB2.Dov
{
  public sealed class TableColumnPrettyControl
    : BaseObjectViewControl, IExtendedSimpleExtensible, IDov, ISettingsEventSink
  {
    /// <summary>
    /// Edition label, "LUW" or "zOS", of the column layout last applied; it stays null until
    /// SetDataSource first lays out the columns.
    /// </summary>
    private string m_lastDbType;
    private Quest.Toad.Grid.ToadGridControl gridControlDesign;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewDesign;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnImage;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnPosition;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnNulls;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryNOTNULL;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryDataTypes;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnDataTypes;
    private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnDefault;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnValue;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnHidden;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnUpdates;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnLength2;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnLabel;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnKeySeq;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnPartKeyColSeq;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnRemarks;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositorycheckYESNO;
    private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryImageComboboxColType;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdentity;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnGenerated;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnForBitData;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnScope;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnPartKeySec;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnColName;
    private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryImageComboBoxDataType;
    /// <summary>
    /// Current trl. Set it only through the Trl property so the Updated subscription moves with it.
    /// </summary>
    private BaseSqlTrl m_trl;
    /// <summary>
    /// When true, the next SetDataSource recomputes column visibility and order. It starts true so
    /// the first load lays out the columns.
    /// </summary>
    private bool m_setColumnsVisibility = true;

    public TableColumnPrettyControl()
    {
      InitializeComponent();

      gridControlDesign.SetGridMainView(gridViewDesign);
      gridViewDesign.MouseDown += GridView_MouseDown;
      gridControlDesign.GridDoubleClick += GridView_DoubleClick;
      gridViewDesign.MouseMove += GridView_MouseMove;
      gridViewDesign.OptionsBehavior.Editable = false;
      gridControlDesign.ColumnAutoWidth = false;
      gridViewDesign.BestFitColumns();
      if (!Global.InDesignMode)
      {
        NotificationManager.AddSubscriber(this);
        GridStyleSchemeManager.ApplyStyle(GridSettings.Instance.StyleScheme, gridViewDesign);
      }

      // Forcing the columns to sort and display correctly.
      var visibleIndex = 0;
      // Every column is shown in designer order for now; SetDataSource later hides the columns
      // that don't belong to the data's edition.
      foreach (GridColumn column in gridViewDesign.Columns)
      {
        column.VisibleIndex = visibleIndex++;
        column.Visible = true;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Going through the setter detaches TrlUpdated, so the trl's event no longer points at
        // this disposed control.
        Trl = null;
      }

      base.Dispose(disposing);
    }

    public BaseSqlTrl Trl
    {
      get => m_trl;
      // The setter acts only on a different instance: it detaches from the old trl, attaches to
      // the new one and binds its table at once. Assigning null unsubscribes but leaves the grid
      // showing the previous data.
      set
      {
        if (value != m_trl)
        {
          if (m_trl != null)
          {
            m_trl.Updated -= TrlUpdated;
          }

          m_trl = value;
          if (m_trl != null)
          {
            m_trl.Updated += TrlUpdated;
            SetDataSource(m_trl.FastTable);
          }
        }
      }
    }

    /// <summary>
    /// An existing control of this type is reused instead of being rebuilt. Either way the trl goes
    /// through the Trl property, so binding and event wiring follow.
    /// </summary>
    public static Control CreateControl(ShowTrl trl, Control oldControl)
    {
      if (!(oldControl is TableColumnPrettyControl control))
      {
        control = new TableColumnPrettyControl();
      }

      control.gridControlDesign.ColumnAutoWidth = false;

      control.Trl = trl;
      return control;
    }

    public static ITrl CreateChildTrl(ITrl parent, FastRow row)
    {
      // Location is the parent location plus "/" and the encoded first cell without trailing
      // blanks; a first cell of "ID   " adds the encoded "ID".
      return new BaseTrl(parent.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), parent.Connection);
    }

    public static ITrl CreateColumnTrl(ITrl parent, FastRow row)
    {
      // REMARKS is optional: the indexer throws ArgumentException when the column is absent, and
      // remarks then stays null.
      string remarks = null;
      try
      {
        remarks = row["REMARKS"] as string;
      }
      catch (ArgumentException)
      {
      }

      var isPKColumn = false;
      var pkColumSeq = 0;
      // An empty KEYSEQ means the column is not in the key. "3" gives sequence 3 and marks a
      // primary key column, while "0" leaves it unmarked.
      if ((row.Table.Columns.Contains("KEYSEQ")))
      {
        var seq = row["KEYSEQ"].ToString();
        if (seq != "")
        {
          pkColumSeq = Convert.ToInt32(seq);
          if (pkColumSeq > 0)
          {
            isPKColumn = true;
          }
        }
      }

      var tooltip = string.Empty;

      var dataType = row["DATATYPE"].ToString().TrimEnd();
      // Rows with a COLNAME column take the name from there, others from NAME. The name becomes
      // both the location segment and the "Column {0}" caption.
      if ((row.Table.Columns.Contains("COLNAME")))
      {
        tooltip = row["COLNAME"].ToString();
      }
      else
      {
        tooltip = row["NAME"].ToString();
      }

      var location = parent.Location + "/" + TrlParser.Encode(tooltip);
      // HIDDEN equal to "YES" in any letter case appends an extra "/HIDDEN" segment to the
      // location.
      if (row.Table.Columns.Contains("HIDDEN") && ((row["HIDDEN"]).ToString().ToUpper() == "YES"))
      {
        location += "/" + "HIDDEN";
      }

      var result = new ColumnTrl(location, remarks, dataType, parent.Connection, Global.GetString("Column {0}", tooltip),
        isPKColumn);
      // "N" and "NOT NULL", after trimming trailing blanks, both mark the column as not nullable.
      if ((row["NULLS"].ToString().TrimEnd() == "N") || (row["NULLS"].ToString().TrimEnd() == "NOT NULL"))
      {
        result.SetNotAllowNulls();
      }

      //Is Identity column for DB2 only
      var hasIdentityColumn = false;
      var hasGeneratedColumn = false;
      // A "DB2" connection reads the IDENTITY flag. Other types search the upper-cased VALUE text:
      // "GENERATED ALWAYS AS IDENTITY" contains "IDENTITY" but not the substring "GENERATED AS",
      // so it sets only identity.
      if (parent.Connection.Type == "DB2")
      {
        if (row.Table.Columns.Contains("IDENTITY"))
        {
          var identityValue = row["IDENTITY"].ToString();
          if ((identityValue.ToUpper().TrimEnd() == "YES"))
          {
            hasIdentityColumn = true;
          }
        }
      }
      else
      {
        if (row.Table.Columns.Contains("VALUE"))
        {
          var identityValue = row["VALUE"].ToString();
          identityValue = identityValue.ToUpper().Trim();
          if (identityValue.Contains("IDENTITY"))
          {
            hasIdentityColumn = true;
          }

          if (identityValue.Contains("GENERATED AS"))
          {
            hasGeneratedColumn = true;
          }
        }
      }

      if (hasIdentityColumn)
      {
        result.SetIdentity();
      }

      if (hasGeneratedColumn)
      {
        result.Generated = true;
      }

      return result;
    }

    public static ITrl CreateDependencyTrl(ITrl parent, DataRow row)
    {
      // Every connection type except "DB2ZOS" takes the schema from SCHEMA, while DB2ZOS takes it
      // from CREATOR. Both use NAME and OBJECT TYPE with the scheme of the parent's location.
      if (parent.Connection.Type != "DB2ZOS")
      {
        //For LUW
        var schema = row["SCHEMA"].ToString().TrimEnd();
        var name = row["NAME"].ToString().TrimEnd();
        var type = row["OBJECT TYPE"].ToString().TrimEnd();

        var scheme = TrlScheme.SchemeHandler(TrlParser.GetScheme(parent.Location));
        return scheme.ImplementTrl(type, schema, name, "", "", parent.Connection);
      }

      //For zOS
      var creator = row["CREATOR"].ToString().TrimEnd();
      var objectName = row["NAME"].ToString().TrimEnd();
      var objType = row["OBJECT TYPE"].ToString().TrimEnd();

      var scheme1 = TrlScheme.SchemeHandler(TrlParser.GetScheme(parent.Location));
      return scheme1.ImplementTrl(objType, creator, objectName, "", "", parent.Connection);
    }

    public static ITrl CreateAliasTrl(ITrl parent, FastRow row)
    {
      // The parent location is reparsed with type ALIAS and the first cell as the object. Extra
      // segments are dropped so the alias location carries none of the parent's.
      var parser = new TrlParser(parent.Location);
      var name = row[0].ToString().TrimEnd();
      parser.Type = "ALIAS";
      parser.DatabaseObject = name;
      if (parser.Extra != null) { parser.Extra = null; }

      var location = parser.ToString();

      return new Quest.Toad.DB2.Trl.Alias.AliasTrl(location, parent.Connection);
    }

    public static ITrl CreatePeriodTrl(ITrl parent, FastRow row)
    {
      // The location keeps the parent's parts, but with type PERIOD and the row's NAME as the only
      // Extra segment.
      var parser = new TrlParser(parent.Location);
      var name = row["NAME"].ToString();
      parser.Type = "PERIOD";
      parser.Extra = new[] { name };

      var location = parser.ToString();

      return new Quest.Toad.DB2.Trl.Table.TablePeriodTrl(location, parent.Connection);
    }

    public static ITrl CreatePendingDDLTrl(ITrl parent, FastRow row)
    {
      // Only the type changes to PENDINGDDL; the row is not read.
      var parser = new TrlParser(parent.Location);
      parser.Type = "PENDINGDDL";

      var location = parser.ToString();

      return new Quest.Toad.DB2.Trl.Subsystem.SubsystemPendingDDLTrl(location, parent.Connection);
    }

    private void TrlUpdated(object sender, EventArgs e)
    {
      // Clearing DataSource before reassigning makes the grid rebind even when the trl kept the
      // same FastTable instance.
      gridControlDesign.DataSource = null;
      if (m_trl != null)
      {
        gridControlDesign.DataSource = m_trl.FastTable;
        SetDataSource(m_trl.FastTable);
      }
    }

    /// <summary>
    /// Rebuilds the icon items, computes IMG_KEY for each row, binds the table, and re-lays out the
    /// columns when the data's edition changed.
    /// </summary>
    private void SetDataSource(FastTable fastTable)
    {
      repositoryImageComboboxColType.Items.Clear();
      // For an empty table no IMG_KEY column is added and the item list stays cleared, but binding
      // and layout still run.
      if (fastTable.Rows.Count > 0)
      {
        if (!fastTable.Columns.Contains("IMG_KEY"))
        {
          fastTable.Columns.Add(new FastColumn("IMG_KEY", typeof(int)));
        }

        // Image indices that CompositeImageManager combines into one icon for nullable non-key
        // columns.
        var imgs = new List<int>() { 795, 157 };

        foreach (FastRow row in fastTable.Rows)
        {
          // IMG_KEY is filled only when the table has both KEYSEQ and NULLS; otherwise the rows
          // keep no icon value.
          if (fastTable.Columns.Contains("KEYSEQ") && fastTable.Columns.Contains("NULLS"))
          {
            var kseq = row["KEYSEQ"];
            // KEYSEQ "2" gives image 57. KEYSEQ "0" gives 157 when NULLS is "NOT NULL", and the
            // composite index otherwise.
            var isPkCol = ((kseq.ToString() != "0") && (!String.IsNullOrEmpty(kseq.ToString())));
            var imgIndex = -1;
            if (isPkCol)
            {
              imgIndex = 57;
            }
            else if (row["NULLS"].ToString() == "NOT NULL")
            {
              imgIndex = 157;
            }
            else
            {
              imgIndex = CompositeImageManager.CompositeImageIndex(imgs.ToArray());
            }

            row["IMG_KEY"] = imgIndex;

            // One item is added per row, so the combo box can map each stored IMG_KEY value to its
            // icon; rows sharing an index each add an entry.
            repositoryImageComboboxColType.Items.Add(new ImageComboBoxItem()
              { Description = string.Empty, ImageIndex = imgIndex, Value = imgIndex });
          }
        }
      }

      repositoryImageComboboxColType.SmallImages = GlobalImageListManager.ImageList;

      gridControlDesign.DataSource = fastTable;

      // A COLNAME column marks the data as LUW for layout purposes.
      var isLUW = fastTable.Columns.Contains("COLNAME");
      // Visibility is recomputed on the first load and again whenever the data's edition differs
      // from the layout last applied.
      if (m_lastDbType != (isLUW ? "LUW" : "zOS"))
      {
        m_setColumnsVisibility = true;
      }

      if (m_setColumnsVisibility)
      {
        var notLuwColumns = new List<string>
          { "COLNAME", "IDENTITY", "GENERATED", "FOR_BIT_DATA", "SCOPE", "PARTKEYSEQ" };

        var notZosColumns = new List<string>
        {
          "NAME", "VALUE", "HIDDEN", "UPDATES", "LENGTH2", "LABEL", "PARTKEY_COLSEQ"
        };

        var visibleIndex = 0;
        foreach (GridColumn column in gridViewDesign.Columns)
        {
          // LUW data hides NAME, VALUE, HIDDEN and the rest of that list; other data hides
          // COLNAME, IDENTITY and so on. Visible columns are renumbered in designer order, so zOS
          // shows IMG_KEY 0, NAME 1, COLNO 2, while LUW shows IMG_KEY 0, COLNAME 1, COLNO 2.
          column.Visible = isLUW ? !notZosColumns.Contains(column.FieldName) : !notLuwColumns.Contains(column.FieldName);
          if (column.Visible)
          {
            column.VisibleIndex = visibleIndex++;
          }
        }

        // Recorded so that a later load can tell which edition's layout is still showing.
        m_lastDbType = isLUW ? "LUW" : "zOS";

        m_setColumnsVisibility = false;
      }
    }

    private void GridView_DoubleClick(object sender, ToadGridControl.GridDoubleClickArgs e)
    {
      // The link is followed only when the focused view is a GridView.
      if (gridControlDesign.GridControl.FocusedView is GridView view)
      {
        FollowObjectLink(gridControlDesign, m_trl);
      }
    }

    private void GridView_MouseMove(object sender, MouseEventArgs e)
    {
      // Rechecks, on every pointer move, whether the cell under the pointer links to another
      // object.
      CheckObjectLink(gridControlDesign, m_trl);
    }

    private void GridView_MouseDown(object sender, MouseEventArgs e)
    {
    }

    #region IExtendedSimpleExtensible members

    public DevExpress.XtraBars.Bar Toolbar
    {
      get { return null; }
    }

    public DevExpress.XtraBars.PopupMenu PopupMenu
    {
      get { return gridControlDesign.PopupMenu; }
    }

    public DevExpress.XtraBars.BarManager BarManager
    {
      get { return gridControlDesign.BarManager; }
    }

    /// <summary>
    /// Builds "DB2." plus the trl's type, plus the first Extra element when there is one; type
    /// TABLE with extra COLUMNS gives "DB2.TABLE.COLUMNS".
    /// </summary>
    public string InvocationPoint
    {
      get
      {
        var p = new TrlParser(m_trl);
        if ((p.Extra != null) && (p.Extra.Length > 0))
        {
          return "DB2." + p.Type + "." + p.Extra[0];
        }

        return "DB2." + p.Type;
      }
    }

    public string ModuleName
    {
      get { return "DatabaseBrowser"; }
    }

    public int GetSelCount()
    {
      // Returns 0 when the grid's view is not a GridView or reports no selection.
      if (gridControlDesign.GridView is GridView sdgView)
      {
        int[] selRows = ((ColumnView)sdgView).GetSelectedRows();
        return (selRows != null) ? selRows.Length : 0;
      }

      return 0;
    }


    /// <summary>
    /// Each selected row goes to the current trl's CreateTrlCallback, which requires m_trl to be a
    /// ShowListTrl. Null results are skipped, so the array can be shorter than the selection.
    /// </summary>
    public ITrl[] GetDataTrls()
    {
      if (gridControlDesign.GridView is GridView)
      {
        var sdgView = (GridView)gridControlDesign.GridControl.MainView;
        var selRows = sdgView.GetSelectedRows();
        if (selRows == null) return null;

        var trlList = new ArrayList();
        foreach (var selRow in selRows)
        {
          var row = ToadGridControl.GetFastRow(sdgView, selRow);
          var trl = ((ShowListTrl)m_trl).CreateTrlCallback((ITrl)m_trl, row);
          if (trl != null)
          {
            trlList.Add(trl);
          }
        }

        return (ITrl[])trlList.ToArray(typeof(ITrl));
      }

      return null;
    }

    public ITrl GetContextTrl()
    {
      // Builds the owning table's location as the parser's BaseTrl plus "/TABLE/", the schema, "/"
      // and the object name.
      return new Quest.Toad.DB2.Trl.Table.TableTrl(m_trl.Parser.BaseTrl +
                                      "/TABLE/" + m_trl.Parser.Schema + "/" + m_trl.Parser.DatabaseObject,
        m_trl.Connection);
    }

    public Control MainControl
    {
      get { return gridControlDesign.GridControl; }
    }

    #endregion

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources =
        new System.ComponentModel.ComponentResourceManager(typeof(TableColumnPrettyControl));
      this.gridControlDesign = new Quest.Toad.Grid.ToadGridControl();
      this.gridViewDesign = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumnImage = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryImageComboboxColType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnPosition = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnColName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnDataTypes = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnNulls = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryNOTNULL = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.gridColumnDefault = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnIdentity = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnGenerated = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnForBitData = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnScope = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnValue = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnHidden = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnUpdates = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnLength2 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnLabel = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnKeySeq = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnPartKeyColSeq = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnRemarks = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnPartKeySec = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryDataTypes = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
      this.repositorycheckYESNO = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.repositoryImageComboBoxDataType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewDesign)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryImageComboboxColType)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryNOTNULL)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryDataTypes)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositorycheckYESNO)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryImageComboBoxDataType)).BeginInit();
      this.SuspendLayout();
      // 
      // gridControlDesign
      // 
      this.gridControlDesign.AllowGroup = Quest.Toad.Grid.SettingOverride.True;
      this.gridControlDesign.AllowOpenInReportDesigner = true;
      this.gridControlDesign.AllowOpenInTableBrowser = true;
      this.gridControlDesign.AllowSendToLocalStorage = true;
      this.gridControlDesign.AllowSendToVisualization = true;
      this.gridControlDesign.AllowTransformAndCleanse = true;
      this.gridControlDesign.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.gridControlDesign.CommandResult = null;
      this.gridControlDesign.ConfirmationRowDeletion = true;
      resources.ApplyResources(this.gridControlDesign, "gridControlDesign");
      this.helpTopicProvider.SetHelpFile(this.gridControlDesign, "");
      this.helpTopicProvider.SetHelpTopic(this.gridControlDesign, "");
      this.gridControlDesign.IsProfilingMenuItemVisible = false;
      this.gridControlDesign.IsPublishingMenuItemVisible = false;
      this.gridControlDesign.Name = "gridControlDesign";
      this.gridControlDesign.ShowContextMenu = true;
      this.gridControlDesign.ShowNavigatorPanelEditButtons = true;
      this.gridControlDesign.UseEmbeddedNavigator = false;
      // 
      // gridViewDesign
      // 
      this.gridViewDesign.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]
      {
          this.gridColumnImage,
          this.gridColumnName,
          this.gridColumnColName,
          this.gridColumnPosition,
          this.gridColumnDataTypes,
          this.gridColumnNulls,
          this.gridColumnDefault,
          this.gridColumnIdentity,
          this.gridColumnGenerated,
          this.gridColumnForBitData,
          this.gridColumnScope,
          this.gridColumnValue,
          this.gridColumnHidden,
          this.gridColumnUpdates,
          this.gridColumnLength2,
          this.gridColumnLabel,
          this.gridColumnKeySeq,
          this.gridColumnPartKeyColSeq,
          this.gridColumnRemarks,
          this.gridColumnPartKeySec
      });
      this.gridViewDesign.GridControl = this.gridControlDesign.GridControl;
      this.gridViewDesign.Name = "gridViewDesign";
      this.gridViewDesign.OptionsBehavior.Editable = false;
      this.gridViewDesign.OptionsSelection.MultiSelect = true;
      this.gridViewDesign.OptionsSelection.MultiSelectMode =
        DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
      this.gridViewDesign.OptionsView.ShowGroupPanel = false;
      // 
      // gridColumnImage
      // 
      this.gridColumnImage.ColumnEdit = this.repositoryImageComboboxColType;
      this.gridColumnImage.FieldName = "IMG_KEY";
      this.gridColumnImage.MaxWidth = 25;
      this.gridColumnImage.Name = "gridColumnImage";
      this.gridColumnImage.OptionsColumn.AllowEdit = false;
      this.gridColumnImage.OptionsColumn.ShowCaption = false;
      resources.ApplyResources(this.gridColumnImage, "gridColumnImage");
      // 
      // repositoryImageComboboxColType
      // 
      resources.ApplyResources(this.repositoryImageComboboxColType, "repositoryImageComboboxColType");
      this.repositoryImageComboboxColType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
      {
          new DevExpress.XtraEditors.Controls.EditorButton(
            ((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryImageComboboxColType.Buttons")))
          )
      });
      this.repositoryImageComboboxColType.Name = "repositoryImageComboboxColType";
      // 
      // gridColumnName
      // 
      resources.ApplyResources(this.gridColumnName, "gridColumnName");
      this.gridColumnName.FieldName = "NAME";
      this.gridColumnName.Name = "gridColumnName";
      this.gridColumnName.OptionsColumn.AllowEdit = false;
      // 
      // gridColumnColName
      // 
      resources.ApplyResources(this.gridColumnColName, "gridColumnColName");
      this.gridColumnColName.FieldName = "COLNAME";
      this.gridColumnColName.Name = "gridColumnColName";
      // 
      // gridColumnPosition
      // 
      resources.ApplyResources(this.gridColumnPosition, "gridColumnPosition");
      this.gridColumnPosition.FieldName = "COLNO";
      this.gridColumnPosition.Name = "gridColumnPosition";
      // 
      // gridColumnDataTypes
      // 
      resources.ApplyResources(this.gridColumnDataTypes, "gridColumnDataTypes");
      this.gridColumnDataTypes.FieldName = "DATATYPE";
      this.gridColumnDataTypes.Name = "gridColumnDataTypes";
      // 
      // gridColumnNulls
      // 
      resources.ApplyResources(this.gridColumnNulls, "gridColumnNulls");
      this.gridColumnNulls.ColumnEdit = this.repositoryNOTNULL;
      this.gridColumnNulls.FieldName = "NULLS";
      this.gridColumnNulls.Name = "gridColumnNulls";
      this.gridColumnNulls.OptionsColumn.AllowEdit = false;
      this.gridColumnNulls.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      // 
      // repositoryNOTNULL
      // 
      resources.ApplyResources(this.repositoryNOTNULL, "repositoryNOTNULL");
      this.repositoryNOTNULL.Name = "repositoryNOTNULL";
      this.repositoryNOTNULL.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
      this.repositoryNOTNULL.ValueChecked = "NOT NULL";
      this.repositoryNOTNULL.ValueUnchecked = "";
      // 
      // gridColumnDefault
      // 
      resources.ApplyResources(this.gridColumnDefault, "gridColumnDefault");
      this.gridColumnDefault.FieldName = "DEFAULT";
      this.gridColumnDefault.Name = "gridColumnDefault";
      // 
      // gridColumnIdentity
      // 
      resources.ApplyResources(this.gridColumnIdentity, "gridColumnIdentity");
      this.gridColumnIdentity.FieldName = "IDENTITY";
      this.gridColumnIdentity.Name = "gridColumnIdentity";
      // 
      // gridColumnGenerated
      // 
      resources.ApplyResources(this.gridColumnGenerated, "gridColumnGenerated");
      this.gridColumnGenerated.FieldName = "GENERATED";
      this.gridColumnGenerated.Name = "gridColumnGenerated";
      // 
      // gridColumnForBitData
      // 
      resources.ApplyResources(this.gridColumnForBitData, "gridColumnForBitData");
      this.gridColumnForBitData.FieldName = "FOR_BIT_DATA";
      this.gridColumnForBitData.Name = "gridColumnForBitData";
      // 
      // gridColumnScope
      // 
      resources.ApplyResources(this.gridColumnScope, "gridColumnScope");
      this.gridColumnScope.FieldName = "SCOPE";
      this.gridColumnScope.Name = "gridColumnScope";
      // 
      // gridColumnValue
      // 
      resources.ApplyResources(this.gridColumnValue, "gridColumnValue");
      this.gridColumnValue.FieldName = "VALUE";
      this.gridColumnValue.Name = "gridColumnValue";
      // 
      // gridColumnHidden
      // 
      resources.ApplyResources(this.gridColumnHidden, "gridColumnHidden");
      this.gridColumnHidden.ColumnEdit = this.repositorycheckYESNO;
      this.gridColumnHidden.FieldName = "HIDDEN";
      this.gridColumnHidden.Name = "gridColumnHidden";
      // 
      // gridColumnUpdates
      // 
      resources.ApplyResources(this.gridColumnUpdates, "gridColumnUpdates");
      this.gridColumnUpdates.FieldName = "UPDATES";
      this.gridColumnUpdates.Name = "gridColumnUpdates";
      // 
      // gridColumnLength2
      // 
      resources.ApplyResources(this.gridColumnLength2, "gridColumnLength2");
      this.gridColumnLength2.FieldName = "LENGTH2";
      this.gridColumnLength2.Name = "gridColumnLength2";
      // 
      // gridColumnLabel
      // 
      resources.ApplyResources(this.gridColumnLabel, "gridColumnLabel");
      this.gridColumnLabel.FieldName = "LABEL";
      this.gridColumnLabel.Name = "gridColumnLabel";
      // 
      // gridColumnKeySeq
      // 
      resources.ApplyResources(this.gridColumnKeySeq, "gridColumnKeySeq");
      this.gridColumnKeySeq.FieldName = "KEYSEQ";
      this.gridColumnKeySeq.Name = "gridColumnKeySeq";
      // 
      // gridColumnPartKeyColSeq
      // 
      resources.ApplyResources(this.gridColumnPartKeyColSeq, "gridColumnPartKeyColSeq");
      this.gridColumnPartKeyColSeq.FieldName = "PARTKEY_COLSEQ";
      this.gridColumnPartKeyColSeq.Name = "gridColumnPartKeyColSeq";
      // 
      // gridColumnRemarks
      // 
      resources.ApplyResources(this.gridColumnRemarks, "gridColumnRemarks");
      this.gridColumnRemarks.FieldName = "REMARKS";
      this.gridColumnRemarks.Name = "gridColumnRemarks";
      // 
      // gridColumnPartKeySec
      // 
      resources.ApplyResources(this.gridColumnPartKeySec, "gridColumnPartKeySec");
      this.gridColumnPartKeySec.FieldName = "PARTKEYSEQ";
      this.gridColumnPartKeySec.Name = "gridColumnPartKeySec";
      // 
      // repositoryDataTypes
      // 
      resources.ApplyResources(this.repositoryDataTypes, "repositoryDataTypes");
      this.repositoryDataTypes.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
      {
          new DevExpress.XtraEditors.Controls.EditorButton(
            ((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryDataTypes.Buttons")))
          )
      });
      this.repositoryDataTypes.Name = "repositoryDataTypes";
      this.repositoryDataTypes.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      // 
      // repositoryItemImageEdit1
      // 
      resources.ApplyResources(this.repositoryItemImageEdit1, "repositoryItemImageEdit1");
      this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
      {
          new DevExpress.XtraEditors.Controls.EditorButton(
            ((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageEdit1.Buttons")))
          )
      });
      this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
      // 
      // repositorycheckYESNO
      // 
      resources.ApplyResources(this.repositorycheckYESNO, "repositorycheckYESNO");
      this.repositorycheckYESNO.Name = "repositorycheckYESNO";
      this.repositorycheckYESNO.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
      this.repositorycheckYESNO.ValueChecked = "YES";
      this.repositorycheckYESNO.ValueUnchecked = "";
      // 
      // repositoryImageComboBoxDataType
      // 
      resources.ApplyResources(this.repositoryImageComboBoxDataType, "repositoryImageComboBoxDataType");
      this.repositoryImageComboBoxDataType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
      {
          new DevExpress.XtraEditors.Controls.EditorButton(
            ((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryImageComboBoxDataType.Buttons")))
          )
      });
      this.repositoryImageComboBoxDataType.Name = "repositoryImageComboBoxDataType";
      // 
      // TableColumnPrettyControl
      // 
      this.Controls.Add(this.gridControlDesign);
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "TableColumnPrettyControl";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.gridViewDesign)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryImageComboboxColType)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryNOTNULL)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryDataTypes)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositorycheckYESNO)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryImageComboBoxDataType)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    #region IDov members

    ITrl IDov.Trl
    {
      get { return m_trl; }
    }

    void IDov.ReleaseLocks()
    {
    }

    #endregion

    #region ISettingsEventSink members

    /// <summary>
    /// Reapplies the current grid style scheme; this control is subscribed in the constructor
    /// outside design mode.
    /// </summary>
    public void SettingsChanged(object sender, EventArgs args)
    {
      GridStyleSchemeManager.ApplyStyle(GridSettings.Instance.StyleScheme, gridViewDesign);
    }

    public void RevertSettings(object sender, EventArgs args)
    {
    }

    #endregion
  }
}

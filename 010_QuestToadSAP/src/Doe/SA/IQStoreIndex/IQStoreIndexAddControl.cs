/*
 * Collects the settings for creating an IQ store index in a tabbed WinForms control built on
 * DevExpress editors: index name, target table, index type, dbspace, uniqueness, columns and
 * word-delimiter options. Assigning Trl points both SQL-fetch grids at the connection and their
 * queries. When IsCreateLike is already true at that moment, it also prefills the fields from an
 * existing index, so IsCreateLike has to be set before Trl. Switching tabs refreshes dependent
 * state: index types are enabled by the table's column types, the column picker is loaded for the
 * chosen table, and the unique option is gated by type. Callers then read the choices back through
 * the read-only properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using Quest.Common.Util.Extensions;
using Quest.Toad.Db;
using Quest.Toad.Parse;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Column;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.SA.IQStoreIndex
{
  public class IQStoreIndexAddControl : Quest.Toad.Controls.BaseUserControl
  {
    /// <summary>
    /// Shared by every instance and built once in the static constructor, so each grid receives the
    /// same collection object rather than a copy.
    /// </summary>
    private static readonly GDColumnInfoCollection ColumnInfoesTables = new GDColumnInfoCollection();
    private static readonly GDColumnInfoCollection ColumnInfoesDBSpace = new GDColumnInfoCollection();

    /// <summary>
    /// The FieldName values here are the keys the properties and tab handler later pass to
    /// GetSelectedColumnsValue ("table_name", "user_name", "dbspace_name"), so they must match the
    /// columns the grid queries return.
    /// </summary>
    static IQStoreIndexAddControl()
    {
      ColumnInfoesTables.AddRange(new GDColumnInfo[]
                                    {
                                      new GDColumnInfo
                                        {
                                          Caption = "Name",
                                          FieldName = "table_name",
                                          Name = "name",
                                          Visible = true,
                                          VisibleIndex = 1
                                        },
                                      new GDColumnInfo
                                        {
                                          Caption = "Owner",
                                          FieldName = "user_name",
                                          Name = "owner",
                                          Visible = true,
                                          VisibleIndex = 2
                                        },
                                      new GDColumnInfo
                                        {
                                          Caption = "Type",
                                          FieldName = "type",
                                          Name = "type",
                                          Visible = true,
                                          VisibleIndex = 3
                                        },
                                    });

      ColumnInfoesDBSpace.AddRange(new GDColumnInfo[]
                                     {
                                       new GDColumnInfo
                                         {
                                           Caption = "Name",
                                           FieldName = "dbspace_name",
                                           Name = "name",
                                           Visible = true,
                                           VisibleIndex = 1
                                         },
                                       new GDColumnInfo
                                         {
                                           Caption = "File",
                                           FieldName = "file_name",
                                           Name = "file",
                                           VisibleIndex = 2,
                                           Visible = true
                                         },
                                     });
    }

    /// <summary>
    /// Stays null until the Trl setter accepts a non-null value outside design mode; the tab
    /// handlers dereference it, so tabs should not be switched before Trl is assigned.
    /// </summary>
    private Quest.Toad.Trl.ITrl trl;
    /// <summary>
    /// Read by the Trl setter at assignment time only; changing it after Trl is set does not
    /// prefill anything.
    /// </summary>
    private bool isCreateLike;

    #region 공개 속성

    public string IndexName
    {
      get
      {
        return this.textEdit_indexName.Text;
      }
      set
      {
        this.textEdit_indexName.Text = value;
      }
    }

    public string IndexTableName
    {
      get
      {
        // The constructor turns multi-select off, so index 0 is the single chosen row; with no
        // selection the array is empty and the property yields an empty string instead of
        // throwing.
        string value = (this.sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name").Length != 0 ?
          this.sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name")[0].ToString() : string.Empty);
        return value;
      }
    }

    public string IndexTableOwner
    {
      get
      {
        string value = (this.sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name").Length != 0 ?
          this.sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name")[0].ToString() : string.Empty);
        return value;
      }
    }

    public string IndexType
    {
      get
      {
        // Returns the item's value code such as "HG" or "WD", not its visible description; this
        // relies on SelectedIndex pointing at a real item, which the constructor ensures by
        // selecting index 0.
        string value = this.radioGroup_indexType.Properties.Items[this.radioGroup_indexType.SelectedIndex].Value.ToString();
        return value;
      }
    }

    public string IndexDBSpaceName
    {
      get
      {
        string value = (this.sqlFetchGridControl_dbSpace.GetSelectedColumnsValue("dbspace_name").Length != 0 ?
          this.sqlFetchGridControl_dbSpace.GetSelectedColumnsValue("dbspace_name")[0].ToString() : string.Empty);
        return value;
      }
    }

    public string[] IndexColumnNames
    {
      get
      {
        // Comes straight from the column picker, which the Columns tab loads for the currently
        // selected table.
        string[] value = tableColumnTreeListPickerControl.SelectedColumnNames;
        return value;
      }
    }

    public int NotifyCount
    {
      get
      {
        // Decimal.ToInt32 truncates toward zero (12.7 becomes 12) and throws OverflowException
        // outside the Int32 range; the designer default is 100000.
        return Decimal.ToInt32(this.calcEdit_notifyCount.Value);
      }
    }

    public int MaximumWordLength
    {
      get
      {
        // Same conversion as NotifyCount; this editor has no designer default value.
        return Decimal.ToInt32(this.calcEdit_maximumWordLength.Value);
      }
    }

    public string WordSeparatorCharacters
    {
      get
      {
        return this.textEdit_wordSeparator.Text;
      }
    }

    public bool Unique
    {
      get
      {
        return this.checkEdit_ifUnique.Checked;
      }
    }

    public Quest.Toad.Trl.ITrl Trl
    {
      get
      {
        return this.trl;
      }
      set
      {
        // Skipping design mode keeps the designer from running database queries, and ignoring null
        // leaves any previously wired grids unchanged.
        if (Quest.Toad.Util.Global.InDesignMode)
          return;
        if (value == null)
          return;

        this.trl = value;

        // Each grid gets its Trl, its column layout and then its query; the tables grid needs no
        // parameters.
        if (this.sqlFetchGridControl_tables != null)
        {
          this.sqlFetchGridControl_tables.Trl = this.Trl;
          this.sqlFetchGridControl_tables.ColumnInfoes = ColumnInfoesTables;
          this.sqlFetchGridControl_tables.Sql = SQL.InitSql.TablesForIQStoreIndex;
        }

        if (this.sqlFetchGridControl_dbSpace != null)
        {
          this.sqlFetchGridControl_dbSpace.Trl = this.Trl;
          this.sqlFetchGridControl_dbSpace.ColumnInfoes = ColumnInfoesDBSpace;

          // The current login name feeds the authority check and, for non-DBA users, the dbspace
          // query parameters.
          IConnection conn = value.Connection;
          string userName = conn.ConnectOptions.UserName;

          var rst = new FastData.FastTable();
          // Fills a local table from the version-specific authority query, passing the user name
          // as its single parameter.
          conn.Adapter(GlobalSql.SqlCheckUserHasDBAAuthority.Version(conn, false).Sql, new object[] { userName }).Fill(rst);

          // A user literally named dba (any case), or one whose first result row has dbaauth equal
          // to "y", sees the unparameterized DBA dbspace list; an empty result counts as not DBA.
          if ("dba".Equals(userName, StringComparison.InvariantCultureIgnoreCase) ||
              (rst.Rows.Count > 0 && rst.Rows[0]["dbaauth"].ToString().Equals("y", StringComparison.InvariantCultureIgnoreCase)))
            this.sqlFetchGridControl_dbSpace.Sql = SQL.GlobalSql.SqListIQDBAAuthorityDbspaces;
          else
          {
            // The non-DBA query takes the user name twice, once for each of its two parameter
            // positions.
            this.sqlFetchGridControl_dbSpace.Parameters = new object[] { userName, userName };
            this.sqlFetchGridControl_dbSpace.Sql = GlobalSql.SqListIQRWAndOnlineAuthorityDbspaces;
          }
        }

        // The cast assumes the supplied Trl is an IQStoreIndexTrl and throws InvalidCastException
        // otherwise; the local trl below shadows the field of the same name.
        if (this.IsCreateLike)
        {
          var trl = (Quest.Toad.SAP.Trl.SA.IQStoreIndex.IQStoreIndexTrl)this.Trl;
          this.textEdit_indexName.Text = trl.Name;
          // Selects the grid row whose table_name matches the source index's table.
          this.sqlFetchGridControl_tables.SetSelectedRows("table_name", trl.IndexData.TableName);

          int idx = 0;
          string indexType = trl.IndexData.IndexType;
          // NON-IQIDX has no item of its own and maps to index 0 (HG). Any other code is matched
          // against item values in order; for example "DTTM" is found at idx 5. An unmatched code
          // leaves the current selection unchanged.
          if ("NON-IQIDX".Equals(indexType))
            this.radioGroup_indexType.SelectedIndex = 0;
          else
          {
            foreach (DevExpress.XtraEditors.Controls.RadioGroupItem item in this.radioGroup_indexType.Properties.Items)
            {
              string itemValue = item.Value.ToString();
              if (indexType.Equals(itemValue))
              {
                this.radioGroup_indexType.SelectedIndex = idx;
                break;
              }
              idx++;
            }
          }

          // Selects the source index's dbspace the same way as the table row above.
          this.sqlFetchGridControl_dbSpace.SetSelectedRows("dbspace_name", trl.IndexData.DBSpaceName);
        }
      }
    }

    public bool IsCreateLike
    {
      get
      {
        return this.isCreateLike;
      }
      set
      {
        this.isCreateLike = value;
      }
    }

    #endregion // 공개 속성

    #region 생성자, 코드-비하인드 이벤트 핸들러

    /// <summary>
    /// 생성자.
    /// </summary>
    public IQStoreIndexAddControl()
    {
      // The grids only exist after InitializeComponent, and it sets MultiSelect to true, so the
      // next two lines must follow it to force single selection.
      this.InitializeComponent();

      this.sqlFetchGridControl_tables.GridView.OptionsSelection.MultiSelect = false;
      this.sqlFetchGridControl_dbSpace.GridView.OptionsSelection.MultiSelect = false;

      // Starts on HG so IndexType always has a valid item; this also raises SelectedIndexChanged,
      // which keeps the Delimiter tab hidden.
      this.radioGroup_indexType.SelectedIndex = 0;
    }

    /// <summary>
    /// Branches on the tab page Text, so renaming a page caption in the designer silently disables
    /// its branch.
    /// </summary>
    private void xtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
    {
      string selectedPageText = this.xtraTabControl.SelectedTabPage.Text;
      if ("Columns".Equals(selectedPageText))
      {
        if (this.tableColumnTreeListPickerControl != null)
        {
          string selectedTableName = this.sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name").Length != 0 ?
            this.sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name")[0].ToString() : string.Empty;
          string currentTableName = this.tableColumnTreeListPickerControl.TableName;

          // The picker is reloaded only when a table is selected and its name differs from the one
          // already loaded. The comparison uses the name alone, so the same table name under
          // another owner does not trigger a reload.
          if (!string.Empty.Equals(selectedTableName) && !selectedTableName.Equals(currentTableName))
          {
            string owner = this.sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name").Length != 0 ?
              this.sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name")[0].ToString() : string.Empty;
            var tableTrl = new Quest.Toad.SAP.Trl.SA.Table.TableTrl(this.Trl.Parser.Schema, selectedTableName, owner, null, this.Trl.Connection);
            this.tableColumnTreeListPickerControl.TableTrl = tableTrl;
          }

          // Compare (CMP) caps the picker's right-side count at 2; every other type resets it to
          // -1, the designer's value.
          string indexType = this.IndexType;
          if ("CMP".Equals(indexType))
            this.tableColumnTreeListPickerControl.RightLimitNum = 2;
          else
          {
            this.tableColumnTreeListPickerControl.RightLimitNum = -1;
          }
        }
      }
      else if ("Type Of Index".Equals(selectedPageText))
      {
        // Builds a fresh TableTrl on every visit to this tab and reads its columns to decide which
        // index types to enable; with no table selected, the name and owner are empty strings.
        string tableName = this.sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name").Length != 0 ?
          this.sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name")[0].ToString() : string.Empty;
        string owner = this.sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name").Length != 0 ?
          this.sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name")[0].ToString() : string.Empty;
        
        var tableTrl = new Quest.Toad.SAP.Trl.SA.Table.TableTrl(this.trl.Parser.Schema, tableName, owner, null, this.Trl.Connection);
        var columns = tableTrl.GetColumnTrls();
        ShowRadioGroupItem(columns);
      }
      else if ("DBSpace".Equals(selectedPageText))
      {
        string indexType = this.IndexType;
        // Only HG and LF allow a unique index; for other types the box is disabled and cleared, so
        // Unique then reads false.
        bool isUniqueable = "HG".Equals(indexType) || "LF".Equals(indexType);

        this.checkEdit_ifUnique.Enabled = isUniqueable;
        if (!isUniqueable)
          this.checkEdit_ifUnique.Checked = false;
      }
    }
        
    /// <summary>
    /// Enables or disables each index-type radio item according to the base types of the table's
    /// columns. Types are lowercased and deduplicated, keeping the length of the first column seen
    /// per type. If two varchar columns have lengths 300 and 50 and the 300 one comes first,
    /// varchar is treated as longer than 255.
    /// </summary>
    private void ShowRadioGroupItem(TrlCollection columns)
    {
      string type = string.Empty;
      Dictionary<string, int> typeGroup = new Dictionary<string, int>();

      foreach (ColumnTrl columnTrl in columns)
      {
        if (columnTrl != null)
        {
          type = columnTrl.ColumnData.BaseType.ToLower();
          if (!typeGroup.ContainsKey(type))
            typeGroup.Add(type, columnTrl.Length);
        }
      }

      // HG, HNG and LF start from the same base list. LF also accepts double, float and real. char
      // and varchar of length 255 or less join HG, HNG and LF, while binary and varbinary of that
      // length join only HG and LF.
      List<string> _cmpGroup = new List<string>(new string[]{"tinyint", "smallint", "integer", "unsigned int", "bigint", "unsigned bigint", "numeric", "decimal", 
                                                        "date", "time", "datetime", "timestamp", "character", "char", "varchar", "binary", "varbinary"});
      List<string> _hgGroup = new List<string>(new string[]{"tinyint", "smallint", "integer", "unsigned int", "bigint", "unsigned bigint", "numeric", "decimal", 
                                                        "date", "time", "datetime", "timestamp", "character"});
      List<string> _hngGroup = new List<string>(new string[]{"tinyint", "smallint", "integer", "unsigned int", "bigint", "unsigned bigint", "numeric", "decimal", 
                                                        "date", "time", "datetime", "timestamp", "character"});
      List<string> _lfGroup = new List<string>(new string[]{"tinyint", "smallint", "integer", "unsigned int", "bigint", "unsigned bigint", "numeric", "decimal", 
                                                        "date", "time", "datetime", "timestamp", "character"});
      List<string> _wdGroup = new List<string>(new string[]{"character", "long varchar", "char", "varchar"});

      _lfGroup.AddRange(new string[]{ "double", "float", "real"});
      if (typeGroup.ContainsKey("char") && typeGroup["char"] <= 255)
      {
        _hgGroup.Add("char");
        _hngGroup.Add("char");
        _lfGroup.Add("char");
      }
      if (typeGroup.ContainsKey("varchar") && typeGroup["varchar"] <= 255)
      {
        _hgGroup.Add("varchar");
        _hngGroup.Add("varchar");
        _lfGroup.Add("varchar");
      }
      if (typeGroup.ContainsKey("binary") && typeGroup["binary"] <= 255)
      {
        _hgGroup.Add("binary");
        _lfGroup.Add("binary");        
      }
      if (typeGroup.ContainsKey("varbinary") && typeGroup["varbinary"] <= 255)
      {
        _hgGroup.Add("varbinary");
        _lfGroup.Add("varbinary");
      }

      bool includeTime = typeGroup.ContainsKey("time");
      bool includeDate = typeGroup.ContainsKey("date");
      bool includeDatetime = typeGroup.ContainsKey("datetime") || typeGroup.ContainsKey("timestamp");
      // Each flag is true when at least one of the table's column types is in the group. For a
      // table whose only column is float, only Low Fast ends up enabled.
      bool includeCmp = typeGroup.Where(p => p.Key.In(_cmpGroup)).Count() > 0;
      bool includeHG = typeGroup.Where(p => p.Key.In(_hgGroup)).Count() > 0;
      bool includeHNG = typeGroup.Where(p => p.Key.In(_hngGroup)).Count() > 0;
      bool includeLF = typeGroup.Where(p => p.Key.In(_lfGroup)).Count() > 0;
      bool includeWD = typeGroup.Where(p => p.Key.In(_wdGroup)).Count() > 0;

      // These descriptions must match the designer captions exactly, because GetRadioGroupItem
      // returns null for an unmatched name.
      DevExpress.XtraEditors.Controls.RadioGroupItem item;
      item = GetRadioGroupItem("Date");
      item.Enabled = includeDate;
      item = GetRadioGroupItem("Datetime");
      item.Enabled = includeDatetime;
      item = GetRadioGroupItem("Time");
      item.Enabled = includeTime;
      item = GetRadioGroupItem("Compare");
      item.Enabled = includeCmp;
      item = GetRadioGroupItem("High Group");
      item.Enabled = includeHG;
      item = GetRadioGroupItem("High Non-Group");
      item.Enabled = includeHNG;
      item = GetRadioGroupItem("Low Fast");
      item.Enabled = includeLF;
      item = GetRadioGroupItem("Word");
      item.Enabled = includeWD;
    }

    /// <summary>
    /// Linear, case-sensitive match on the item's Description, the visible caption, not its value
    /// code.
    /// </summary>
    private DevExpress.XtraEditors.Controls.RadioGroupItem GetRadioGroupItem(string name)
    {
      foreach (DevExpress.XtraEditors.Controls.RadioGroupItem item in this.radioGroup_indexType.Properties.Items)
      {
        if (item.Description.Equals(name))
          return item;
      }

      return null;
    }

    /// <summary>
    /// The Delimiter tab, which holds the separator and word-length settings, is shown only while
    /// Word (WD) is selected.
    /// </summary>
    private void radioGroup_indexType_SelectedIndexChanged(object sender, EventArgs e)
    {
      string indexType = this.IndexType;
      if ("WD".Equals(indexType))
      {
        this.xtraTabPage_delimiter.PageVisible = true;
      }
      else
      {
        this.xtraTabPage_delimiter.PageVisible = false;
      }
    }

    #endregion // 생성자, 코드-비하인드 이벤트 핸들러        

    #region Component Designer generated code

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraTab.XtraTabControl xtraTabControl;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage_general;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage_typeOfIndex;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage_dbSpace;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage_columns;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl sqlFetchGridControl_tables;
    private DevExpress.XtraEditors.TextEdit textEdit_indexName;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.RadioGroup radioGroup_indexType;
    private Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl sqlFetchGridControl_dbSpace;
    private DevExpress.XtraEditors.CheckEdit checkEdit_ifUnique;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private DevExpress.XtraEditors.LabelControl labelControl6;
    private DevExpress.XtraEditors.CalcEdit calcEdit_notifyCount;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage_delimiter;
    private DevExpress.XtraEditors.LabelControl labelControl7;
    private DevExpress.XtraEditors.CalcEdit calcEdit_maximumWordLength;
    private DevExpress.XtraEditors.LabelControl labelControl8;
    private DevExpress.XtraEditors.TextEdit textEdit_wordSeparator;
    private Quest.Toad.SAP.Doe.Base.Controls.TableColumnTreeListPickerControl tableColumnTreeListPickerControl;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn_tableColumn;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the five tab pages in the order General, Type Of Index, Delimiter, DBSpace, Columns.
    /// It pairs each radio item's value code with the caption the code searches for, and starts the
    /// Delimiter page hidden.
    /// </summary>
    private void InitializeComponent()
    {
      this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
      this.xtraTabPage_general = new DevExpress.XtraTab.XtraTabPage();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.sqlFetchGridControl_tables = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
      this.textEdit_indexName = new DevExpress.XtraEditors.TextEdit();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.xtraTabPage_typeOfIndex = new DevExpress.XtraTab.XtraTabPage();
      this.calcEdit_notifyCount = new DevExpress.XtraEditors.CalcEdit();
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.radioGroup_indexType = new DevExpress.XtraEditors.RadioGroup();
      this.xtraTabPage_delimiter = new DevExpress.XtraTab.XtraTabPage();
      this.calcEdit_maximumWordLength = new DevExpress.XtraEditors.CalcEdit();
      this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
      this.textEdit_wordSeparator = new DevExpress.XtraEditors.TextEdit();
      this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
      this.xtraTabPage_dbSpace = new DevExpress.XtraTab.XtraTabPage();
      this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
      this.sqlFetchGridControl_dbSpace = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
      this.checkEdit_ifUnique = new DevExpress.XtraEditors.CheckEdit();
      this.xtraTabPage_columns = new DevExpress.XtraTab.XtraTabPage();
      this.tableColumnTreeListPickerControl = new Quest.Toad.SAP.Doe.Base.Controls.TableColumnTreeListPickerControl();
      this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
      this.treeListColumn_tableColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
      this.xtraTabControl.SuspendLayout();
      this.xtraTabPage_general.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables.GridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit_indexName.Properties)).BeginInit();
      this.xtraTabPage_typeOfIndex.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.calcEdit_notifyCount.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radioGroup_indexType.Properties)).BeginInit();
      this.xtraTabPage_delimiter.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.calcEdit_maximumWordLength.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit_wordSeparator.Properties)).BeginInit();
      this.xtraTabPage_dbSpace.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace.GridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit_ifUnique.Properties)).BeginInit();
      this.xtraTabPage_columns.SuspendLayout();
      this.SuspendLayout();
      // 
      // xtraTabControl
      // 
      this.xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.helpTopicProvider.SetHelpFile(this.xtraTabControl, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabControl, "");
      this.xtraTabControl.Location = new System.Drawing.Point(0, 0);
      this.xtraTabControl.Name = "xtraTabControl";
      this.xtraTabControl.SelectedTabPage = this.xtraTabPage_general;
      this.xtraTabControl.Size = new System.Drawing.Size(513, 325);
      this.xtraTabControl.TabIndex = 0;
      this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
        this.xtraTabPage_general,
        this.xtraTabPage_typeOfIndex,
        this.xtraTabPage_delimiter,
        this.xtraTabPage_dbSpace,
        this.xtraTabPage_columns});
      this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
      // 
      // xtraTabPage_general
      // 
      this.xtraTabPage_general.Controls.Add(this.labelControl2);
      this.xtraTabPage_general.Controls.Add(this.sqlFetchGridControl_tables);
      this.xtraTabPage_general.Controls.Add(this.textEdit_indexName);
      this.xtraTabPage_general.Controls.Add(this.labelControl1);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage_general, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_general, "");
      this.xtraTabPage_general.Name = "xtraTabPage_general";
      this.xtraTabPage_general.Size = new System.Drawing.Size(507, 297);
      this.xtraTabPage_general.Text = "General";
      // 
      // labelControl2
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
      this.labelControl2.Location = new System.Drawing.Point(3, 37);
      this.labelControl2.Name = "labelControl2";
      this.labelControl2.Size = new System.Drawing.Size(334, 13);
      this.labelControl2.TabIndex = 3;
      this.labelControl2.Text = "For which table or materialized view do you want to create the index?";
      // 
      // sqlFetchGridControl_tables
      // 
      this.sqlFetchGridControl_tables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.sqlFetchGridControl_tables.ColumnInfoes = null;
      this.sqlFetchGridControl_tables.Connection = null;
      this.sqlFetchGridControl_tables.GridView.GridControl = this.sqlFetchGridControl_tables;
      this.sqlFetchGridControl_tables.GridView.Name = "gridView";
      this.sqlFetchGridControl_tables.GridView.OptionsBehavior.ReadOnly = true;
      this.sqlFetchGridControl_tables.GridView.OptionsSelection.MultiSelect = true;
      this.sqlFetchGridControl_tables.GridView.OptionsView.ShowGroupPanel = false;
      this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_tables, "");
      this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_tables, "");
      this.sqlFetchGridControl_tables.Location = new System.Drawing.Point(4, 56);
      this.sqlFetchGridControl_tables.MainView = this.sqlFetchGridControl_tables.GridView;
      this.sqlFetchGridControl_tables.Name = "sqlFetchGridControl_tables";
      this.sqlFetchGridControl_tables.Parameters = null;
      this.sqlFetchGridControl_tables.Size = new System.Drawing.Size(490, 235);
      this.sqlFetchGridControl_tables.Sql = null;
      this.sqlFetchGridControl_tables.SqlScript = null;
      this.sqlFetchGridControl_tables.TabIndex = 2;
      this.sqlFetchGridControl_tables.Trl = null;
      this.sqlFetchGridControl_tables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.sqlFetchGridControl_tables.GridView});
      // 
      // textEdit_indexName
      // 
      this.textEdit_indexName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.helpTopicProvider.SetHelpFile(this.textEdit_indexName, "");
      this.helpTopicProvider.SetHelpTopic(this.textEdit_indexName, "");
      this.textEdit_indexName.Location = new System.Drawing.Point(71, 9);
      this.textEdit_indexName.Name = "textEdit_indexName";
      this.textEdit_indexName.Size = new System.Drawing.Size(423, 20);
      this.textEdit_indexName.TabIndex = 1;
      // 
      // labelControl1
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
      this.labelControl1.Location = new System.Drawing.Point(4, 11);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(61, 13);
      this.labelControl1.TabIndex = 0;
      this.labelControl1.Text = "Index name:";
      // 
      // xtraTabPage_typeOfIndex
      // 
      this.xtraTabPage_typeOfIndex.Controls.Add(this.calcEdit_notifyCount);
      this.xtraTabPage_typeOfIndex.Controls.Add(this.labelControl4);
      this.xtraTabPage_typeOfIndex.Controls.Add(this.labelControl3);
      this.xtraTabPage_typeOfIndex.Controls.Add(this.radioGroup_indexType);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage_typeOfIndex, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_typeOfIndex, "");
      this.xtraTabPage_typeOfIndex.Name = "xtraTabPage_typeOfIndex";
      this.xtraTabPage_typeOfIndex.Size = new System.Drawing.Size(507, 297);
      this.xtraTabPage_typeOfIndex.Text = "Type Of Index";
      // 
      // calcEdit_notifyCount
      // 
      this.calcEdit_notifyCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.calcEdit_notifyCount.EditValue = new decimal(new int[] {
        100000,
        0,
        0,
        0});
      this.helpTopicProvider.SetHelpFile(this.calcEdit_notifyCount, "");
      this.helpTopicProvider.SetHelpTopic(this.calcEdit_notifyCount, "");
      this.calcEdit_notifyCount.Location = new System.Drawing.Point(82, 96);
      this.calcEdit_notifyCount.Name = "calcEdit_notifyCount";
      this.calcEdit_notifyCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.calcEdit_notifyCount.Size = new System.Drawing.Size(158, 20);
      this.calcEdit_notifyCount.TabIndex = 5;
      // 
      // labelControl4
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
      this.labelControl4.Location = new System.Drawing.Point(14, 98);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Size = new System.Drawing.Size(63, 13);
      this.labelControl4.TabIndex = 4;
      this.labelControl4.Text = "Notify count:";
      // 
      // labelControl3
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
      this.labelControl3.Location = new System.Drawing.Point(12, 7);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Size = new System.Drawing.Size(70, 13);
      this.labelControl3.TabIndex = 3;
      this.labelControl3.Text = "Type of index:";
      // 
      // radioGroup_indexType
      // 
      this.radioGroup_indexType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.radioGroup_indexType.EditValue = "High Group";
      this.helpTopicProvider.SetHelpFile(this.radioGroup_indexType, "");
      this.helpTopicProvider.SetHelpTopic(this.radioGroup_indexType, "");
      this.radioGroup_indexType.Location = new System.Drawing.Point(11, 30);
      this.radioGroup_indexType.Name = "radioGroup_indexType";
      this.radioGroup_indexType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
        new DevExpress.XtraEditors.Controls.RadioGroupItem("HG", "High Group"),
        new DevExpress.XtraEditors.Controls.RadioGroupItem("HNG", "High Non-Group"),
        new DevExpress.XtraEditors.Controls.RadioGroupItem("LF", "Low Fast"),
        new DevExpress.XtraEditors.Controls.RadioGroupItem("DATE", "Date"),
        new DevExpress.XtraEditors.Controls.RadioGroupItem("TIME", "Time"),
        new DevExpress.XtraEditors.Controls.RadioGroupItem("DTTM", "Datetime"),
        new DevExpress.XtraEditors.Controls.RadioGroupItem("CMP", "Compare"),
        new DevExpress.XtraEditors.Controls.RadioGroupItem("WD", "Word")});
      this.radioGroup_indexType.Size = new System.Drawing.Size(490, 58);
      this.radioGroup_indexType.TabIndex = 0;
      this.radioGroup_indexType.SelectedIndexChanged += new System.EventHandler(this.radioGroup_indexType_SelectedIndexChanged);
      // 
      // xtraTabPage_delimiter
      // 
      this.xtraTabPage_delimiter.Controls.Add(this.calcEdit_maximumWordLength);
      this.xtraTabPage_delimiter.Controls.Add(this.labelControl8);
      this.xtraTabPage_delimiter.Controls.Add(this.textEdit_wordSeparator);
      this.xtraTabPage_delimiter.Controls.Add(this.labelControl7);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage_delimiter, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_delimiter, "");
      this.xtraTabPage_delimiter.Name = "xtraTabPage_delimiter";
      this.xtraTabPage_delimiter.PageVisible = false;
      this.xtraTabPage_delimiter.Size = new System.Drawing.Size(507, 297);
      this.xtraTabPage_delimiter.Text = "Delimiter";
      // 
      // calcEdit_maximumWordLength
      // 
      this.calcEdit_maximumWordLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.helpTopicProvider.SetHelpFile(this.calcEdit_maximumWordLength, "");
      this.helpTopicProvider.SetHelpTopic(this.calcEdit_maximumWordLength, "");
      this.calcEdit_maximumWordLength.Location = new System.Drawing.Point(145, 37);
      this.calcEdit_maximumWordLength.Name = "calcEdit_maximumWordLength";
      this.calcEdit_maximumWordLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.calcEdit_maximumWordLength.Size = new System.Drawing.Size(356, 20);
      this.calcEdit_maximumWordLength.TabIndex = 3;
      // 
      // labelControl8
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl8, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl8, "");
      this.labelControl8.Location = new System.Drawing.Point(32, 40);
      this.labelControl8.Name = "labelControl8";
      this.labelControl8.Size = new System.Drawing.Size(108, 13);
      this.labelControl8.TabIndex = 2;
      this.labelControl8.Text = "Maximum word length:";
      // 
      // textEdit_wordSeparator
      // 
      this.textEdit_wordSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.helpTopicProvider.SetHelpFile(this.textEdit_wordSeparator, "");
      this.helpTopicProvider.SetHelpTopic(this.textEdit_wordSeparator, "");
      this.textEdit_wordSeparator.Location = new System.Drawing.Point(145, 7);
      this.textEdit_wordSeparator.Name = "textEdit_wordSeparator";
      this.textEdit_wordSeparator.Size = new System.Drawing.Size(356, 20);
      this.textEdit_wordSeparator.TabIndex = 1;
      // 
      // labelControl7
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl7, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl7, "");
      this.labelControl7.Location = new System.Drawing.Point(6, 11);
      this.labelControl7.Name = "labelControl7";
      this.labelControl7.Size = new System.Drawing.Size(134, 13);
      this.labelControl7.TabIndex = 0;
      this.labelControl7.Text = "Word separator characters:";
      // 
      // xtraTabPage_dbSpace
      // 
      this.xtraTabPage_dbSpace.Controls.Add(this.labelControl5);
      this.xtraTabPage_dbSpace.Controls.Add(this.sqlFetchGridControl_dbSpace);
      this.xtraTabPage_dbSpace.Controls.Add(this.checkEdit_ifUnique);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage_dbSpace, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_dbSpace, "");
      this.xtraTabPage_dbSpace.Name = "xtraTabPage_dbSpace";
      this.xtraTabPage_dbSpace.Size = new System.Drawing.Size(507, 297);
      this.xtraTabPage_dbSpace.Text = "DBSpace";
      // 
      // labelControl5
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
      this.labelControl5.Location = new System.Drawing.Point(8, 31);
      this.labelControl5.Name = "labelControl5";
      this.labelControl5.Size = new System.Drawing.Size(147, 13);
      this.labelControl5.TabIndex = 2;
      this.labelControl5.Text = "DBSpace for storing the index:";
      // 
      // sqlFetchGridControl_dbSpace
      // 
      this.sqlFetchGridControl_dbSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.sqlFetchGridControl_dbSpace.ColumnInfoes = null;
      this.sqlFetchGridControl_dbSpace.Connection = null;
      this.sqlFetchGridControl_dbSpace.GridView.GridControl = this.sqlFetchGridControl_dbSpace;
      this.sqlFetchGridControl_dbSpace.GridView.Name = "gridView";
      this.sqlFetchGridControl_dbSpace.GridView.OptionsBehavior.ReadOnly = true;
      this.sqlFetchGridControl_dbSpace.GridView.OptionsSelection.MultiSelect = true;
      this.sqlFetchGridControl_dbSpace.GridView.OptionsView.ShowGroupPanel = false;
      this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_dbSpace, "");
      this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_dbSpace, "");
      this.sqlFetchGridControl_dbSpace.Location = new System.Drawing.Point(6, 50);
      this.sqlFetchGridControl_dbSpace.MainView = this.sqlFetchGridControl_dbSpace.GridView;
      this.sqlFetchGridControl_dbSpace.Name = "sqlFetchGridControl_dbSpace";
      this.sqlFetchGridControl_dbSpace.Parameters = null;
      this.sqlFetchGridControl_dbSpace.Size = new System.Drawing.Size(496, 244);
      this.sqlFetchGridControl_dbSpace.Sql = null;
      this.sqlFetchGridControl_dbSpace.SqlScript = null;
      this.sqlFetchGridControl_dbSpace.TabIndex = 1;
      this.sqlFetchGridControl_dbSpace.Trl = null;
      this.sqlFetchGridControl_dbSpace.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.sqlFetchGridControl_dbSpace.GridView});
      // 
      // checkEdit_ifUnique
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit_ifUnique, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit_ifUnique, "");
      this.checkEdit_ifUnique.Location = new System.Drawing.Point(6, 6);
      this.checkEdit_ifUnique.Name = "checkEdit_ifUnique";
      this.checkEdit_ifUnique.Properties.Caption = "Create a unique index";
      this.checkEdit_ifUnique.Size = new System.Drawing.Size(128, 19);
      this.checkEdit_ifUnique.TabIndex = 0;
      // 
      // xtraTabPage_columns
      // 
      this.xtraTabPage_columns.Controls.Add(this.tableColumnTreeListPickerControl);
      this.xtraTabPage_columns.Controls.Add(this.labelControl6);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage_columns, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_columns, "");
      this.xtraTabPage_columns.Name = "xtraTabPage_columns";
      this.xtraTabPage_columns.Size = new System.Drawing.Size(507, 297);
      this.xtraTabPage_columns.Text = "Columns";
      // 
      // tableColumnTreeListPickerControl
      // 
      this.tableColumnTreeListPickerControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.helpTopicProvider.SetHelpFile(this.tableColumnTreeListPickerControl, "");
      this.helpTopicProvider.SetHelpTopic(this.tableColumnTreeListPickerControl, "");
      this.tableColumnTreeListPickerControl.Location = new System.Drawing.Point(0, 13);
      this.tableColumnTreeListPickerControl.Name = "tableColumnTreeListPickerControl";
      this.tableColumnTreeListPickerControl.RightLimitNum = -1;
      this.tableColumnTreeListPickerControl.Size = new System.Drawing.Size(507, 284);
      this.tableColumnTreeListPickerControl.SpecialForCatalogStoreTable = false;
      this.tableColumnTreeListPickerControl.TabIndex = 2;
      this.tableColumnTreeListPickerControl.TableTrl = null;
      // 
      // labelControl6
      // 
      this.labelControl6.Dock = System.Windows.Forms.DockStyle.Top;
      this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
      this.labelControl6.Location = new System.Drawing.Point(0, 0);
      this.labelControl6.Name = "labelControl6";
      this.labelControl6.Size = new System.Drawing.Size(88, 13);
      this.labelControl6.TabIndex = 1;
      this.labelControl6.Text = "Available columns:";
      // 
      // treeListColumn_tableColumn
      // 
      this.treeListColumn_tableColumn.Caption = "Columns";
      this.treeListColumn_tableColumn.FieldName = "Columns";
      this.treeListColumn_tableColumn.MinWidth = 33;
      this.treeListColumn_tableColumn.Name = "treeListColumn_tableColumn";
      this.treeListColumn_tableColumn.Visible = true;
      this.treeListColumn_tableColumn.VisibleIndex = 0;
      this.treeListColumn_tableColumn.Width = 92;
      // 
      // IQStoreIndexAddControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.xtraTabControl);
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "IQStoreIndexAddControl";
      this.Size = new System.Drawing.Size(513, 325);
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
      this.xtraTabControl.ResumeLayout(false);
      this.xtraTabPage_general.ResumeLayout(false);
      this.xtraTabPage_general.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables.GridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit_indexName.Properties)).EndInit();
      this.xtraTabPage_typeOfIndex.ResumeLayout(false);
      this.xtraTabPage_typeOfIndex.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.calcEdit_notifyCount.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radioGroup_indexType.Properties)).EndInit();
      this.xtraTabPage_delimiter.ResumeLayout(false);
      this.xtraTabPage_delimiter.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.calcEdit_maximumWordLength.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit_wordSeparator.Properties)).EndInit();
      this.xtraTabPage_dbSpace.ResumeLayout(false);
      this.xtraTabPage_dbSpace.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace.GridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit_ifUnique.Properties)).EndInit();
      this.xtraTabPage_columns.ResumeLayout(false);
      this.xtraTabPage_columns.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion
  }
}

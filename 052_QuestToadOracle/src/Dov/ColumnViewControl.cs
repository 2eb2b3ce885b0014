/*
 * Shows the columns of one Oracle table or view as an eight-column read-only grid in the database
 * browser, with the table comment and its last-analyzed date shown next to it. CreateTrl builds a
 * list source that runs the DescribeTableColumns query for the schema and object taken from the
 * location, and Init registers that query's variants beforehand. CreateControl then reuses or
 * builds the control, binds the source through the Trl property and loads the analyzed date and
 * comment. Each later Updated event from the source rebinds the grid and reloads both. Selected
 * rows can become ColumnTrl children for plugins through the extensibility members.
 */
using Quest.Toad.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using DevExpress.XtraGrid.Views.Layout;
using NJFLib.Controls;
using Quest.Toad.ActionManagement;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Controls;
using Quest.Toad.Grid;
using Quest.Toad.Plugin;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Properties;
using Quest.FastData;
using Quest.Toad.Oracle.Trl;

namespace Quest.Toad.Oracle.Dov
{
  /// <summary>
  /// Summary description for ColumnViewControl.
  /// </summary>
  public sealed class ColumnViewControl : BaseUserControl, IExtendedSimpleExtensible, IDov {
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// The source whose FastTable feeds the grid. Set it only through the Trl property so the
    /// Updated handler is moved along with it.
    /// </summary>
    private BaseSqlTrl _trl = null;
    /// <summary>
    /// The object type read from the location, such as "TABLE" or "VIEW". It decides whether reuse
    /// is allowed in CreateControl, which grid columns are shown, the analyzed label, and
    /// InvocationPoint.
    /// </summary>
    private string type;
    private DevExpress.XtraEditors.MemoEdit memtablecomment;
    private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
    private Quest.Toad.Grid.ToadGridControl grid;
    private System.Windows.Forms.Panel pnlpanel1;
    private Quest.Toad.Controls.ToadLabel lbltableAnalyzed;
    private DevExpress.XtraEditors.Repository.PersistentRepository persRepository;
    /// <summary>
    /// Editor for the "Not Null" column. ValueChecked is "N", so a column whose Nullable value is
    /// 'N' shows as checked (not null), and 'Y' shows as unchecked.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckNullable;

    /// <summary>
    /// Fills a drag with values from column 0 of the dragged rows, joined by ", ". A GridView gives
    /// all of its selected rows, a CardView gives only the focused card, and any other view cancels
    /// the fill.
    /// </summary>
    private void grid_GridDragStart(object sender, GridDragStartEventArgs args) {
            args.RowSeparator = ", ";
            args.EntireRow = false;
            args.Column = 0;

      int[] rows;
      if (grid.CurrentView is GridView)
        rows = ((GridView)grid.CurrentView).GetSelectedRows();
      else if (grid.CurrentView is DevExpress.XtraGrid.Views.Card.CardView)
        rows = new int[] { ((DevExpress.XtraGrid.Views.Card.CardView)grid.CurrentView).FocusedRowHandle };
      else return;

      // Clear the rows first so that only the rows picked here are dragged.
      args.Rows.Clear();
      for (int i = 0; i < rows.Length; i++)
        args.AddRow(grid.CurrentView.GetRow(rows[i]));
        }

    /// <summary>
    /// Registers the check editor and adds eight columns whose FieldNames match the column aliases
    /// in the describe query ("ID", "Name", "Datatype", "Primary Key", "Nullable", "Data Default",
    /// "Comments", "Analyzed"). SetViewOrTableColumns and the drag handler refer to these columns
    /// by index, so their order must stay as it is.
    /// </summary>
    private void InitializeColumns() {
      grid.GridControl.RepositoryItems.AddRange(
        new DevExpress.XtraEditors.Repository.RepositoryItem[] { repItemCheckNullable}
      );

      grid.GridView.Columns.AddRange(new GridColumn[] {
                                     new GridColumn(),
                                     new GridColumn(),
                                     new GridColumn(),
                                     new GridColumn(),
                                     new GridColumn(),
                                     new GridColumn(),
                                     new GridColumn(),
                                                                new GridColumn()});
      grid.GridView.OptionsBehavior.Editable = false;
      // The chained assignment sets the caption and the FieldName to the same text. Columns 2 and
      // 4 are set separately because their captions differ from their field names.
      grid.CurrentView.Columns[0].Caption = grid.CurrentView.Columns[0].FieldName = "ID";
      grid.CurrentView.Columns[0].OptionsColumn.ReadOnly = true;
      grid.CurrentView.Columns[1].Caption = grid.CurrentView.Columns[1].FieldName = "Name";
      grid.CurrentView.Columns[1].OptionsColumn.ReadOnly = true;
      grid.CurrentView.Columns[2].Caption = "Type";
      grid.CurrentView.Columns[2].FieldName = "Datatype";
      grid.CurrentView.Columns[2].OptionsColumn.ReadOnly = true;
      grid.CurrentView.Columns[3].Caption = grid.CurrentView.Columns[3].FieldName = "Primary Key";
      grid.CurrentView.Columns[3].OptionsColumn.ReadOnly = true;
      grid.CurrentView.Columns[4].Caption = "Not Null";
      grid.CurrentView.Columns[4].FieldName = "Nullable";
      grid.CurrentView.Columns[4].ColumnEdit = repItemCheckNullable;
      grid.CurrentView.Columns[5].Caption = grid.CurrentView.Columns[5].FieldName = "Data Default";
      grid.CurrentView.Columns[5].OptionsColumn.ReadOnly = true;
      grid.CurrentView.Columns[6].Caption = grid.CurrentView.Columns[6].FieldName = "Comments";
      grid.CurrentView.Columns[6].OptionsColumn.ReadOnly = true;
			grid.CurrentView.Columns[7].Caption = grid.CurrentView.Columns[7].FieldName = "Analyzed";
			grid.CurrentView.Columns[7].OptionsColumn.ReadOnly = true;
		}
    #region DatabaseBrowser support
    /// <summary>
    /// Builds the list source for a browser node. Parameters fill the :f1 (owner) and :f2 (table)
    /// binds of the describe query, in that order. The two callbacks let the source create this
    /// control and create a ColumnTrl for each row.
    /// </summary>
    public static ITrl CreateTrl(string uri, IConnection conn, string description) {
      ShowTrl trl = new ShowListTrl(uri, conn,
        new ShowTrlCallback(CreateControl),
        new CreateTrlCallback(CreateChildTrl));
      trl.Name = Global.GetString("Columns");
      trl.Sql = CommonSql.DescribeTableColumns;
      trl.Description = description;
      TrlParser parser = new TrlParser(uri);
      trl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
      return trl;
    }
    /// <summary>
    /// Turns one result row into a ColumnTrl located at parent location + "/" + the encoded column
    /// name. Nullable is true when the upper-cased, trimmed value contains 'T' or 'Y'. For example,
    /// "Y" gives true and "N" gives false.
    /// </summary>
    static ITrl CreateChildTrl(ITrl parent, FastRow row) {
      string name = row["Name"] as string;
      string datatype = row["Datatype"] as string;
      string comment = row["Comments"] as string;
      string nullableValue = row["Nullable"].ToString().ToUpper().Trim();
      bool nullable = !String.IsNullOrEmpty(nullableValue) && (nullableValue.IndexOfAny(new char[] { 'T', 'Y' }) >= 0);
      object data = row["Data Default"];
      string dataDefault = data != null ? data.ToString() : null;
      ColumnTrl childTrl = new ColumnTrl(parent.Location + "/" + TrlParser.Encode(name),
          comment, datatype, nullable, parent.Connection, Global.GetString("Column {0}", row[0]), dataDefault);

      // The query returns the column's position in the primary key, or null. Any non-empty value,
      // such as "1" or "2", marks the column as a key column.
      childTrl.PrimaryKey = !String.IsNullOrEmpty(row["Primary Key"].ToString());
      return childTrl;
    }
    #region Get Columns statement
    /// <summary>
    /// Two variants (DBA_ and ALL_ views), both registered by Init.
    /// </summary>
    static Sql primaryKeySql;
    /// <summary>
    /// Registers query variants on shared static Sql objects, each tagged with "Oracle", a version
    /// and DBA or NONDBA. It must run before CreateTrl's source runs DescribeTableColumns.
    /// </summary>
    public static void Init() {
      //get the primary key information, first with DBA_ then ALL_ views
      primaryKeySql = new Sql(typeof(ColumnViewControl), "PrimaryKey", "Get primary key information");
      primaryKeySql.Add(
@" Select c1.column_name, c1.position  
      from 
     sys.DBA_CONS_COLUMNS C1, sys.DBA_CONSTRAINTS A1 
      where A1.table_name = C1.Table_name 
      And  A1.constraint_name = C1.Constraint_Name 
      and A1.constraint_type = 'P' 
      and C1.owner = A1.Owner 
      and A1.owner = :f1
      and A1.table_name = :f2
      ORDER BY 2 "
, "Oracle", "8.1", "DBA");

      primaryKeySql.Add(
@" Select c1.column_name, c1.position  
      from 
     sys.ALL_CONS_COLUMNS C1, sys.ALL_CONSTRAINTS A1 
      where A1.table_name = C1.Table_name 
      And  A1.constraint_name = C1.Constraint_Name 
      and A1.constraint_type = 'P' 
      and C1.owner = A1.Owner 
      and A1.owner = :f1
      and A1.table_name = :f2
      ORDER BY 2 "
, "Oracle", "8.1", "NONDBA");

      // Template in which {0} becomes "dba" or "all". The first UNION branch takes NUMBER columns
      // with length 22, scale 0 and no precision and shows them as 'INTEGER' (or owner.type). The
      // second branch takes every other column. Datatype adds (precision[,scale]) or
      // (char_length). For example, NUMBER(10,2) gives "NUMBER(10,2)", scale 0 gives "NUMBER(10)",
      // and VARCHAR2 with char_length 30 gives "VARCHAR2(30)". The (+) outer join to the
      // primary-key subquery keeps columns outside the key, with a null "Primary Key". ORDER BY 1
      // sorts by column_id.
      string sql =
@"select a.column_id ""ID"",
       a.column_name ""Name"",
       decode (a.data_type_owner,
         null, 'INTEGER',
         a.data_type_owner || '.' || a.data_type) || decode
         (a.data_precision,
       null,
       decode
         (a.char_length,
       null,
       '',
       0,
       '',
       '(' || a.char_length || ')'),
       '(' || a.data_precision || decode
         (a.data_scale,
       null,
       ')',
       0,
       ')',
       ',' || a.data_scale || ')'))
         ""Datatype"",
       decode(c.constraint_type, 'P', c.position, null) ""Primary Key"",
       a.nullable ""Nullable"",
       a.data_default ""Data Default"",
       nvl ('', b.comments) ""Comments"",
       nvl ('', a.last_analyzed) ""Analyzed""
from 
    {0}_tab_columns a, 
    {0}_col_comments b, 
    (select 
      c.owner,
      c.table_name,
      c.column_name,
      c.position,
      d.constraint_type
    from 
      {0}_cons_columns c, 
      {0}_constraints d
    where 
      c.owner = :f1
      and c.table_name = :f2
      and c.owner = d.owner
      and d.constraint_name = c.constraint_name
      and d.constraint_type = 'P'
    ) c
where     a.owner = b.owner
      and a.table_name = b.table_name
      and a.column_name = b.column_name
      and a.data_length = 22
      and a.data_precision is null
      and a.data_scale = 0
      and a.data_type = 'NUMBER'
      and a.owner = :f1
      and a.table_name = :f2
      and a.owner = c.owner(+)
      and a.table_name = c.table_name(+)
      and a.column_name = c.column_name(+)
union all
select a.column_id ""ID"",
       a.column_name ""Name"",
       decode (a.data_type_owner,
         null, a.data_type,
         a.data_type_owner || '.' || a.data_type) || decode
         (a.data_precision,
       null,
       decode
         (a.char_length,
       null,
       '',
       0,
       '',
       '(' || a.char_length || ')'),
       '(' || a.data_precision || decode
         (a.data_scale,
       null,
       ')',
       0,
       ')',
       ',' || a.data_scale || ')'))
         ""Datatype"",
       decode(c.constraint_type, 'P', c.position, null) ""Primary Key"",
       a.nullable ""Nullable"",
       a.data_default ""Data Default"",
       nvl ('', b.comments) ""Comments"",
       nvl ('', a.last_analyzed) ""Analyzed""
from 
    {0}_tab_columns a, 
    {0}_col_comments b, 
    (select 
      c.owner,
      c.table_name,
      c.column_name,
      c.position,
      d.constraint_type
    from 
      {0}_cons_columns c, 
      {0}_constraints d
    where 
      c.owner = :f1
      and c.table_name = :f2
      and c.owner = d.owner
      and d.constraint_name = c.constraint_name
      and d.constraint_type = 'P'
    ) c
where     a.owner = b.owner
      and a.table_name = b.table_name
      and a.column_name = b.column_name
      and (   data_length != 22
           or data_precision is not null
           or data_scale != 0
           or data_scale is null
           or data_type != 'NUMBER')
      and a.owner = :f1
      and a.table_name = :f2
      and a.owner = c.owner(+)
      and a.table_name = c.table_name(+)
      and a.column_name = c.column_name(+)
order by 1";
      string dbaSql = String.Format(sql, "dba");
      string allSql = String.Format(sql, "all");
      // This form reads char_length and is tagged for version 9.0.
      CommonSql.DescribeTableColumns.Add(allSql, "Oracle", "9.0", "NONDBA");
      CommonSql.DescribeTableColumns.Add(dbaSql, "Oracle", "9.0", "DBA");

      // The same query for version 8.1, which works out the character length from data_length and
      // the column's character set through nls_charset_decl_len instead of reading char_length.
      sql =
@"SELECT a.column_id ""ID"", a.column_name ""Name"", DECODE(a.data_type_owner, null,
'INTEGER', a.data_type_owner || '.' || a.data_type ) ||
 DECODE(a.data_precision, NULL, DECODE(nls_charset_decl_len(data_length,
nls_charset_id(character_set_name)), null, '', 0, '', '(' ||
nls_charset_decl_len(data_length, nls_charset_id(character_set_name)) || ')'),
  '(' || a.data_precision || DECODE ( a.data_scale, NULL, ')', 0, ')', ',' || a.
data_scale || ')' ) ) ""Datatype"",
DECODE(c.constraint_type, 'P', c.position, null) ""Primary Key"", a.nullable ""Nullable"", a.data_default
""Data Default"", NVL('',b.comments) ""Comments"", NVL('', a.last_analyzed)
""Analyzed"" 
FROM 
  {0}_tab_columns a, 
  {0}_col_comments b,
  (
    select 
      c.owner,
      c.table_name,
      c.column_name,
      c.position,
      d.constraint_type
    from
      {0}_cons_columns c,
      {0}_constraints d
    where
      c.owner = :f1
      and c.table_name = :f2
      and c.owner = d.owner
      and c.constraint_name = d.constraint_name
      and d.constraint_type = 'P'
  ) c
WHERE a.owner = b.owner
AND a.table_name = b.table_name
AND a.column_name = b.column_name
AND a.DATA_LENGTH = 22
AND a.DATA_PRECISION IS NULL
AND a.DATA_SCALE = 0
AND a.DATA_TYPE = 'NUMBER'
AND a.owner = :f1
AND a.table_name = :f2
AND a.owner = c.owner(+)
AND a.table_name = c.table_name(+)
AND a.column_name = c.column_name(+)
UNION ALL
SELECT a.column_id ""ID"", a.column_name ""Name"", DECODE(a.data_type_owner, null,
a.data_type, a.data_type_owner || '.' || a.data_type ) ||
 DECODE(a.data_precision, NULL, DECODE(nls_charset_decl_len(data_length,
nls_charset_id(character_set_name)), null, '', 0, '', '(' ||
nls_charset_decl_len(data_length, nls_charset_id(character_set_name)) || ')'),
  '(' || a.data_precision || DECODE ( a.data_scale, NULL, ')', 0, ')', ',' || a.
data_scale || ')' ) ) ""Datatype"",
DECODE(c.constraint_type, 'P', c.position, null) ""Primary Key"", a.nullable ""Nullable"", a.data_default
""Data Default"", NVL('',b.comments) ""Comments"", NVL('', a.last_analyzed)
""Analyzed"" 
FROM 
  {0}_tab_columns a, 
  {0}_col_comments b,
  (
    select 
      c.owner,
      c.table_name,
      c.column_name,
      c.position,
      d.constraint_type
    from
      {0}_cons_columns c,
      {0}_constraints d
    where
      c.owner = :f1
      and c.table_name = :f2
      and c.owner = d.owner
      and c.constraint_name = d.constraint_name
      and d.constraint_type = 'P'
  ) c
WHERE a.owner = b.owner
AND a.table_name = b.table_name
AND a.column_name = b.column_name
AND (DATA_LENGTH != 22 OR DATA_PRECISION IS NOT NULL OR DATA_SCALE != 0 OR
DATA_SCALE IS NULL OR DATA_TYPE != 'NUMBER' )
AND a.owner = :f1
AND a.table_name = :f2
AND a.owner = c.owner(+)
AND a.table_name = c.table_name(+)
AND a.column_name = c.column_name(+)
ORDER BY 1";
      dbaSql = String.Format(sql, "dba");
      allSql = String.Format(sql, "all");
      CommonSql.DescribeTableColumns.Add(allSql, "Oracle", "8.1", "NONDBA");
      CommonSql.DescribeTableColumns.Add(dbaSql, "Oracle", "8.1", "DBA");
      #endregion
    }
    /// <summary>
    /// A previous control is reused only when its object type matches, because the visible columns
    /// and the analyzed-date behaviour depend on the type. Trl must be set before GetAnalyzedDate
    /// and GetTableComment, which read Trl and its connection.
    /// </summary>
    public static Control CreateControl(ShowTrl trl, Control oldControl) {
      ColumnViewControl control = oldControl as ColumnViewControl;

      TrlParser parser = new TrlParser(trl);
      if (control == null || control.type != parser.Type)
        control = new ColumnViewControl();

      control.type = parser.Type;
      control.Trl = trl;
      control.GetAnalyzedDate();
      control.GetTableComment();

      return control;
    }

    /// <summary>
    /// Views get an empty label. For other types, a separate query run on the same location with
    /// Extra[0] set to "ANALYZEDATE" is checked first, and a non-empty first cell shows "Table Last
    /// Analyzed: &lt;date&gt;". Otherwise, if any column row has a non-empty "Analyzed" value, the
    /// label reads "Table Partially Analyzed", and if none does it stays "Table not Analyzed".
    /// </summary>
    void GetAnalyzedDate() {
      if (type == "VIEW") {
        lbltableAnalyzed.Text = String.Empty;
        return;
      }
      lbltableAnalyzed.Text = "Table not Analyzed";
      TrlParser parser = new TrlParser(Trl);
      parser.Extra[0] = "ANALYZEDATE";
      TableAnalyzedTrl analyzedTrl = new TableAnalyzedTrl(parser.ToString(), Trl.Connection);
      bool find_analyze = false;
      if (analyzedTrl.FastTable.Rows.Count > 0) {
        // A null cell becomes DBNull, whose text is empty, so the length test below treats it as
        // not analyzed.
        String analyzedDate = (analyzedTrl.FastTable.Rows[0][0] ?? DBNull.Value).ToString();
        if (analyzedDate.Length > 0) {
          lbltableAnalyzed.Text = Global.GetString("Table Last Analyzed: {0}", analyzedDate);
          find_analyze = true;
        }
      }
      if (!find_analyze) {
      foreach (FastRow row in Trl.FastTable.Rows) {
        string analyzedDate = row["Analyzed"].ToString();
        if (analyzedDate.Length > 0) {
            lbltableAnalyzed.Text = Global.GetString("Table Partially Analyzed");
            break;
        }
      }
      }
    }

    /// <summary>
    /// Loads the table comment through a source at the same location with Extra[0] set to
    /// "COMMENT". The box is cleared first so the previous object's comment is not left showing if
    /// the lookup fails.
    /// </summary>
    void GetTableComment() {
      memtablecomment.Text = string.Empty;
      TrlParser parser = new TrlParser(Trl);
      parser.Extra[0] = "COMMENT";
      TableCommentTrl commentTrl = new TableCommentTrl(parser.ToString(), Trl.Connection);
      memtablecomment.Text = commentTrl.Comment;
    }    
    #endregion
    public ColumnViewControl()
      : base() {
      InitializeComponent();
      InitializeColumns();
      // Multi-select lets GetSelCount, GetDataTrls and dragging work with several rows.
      if (grid.GridView is GridView) ((GridView)grid.GridView).OptionsSelection.MultiSelect = true;

      // Column visibility is applied again on every grid layout, since it depends on the current
      // type.
      grid.Layout += new LayoutEventHandler(grid_Layout);

      helpTopicProvider.SetHelpFile(this, @"Toad.chm");
      helpTopicProvider.SetHelpTopic(this, @"Database_Browser\Database_Browser.htm");
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) components.Dispose();
        // Clearing Trl unsubscribes from the source's Updated event, so the source no longer calls
        // back into this disposed control.
        Trl = null;
      }
      base.Dispose(disposing);
    }

    #region Trl
    /// <summary>
    /// The setter assumes every source is a CachedTrl. It detaches from the old source before
    /// attaching to the new one, so a reused control reacts only to its current source, and it
    /// binds the grid to the new table. Setting null only detaches and leaves the grid's DataSource
    /// as it was.
    /// </summary>
    private BaseSqlTrl Trl {
      get {
        return _trl;
      }
      set {
        if (_trl != null) ((CachedTrl)_trl).Updated -= new EventHandler(TrlUpdated);
        _trl = value;
        if (_trl != null) {
          ((CachedTrl)_trl).Updated += new EventHandler(TrlUpdated);
          grid.DataSource = _trl.FastTable;
        }
      }
    }
    /// <summary>
    /// Runs on each refresh of the source. Clearing DataSource before reassigning it makes the
    /// assignment a change even if FastTable returns the same object. The label and comment are
    /// then reloaded.
    /// </summary>
    private void TrlUpdated(object sender, EventArgs e) {
      if (_trl != null) {
        grid.DataSource = null;
        grid.DataSource = _trl.FastTable;
        GetAnalyzedDate();
        GetTableComment();
      }
    }

    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnViewControl));
      this.memtablecomment = new DevExpress.XtraEditors.MemoEdit();
      this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
      this.pnlpanel1 = new System.Windows.Forms.Panel();
      this.lbltableAnalyzed = new Quest.Toad.Controls.ToadLabel();
      this.persRepository = new DevExpress.XtraEditors.Repository.PersistentRepository(this.components);
      this.repItemCheckNullable = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.grid = new Quest.Toad.Grid.ToadGridControl();
      ((System.ComponentModel.ISupportInitialize)(this.memtablecomment.Properties)).BeginInit();
      this.pnlpanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.repItemCheckNullable)).BeginInit();
      this.SuspendLayout();
      // 
      // memtablecomment
      // 
      resources.ApplyResources(this.memtablecomment, "memtablecomment");
      helpTopicProvider.SetHelpFile(this.memtablecomment, "");
      helpTopicProvider.SetHelpTopic(this.memtablecomment, "");
      this.memtablecomment.Name = "memtablecomment";
      this.memtablecomment.Properties.AllowFocused = false;
      this.memtablecomment.Properties.ReadOnly = true;
      // 
      // collapsibleSplitter1
      // 
      this.collapsibleSplitter1.AnimationDelay = 20;
      this.collapsibleSplitter1.AnimationStep = 20;
      this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
      this.collapsibleSplitter1.ControlToHide = this.memtablecomment;
      resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
      this.collapsibleSplitter1.ExpandParentForm = false;
      helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
      helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
      this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
      this.collapsibleSplitter1.Name = "collapsibleSplitter1";
      this.collapsibleSplitter1.TabStop = false;
      this.collapsibleSplitter1.UseAnimations = false;
      this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
      // 
      // pnlpanel1
      // 
      this.pnlpanel1.Controls.Add(this.lbltableAnalyzed);
      resources.ApplyResources(this.pnlpanel1, "pnlpanel1");
      helpTopicProvider.SetHelpFile(this.pnlpanel1, "");
      helpTopicProvider.SetHelpTopic(this.pnlpanel1, "");
      this.pnlpanel1.Name = "pnlpanel1";
      // 
      // lbltableAnalyzed
      // 
      resources.ApplyResources(this.lbltableAnalyzed, "lbltableAnalyzed");
      helpTopicProvider.SetHelpFile(this.lbltableAnalyzed, "");
      helpTopicProvider.SetHelpTopic(this.lbltableAnalyzed, "");
      this.lbltableAnalyzed.Name = "lbltableAnalyzed";
      // 
      // persRepository
      // 
      this.persRepository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemCheckNullable});
      // 
      // repItemCheckNullable
      // 
      this.repItemCheckNullable.Name = "repItemCheckNullable";
      this.repItemCheckNullable.ReadOnly = true;
      this.repItemCheckNullable.ValueChecked = "N";
      this.repItemCheckNullable.ValueUnchecked = "Y";
      // 
      // grid
      // 
      this.grid.AllowCardView = true;
      this.grid.AllowDeleteRow = true;
      this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.Enable;
      this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.Disable;
      this.grid.AllowGridView = true;
			this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.Enable;
      this.grid.AllowInsertRow = true;
      this.grid.AllowOpenAsChart = false;
      this.grid.AllowOpenInPivotGrid = false;
      this.grid.AllowOpenInReportDesigner = true;
      this.grid.AllowOpenInTableBrowser = false;
      this.grid.AllowTransformAndCleanse = false; 
      this.grid.AllowSendToVisualization = false;
      this.grid.AllowSendToLocalStorage = false;
      this.grid.AllowSaveToXSD = true;
      this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.Enable;
      this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Enable;
      this.grid.AutoPopulateColumns = false;
      this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.grid.ColumnAutoWidth = false;
      this.grid.Connection = null;
      this.grid.DataSource = null;
      this.grid.DefaultSchema = null;
      this.grid.DisposeOldSource = false;
      resources.ApplyResources(this.grid, "grid");
      this.grid.Editable = false;
      this.grid.ForceReadAll = false;
      this.grid.ForceSingleClickEditing = false;
      helpTopicProvider.SetHelpFile(this.grid, "");
      helpTopicProvider.SetHelpTopic(this.grid, "");
      this.grid.Name = "grid";
      this.grid.ShowContextMenu = true;
      this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Enable;
      this.grid.ShowNavigatorPanelEditButtons = false;
      this.grid.UseEmbeddedNavigator = true;
      // 
      // ColumnViewControl
      // 
      this.Controls.Add(this.grid);
      this.Controls.Add(this.collapsibleSplitter1);
      this.Controls.Add(this.memtablecomment);
      this.Controls.Add(this.pnlpanel1);
      helpTopicProvider.SetHelpFile(this, "");
      helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "ColumnViewControl";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.memtablecomment.Properties)).EndInit();
      this.pnlpanel1.ResumeLayout(false);
      this.pnlpanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.repItemCheckNullable)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion

    #region IExtendedSimpleExtensible Members

    /// <summary>
    /// For example, type "TABLE" gives "ORACLE.TABLE.COLUMN".
    /// </summary>
    public string InvocationPoint {
      get {
        return "ORACLE." + this.type + ".COLUMN";
      }
    }

    public string ModuleName {
      get {
        return "DatabaseBrowser";
      }
    }

    /// <summary>
    /// Returns 0 when the current view is not a GridView, for example in card view.
    /// </summary>
    public int GetSelCount() {
      if (this.grid.GridView is GridView) {
        GridView gridView = (GridView)this.grid.GridView;
        int[] rows = gridView.GetSelectedRows();
        if (rows != null) {
          return rows.Length;
        }
      }
      return 0;
    }

    /// <summary>
    /// Builds one ColumnTrl per selected row, in selection order, using the same row mapping as the
    /// browser's child creation. Returns null when the view is not a GridView.
    /// </summary>
    public ITrl[] GetDataTrls() {
      if (this.grid.GridView is GridView) {
        GridView gridView = (GridView)this.grid.GridView;
        int[] rows = gridView.GetSelectedRows();
        if (rows != null) {
          ITrl[] trls = new ITrl[rows.Length];
          for (int i = 0; i < rows.Length; i++) {
            trls[i] = CreateChildTrl(this._trl, ToadGridControl.GetFastRow(gridView, rows[i]));
          }
          return trls;
        }
      }
      return null;
    }

    public Control MainControl {
      get {
        return this.grid.GridControl;
      }
    }

    public DevExpress.XtraBars.Bar Toolbar {
      get {
        return null;
      }
    }

    public PopupMenu PopupMenu {
      get {
        return this.grid.PopupMenu;
      }
    }

    public BarManager BarManager {
      get {
        return grid.BarManager;
      }
    }

    #endregion

    #region IDov Members

    ITrl IDov.Trl {
      get { return Trl; }      
    }

    void IDov.ReleaseLocks() {
    }




    #endregion

        /// <summary>
        /// Runs on each grid layout and applies the visibility for the current type.
        /// </summary>
        private void grid_Layout(object sender, LayoutEventArgs e)
        {
            SetViewOrTableColumns(type);
        }
    
        /// <summary>
        /// The check for zero columns covers layouts that run before InitializeColumns has added
        /// the eight columns. TABLE shows all eight in their natural order. VIEW and
        /// MATERIALIZEDVIEW show only ID, Name, Not Null and Comments at positions 0–3, because
        /// VisibleIndex -1 hides a column. Any other type leaves the columns as they are.
        /// </summary>
        private void SetViewOrTableColumns(string objectType)
        {
            //Id Name Type Primary Key Not Null Data Default Comments Analyzed
            if (this.grid.CurrentView.Columns.Count == 0)
                return;

            switch (objectType)
            {
                case "TABLE":
                    this.grid.CurrentView.Columns[0].VisibleIndex = 0;
                    this.grid.CurrentView.Columns[1].VisibleIndex = 1;
                    this.grid.CurrentView.Columns[2].VisibleIndex = 2;
                    this.grid.CurrentView.Columns[3].VisibleIndex = 3;
                    this.grid.CurrentView.Columns[4].VisibleIndex = 4;
                    this.grid.CurrentView.Columns[5].VisibleIndex = 5;
                    this.grid.CurrentView.Columns[6].VisibleIndex = 6;
                    this.grid.CurrentView.Columns[7].VisibleIndex = 7;
                    break;
                case "VIEW":
                    this.grid.CurrentView.Columns[0].VisibleIndex = 0;
                    this.grid.CurrentView.Columns[1].VisibleIndex = 1;
                    this.grid.CurrentView.Columns[2].VisibleIndex = -1;
                    this.grid.CurrentView.Columns[3].VisibleIndex = -1;
                    this.grid.CurrentView.Columns[4].VisibleIndex = 2;
                    this.grid.CurrentView.Columns[5].VisibleIndex = -1;
                    this.grid.CurrentView.Columns[6].VisibleIndex = 3;
                    this.grid.CurrentView.Columns[7].VisibleIndex = -1;
                    break;
                case "MATERIALIZEDVIEW":
                    this.grid.CurrentView.Columns[0].VisibleIndex = 0;
                    this.grid.CurrentView.Columns[1].VisibleIndex = 1;
                    this.grid.CurrentView.Columns[2].VisibleIndex = -1;
                    this.grid.CurrentView.Columns[3].VisibleIndex = -1;
                    this.grid.CurrentView.Columns[4].VisibleIndex = 2;
                    this.grid.CurrentView.Columns[5].VisibleIndex = -1;
                    this.grid.CurrentView.Columns[6].VisibleIndex = 3;
                    this.grid.CurrentView.Columns[7].VisibleIndex = -1;
                    break;
            }//switch
        }

    }
}

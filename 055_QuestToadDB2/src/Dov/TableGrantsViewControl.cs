/*
 * Shows the grants on a DB2 table, view, user, group or role in an upper grid, and a lower grid of
 * per-column privileges for the focused grant. The control is created or reused with a Trl whose
 * update binds the upper grid's rows and clears the per-object caches. Each focus change in the
 * upper grid picks a schema, object, grantee, grantor and grantee type from the row, then runs a
 * column-grant query. That query's rows are merged onto a cached list of the object's columns. The
 * splitter shows the lower grid only when the merged result has rows. Query text differs for LUW
 * ("DB2") and z/OS connections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NJFLib.Controls;

using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Security.Auth;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Trl;

using Quest.FastData;


namespace Quest.Toad.DB2.Dov
{
  public sealed class TableGrantsViewControl : DovUserControl
  {
    private ToadGridControl permissionsGrid;
    private ToadGridControl columnsGrid;
    private CollapsibleSplitter collapsibleSplitter;

    /// <summary>
    /// Only non-empty definition tables are stored, so an object whose column query returns no rows
    /// is queried again on the next focus change.
    /// </summary>
    private readonly Dictionary<string, FastTable> columnTemplates = new Dictionary<string, FastTable>(); // Keys are SCHEMA, NAME; Value is field definitions
    /// <summary>
    /// A key whose grant query returned no rows is stored with a null value, so the lookup returns
    /// null without querying again.
    /// </summary>
    private readonly Dictionary<string, FastTable> columnPermissions = new Dictionary<string, FastTable>();  // Keys are SCHEMA, NAME, GRANTEE, TYPE, GRANTOR; Value is list of column grants
    /// <summary>
    /// The Trl parser's type for the shown object, such as "TABLE" or "USER". It picks which grid
    /// columns name the grantee and which name the object.
    /// </summary>
    private string objectType;

    /// <summary>
    /// LUW column grants. Concatenating PrivType and Grantable folds each row into one letter per
    /// privilege: "UG" becomes G, "UN" becomes Y, anything else N; the Reference column works the
    /// same way with R. The five parameters are schema, table, grantee, grantor and grantee type,
    /// in that order.
    /// </summary>
    private static string strColumnTableGrantsLUW = "Select ColName as Name, Case PrivType ||Grantable " +
     "when 'UG' then 'G' when 'UN' then 'Y' else 'N' end as Update, Case PrivType || Grantable " +
     "when 'RG' then 'G' when 'RN' then 'Y' else 'N' end as Reference " +
     "From Syscat.Colauth Where TabSchema = ? and TabName = ? and Grantee = ? and Grantor = ? and GranteeType = ?  FOR FETCH ONLY with UR";

    /// <summary>
    /// z/OS column grants take four parameters, with no grantee type. A column row whose Privilege
    /// is blank takes its Update value from the table-level row joined on Timestamp, a row with 'R'
    /// takes ReferencesAuth, and grantee type 'P' rows are excluded.
    /// </summary>
    private static string strColumnTableGrantsZOS = "Select Cols.ColName as Name, Case Cols.Privilege when ' ' then Auth.UpdateAuth else 'N' end as Update, " +
     "Case Cols.Privilege when 'R' then Auth.ReferencesAuth else 'N' end as Reference From Sysibm.SysColAuth Cols Left outer join Sysibm.SysTabAuth Auth " +
     "On Cols.Timestamp = Auth.Timestamp Where Cols.Creator = ? and Cols.TName = ? and Cols.Grantee = ? and Cols.GranteeType <> 'P' " +
     " and Cols.Grantor = ? FOR FETCH ONLY with UR";

    public TableGrantsViewControl()
    {
      InitializeComponent();
      // Subscribed once here. TrlUpdated also calls the handler directly so the lower grid follows
      // a new data source even when the focused row does not change.
      permissionsGrid.GridView.FocusedRowChanged += this.permissionsGridView_FocusedRowChanged;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Clearing Trl on dispose detaches the control from its Trl before the base class releases
        // the grids.
        Trl = null;
      }
      base.Dispose(disposing);
    }

    protected override void TrlUpdated(object sender, EventArgs eventArgs)
    {
      // The permissions grid is rebound only when the Trl is a BaseSqlTrl that already holds a
      // table; otherwise it keeps its previous source.
      if ((Trl is BaseSqlTrl) && ((BaseSqlTrl)Trl).FastTable != null)
      {
        permissionsGrid.DataSource = ((BaseSqlTrl)Trl).FastTable;
      }
      // Both caches are keyed only by names, so they must be emptied whenever the Trl changes or
      // stale column grants from an earlier refresh would be shown.
      columnTemplates.Clear();
      columnPermissions.Clear();
      objectType = string.Empty;

      if (Trl != null)
      {
        objectType = Trl.Parser.Type;
      }
      // Null sender and args are fine because the handler reads only the grid's focused row.
      permissionsGridView_FocusedRowChanged(null, null);
    }

    /// <summary>
    /// Create control used for displaying Authorities for a DB2 table or view
    /// </summary>
    /// <param name="trl">Reference to the Show Trl</param>
    /// <param name="oldControl">Old instance of the control</param>
    public static Control CreateControl(ShowTrl trl, Control oldControl)
    {
      // An existing TableGrantsViewControl is reused and only given the new Trl. Any other
      // control, or null, causes a new instance.
      if (!(oldControl is TableGrantsViewControl ctrl))
      {
        ctrl = new TableGrantsViewControl();
      }
      ctrl.Trl = trl;
      return ctrl;
    }


    /// <summary>
    /// Creates a Trl for the child table. Not used.
    /// </summary>
    /// <param name="parent">The Trl for the parent table.</param>
    /// <param name="row">The current row.</param>
    /// <returns>null</returns>
    public static ITrl CreateChildTrl(ITrl parent, FastRow row)
    {
      return null;
    }

    #region Designer

    /// <summary>
    /// Lays out the two read-only grids with the splitter between them. The splitter collapses
    /// columnsGrid, so that grid is the one the focus handler shows and hides.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableGrantsViewControl));
      this.permissionsGrid = new ToadGridControl();
      this.columnsGrid = new ToadGridControl();
      this.collapsibleSplitter = new NJFLib.Controls.CollapsibleSplitter();
      this.SuspendLayout();
      // 
      // permissionsGrid
      // 
      this.permissionsGrid.AllowCardView = false;
      this.permissionsGrid.AllowCompare = false;
      this.permissionsGrid.AllowDeleteRow = true;
      this.permissionsGrid.AllowFilter = Quest.Toad.Grid.SettingOverride.On;
      this.permissionsGrid.AllowFooter = Quest.Toad.Grid.SettingOverride.On;
      this.permissionsGrid.AllowGridView = true;
      this.permissionsGrid.AllowGroup = Quest.Toad.Grid.SettingOverride.Off;
      this.permissionsGrid.AllowInsertRow = true;
      this.permissionsGrid.AllowOpenAsChart = false;
      this.permissionsGrid.AllowOpenInPivotGrid = false;
      this.permissionsGrid.AllowOpenInReportDesigner = true;
      this.permissionsGrid.AllowOpenInTableBrowser = true;
      this.permissionsGrid.AllowPreview = false;
      this.permissionsGrid.AllowSaveToXSD = false;
      this.permissionsGrid.AllowSort = Quest.Toad.Grid.SettingOverride.On;
      this.permissionsGrid.AutoBestFit = Quest.Toad.Grid.SettingOverride.On;
      this.permissionsGrid.AutoPopulateColumns = true;
      resources.ApplyResources(this.permissionsGrid, "permissionsGrid");
      this.permissionsGrid.AutoValidate = AutoValidate.Disable;
      this.permissionsGrid.ColumnAutoWidth = false;
      this.permissionsGrid.ColumnHints = false;
      this.permissionsGrid.CommitButtonBatchPanel = Quest.Toad.Grid.SettingOverride.Off;
      this.permissionsGrid.Connection = null;
      this.permissionsGrid.DataSource = null;
      this.permissionsGrid.DisposeOldSource = false;
      this.permissionsGrid.Editable = false;
      this.permissionsGrid.ForceReadAll = false;
      this.permissionsGrid.ForceSingleClickEditing = false;
      this.helpTopicProvider.SetHelpFile(this.permissionsGrid, "");
      this.helpTopicProvider.SetHelpTopic(this.permissionsGrid, "");
      this.permissionsGrid.Name = "permissionsGrid";
      this.permissionsGrid.ShowBatchPanel = Quest.Toad.Grid.SettingOverride.Off;
      this.permissionsGrid.ShowContextMenu = true;
      this.permissionsGrid.ShowLineNumbers = false;
      this.permissionsGrid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Off;
      this.permissionsGrid.ShowNavigatorPanelEditButtons = true;
      this.permissionsGrid.ShowNotNullIndicator = false;
      this.permissionsGrid.ShowPreview = false;
      this.permissionsGrid.ShowRowState = false;
      this.permissionsGrid.UseEmbeddedNavigator = false;
      // 
      // columnsGrid
      // 
      this.columnsGrid.AllowCardView = false;
      this.columnsGrid.AllowCompare = false;
      this.columnsGrid.AllowDeleteRow = true;
      this.columnsGrid.AllowFilter = Quest.Toad.Grid.SettingOverride.On;
      this.columnsGrid.AllowFooter = Quest.Toad.Grid.SettingOverride.On;
      this.columnsGrid.AllowGridView = true;
      this.columnsGrid.AllowGroup = Quest.Toad.Grid.SettingOverride.Off;
      this.columnsGrid.AllowInsertRow = true;
      this.columnsGrid.AllowOpenAsChart = false;
      this.columnsGrid.AllowOpenInPivotGrid = false;
      this.columnsGrid.AllowOpenInReportDesigner = true;
      this.columnsGrid.AllowOpenInTableBrowser = true;
      this.columnsGrid.AllowPreview = false;
      this.columnsGrid.AllowSaveToXSD = false;
      this.columnsGrid.AllowSort = Quest.Toad.Grid.SettingOverride.On;
      this.columnsGrid.AutoBestFit = Quest.Toad.Grid.SettingOverride.On;
      this.columnsGrid.AutoPopulateColumns = true;
      resources.ApplyResources(this.columnsGrid, "columnsGrid");
      this.columnsGrid.AutoValidate = AutoValidate.Disable;
      this.columnsGrid.ColumnAutoWidth = false;
      this.columnsGrid.ColumnHints = false;
      this.columnsGrid.CommitButtonBatchPanel = Quest.Toad.Grid.SettingOverride.Off;
      this.columnsGrid.Connection = null;
      this.columnsGrid.DataSource = null;
      this.columnsGrid.DisposeOldSource = false;
      this.columnsGrid.Editable = false;
      this.columnsGrid.ForceReadAll = false;
      this.columnsGrid.ForceSingleClickEditing = false;
      this.helpTopicProvider.SetHelpFile(this.columnsGrid, "");
      this.helpTopicProvider.SetHelpTopic(this.columnsGrid, "");
      this.columnsGrid.Name = "columnsGrid";
      this.columnsGrid.ShowBatchPanel = Quest.Toad.Grid.SettingOverride.Off;
      this.columnsGrid.ShowContextMenu = true;
      this.columnsGrid.ShowLineNumbers = false;
      this.columnsGrid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Off;
      this.columnsGrid.ShowNavigatorPanelEditButtons = true;
      this.columnsGrid.ShowNotNullIndicator = false;
      this.columnsGrid.ShowPreview = false;
      this.columnsGrid.ShowRowState = false;
      this.columnsGrid.UseEmbeddedNavigator = false;
      // 
      // collapsibleSplitter
      // 
      this.collapsibleSplitter.AnimationDelay = 20;
      this.collapsibleSplitter.AnimationStep = 20;
      this.collapsibleSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
      this.collapsibleSplitter.ControlToHide = this.columnsGrid;
      resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
      this.collapsibleSplitter.ExpandParentForm = false;
      this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
      this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
      this.collapsibleSplitter.HotColor = System.Drawing.Color.Lavender;
      this.collapsibleSplitter.Name = "collapsibleSplitter";
      this.collapsibleSplitter.TabStop = false;
      this.collapsibleSplitter.UseAnimations = false;
      this.collapsibleSplitter.VisualStyle = NJFLib.Controls.VisualStyles.Default;
      // 
      // TableGrantsViewControl
      // 
      this.Controls.Add(this.collapsibleSplitter);
      this.Controls.Add(this.columnsGrid);
      this.Controls.Add(this.permissionsGrid);
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "TableGrantsViewControl";
      resources.ApplyResources(this, "$this");
      this.Load += this.TableGrantsViewControl_Load;
      this.SizeChanged += this.TableGrantsViewControl_SizeChanged;
      this.ResumeLayout(false);

    }

    #endregion

    #region Event Handlers
    private void TableGrantsViewControl_Load(object sender, EventArgs e)
    {
      // Set again at load so the indicator stays off even if grid defaults applied after
      // construction turn it back on.
      permissionsGrid.ShowNotNullIndicator = false;
      columnsGrid.ShowNotNullIndicator = false;
    }

    private void TableGrantsViewControl_SizeChanged(object sender, EventArgs e)
    {
      // Keeps the column grid at half the control's height. For example, a 600 by 400 control
      // gives it a size of 600 by 200.
      columnsGrid.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height / 2);
    }
    #endregion

    /// <summary>
    /// Fills the lower grid for the focused grant row. A negative row handle, a null Trl or an
    /// unhandled object type leaves columnGrantsView null, which collapses and hides the lower
    /// grid.
    /// </summary>
    private void permissionsGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
    {
      int i;
      FastTable columnGrantsView = null;
      if (Trl != null)
      {
        i = permissionsGrid.GridView.FocusedRowHandle;
        if (i >= 0)
        {
          FastRow currentRow = (FastRow)permissionsGrid.GridView.GetRow(i);
          // For a table or view, each upper row is one grantee of the shown object, so the object
          // comes from the parser and the grantee from the row.
          if (objectType == "TABLE" || objectType == "MQTABLE" || objectType == "VIEW")
          {
            string dbSchema = Trl.Parser.Schema;
            string dbObject = Trl.Parser.DatabaseObject;
            string grantee = currentRow["GRANTEE"].ToString().TrimEnd();
            string grantor = currentRow["GRANTOR"].ToString().TrimEnd();
            string granteeType;
            // Any non-"DB2" connection gets "U". The z/OS query ignores grantee type, but it still
            // forms part of the cache key.
            if (Connection.Type != "DB2")
            {
              granteeType = "U";  //in DB2 for z/OS, GranteeType is only applicable on V11NFM
            }
            else if (currentRow["TYPE"].ToString() == "User")
            {
              granteeType = "U";
            }
            else if (currentRow["TYPE"].ToString() == "Group")
            {
              granteeType = "G";
            }
            else
            {
              granteeType = "R";
            }
            columnGrantsView = GetColumnGrants(dbSchema, dbObject, grantee, grantor, granteeType);
          }
          else if (objectType == "USER" || objectType == "GROUP" || objectType == "ROLE")
          {
            bool bQuery = true;
            //Check if we should do the query for the object, because we don't want for auxiliary and global temporary tables
            if (Connection.Type == "DB2ZOS")
            {
              // On z/OS, when the parser's first extra value is "TABLE", rows typed Aux… or
              // Global… are skipped. Such rows show no column grants and leave the lower grid
              // hidden.
              if (Trl.Parser.Extra[0].TrimEnd() == "TABLE")
              {
                string type = currentRow["TYPE"].ToString().TrimEnd();
                if (type.StartsWith("Aux") || type.StartsWith("Global"))
                {
                  bQuery = false;
                }
              }
            }

            if (bQuery == true)
            {
              string dbObject = Trl.Parser.DatabaseObject;
              string granteeType = "U";
              if (objectType == "GROUP")
              {
                granteeType = "G";
              }
              else if (objectType == "ROLE")
              {
                granteeType = "R";
              }
              // z/OS grant rows carry the owner in CREATOR, and LUW rows carry it in SCHEMA.
              string dbSchema = (Connection.Type == "DB2ZOS" ? currentRow["CREATOR"].ToString().TrimEnd() : currentRow["SCHEMA"].ToString().TrimEnd());
              string name = currentRow["NAME"].ToString().TrimEnd();
              string grantor = currentRow["GRANTOR"].ToString().TrimEnd();
              columnGrantsView = GetColumnGrants(dbSchema, name, dbObject, grantor, granteeType);
            }
          }
        }
      }
      // An empty merge result is treated like no grants, so the splitter is never left open over
      // an empty grid.
      if (columnGrantsView != null && columnGrantsView.Rows.Count > 0)
      {
        columnsGrid.DataSource = columnGrantsView;
        collapsibleSplitter.Show();
        collapsibleSplitter.Expand();
      }
      else
      {
        collapsibleSplitter.Collapse();
        collapsibleSplitter.Hide();
      }
    }

    /// <summary>
    /// Creates the columns table and then calls the table to fill from the grant query
    /// </summary>
    private FastTable GetColumnGrants(string schema, string name, string grantee, string grantor, string granteeType)
    {
      // The key joins all five inputs. For example, a schema of S1, object T1, grantee U1, type U
      // and grantor SYSIBM gives "SCHEMA=S1, NAME=T1, GRANTEE=U1, TYPE=U, GRANTOR=SYSIBM".
      string key = "SCHEMA=" + schema + ", NAME=" + name + ", GRANTEE=" + grantee + ", TYPE=" + granteeType + ", GRANTOR=" + grantor;
      if (columnPermissions.ContainsKey(key))
        return columnPermissions[key];

      IDbConnection dbc = null;
      IFastDataAdapter adapter;
      object[] args;
      string command;

      // Only the LUW query binds grantee type, so the argument array has five entries there and
      // four for z/OS. The order must match the ? markers in the chosen query.
      if (Connection.Type == "DB2")
      {
        command = strColumnTableGrantsLUW;
        args = new object[] { schema, name, grantee, grantor, granteeType };
      }
      else
      {
        command = strColumnTableGrantsZOS;
        args = new object[] { schema, name, grantee, grantor };
      }
      dbc = Connection.DbWithoutTransaction();
      Connection.RollbackConnection(dbc);
      FastTable grantTable = new FastTable();
      FastTable returnTable;

      try
      {
        adapter = Connection.Adapter(dbc, command, args);
        adapter.Fill(grantTable);
      }
      finally
      {
        // The connection is released even when building the adapter or filling the table throws,
        // and the exception still propagates to the caller.
        Connection.Release(dbc);
      }

      if (grantTable.Rows.Count <= 0)
      {
        // A cached null means later focus on the same grant skips the database and hides the lower
        // grid.
        columnPermissions.Add(key, null); //no row- default
        return null;
      }
      DBUtil.DescribeTableGrantColumns(grantTable);

      // A null from FillColumnGrants, for an object with no columns or a grant table without NAME,
      // is cached the same way as an empty grant result.
      returnTable = FillColumnGrants(schema, name, grantTable);
      columnPermissions.Add(key, returnTable);
      return returnTable;
    }

    /// <summary>
    /// Gets all of the columns for the schema.name and adds their grants
    /// </summary>
    private FastTable FillColumnGrants(string schema, string name, FastTable grantTable)
    {
      FastTable definitionTable;
      Dictionary<string, int> definitionDict = new Dictionary<string, int>();
      string type = string.Empty;

      // When the control shows a user's table or view grants, objectType is the authorization ID's
      // type. The object's own kind is then read from the parser's first extra value.
      if (Trl is UserTableAuthTrl || Trl is UserViewAuthTrl)
        type = Trl.Parser.Extra[0];
      else
        type = objectType;

      // The template depends only on the object, so every grantee and grantor of one table shares
      // a single definitions query.
      string key = "SCHEMA=" + schema + ", NAME=" + name;
      if (!columnTemplates.ContainsKey(key))
      {
        definitionTable = new FastTable();
        object[] args = new object[] { schema, name };
        IDbConnection dbc = Connection.DbWithoutTransaction();
        Connection.RollbackConnection(dbc);
        try
        {
          string command;
          if (Connection.Type == "DB2")
          {
            //Data type for a column is either a distinct type or the built in type with length
            if (type == "VIEW")
            {
              command = "Select ColName as Name, Case " +
                "when TypeSchema <> 'SYSIBM' then '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"' " +
                "when TypeName = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " +
                "when TypeName = 'DECIMAL' or TypeName like 'CHAR%' or TypeName like 'VAR%' or " +
                "TypeName like '%LOB' or TypeName = 'GRAPHIC' then SYSIBM.RTRIM(TypeName) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
                "when TypeName = 'DECFLOAT' and Length <= 8 then 'DECFLOAT(16)' " +
                "when TypeName = 'DECFLOAT' then'DECFLOAT(34)' " +
                "when TypeName = 'TIMESTAMP' and Scale > 0 then 'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " +
                "when TypeName like 'REF%' then SySIBM.RTRIM(TypeName) || '(\"' || SYSIBM.RTRIM(Target_TypeSchema) || '\".\"' || SYSIBM.RTRIM(Target_TypeName) || '\")' " +
                "else SYSIBM.RTRIM(TypeName) end as DATATYPE, " +
                "Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, " +
                "'No' as Update " +
                "From Syscat.Columns Where TabSchema = ? and TabName = ? ORDER BY Colno FOR FETCH ONLY with UR";
            }
            else
            {
              command = "Select ColName as Name, Case " +
                "when TypeSchema <> 'SYSIBM' then '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"' " +
                "when TypeName = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " +
                "when TypeName = 'DECIMAL' or TypeName like 'CHAR%' or TypeName like 'VAR%' or " +
                "TypeName like '%LOB' or TypeName = 'GRAPHIC' then SYSIBM.RTRIM(TypeName) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
                "when TypeName = 'DECFLOAT' and Length <= 8 then 'DECFLOAT(16)' " +
                "when TypeName = 'DECFLOAT' then'DECFLOAT(34)' " +
                "when TypeName = 'TIMESTAMP' and Scale > 0 then 'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " +
                "when TypeName like 'REF%' then SySIBM.RTRIM(TypeName) || '(\"' || SYSIBM.RTRIM(Target_TypeSchema) || '\".\"' || SYSIBM.RTRIM(Target_TypeName) || '\")' " +
                "else SYSIBM.RTRIM(TypeName) end as DATATYPE, " +
                "Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, 'No' as Update, 'No' as Reference " +
                "From Syscat.Columns Where TabSchema = ? and TabName = ? ORDER BY Colno FOR FETCH ONLY with UR";
            }
          }
          else  //z/OS
          {
            if (type == "VIEW")
            {
              command = "Select Name, Case " +
               " when ColType = 'DISTINCT' then " +
               " '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"' " +
               "when ColType = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " +
               "when ColType = 'DECIMAL'  or ColType like 'CHAR%' or ColType = 'GRAPHIC' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
               "when ColType = 'VARG'  then  'VARGRAPHIC(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
               "when ColType = 'VARBIN' then 'VARBINARY(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
               "when ColType like 'VAR%'  then  SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
               "when ColType = 'LONGVAR' then 'LONG VARCHAR' " +
               "when ColType = 'LONGVARG' then 'LONG VARGRAPHIC' " +
               "when ColType = 'TIMESTMP' then 'TIMESTAMP' " +
               "when ColType like '%LOB' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length2)) || ')' " +
               "when ColType = 'FLOAT' and Length = 4 then 'REAL' " +
               "when ColType = 'FLOAT' and Length = 8 then 'DOUBLE' " +
               "when ColType = 'DECFLOAT' and Length = 8 then 'DECFLOAT(16)' " +
               "when ColType = 'DECFLOAT' and Length = 16 then 'DECFLOAT(34)' " +
               "else ColType end as DataType, " +
               "Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, " +
               "'No' as Update From Sysibm.SysColumns Where TBCreator = ? and TBName = ? ORDER BY Colno FOR FETCH ONLY with UR";
            }
            else
            {
              command = "Select Name, Case " +
                " when ColType = 'DISTINCT' then " +
                " '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"' " +
                "when ColType = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " +
                "when ColType like 'CHAR%' or ColType = 'DECIMAL' or ColType ='GRAPHIC' or ColType = 'BINARY' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
                "when ColType = 'VARG'  then  'VARGRAPHIC(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
                "when ColType = 'VARBIN' then 'VARBINARY(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
                "when ColType like 'VAR%'  then  SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
                "when ColType = 'LONGVAR' then 'LONG VARCHAR' " +
                "when ColType = 'LONGVARG' then 'LONG VARGRAPHIC' " +
                "when ColType = 'TIMESTMP' then 'TIMESTAMP' " +
                "when ColType like '%LOB' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length2)) || ')' " +
                "when ColType = 'FLOAT' and Length = 4 then 'REAL' " +
                "when ColType = 'FLOAT' and Length = 8 then 'DOUBLE' " +
                "when ColType = 'DECFLOAT' and Length = 8 then 'DECFLOAT(16)' " +
                "when ColType = 'DECFLOAT' and Length = 16 then 'DECFLOAT(34)' " +
                "else ColType end as DataType, Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, 'No' as Update, 'No' as Reference " +
                "From Sysibm.SysColumns Where TBCreator = ? and TBName = ? ORDER BY Colno FOR FETCH ONLY with UR";
            }

          }
          IFastDataAdapter adapter = Connection.Adapter(dbc, command, args);
          adapter.Fill(definitionTable);
          FastUtil.RenameCaption(definitionTable, "NAME", DB2Captions.ColumnName);
          FastUtil.RenameCaption(definitionTable, "DATATYPE", DB2Captions.DataType);
          FastUtil.RenameCaption(definitionTable, "NULLS", DB2Captions.Nulls);
          // Only non-view templates select a Reference column.
          if (type != "VIEW")
          {
            FastUtil.RenameCaption(definitionTable, "REFERENCE", DB2Captions.Reference);
          }
          FastUtil.RenameCaption(definitionTable, "UPDATE", DB2Captions.Update);
        }
        finally
        {
          Connection.Release(dbc);
        }
        if (definitionTable != null && definitionTable.Rows.Count > 0)
          columnTemplates.Add(key, definitionTable);
      }
      else
        definitionTable = columnTemplates[key];

      if (definitionTable == null || definitionTable.Rows.Count <= 0)
        return null;

      for (int i = 0; i < definitionTable.Rows.Count; i++)
      {
        // Dictionary.Add throws if two trimmed column names are equal. The index maps each name to
        // its row, so grant rows can update the copy by position.
        definitionDict.Add(definitionTable.Rows[i]["NAME"].ToString().Trim(), i); //looking for case sensitivity
      }

      // The cached template is copied so that one grantee's merged values never leak into another
      // grantee's view of the same object.
      FastTable columnTable = definitionTable.Copy();
      int nameIndex = grantTable.Columns.IndexOf("NAME");
      int referenceIndex = grantTable.Columns.IndexOf("REFERENCE");
      int updateIndex = grantTable.Columns.IndexOf("UPDATE");
      int cRefIndex = columnTable.Columns.IndexOf("REFERENCE");
      int cUpIndex = columnTable.Columns.IndexOf("UPDATE");

      // Without a NAME column no grant row can be matched to a column, so nothing is returned.
      if (nameIndex < 0)
        return null;

      // Grant rows whose column name is not in the template are ignored. Several rows for one
      // column combine so the strongest value wins.
      foreach (FastRow row in grantTable)
      {
        if (definitionDict.ContainsKey(row[nameIndex].ToString().TrimEnd())) //looking for case sensitivity
        {
          int i = definitionDict[row[nameIndex].ToString().TrimEnd()]; //looking for case sensitivity
          var toBemodifiedRow = columnTable.Rows[i];
          // Grantable always overwrites, while plain Yes replaces only a No. For a column with
          // grant values Y then G, the cell ends as grantable. With G then Y, it stays grantable.
          if (referenceIndex >= 0 && cRefIndex >= 0)
          {
            if (row[referenceIndex].ToString() == DbConstant.GrantYesGrantable)
              toBemodifiedRow[cRefIndex] = DbConstant.GrantYesGrantable;
            else if (row[referenceIndex].ToString() == DbConstant.GrantYes && toBemodifiedRow[cRefIndex].ToString() == DbConstant.GrantNo)
              toBemodifiedRow[cRefIndex] = DbConstant.GrantYes;
          }

          if (updateIndex >= 0 && cUpIndex >= 0)
          {
            if (row[updateIndex].ToString() == DbConstant.GrantYesGrantable)
              toBemodifiedRow[cUpIndex] = DbConstant.GrantYesGrantable;
            else if (row[updateIndex].ToString() == DbConstant.GrantYes && toBemodifiedRow[cUpIndex].ToString() == DbConstant.GrantNo)
              toBemodifiedRow[cUpIndex] = DbConstant.GrantYes;
          }
        }
      }
      // Marks the merged cells as the table's current state rather than pending edits.
      columnTable.AcceptChanges();

      return columnTable;
    }
  }
}

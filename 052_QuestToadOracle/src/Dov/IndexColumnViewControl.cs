/*
 * Shows the columns of one Oracle index in an editable-off grid, beside a single-card panel of
 * index details that can also carry size statistics. CreateTrl builds a list TRL whose query is
 * the IndexInfo snippet, bound to the schema and object from the URI; Init fills that snippet with
 * its query variants. CreateControl reuses or creates a control, assigns the TRL (which binds
 * gridControl1 and subscribes to updates), loads the details card and then sets up card columns
 * and styles. CreateChildTrl turns a result row into a ColumnTrl for selection and hover, while a
 * click follows a link to the table that owns the row's column.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Dov
{
    /// <summary>
    /// Shows the columns of an index.
    /// </summary>
    public sealed partial class IndexColumnViewControl : BaseUserControl
    {
        #region private attributes

        // Sql Snippits for the Indexes

        static readonly Sql IndexInfo =
            new Sql(typeof(IndexTrl), "IndexColumns", "Get Index infor for an Index");

        /// <summary>
        /// Joins index columns to table columns and column comments on owner, table and column
        /// name; {0} becomes the dictionary view prefix chosen in Init. :f1 is the index owner and
        /// :f2 the index name, and "order by 2" sorts by column position. Nullable is decoded to
        /// the strings 'true' or 'false' so that CreateChildTrl can pass it to bool.Parse.
        /// </summary>
        private static string indexColumnsSql = @"select a.column_name ""Column"",
							a.column_position ""Position"", 
							a.column_length ""Length"", 
							a.descend ""Order"", 
							a.table_name ""Table Name"",
							a.table_owner ""Owner"",
							b.DATA_TYPE ""Data Type"",
							DECODE(b.NULLABLE, 'Y', 'true', 'N', 'false') ""Nullable"",
							c.COMMENTS ""Comments""
						  FROM sys.{0}_IND_COLUMNS a, sys.{0}_TAB_COLUMNS b, sys.{0}_COL_COMMENTS c
						  WHERE a.index_owner = :f1 and a.index_name = :f2 and a.table_owner = b.owner and a.table_name = b.table_name
						      and a.column_name = b.column_name and a.table_owner = c.owner and a.table_name = c.table_name
						      and a.column_name = c.column_name order by 2";

        /// <summary>
        /// Same query as the base one, except the table name is looked up in USER_RECYCLEBIN, and a
        /// match shows its original_name; NVL falls back to the stored table name when no recycle
        /// bin entry exists.
        /// </summary>
        private static string indexColumnsSql10gNonDba =
                            @"select a.column_name ""Column"",
							a.column_position ""Position"", 
							a.column_length ""Length"", 
							a.descend ""Order"", 
                            NVL((select original_name from USER_RECYCLEBIN z where z.OBJECT_NAME = a.table_name), a.table_name) ""Table Name"",
                            a.table_owner ""Owner"",
							b.DATA_TYPE ""Data Type"",
							DECODE(b.NULLABLE, 'Y', 'true', 'N', 'false') ""Nullable"",
							c.COMMENTS ""Comments""
						  FROM sys.{0}_IND_COLUMNS a, sys.{0}_TAB_COLUMNS b, sys.{0}_COL_COMMENTS c
						  WHERE a.index_owner = :f1 and a.index_name = :f2 and a.table_owner = b.owner and a.table_name = b.table_name
						      and a.column_name = b.column_name and a.table_owner = c.owner and a.table_name = c.table_name
						      and a.column_name = c.column_name order by 2";

        /// <summary>
        /// Same recycle bin lookup as the non-DBA variant, but read from DBA_RECYCLEBIN for the DBA
        /// variant.
        /// </summary>
        private static string indexColumnsSql10gDba =
                            @"select a.column_name ""Column"",
							a.column_position ""Position"", 
							a.column_length ""Length"", 
							a.descend ""Order"", 
                            NVL((select original_name from DBA_RECYCLEBIN z where z.OBJECT_NAME = a.table_name), a.table_name) ""Table Name"",
                            a.table_owner ""Owner"",
							b.DATA_TYPE ""Data Type"",
							DECODE(b.NULLABLE, 'Y', 'true', 'N', 'false') ""Nullable"",
                            c.COMMENTS ""Comments""
						  FROM sys.{0}_IND_COLUMNS a, sys.{0}_TAB_COLUMNS b, sys.{0}_COL_COMMENTS c
						  WHERE a.index_owner = :f1 and a.index_name = :f2 and a.table_owner = b.owner and a.table_name = b.table_name
						      and a.column_name = b.column_name and a.table_owner = c.owner and a.table_name = c.table_name
						      and a.column_name = c.column_name order by 2";

        /// <summary>
        /// Object type parsed from the TRL; CreateControl compares it to decide reuse, and
        /// InvocationPoint builds the popup menu key from it.
        /// </summary>
        private string type;
        /// <summary>
        /// Backing field of Trl; assign through the property so the Updated subscription is always
        /// moved with it.
        /// </summary>
        private BaseSqlTrl trl;
        #endregion

        #region constructors

        /// <summary>
        /// Constructor for the control
        /// </summary>
	    public IndexColumnViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        #endregion

        #region create method

	    /// <summary>
	    /// Create the TRL
	    /// </summary>
	    /// <param name="uri">Location of the index</param>
	    /// <param name="conn">Connection to use</param>
	    /// <param name="description">Description of the Trl</param>
	    /// <returns>New TRL</returns>
	    public static ITrl CreateTrl(string uri, IConnection conn, string description)
        {
	        // The two callbacks let the list TRL build this view and turn each result row into a
	        // child TRL.
	        ShowTrl showTrl = new ShowListTrl(uri, conn, new ShowTrlCallback(CreateControl), new CreateTrlCallback(CreateChildTrl));
	        showTrl.Name = Global.GetString("Columns");
	        showTrl.Sql = IndexInfo;
	        showTrl.Description = description;
	        TrlParser parser = new TrlParser(uri);
	        // Order matters: schema feeds :f1 (index owner) and the object name feeds :f2 (index
	        // name).
	        showTrl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
	        return showTrl;
        }

	    private static ITrl CreateChildTrl(ITrl parent, FastRow row)
	    {
	        // Fields are read by the column aliases given in the SQL, so renaming an alias there
	        // breaks these lookups.
	        string colName = row["Column"] as string;
	        string dataType = row["Data Type"] as string;
	        string description = row["Comments"] as string;
	        bool nullable = bool.Parse(row["Nullable"].ToString());

		    // The child location is the parent location plus "/" and the encoded column name; the
		    // caption uses row[0], which is the "Column" alias.
		    ColumnTrl trl = new ColumnTrl(parent.Location + "/" + TrlParser.Encode(colName),
		        description, dataType, nullable, parent.Connection, Global.GetString("Column {0}", row[0]), null);
            // "Order" holds the descend value from the index column view; only the exact text
            // "DESC" marks the column as descending.
            trl.DescendingInIndex = row["Order"].ToString() == "DESC";
		    return trl;
	    }
	    #endregion

        #region CreateControl method

	    /// <summary>
	    /// Create the control
	    /// </summary>
	    /// <param name="trl">TRL to create control from</param>
	    /// <param name="oldControl">Existing control (will be null)</param>
	    /// <returns>Type specific control for the DB object</returns>
	    public static System.Windows.Forms.Control CreateControl(BaseSqlTrl trl, System.Windows.Forms.Control oldControl)
		{
			// A previous control is reused only if it is this class and shows the same object
			// type; otherwise a new one is built.
			IndexColumnViewControl control = oldControl as IndexColumnViewControl;
			TrlParser parser = new TrlParser(trl);
        	
			if (control == null || control.type != parser.Type)
				control = new IndexColumnViewControl();

			control.type = parser.Type;
			// Trl must be set before loading, because GetIndexColumnDataTable does nothing while
			// Trl is null; SetupGrid then works on the card view of the just-bound details table.
			control.Trl = trl;
			control.GetIndexColumnDataTable();
			control.SetupGrid();
			return control;
		}

		

	    #endregion

        #region Init

	    ///<summary>Initialize a few things for this control</summary>
	    public static void Init()
		{
            // Each variant is registered with database, version and privilege labels: the 8.1 pair
            // shows raw table names, the 10.0 pair maps recycle bin names, with DBA views for
            // "DBA" and ALL views for "NONDBA".
            IndexInfo.Add(string.Format(indexColumnsSql, "DBA"), "Oracle", "8.1", "DBA");
            IndexInfo.Add(string.Format(indexColumnsSql, "ALL"), "Oracle", "8.1","NONDBA");
            IndexInfo.Add(string.Format(indexColumnsSql10gDba, "DBA"),"Oracle","10.0","DBA");
            IndexInfo.Add(string.Format(indexColumnsSql10gNonDba, "ALL"), "Oracle", "10.0", "NONDBA");
		}
	    #endregion

        #region trl

        /// <summary>
        /// Gets or sets the IndexTrl object that describes this control.
        /// </summary>
        private BaseSqlTrl Trl
        {
            get { return trl; }
            set
            {
                // Detaching from the old TRL first stops it from rebinding this grid after the
                // control has moved on or been disposed.
                if (trl != null)
                    trl.Updated -= TrlUpdated;

                trl = value;

                if (trl != null)
                {
                    trl.Updated += TrlUpdated;
                    // Binds at once; TrlUpdated rebinds later whenever the TRL raises Updated.
                    gridControl1.DataSource = trl.FastTable;
                }
            }
        }
        private void TrlUpdated(object sender, EventArgs e)
        {
            // Rebinding picks up whatever table the TRL holds after its refresh.
            gridControl1.DataSource = trl.FastTable;
        }

        #endregion

        #region SetupGrid

        /// <summary>
        /// When user changes our layout we must setup the visible columns.
        /// </summary>
        private void SetupGrid()
        {
            // Checked shows the card view's first four columns in positions 0 to 3; unchecked
            // hides them with VisibleIndex -1.
            if (cheIncludeSize.Checked)
            {
                ((CardView)gridControl2.MainView).Columns[0].VisibleIndex = 0;
                ((CardView)gridControl2.MainView).Columns[1].VisibleIndex = 1;
                ((CardView)gridControl2.MainView).Columns[2].VisibleIndex = 2;
                ((CardView)gridControl2.MainView).Columns[3].VisibleIndex = 3;
            }
            else
            {
                ((CardView)gridControl2.MainView).Columns[0].VisibleIndex = -1;
                ((CardView)gridControl2.MainView).Columns[1].VisibleIndex = -1;
                ((CardView)gridControl2.MainView).Columns[2].VisibleIndex = -1;
                ((CardView)gridControl2.MainView).Columns[3].VisibleIndex = -1;
            }

            gridControl1.ForceInitialize();
            gridControl1.ForceInitialize();

            // Both grids take the same style scheme from the shared user grid settings.
            GridSettings settings = GridSettings.Instance;

            // Format the grid based on user preference
            GridStyleSchemeManager.ApplyStyle(settings.StyleScheme, gridControl1.MainView);
            GridStyleSchemeManager.ApplyStyle(settings.StyleScheme, gridControl2.MainView);
        }
        #endregion

        #region InvocationPoint

        /// <summary>
        /// Generic Popup Menu Invocation List
        /// </summary>
        public string InvocationPoint
	    {
            // For a parsed type T the key is "ORACLE.T.COLUMN", so the popup menu depends on the
            // object type.
            get { return "ORACLE." + type + ".COLUMN"; }
		}
	    #endregion

        #region ModuleName

        /// <summary>
        /// Returns the module name for purposes of creating popup menus
        /// </summary>
        public static string ModuleName
        {
            get { return "DatabaseBrowser"; }
        }
        #endregion

        #region GetSelCount

	    /// <summary>
        /// Return Number of Rows selected
        /// </summary>
	    public int GetSelCount
        {
            get
            {
                // Counts selection only for a GridView main view; any other view, or a null
                // selection array, gives 0.
                if (gridControl1.MainView is GridView)
                {
                    GridView view = (GridView)gridControl1.MainView;

                    int[] rows = view.GetSelectedRows();

                    return rows != null ? rows.Length : 0;
                }

                return 0;
            }
        }
		#endregion

        #region GetDataTable

	    /// <summary>
	    /// Get the Data Table to Display
	    /// </summary>
	    public void GetIndexColumnDataTable()
		{
            // Nothing is loaded until a TRL has been assigned.
            if (Trl != null)
            {
                TrlParser infoParser = new TrlParser(trl);
                // Reuses the current location but with the first extra segment set to
                // INDEXDETAILS, so the details TRL targets the same index.
                infoParser.Extra[0] = "INDEXDETAILS";

                IndexDetailsTrl idt = new IndexDetailsTrl(infoParser.ToString(), trl.Connection);
                FastTable dt = idt.FastTable;
                // The details table is renamed "Columns" before it is bound to the card grid.
                dt.TableName = "Columns";

                // If they want to include the size and owner info, go ahead and retrieve it.
                if (cheIncludeSize.Checked)
                {
	                // Statistics are queried only when the checkbox is on, through a second
	                // location with the extra segment set to INDEXSTATS.
	                TrlParser indexStatsParser = new TrlParser(trl);
                    indexStatsParser.Extra[0] = "INDEXSTATS";

                    IndexStatsTrl statsTrl = new IndexStatsTrl(indexStatsParser.ToString(), Trl.Connection);
                    FastTable sdt = statsTrl.FastTable;

                    // Only provoide the size information if we get it back.
                    if (sdt.Rows.Count > 0)
                    {
                        // Stats are copied onto the first details row; stats column 0 is the size
                        // in bytes and column 1 the extent count.
                        FastRow row = dt.Rows[0];
                        // Bytes are divided by 1024 twice, so 5242880 bytes becomes 5 and is shown
                        // as "5.00" with the N format (separators follow the current culture).
                        double size = Convert.ToDouble(sdt.Rows[0][0].ToString());
                        double temp = size / 1024;
                        temp = temp / 1024;
                        row["Size in MB"] = string.Format("{0:N}", temp);
                        row["Number Extents"] = sdt.Rows[0][1].ToString();
                        row["Size in Bytes"] = sdt.Rows[0][0].ToString();
                    }
                }

                // Bound only after the stats are merged, so the card shows them together.
                gridControl2.DataSource = dt;
            }
        }
		#endregion

        #region GetDataTrls

	    /// <summary>
	    /// Get list of Trls for current selection
	    /// </summary>
	    /// <returns>List of TRLs</returns>
	    public ITrl[] GetDataTrls()
        {
            // Builds one ColumnTrl per selected row and returns null when the main view is not a
            // GridView or there is no selection array.
            if (gridControl1.MainView is GridView)
            {
                GridView view = (GridView)gridControl1.MainView;

                int[] rows = view.GetSelectedRows();

                if (rows != null)
                {
                    ITrl[] trls = new ITrl[rows.Length];

                    for (int i = 0; i < rows.Length; i++)
                    {
                        FastRow row = ToadGridControl.GetFastRow(view, rows[i]);

                        // Uses the same CreateChildTrl as the list TRL, so selected rows give the
                        // same children as the TRL's own rows.
                        trls[i] = CreateChildTrl(trl, row);
                    }

                    return trls;
                }
            }

            return null;
        }
		#endregion

        #region events

        /// <summary>
        /// Handler for the Include Size Checkbox
        /// </summary>
        private void cheIncludeSize_CheckedChanged(object sender, EventArgs e)
        {
			// Reload first, so that SetupGrid shows or hides the card columns of the newly bound
			// table.
			GetIndexColumnDataTable();
			SetupGrid();
        }
        #endregion events

        #region controls/menu/toolbar

        /// <summary>
        /// Main Control
        /// </summary>
        public Control MainControl
        {
            get { return gridControl1; }
        }

        /// <summary>
        /// Return Toolbar
        /// </summary>
        public Bar Toolbar
        {
            // This view has no toolbar of its own; callers get null.
            get { return null; }
        }

        /// <summary>
        /// Return PopupMenu
        /// </summary>
        public PopupMenu PopupMenu
        {
            get { return popupMenu1; }
        }


        /// <summary>
        /// Returns the BarManager
        /// </summary>
        public BarManager BarManager
        {
            get { return barManager1; }
        }
        #endregion controls

        #region events for grid       

        /// <summary>
        /// Mouse hovering over the columns grid.
        /// </summary>
        private void gridControl1_MouseHover(object sender, EventArgs e)
        {
            GridView gridView = gridView1;

            // Hit testing needs the mouse position converted from screen to grid client
            // coordinates.
            GridHitInfo hitInfo = gridView.CalcHitInfo(gridControl1.PointToClient(Control.MousePosition));

            if (hitInfo.InRow)
            {
                FastRow row = ToadGridControl.GetFastRow(gridView, hitInfo.RowHandle);

                if (row != null)
                {
                    // The cursor turns into a hand only when a child TRL can be built from the
                    // hovered row; outside rows, or when no row is found, it returns to the
                    // default.
                    ITrl rowTrl = CreateChildTrl(trl, row);

                    if (rowTrl != null)
                    {
                        // If we can create the Trl for this row, then change the mouse to a hand.
                        gridControl1.Cursor = Cursors.Hand;
                    }
                }
                else
                {
                    gridControl1.Cursor = Cursors.Default;
                }
            }
            else
            {
                gridControl1.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Hand clicking on a cell in the grid
        /// </summary>
        private void gridControl1_Click(object sender, EventArgs e)
        {
            GridView gridView = gridView1;

            GridHitInfo hitInfo = gridView.CalcHitInfo(gridControl1.PointToClient(Control.MousePosition));

            if (hitInfo.InRow)
            {
				// Reads a DataRow here, not the FastRow used on hover, so row is null whenever
				// that call finds no DataRow for the handle.
				System.Data.DataRow row = gridView.GetDataRow(hitInfo.RowHandle);

                if (row != null)
                {
					TrlParser parser = new TrlParser(trl);

					// The table location is the parser's base plus "/TABLE/owner/table"; with the
					// 10.0 queries the table name can be a recycle bin original_name.
					ITrl newTrl = new TableTrl(parser.BaseTrl + "/TABLE/" + row["Owner"].ToString() + "/" + row["Table Name"].ToString(), Trl.Connection, "");

                    // FollowLink takes the new TableTrl and follows it as a link.
                    BaseGridViewControl.FollowLink(newTrl);
                }
            }
        }
        #endregion

        #region Dispose

	    /// <summary>
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

            // Unsunscribe from the tables
            Trl = null;    

		    // Trl was set to null just above on both paths, which detaches TrlUpdated from the TRL
		    // before base cleanup.
		    base.Dispose( disposing );
		}
		#endregion

        #region code generated by the Windows Form Designer

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexColumnViewControl));
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColPosition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColLength = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColTableName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColOwner = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColDataType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColNullable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repCheckNullable = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.cardView1 = new DevExpress.XtraGrid.Views.Card.CardView();
            this.cheIncludeSize = new DevExpress.XtraEditors.CheckEdit();
            this.collapsibleSplitter2 = new NJFLib.Controls.CollapsibleSplitter();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repCheckNullable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheIncludeSize.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.helpTopicProvider.SetHelpFile(this.gridControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl1, "");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repCheckNullable});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.MouseHover += new System.EventHandler(this.gridControl1_MouseHover);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColColumn,
            this.gridColPosition,
            this.gridColLength,
            this.gridColOrder,
            this.gridColTableName,
            this.gridColOwner,
            this.gridColDataType,
            this.gridColNullable,
            this.gridColComments});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.RowAutoHeight = true;
            // 
            // gridColColumn
            // 
            resources.ApplyResources(this.gridColColumn, "gridColColumn");
            this.gridColColumn.Name = "gridColColumn";
            this.gridColColumn.OptionsColumn.ReadOnly = true;
            // 
            // gridColPosition
            // 
            resources.ApplyResources(this.gridColPosition, "gridColPosition");
            this.gridColPosition.Name = "gridColPosition";
            this.gridColPosition.OptionsColumn.ReadOnly = true;
            // 
            // gridColLength
            // 
            resources.ApplyResources(this.gridColLength, "gridColLength");
            this.gridColLength.Name = "gridColLength";
            this.gridColLength.OptionsColumn.ReadOnly = true;
            // 
            // gridColOrder
            // 
            resources.ApplyResources(this.gridColOrder, "gridColOrder");
            this.gridColOrder.Name = "gridColOrder";
            this.gridColOrder.OptionsColumn.ReadOnly = true;
            // 
            // gridColTableName
            // 
            resources.ApplyResources(this.gridColTableName, "gridColTableName");
            this.gridColTableName.Name = "gridColTableName";
            this.gridColTableName.OptionsColumn.ReadOnly = true;
            // 
            // gridColOwner
            // 
            resources.ApplyResources(this.gridColOwner, "gridColOwner");
            this.gridColOwner.Name = "gridColOwner";
            this.gridColOwner.OptionsColumn.ReadOnly = true;
            // 
            // gridColDataType
            // 
            resources.ApplyResources(this.gridColDataType, "gridColDataType");
            this.gridColDataType.Name = "gridColDataType";
            this.gridColDataType.OptionsColumn.ReadOnly = true;
            // 
            // gridColNullable
            // 
            resources.ApplyResources(this.gridColNullable, "gridColNullable");
            this.gridColNullable.ColumnEdit = this.repCheckNullable;
            this.gridColNullable.Name = "gridColNullable";
            this.gridColNullable.OptionsColumn.ReadOnly = true;
            // 
            // repCheckNullable
            // 
            resources.ApplyResources(this.repCheckNullable, "repCheckNullable");
            this.repCheckNullable.Name = "repCheckNullable";
            this.repCheckNullable.ReadOnly = true;
            this.repCheckNullable.ValueChecked = "false";
            this.repCheckNullable.ValueUnchecked = "true";
            // 
            // gridColComments
            // 
            resources.ApplyResources(this.gridColComments, "gridColComments");
            this.gridColComments.Name = "gridColComments";
            this.gridColComments.OptionsColumn.ReadOnly = true;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.Controls.Add(this.gridControl2);
            this.panel1.Controls.Add(this.cheIncludeSize);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // gridControl2
            // 
            resources.ApplyResources(this.gridControl2, "gridControl2");
            // 
            // gridControl2.EmbeddedNavigator
            // 
            this.gridControl2.EmbeddedNavigator.Name = "";
            this.helpTopicProvider.SetHelpFile(this.gridControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl2, "");
            this.gridControl2.MainView = this.cardView1;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cardView1});
            // 
            // cardView1
            // 
            resources.ApplyResources(this.cardView1, "cardView1");
            this.cardView1.CardWidth = 300;
            this.cardView1.DetailHeight = 600;
            this.cardView1.FocusedCardTopFieldIndex = 0;
            this.cardView1.GridControl = this.gridControl2;
            this.cardView1.MaximumCardColumns = 1;
            this.cardView1.MaximumCardRows = 1;
            this.cardView1.Name = "cardView1";
            this.cardView1.OptionsBehavior.Editable = false;
            this.cardView1.OptionsFilter.ColumnFilterPopupMaxRecordsCount = 1;
            this.cardView1.OptionsFilter.ColumnFilterPopupRowCount = 4;
            this.cardView1.OptionsView.ShowCardCaption = false;
            this.cardView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            // 
            // cheIncludeSize
            // 
            resources.ApplyResources(this.cheIncludeSize, "cheIncludeSize");
            this.helpTopicProvider.SetHelpFile(this.cheIncludeSize, "");
            this.helpTopicProvider.SetHelpTopic(this.cheIncludeSize, "");
            this.cheIncludeSize.Name = "cheIncludeSize";
            this.cheIncludeSize.Properties.Caption = resources.GetString("cheIncludeSize.Properties.Caption");
            this.cheIncludeSize.CheckedChanged += new System.EventHandler(this.cheIncludeSize_CheckedChanged);
            // 
            // collapsibleSplitter2
            // 
            this.collapsibleSplitter2.AnimationDelay = 20;
            this.collapsibleSplitter2.AnimationStep = 20;
            this.collapsibleSplitter2.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter2.ControlToHide = this.panel1;
            resources.ApplyResources(this.collapsibleSplitter2, "collapsibleSplitter2");
            this.collapsibleSplitter2.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter2, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter2, "");
            this.collapsibleSplitter2.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter2.Name = "collapsibleSplitter2";
            this.collapsibleSplitter2.TabStop = false;
            this.collapsibleSplitter2.UseAnimations = false;
            this.collapsibleSplitter2.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // IndexColumnViewControl
            // 
            this.Controls.Add(this.collapsibleSplitter2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "IndexColumnViewControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repCheckNullable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheIncludeSize.Properties)).EndInit();
            this.ResumeLayout(false);

		}

        #endregion

    }
}

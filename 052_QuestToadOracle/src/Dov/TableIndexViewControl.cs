/*
 * Shows the indexes of a database object in a read-only grid, with a one-card detail view of the
 * focused index behind a collapsible splitter. Data comes from a BackgroundCachedTrl assigned
 * through Trl. Each Updated event binds table 0 of its FastSet to the grid and table 2 to a
 * DataView behind the card view, and that view is filtered to the focused row's index name.
 * Selected, hovered or clicked rows are turned into child index Trls built from the row's first
 * two columns. Those Trls are handed to the extensibility members or opened through FollowLink.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraBars;

namespace Quest.Toad.Oracle.Dov
{
	/// <summary>
	/// The grid main view is expected to be a GridView; the selection members return 0 or null for
	/// any other view type.
	/// </summary>
	public sealed class TableIndexViewControl : BaseUserControl, IExtendedSimpleExtensible
	{
		/// <summary>
		/// Source of the FastSet; its Updated event is subscribed and unsubscribed only through the
		/// Trl setter.
		/// </summary>
		private BackgroundCachedTrl trl;
        /// <summary>
        /// Object type parsed from the assigned Trl; stays empty until Trl is first set and feeds
        /// InvocationPoint.
        /// </summary>
        private string type = string.Empty;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl toadGridControl2;
        private DevExpress.XtraGrid.Views.Card.CardView cardView2;
        private DevExpress.XtraGrid.Columns.GridColumn colIndexName1;
        private DevExpress.XtraGrid.Columns.GridColumn colIndexType1;
        private DevExpress.XtraGrid.Columns.GridColumn colUniqueness1;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus1;
        private DevExpress.XtraGrid.Columns.GridColumn colTable1;
        private DevExpress.XtraGrid.Columns.GridColumn colTableType1;
        private DevExpress.XtraGrid.Columns.GridColumn colTablespace1;
        private DevExpress.XtraGrid.Columns.GridColumn colBufferPool1;
        private DevExpress.XtraGrid.Columns.GridColumn colPartitioned1;
        private DevExpress.XtraGrid.Columns.GridColumn colTemporary1;
        private DevExpress.XtraGrid.Columns.GridColumn colInitialTransactions1;
        private DevExpress.XtraGrid.Columns.GridColumn colMaxTransactions1;
        private DevExpress.XtraGrid.Columns.GridColumn colInitialExtentSize1;
        private DevExpress.XtraGrid.Columns.GridColumn colNextExtentSize1;
        private DevExpress.XtraGrid.Columns.GridColumn colMinimumExtents1;
        private DevExpress.XtraGrid.Columns.GridColumn colMaximumExtents1;
        private DevExpress.XtraGrid.Columns.GridColumn colPercentIncrease1;
        private DevExpress.XtraGrid.Columns.GridColumn colPercentFree1;
        private DevExpress.XtraGrid.Columns.GridColumn colFreelists1;
        private DevExpress.XtraGrid.Columns.GridColumn colFreelistGroups1;
        private DevExpress.XtraGrid.Columns.GridColumn colDegree1;
        private DevExpress.XtraGrid.Columns.GridColumn colInstances1;
        private DevExpress.XtraGrid.Columns.GridColumn colLastAnalyzed1;
        private DevExpress.XtraGrid.Columns.GridColumn colBLevel1;
        private DevExpress.XtraGrid.Columns.GridColumn colLeafBlocks1;
        private DevExpress.XtraGrid.Columns.GridColumn colDistinctKeys1;
        private DevExpress.XtraGrid.Columns.GridColumn colAvgLeafBlocksPerKey1;
        private DevExpress.XtraGrid.Columns.GridColumn colAvgDataBlocksPerKey1;
        private DevExpress.XtraGrid.Columns.GridColumn colClusteringFactor1;
        private DevExpress.XtraGrid.Columns.GridColumn colNumRows1;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleSize1;
        private DevExpress.XtraGrid.Columns.GridColumn colGenerated1;
        private DevExpress.XtraGrid.Columns.GridColumn colJoinIndex1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        /// <summary>
        /// View over table 2 of the FastSet; SetFilter narrows it to one index and the card view
        /// shows what remains.
        /// </summary>
        private System.Data.DataView indexDetailDataView;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter2;
        private DevExpress.XtraGrid.GridControl toadGridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private PopupMenu popupMenu1;

        #region Properties

        public TableIndexViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies the parent's parser state, switches the type to INDEX, and takes the schema from
        /// column 0 and the object name from column 1. The direct string casts throw if either
        /// column holds DBNull or a non-string value. The child reuses the parent's connection.
        /// </summary>
        static ITrl CreateChildTrl(ITrl parent, DataRow row)
        {
            TrlParser p = new TrlParser(parent);
            p.Type = "INDEX";
            p.Schema = (string)row[0];
            p.DatabaseObject = (string)row[1];
            return new IndexTrl(p.Trl, parent.Connection);
        }

        #endregion

        #region Implementation of IExtendedSimpleExtensible

        public string InvocationPoint
        {
            // If the parsed type were TABLE, this yields ORACLE.TABLE.INDEX.
            get { return "ORACLE." + type + ".INDEX"; }
        }

        public string ModuleName
        {
            get { return "DatabaseBrowser"; }
        }

        /// <summary>
        /// Counts selected rows; returns 0 when the main view is not a GridView or there is no
        /// selection array.
        /// </summary>
        public int GetSelCount()
        {
            if (toadGridControl1.MainView is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)toadGridControl1.MainView;

                int[] rowHandles = gridView.GetSelectedRows();
                if ((rowHandles != null))
                {
                    return rowHandles.Length;
                }

                return 0;
            }

            return 0;
        }

        /// <summary>
        /// Builds one child Trl per selected row, in the order GetSelectedRows returns them;
        /// returns null for a non-GridView main view.
        /// </summary>
        public ITrl[] GetDataTrls()
        {
            if (toadGridControl1.MainView is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)toadGridControl1.MainView;

                int[] rowHandles = gridView.GetSelectedRows();
                if ((rowHandles != null))
                {
                    ITrl[] trls = new ITrl[rowHandles.Length];
                    for (int i = 0; i < rowHandles.Length; i++)
                    {
                        trls[i] = CreateChildTrl(trl, gridView.GetDataRow(rowHandles[i]));
                    }
                    return trls;
                }
            }

            return null;
        }

        public Control MainControl
        {
            get { return toadGridControl1; }
        }

        public Bar Toolbar
        {
            // This control supplies no toolbar, only the popup menu and bar manager.
            get { return null; }
        }

        public PopupMenu PopupMenu
        {
            get { return popupMenu1; }
        }

        public BarManager BarManager
        {
            get { return barManager1; }
        }

        #endregion

		public BackgroundCachedTrl Trl
		{
			// The old source is detached first so its later updates no longer reach this control.
			// Type is then parsed, the handler attached, and TrlUpdated called at once so current
			// data shows without waiting for an event. Assigning null only detaches, which Dispose
			// relies on.
			set
			{
				if (trl != null)
				{
					trl.Updated -= TrlUpdated;
				}

				this.trl = value;

				if (trl != null)
				{
					type = new TrlParser(trl).Type;
					trl.Updated += TrlUpdated;
					TrlUpdated(null, null);
				}
			}
			get { return trl; }
		}

		/// <summary>
		/// Does nothing while Data is null. Otherwise the grid is bound first, then the detail
		/// table, so the focused row read afterwards belongs to the new data. The filter is applied
		/// after the detail view is rebound because replacing its Table happens before any filter
		/// is set.
		/// </summary>
		private void TrlUpdated(object sender, EventArgs e)
		{
			FastSet tmp = (FastSet)trl.Data;

			if (tmp != null)
			{
                toadGridControl1.DataSource = tmp.Tables[0];

                FastTable ft = tmp.Tables[2];
                // Converts the FastTable to a DataTable with no datatype conversion object passed.
                indexDetailDataView.Table = ft.GetDataTable((Quest.FastData.SystemDatatypeConversion)null);
                toadGridControl2.DataSource = indexDetailDataView;

                if(toadGridControl1.MainView != null)
                {
                    // GetDataRow can return null here, for example when the table has no rows;
                    // SetFilter then leaves the filter as it was.
                    DataRow row = ((DevExpress.XtraGrid.Views.Grid.GridView)toadGridControl1.MainView).GetDataRow((toadGridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).FocusedRowHandle);
                    SetFilter(row, this);
                }

				UpdateSettings();
				toadGridControl1.ForceInitialize();
                toadGridControl2.ForceInitialize();
            }
		}

		/// <summary>
		/// Reapplies the grid style scheme when the grid loads.
		/// </summary>
		private void toadGridControl1_Load(object sender, EventArgs e)
		{
			UpdateSettings();
		}

		#region Code Startup

		/// <summary>
		/// Applies the current global GridSettings style scheme to both the list view and the card
		/// view, so both follow the same scheme.
		/// </summary>
		private void UpdateSettings()
		{
			GridSettings settings = GridSettings.Instance;
			GridStyleSchemeManager.ApplyStyle(settings.StyleScheme, toadGridControl1.MainView);
            GridStyleSchemeManager.ApplyStyle(settings.StyleScheme, cardView2);
		}

		#endregion //Code Startup


        /// <summary>
        /// Requires ret.Trl to be set, because the connection's scheme does the quoting. The name
        /// is passed through Quote so that characters in it cannot break the RowFilter expression.
        /// An index named X gives INDEX_NAME = followed by the scheme's quoted form of X.
        /// </summary>
        private static void SetFilter(DataRow row, TableIndexViewControl ret)
		{
			if (row != null) // no filter if row is missing
			{
				ITrlScheme scheme = ret.Trl.Connection.Scheme;
				string filter = string.Format("INDEX_NAME = {0}",
					scheme.Quote(ret.Trl.Connection, row["Index Name"].ToString(), false));

				ret.indexDetailDataView.RowFilter = filter;
			}
		}

        /// <summary>
        /// BeginUpdate and EndUpdate keep the grid from redrawing after each row is expanded. The
        /// finally block ensures EndUpdate runs even if an expansion throws.
        /// </summary>
        private static void ExpandAllRows(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            view.BeginUpdate();
            try
            {
                for (int i = 0, count = view.DataRowCount; i < count; i++)
                    view.SetMasterRowExpanded(i, true);
            }
            finally
            {
                view.EndUpdate();
            }
        }

        /// <summary>
        /// Keeps the card view in step with the focused index whenever focus moves in the grid.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
         {
            DataRow row = gridView1.GetDataRow(e.FocusedRowHandle);
            SetFilter(row, this);
        }

        #region IContextSimpleExtensible Members

        /// <summary>
        /// Returns the source Trl itself, not a per-row child.
        /// </summary>
        public ITrl GetContextTrl()
        {
            return trl;
        }

        #endregion

        private void toadGridControl1_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// MousePosition is in screen coordinates, so it is converted to grid client coordinates
        /// before hit-testing. The hand cursor is shown only over a data row whose child Trl can be
        /// built; group rows and empty space reset it to default.
        /// </summary>
        private void toadGridControl1_MouseHover(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = gridView1.CalcHitInfo(this.toadGridControl1.PointToClient(Control.MousePosition));

            if (hitInfo.InRow)
            {
                DataRow row = gridView1.GetDataRow(hitInfo.RowHandle);

                if (row != null)
                {
                    ITrl childTrl = CreateChildTrl(trl, row);
                    if (childTrl != null)
                    {
                        toadGridControl1.Cursor = Cursors.Hand;
                    }
                }
                else
                {
                    toadGridControl1.Cursor = Cursors.Default;
                }
            }
            else
            {
                toadGridControl1.Cursor = Cursors.Default;
            }
        }
      
        private void toadGridControl1_MouseClick(object sender, MouseEventArgs e)
        {
            // The event already carries client coordinates. Clicks on cell buttons are excluded so
            // that pressing them does not also follow the link.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = gridView1.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));

            if (hitInfo.InRow && hitInfo.HitTest != DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.CellButton)
            {
                DataRow row = gridView1.GetDataRow(hitInfo.RowHandle);

                if (row != null)
                {
                    BaseGridViewControl.FollowLink(CreateChildTrl(trl, row));
                }
            }
        }

        #region Code Cleanup

        /// <summary>
        /// Setting Trl to null runs on both the disposing and finalizer paths. It detaches
        /// TrlUpdated so the source stops calling into this disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            Trl = null;
            base.Dispose(disposing);
        }

        #endregion //Code Cleanup


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableIndexViewControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.toadGridControl2 = new DevExpress.XtraGrid.GridControl();
            this.cardView2 = new DevExpress.XtraGrid.Views.Card.CardView();
            this.colIndexName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIndexType1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUniqueness1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTable1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTableType1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTablespace1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBufferPool1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPartitioned1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTemporary1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInitialTransactions1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMaxTransactions1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInitialExtentSize1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNextExtentSize1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMinimumExtents1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMaximumExtents1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPercentIncrease1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPercentFree1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFreelists1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFreelistGroups1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDegree1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInstances1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastAnalyzed1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBLevel1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLeafBlocks1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDistinctKeys1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAvgLeafBlocksPerKey1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAvgDataBlocksPerKey1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClusteringFactor1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumRows1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleSize1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGenerated1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colJoinIndex1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.indexDetailDataView = new System.Data.DataView();
            this.collapsibleSplitter2 = new NJFLib.Controls.CollapsibleSplitter();
            this.toadGridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.toadGridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.indexDetailDataView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toadGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // toadGridControl2
            // 
            resources.ApplyResources(this.toadGridControl2, "toadGridControl2");
            this.helpTopicProvider.SetHelpFile(this.toadGridControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.toadGridControl2, "");
            this.toadGridControl2.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.toadGridControl2.MainView = this.cardView2;
            this.toadGridControl2.Name = "toadGridControl2";
            this.toadGridControl2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.toadGridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cardView2});
            // 
            // cardView2
            // 
            resources.ApplyResources(this.cardView2, "cardView2");
            this.cardView2.CardWidth = 300;
            this.cardView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIndexName1,
            this.colIndexType1,
            this.colUniqueness1,
            this.colStatus1,
            this.colTable1,
            this.colTableType1,
            this.colTablespace1,
            this.colBufferPool1,
            this.colPartitioned1,
            this.colTemporary1,
            this.colInitialTransactions1,
            this.colMaxTransactions1,
            this.colInitialExtentSize1,
            this.colNextExtentSize1,
            this.colMinimumExtents1,
            this.colMaximumExtents1,
            this.colPercentIncrease1,
            this.colPercentFree1,
            this.colFreelists1,
            this.colFreelistGroups1,
            this.colDegree1,
            this.colInstances1,
            this.colLastAnalyzed1,
            this.colBLevel1,
            this.colLeafBlocks1,
            this.colDistinctKeys1,
            this.colAvgLeafBlocksPerKey1,
            this.colAvgDataBlocksPerKey1,
            this.colClusteringFactor1,
            this.colNumRows1,
            this.colSampleSize1,
            this.colGenerated1,
            this.colJoinIndex1});
            this.cardView2.DetailHeight = 300;
            this.cardView2.FocusedCardTopFieldIndex = 0;
            this.cardView2.GridControl = this.toadGridControl2;
            this.cardView2.MaximumCardColumns = 1;
            this.cardView2.MaximumCardRows = 1;
            this.cardView2.Name = "cardView2";
            this.cardView2.OptionsBehavior.AllowExpandCollapse = false;
            this.cardView2.OptionsBehavior.Editable = false;
            this.cardView2.OptionsFilter.ColumnFilterPopupMaxRecordsCount = 1;
            this.cardView2.OptionsFilter.ColumnFilterPopupRowCount = 4;
            this.cardView2.OptionsView.ShowCardCaption = false;
            this.cardView2.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            // 
            // colIndexName1
            // 
            resources.ApplyResources(this.colIndexName1, "colIndexName1");
            this.colIndexName1.FieldName = "INDEX_NAME";
            this.colIndexName1.Name = "colIndexName1";
            // 
            // colIndexType1
            // 
            resources.ApplyResources(this.colIndexType1, "colIndexType1");
            this.colIndexType1.FieldName = "Index Type";
            this.colIndexType1.Name = "colIndexType1";
            // 
            // colUniqueness1
            // 
            resources.ApplyResources(this.colUniqueness1, "colUniqueness1");
            this.colUniqueness1.FieldName = "Uniqueness";
            this.colUniqueness1.Name = "colUniqueness1";
            // 
            // colStatus1
            // 
            resources.ApplyResources(this.colStatus1, "colStatus1");
            this.colStatus1.FieldName = "Status";
            this.colStatus1.Name = "colStatus1";
            // 
            // colTable1
            // 
            resources.ApplyResources(this.colTable1, "colTable1");
            this.colTable1.FieldName = "Table";
            this.colTable1.Name = "colTable1";
            this.colTable1.OptionsColumn.ReadOnly = true;
            // 
            // colTableType1
            // 
            resources.ApplyResources(this.colTableType1, "colTableType1");
            this.colTableType1.FieldName = "Table Type";
            this.colTableType1.Name = "colTableType1";
            // 
            // colTablespace1
            // 
            resources.ApplyResources(this.colTablespace1, "colTablespace1");
            this.colTablespace1.FieldName = "Tablespace";
            this.colTablespace1.Name = "colTablespace1";
            // 
            // colBufferPool1
            // 
            resources.ApplyResources(this.colBufferPool1, "colBufferPool1");
            this.colBufferPool1.FieldName = "Buffer Pool";
            this.colBufferPool1.Name = "colBufferPool1";
            // 
            // colPartitioned1
            // 
            resources.ApplyResources(this.colPartitioned1, "colPartitioned1");
            this.colPartitioned1.FieldName = "Partitioned";
            this.colPartitioned1.Name = "colPartitioned1";
            this.colPartitioned1.OptionsColumn.ReadOnly = true;
            // 
            // colTemporary1
            // 
            resources.ApplyResources(this.colTemporary1, "colTemporary1");
            this.colTemporary1.FieldName = "Temporary";
            this.colTemporary1.Name = "colTemporary1";
            this.colTemporary1.OptionsColumn.ReadOnly = true;
            // 
            // colInitialTransactions1
            // 
            resources.ApplyResources(this.colInitialTransactions1, "colInitialTransactions1");
            this.colInitialTransactions1.FieldName = "Initial Transactions";
            this.colInitialTransactions1.Name = "colInitialTransactions1";
            // 
            // colMaxTransactions1
            // 
            resources.ApplyResources(this.colMaxTransactions1, "colMaxTransactions1");
            this.colMaxTransactions1.FieldName = "Max Transactions";
            this.colMaxTransactions1.Name = "colMaxTransactions1";
            // 
            // colInitialExtentSize1
            // 
            resources.ApplyResources(this.colInitialExtentSize1, "colInitialExtentSize1");
            this.colInitialExtentSize1.FieldName = "Initial Extent Size";
            this.colInitialExtentSize1.Name = "colInitialExtentSize1";
            // 
            // colNextExtentSize1
            // 
            resources.ApplyResources(this.colNextExtentSize1, "colNextExtentSize1");
            this.colNextExtentSize1.FieldName = "Next Extent Size";
            this.colNextExtentSize1.Name = "colNextExtentSize1";
            // 
            // colMinimumExtents1
            // 
            resources.ApplyResources(this.colMinimumExtents1, "colMinimumExtents1");
            this.colMinimumExtents1.FieldName = "Minimum Extents";
            this.colMinimumExtents1.Name = "colMinimumExtents1";
            // 
            // colMaximumExtents1
            // 
            resources.ApplyResources(this.colMaximumExtents1, "colMaximumExtents1");
            this.colMaximumExtents1.FieldName = "Maximum Extents";
            this.colMaximumExtents1.Name = "colMaximumExtents1";
            // 
            // colPercentIncrease1
            // 
            resources.ApplyResources(this.colPercentIncrease1, "colPercentIncrease1");
            this.colPercentIncrease1.FieldName = "Percent Increase";
            this.colPercentIncrease1.Name = "colPercentIncrease1";
            // 
            // colPercentFree1
            // 
            resources.ApplyResources(this.colPercentFree1, "colPercentFree1");
            this.colPercentFree1.FieldName = "Percent Free";
            this.colPercentFree1.Name = "colPercentFree1";
            // 
            // colFreelists1
            // 
            resources.ApplyResources(this.colFreelists1, "colFreelists1");
            this.colFreelists1.FieldName = "Freelists";
            this.colFreelists1.Name = "colFreelists1";
            // 
            // colFreelistGroups1
            // 
            resources.ApplyResources(this.colFreelistGroups1, "colFreelistGroups1");
            this.colFreelistGroups1.FieldName = "Freelist Groups";
            this.colFreelistGroups1.Name = "colFreelistGroups1";
            // 
            // colDegree1
            // 
            resources.ApplyResources(this.colDegree1, "colDegree1");
            this.colDegree1.FieldName = "Degree";
            this.colDegree1.Name = "colDegree1";
            // 
            // colInstances1
            // 
            resources.ApplyResources(this.colInstances1, "colInstances1");
            this.colInstances1.FieldName = "Instances";
            this.colInstances1.Name = "colInstances1";
            // 
            // colLastAnalyzed1
            // 
            resources.ApplyResources(this.colLastAnalyzed1, "colLastAnalyzed1");
            this.colLastAnalyzed1.FieldName = "Last Analyzed";
            this.colLastAnalyzed1.Name = "colLastAnalyzed1";
            // 
            // colBLevel1
            // 
            resources.ApplyResources(this.colBLevel1, "colBLevel1");
            this.colBLevel1.FieldName = "BLevel";
            this.colBLevel1.Name = "colBLevel1";
            // 
            // colLeafBlocks1
            // 
            resources.ApplyResources(this.colLeafBlocks1, "colLeafBlocks1");
            this.colLeafBlocks1.FieldName = "Leaf Blocks";
            this.colLeafBlocks1.Name = "colLeafBlocks1";
            // 
            // colDistinctKeys1
            // 
            resources.ApplyResources(this.colDistinctKeys1, "colDistinctKeys1");
            this.colDistinctKeys1.FieldName = "Distinct Keys";
            this.colDistinctKeys1.Name = "colDistinctKeys1";
            // 
            // colAvgLeafBlocksPerKey1
            // 
            resources.ApplyResources(this.colAvgLeafBlocksPerKey1, "colAvgLeafBlocksPerKey1");
            this.colAvgLeafBlocksPerKey1.FieldName = "Avg Leaf Blocks Per Key";
            this.colAvgLeafBlocksPerKey1.Name = "colAvgLeafBlocksPerKey1";
            // 
            // colAvgDataBlocksPerKey1
            // 
            resources.ApplyResources(this.colAvgDataBlocksPerKey1, "colAvgDataBlocksPerKey1");
            this.colAvgDataBlocksPerKey1.FieldName = "Avg Data Blocks Per Key";
            this.colAvgDataBlocksPerKey1.Name = "colAvgDataBlocksPerKey1";
            // 
            // colClusteringFactor1
            // 
            resources.ApplyResources(this.colClusteringFactor1, "colClusteringFactor1");
            this.colClusteringFactor1.FieldName = "Clustering Factor";
            this.colClusteringFactor1.Name = "colClusteringFactor1";
            // 
            // colNumRows1
            // 
            resources.ApplyResources(this.colNumRows1, "colNumRows1");
            this.colNumRows1.FieldName = "Num Rows";
            this.colNumRows1.Name = "colNumRows1";
            // 
            // colSampleSize1
            // 
            resources.ApplyResources(this.colSampleSize1, "colSampleSize1");
            this.colSampleSize1.FieldName = "Sample Size";
            this.colSampleSize1.Name = "colSampleSize1";
            // 
            // colGenerated1
            // 
            resources.ApplyResources(this.colGenerated1, "colGenerated1");
            this.colGenerated1.FieldName = "Generated";
            this.colGenerated1.Name = "colGenerated1";
            // 
            // colJoinIndex1
            // 
            resources.ApplyResources(this.colJoinIndex1, "colJoinIndex1");
            this.colJoinIndex1.FieldName = "Join Index";
            this.colJoinIndex1.Name = "colJoinIndex1";
            this.colJoinIndex1.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // indexDetailDataView
            // 
            this.indexDetailDataView.AllowEdit = false;
            // 
            // collapsibleSplitter2
            // 
            this.collapsibleSplitter2.AnimationDelay = 20;
            this.collapsibleSplitter2.AnimationStep = 20;
            this.collapsibleSplitter2.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter2.ControlToHide = this.toadGridControl2;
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
            // toadGridControl1
            // 
            this.toadGridControl1.DataSource = this.indexDetailDataView;
            resources.ApplyResources(this.toadGridControl1, "toadGridControl1");
            this.helpTopicProvider.SetHelpFile(this.toadGridControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.toadGridControl1, "");
            this.toadGridControl1.MainView = this.gridView1;
            this.toadGridControl1.Name = "toadGridControl1";
            this.toadGridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.toadGridControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.toadGridControl1_MouseClick);
            this.toadGridControl1.DoubleClick += new System.EventHandler(this.toadGridControl1_DoubleClick);
            this.toadGridControl1.MouseHover += new System.EventHandler(this.toadGridControl1_MouseHover);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.toadGridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // TableIndexViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toadGridControl1);
            this.Controls.Add(this.collapsibleSplitter2);
            this.Controls.Add(this.toadGridControl2);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableIndexViewControl";
            ((System.ComponentModel.ISupportInitialize)(this.toadGridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.indexDetailDataView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toadGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
    }

}

/*
 * A dashboard tile that shows one kind of cache statistic from the server's master.dbo.mon*
 * monitoring tables, chosen by the CacheType given to the constructor. SetData runs from
 * Initialize and fills the tile's selector with the names for that kind, such as cache names,
 * database names, allocator or module names, or statement-cache instance IDs, then selects the
 * first. RefreshData takes the selected text, appends it as a WHERE filter to the matching detail
 * query and keeps the result in tb, which feeds the grid. gridView1_FocusedRowChanged turns tb
 * into Record objects and binds them to bar series on the chart. RefreshData calls it directly for
 * row 0, so the chart follows each reload.
 */
using System.Collections;
using System.ComponentModel;
using Quest.Toad.Dashboard;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA
{
    /// <summary>
    /// Summary description for CacheTitileControl.
    /// </summary>
    public class CacheTitleControl :  BaseTileWithDatabaseMetric
    {
        /// <summary>
        /// Set once in the constructor; each switch in the class branches on it to pick captions,
        /// list and detail queries, the item image index and the chart layout.
        /// </summary>
        private CacheType _cacheType;
        /// <summary>
        /// Text of the selected selector item from the last RefreshData. It can be a cache,
        /// allocator or module name or an instance ID, and it also titles the single chart series.
        /// </summary>
        private string DbName = string.Empty;
        /// <summary>
        /// Detail result of the last RefreshData, shared with the focus handler, which reads its
        /// columns and rows to build chart records; it is null until RefreshData has loaded data.
        /// </summary>
        private FastTable tb;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl plSelectDays;
        private DevExpress.XtraTab.XtraTabPage pageChar;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraTab.XtraTabPage pageData;
        private DevExpress.XtraEditors.PanelControl plEndDate;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraCharts.ChartControl chartControl;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;

        /// <summary>
        /// Version-keyed query holders: the constructor registers one text per ASE version, and
        /// RefreshData takes the text returned by Version(Connection, false).
        /// </summary>
        private static readonly Sql sqlCachePoolDetail =
            new Sql( typeof ( CacheTitleControl ), "Cache Pool Detail", "Cache Pool Detail" );

        private static readonly Sql sqlCacheObjectDetail =
            new Sql( typeof ( CacheTitleControl ), "Cache Object Detail", "Cache Object Detail" );

        /// <summary>
        /// List queries return the names shown in the selector, and SetData reads only column 0 of
        /// each row. Here isnull(DBName,'')!='' drops rows whose DBName is null or empty.
        /// </summary>
        const string sqlCacheObjectList =
            @"select distinct DBName from master.dbo.monCachedObject where isnull(DBName,'')!=''";
        const string sqlCachePoolList =
            @"SELECT distinct CacheName FROM master.dbo.monCachePool";
        const string sqlCacheProceduresList =
            @"select distinct DBName from master.dbo.monCachedProcedures ";

        /// <summary>
        /// Detail queries end without a WHERE clause because RefreshData appends one that filters
        /// on the selected name.
        /// </summary>
        const string sqlCacheProceduresDetail =
             @"select ObjectName,MemUsageKB FROM master.dbo.monCachedProcedures";
        const string sqlCacheMemoryList =
             @"SELECT AllocatorName FROM master.dbo.monProcedureCacheMemoryUsage";
        const string sqlCacheMemoryDetail =
             @"SELECT Active, HWM, ChunkHWM FROM master.dbo.monProcedureCacheMemoryUsage";
        const string sqlCacheModuleList =
             @"SELECT ModuleName FROM master.dbo.monProcedureCacheModuleUsage";
        const string sqlCacheModuleDetail =
             @"Select Active, HWM, NumPagesReused FROM master.dbo.monProcedureCacheModuleUsage";
        const string sqlCacheStatementList =
             @"SELECT InstanceID FROM master.dbo.monStatementCache";
        const string sqlCacheStatementDetail =
             @"SELECT TotalSizeKB, UsedSizeKB, NumStatements, NumSearches, HitCount, NumInserts, NumRemovals, NumRecompilesSchemaChanges, NumRecompilesPlanFlushes FROM master.dbo.monStatementCache ";
        
        /// <summary>
        /// Builds the designer layout, registers the version-specific detail queries, then sets the
        /// selector label and tile caption for the given cache type; a type not in the switch
        /// leaves both at their defaults.
        /// </summary>
        public CacheTitleControl( CacheType cacheTpye )
        {
            InitializeComponent();

            // The 15.0.0 text adds APF and wash-size columns. The Pool chart draws one bar per
            // column, so the bar count depends on which text is used.
            sqlCachePoolDetail.Add(@"SELECT IOBufferSize, AllocatedKB, PhysicalReads, APFReads, LogicalReads, PhysicalWrites, Stalls, PagesTouched, PagesRead, BuffersToMRU, BuffersToLRU, APFPercentage, WashSize FROM master.dbo.monCachePool", "ASE", "15.0.0");
            sqlCachePoolDetail.Add(@"SELECT IOBufferSize, AllocatedKB, PhysicalReads, Stalls, PagesTouched, PagesRead, BuffersToMRU, BuffersToLRU FROM master.dbo.monCachePool", "ASE", "12.5.4");

            // The 12.5.4 text projects TotalSizeKB=0, so both variants return the same three
            // columns, which the Object branch of the focus handler reads by name.
            sqlCacheObjectDetail.Add(@"select ObjectName,CachedKB,TotalSizeKB=0 from master.dbo.monCachedObject", "ASE", "12.5.4");
            sqlCacheObjectDetail.Add(@"select ObjectName,CachedKB,TotalSizeKB from master.dbo.monCachedObject", "ASE", "15.0.0");

            _cacheType = cacheTpye;

            this.DatabaseMetricControl.ShowMetric = false ;

          

            switch ( _cacheType )
            {
                case CacheType.Memory:
                    this.DatabaseMetricControl.DatabaseTitle = "Allocator Name:" ;
                    this.TileCaption = "Cache Allocator";
                    break;
                case CacheType.Module:
                    this.DatabaseMetricControl.DatabaseTitle = "Module Name:" ;
                    this.TileCaption = "Cache Module";
                    break;
                case CacheType.Object:
                    this.DatabaseMetricControl.DatabaseTitle = "Database Name:" ;
                    this.TileCaption = "Cache Object";
                    break;
                case CacheType.Pool:
                    this.DatabaseMetricControl.DatabaseTitle = "Cache Name:" ;
                    this.TileCaption = "Cache Pool";
                    break;
                case CacheType.Procedure:
                    this.DatabaseMetricControl.DatabaseTitle = "Database Name:" ;
                    this.TileCaption = "Cache Procedures";
                    break;
                case CacheType.Statement:
                    this.DatabaseMetricControl.DatabaseTitle = "Instance ID:";
                    this.TileCaption = "Statement Cache";
                    break;
             }    
        }

        /// <summary>
        /// SetData runs before base.Initialize, so the base initialization already sees a filled
        /// selector with the first item chosen.
        /// </summary>
        protected override void Initialize()
        {
            SetData();
            base.Initialize();
        }

        /// <summary>
        /// Reloads the selector: clears the old items, runs the list query for the cache type and
        /// adds one item per row, using the row's first column as both text and value.
        /// </summary>
        private void SetData()
        {       
            this.DatabaseMetricControl.DatabaseControl.Properties.Items.Clear();
            
            FastTable dtDbName = new FastTable();
            // Image index given to every item; Memory, Module and Statement keep this default, and
            // the other types replace it in the switch.
            int cacheImageIndex = 93;

            switch ( _cacheType )
            {
                case CacheType.Memory:
                    dtDbName = GetData( sqlCacheMemoryList );
                    break;
                case CacheType.Module:
                    dtDbName = GetData( sqlCacheModuleList );
                    break;
                case CacheType.Object:
                    cacheImageIndex = 206;
                    dtDbName = GetData( sqlCacheObjectList );
                    break;
                case CacheType.Pool:
                    cacheImageIndex = 480;
                    dtDbName = GetData( sqlCachePoolList );
                    break;
                case CacheType.Procedure:
                    cacheImageIndex = 206;
                    dtDbName = GetData( sqlCacheProceduresList );
                    break;
                case CacheType.Statement:
                    dtDbName = GetData( sqlCacheStatementList );
                    break;
            }      
      
            string name = string.Empty;         
            for(int i= 0 ; i < dtDbName.Rows.Count; i++)
            {
                name = dtDbName.Rows[i][0].ToString();
                DevExpress.XtraEditors.Controls.ImageComboBoxItem item = new DevExpress.XtraEditors.Controls.ImageComboBoxItem( name, name, cacheImageIndex );
                this.DatabaseMetricControl.DatabaseControl.Properties.Items.Add(item);
                this.DatabaseMetricControl.DatabaseControl.SelectedIndex = 0;
            }

            // With no rows the selector stays empty and unselected, which makes RefreshData return
            // without querying.
            if ( this.DatabaseMetricControl.DatabaseControl.Properties.Items.Count > 0 )
            {
                this.DatabaseMetricControl.DatabaseControl.SelectedIndex = 0;
            }            
        }

        /// <summary>
        /// Runs sql on the tile's Connection and fills a new table, so each call returns fresh
        /// rows.
        /// </summary>
        private FastTable GetData( string sql )
        {
            FastTable tb = new FastTable();
            Connection.Adapter( sql ).Fill( tb );
            return tb;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL string literal, e.g.
        /// a'b becomes a''b. Null becomes an empty string, so the filter then compares against ''.
        /// </summary>
        private static string QuoteLiteral( string value )
        {
            return value == null ? string.Empty : value.Replace( "'", "''" );
        }

        /// <summary>
        /// Queries the detail again for the selected item and rebinds the grid and chart; it does
        /// nothing while the selector has no selection.
        /// </summary>
        public override void RefreshData()
        {           
            if(this.DatabaseMetricControl.DatabaseControl.SelectedItem == null)
            {
                return;
            }

            DbName = this.DatabaseMetricControl.DatabaseControl.SelectedItem.ToString();
                      
            switch ( _cacheType )
            {
                case CacheType.Memory:
                    tb = GetData( sqlCacheMemoryDetail +  string.Format(" where AllocatorName = '{0}'", QuoteLiteral(DbName))) ;                    
                    break;
                case CacheType.Module:
                    tb = GetData( sqlCacheModuleDetail + string.Format(" where ModuleName = '{0}'", QuoteLiteral(DbName))) ;   
                    break;
                case CacheType.Object:
                    // Object and Pool use the version-chosen query text, with the same kind of
                    // filter appended.
                    tb = GetData(sqlCacheObjectDetail.Version(Connection, false).Sql + string.Format(" where DBName = '{0}'", QuoteLiteral(DbName)));                    
                    break;
                case CacheType.Pool:
                    tb = GetData(sqlCachePoolDetail.Version(Connection, false).Sql + string.Format(" where CacheName = '{0}'", QuoteLiteral(DbName))); 
                    break;
                case CacheType.Procedure:
                    tb = GetData(sqlCacheProceduresDetail + string.Format(" where DBName = '{0}'", QuoteLiteral(DbName))); 
                    break;
                case CacheType.Statement:
                    // InstanceID is filtered as a number, so the selected text must parse as an
                    // int; it is inserted without quotes.
                    tb = GetData(sqlCacheStatementDetail + string.Format(" where InstanceID = {0}", int.Parse(DbName))); 
                    break;
            }

            gridControl.DataSource = tb;
            // Draws the chart for row handle 0 right after binding, so the chart matches the new
            // data without waiting for the user to move grid focus.
            gridView1_FocusedRowChanged( null, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs( 0, 0 ) );            
        }

        /// <summary>
        /// Rebuilds the chart from tb. For Memory, Module, Pool and Statement it charts the focused
        /// row, one bar per column labelled with the column name. For Object and Procedure it
        /// charts every row of tb by ObjectName, whichever row is focused. It returns without
        /// changing the chart when the handle has no row.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            FastRow row = (FastRow)gridControl.MainView.GetRow( e.FocusedRowHandle ) ;
            if ( row == null )
            {
                return ;
            }

            chartControl.Series.Clear();

            ArrayList records = new ArrayList();
            if ( _cacheType != CacheType.Object && _cacheType != CacheType.Procedure )
            {
                for ( int i = 0; i < tb.Columns.Count; i ++ )
                {
                    switch ( _cacheType )
                    {
                        case CacheType.Memory:
                            // Every column value of the focused row must be integer text; e.g. a
                            // Module row with Active 12, HWM 40 and NumPagesReused 3 gives the
                            // records (Active,12), (HWM,40) and (NumPagesReused,3).
                            records.Add( new Record(tb.Columns[i].ColumnName, int.Parse(row[i].ToString()), 0));
                            break;
                        case CacheType.Module:
                            records.Add( new Record(tb.Columns[i].ColumnName, int.Parse(row[i].ToString()), 0));
                            break;
                        case CacheType.Pool:
                            records.Add( new Record(tb.Columns[i].ColumnName, int.Parse(row[i].ToString()), 0));
                            break;
                        case CacheType.Statement:
                            records.Add( new Record(tb.Columns[i].ColumnName, int.Parse(row[i].ToString()), 0));
                            break;
                    }              
                }
            }
            else
            { 
                for ( int i = 0; i < tb.Rows.Count; i ++ )
                {
                    switch ( _cacheType )
                    {
                        case CacheType.Object:
                            // Empty CachedKB or TotalSizeKB text becomes 0; Size2 carries
                            // TotalSizeKB for the second series.
                            records.Add( new Record(tb.Rows[i]["ObjectName"].ToString(),string.IsNullOrEmpty(tb.Rows[i]["CachedKB"].ToString())? 0:int.Parse(tb.Rows[i]["CachedKB"].ToString()), 
                                             string.IsNullOrEmpty(tb.Rows[i]["TotalSizeKB"].ToString())? 0:int.Parse(tb.Rows[i]["TotalSizeKB"].ToString())));
                            break;
                        case CacheType.Procedure:
                            // Unlike the Object case, MemUsageKB is parsed without an empty-text
                            // check.
                            records.Add( new Record(tb.Rows[i]["ObjectName"].ToString(), int.Parse(tb.Rows[i]["MemUsageKB"].ToString()), 0));
                            break;
                    }              
                }                
            }
           
            chartControl.DataSource = records;

            chartControl.Series.Clear();

            // Object gets two bar series, Cached from Size1 and TotalSize from Size2, both keyed
            // by Name. Other types get one series titled with the selected item text and showing
            // Size1.
            if ( _cacheType == CacheType.Object)
            {
                DevExpress.XtraCharts.Series seriesCached = new DevExpress.XtraCharts.Series("Cached", DevExpress.XtraCharts.ViewType.Bar);
                chartControl.Series.Add(seriesCached);
                seriesCached.ArgumentDataMember = "Name"; 
                seriesCached.ValueDataMembers.AddRange(new string[]{"Size1"});

                DevExpress.XtraCharts.Series seriesTotal = new DevExpress.XtraCharts.Series("TotalSize", DevExpress.XtraCharts.ViewType.Bar);
                chartControl.Series.Add(seriesTotal);
                seriesTotal.ArgumentDataMember = "Name"; 
                seriesTotal.ValueDataMembers.AddRange(new string[]{"Size2"});
            }
            else
            {
                DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series(DbName, DevExpress.XtraCharts.ViewType.Bar);
                chartControl.Series.Add(series1);
                series1.ArgumentDataMember = "Name"; 
                series1.ValueDataMembers.AddRange(new string[]{"Size1"});            
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container only on explicit disposal, then lets the base
            // dispose the rest.
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CacheTitleControl));
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel1 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel2 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel3 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.plSelectDays = new DevExpress.XtraTab.XtraTabControl();
            this.pageChar = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.chartControl = new DevExpress.XtraCharts.ChartControl();
            this.pageData = new DevExpress.XtraTab.XtraTabPage();
            this.plEndDate = new DevExpress.XtraEditors.PanelControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.plSelectDays)).BeginInit();
            this.plSelectDays.SuspendLayout();
            this.pageChar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel3)).BeginInit();
            this.pageData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plEndDate)).BeginInit();
            this.plEndDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // plSelectDays
            // 
            resources.ApplyResources(this.plSelectDays, "plSelectDays");
            this.globalImageListManager1.SetGlobalImages(this.plSelectDays, null);
            this.helpTopicProvider.SetHelpFile(this.plSelectDays, "");
            this.helpTopicProvider.SetHelpTopic(this.plSelectDays, "");
            this.plSelectDays.Name = "plSelectDays";
            this.plSelectDays.SelectedTabPage = this.pageChar;
            this.plSelectDays.TabPages.Add(this.pageChar);
            this.plSelectDays.TabPages.Add(this.pageData);
            
            // 
            // pageChar
            // 
            this.pageChar.Controls.Add(this.panelControl2);
            this.helpTopicProvider.SetHelpFile(this.pageChar, "");
            this.helpTopicProvider.SetHelpTopic(this.pageChar, "");
            this.pageChar.Name = "pageChar";
            resources.ApplyResources(this.pageChar, "pageChar");
            
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.chartControl);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
            
            // 
            // chartControl
            // 
            xyDiagram1.AxisX.DateTimeScaleOptions.AutoGrid = false;
            xyDiagram1.AxisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Month;
            xyDiagram1.AxisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Month;
            xyDiagram1.AxisX.Label.TextPattern = "{A:m}";
            xyDiagram1.AxisX.NumericScaleOptions.AutoGrid = false;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.WholeRange.AutoSideMargins = true;
            this.chartControl.Diagram = xyDiagram1;
            resources.ApplyResources(this.chartControl, "chartControl");
            this.helpTopicProvider.SetHelpFile(this.chartControl, "");
            this.helpTopicProvider.SetHelpTopic(this.chartControl, "");
            this.chartControl.Legend.AlignmentHorizontal = ((DevExpress.XtraCharts.LegendAlignmentHorizontal)(resources.GetObject("chartControl.Legend.AlignmentHorizontal")));
            this.chartControl.Name = "chartControl";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            sideBySideBarSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.Label = sideBySideBarSeriesLabel1;
            resources.ApplyResources(series1, "series1");
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            sideBySideBarSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series2.Label = sideBySideBarSeriesLabel2;
            resources.ApplyResources(series2, "series2");
            this.chartControl.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2};
            sideBySideBarSeriesLabel3.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartControl.SeriesTemplate.Label = sideBySideBarSeriesLabel3;
            chartTitle1.Dock = DevExpress.XtraCharts.ChartTitleDockStyle.Top;
            resources.ApplyResources(chartTitle1, "chartTitle1");
            this.chartControl.Titles.Add(chartTitle1);
            
            // 
            // pageData
            // 
            this.pageData.Controls.Add(this.plEndDate);
            this.helpTopicProvider.SetHelpFile(this.pageData, "");
            this.helpTopicProvider.SetHelpTopic(this.pageData, "");
            this.pageData.Name = "pageData";
            resources.ApplyResources(this.pageData, "pageData");
            
            // 
            // plEndDate
            // 
            this.plEndDate.Controls.Add(this.panelControl4);
            resources.ApplyResources(this.plEndDate, "plEndDate");
            this.helpTopicProvider.SetHelpFile(this.plEndDate, "");
            this.helpTopicProvider.SetHelpTopic(this.plEndDate, "");
            this.plEndDate.Name = "plEndDate";
            
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.gridControl);
            resources.ApplyResources(this.panelControl4, "panelControl4");
            this.helpTopicProvider.SetHelpFile(this.panelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl4, "");
            this.panelControl4.Name = "panelControl4";
            
            // 
            // gridControl
            // 
            resources.ApplyResources(this.gridControl, "gridControl");
            this.helpTopicProvider.SetHelpFile(this.gridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl, "");
            this.gridControl.MainView = this.gridView1;
            this.gridControl.Name = "gridControl";
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            
            // 
            // gridView1
            // 
            this.globalImageListManager1.SetGlobalImages(this.gridView1, null);
            this.gridView1.GridControl = this.gridControl;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            
            // 
            // CacheTitleControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.plSelectDays);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "CacheTitleControl";
            this.Controls.SetChildIndex(this.plSelectDays, 0);
            ((System.ComponentModel.ISupportInitialize)(this.plSelectDays)).EndInit();
            this.plSelectDays.ResumeLayout(false);
            this.pageChar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).EndInit();
            this.pageData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plEndDate)).EndInit();
            this.plEndDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion	
	}

    /// <summary>
    /// Row shape bound to the chart: series take Name as argument and Size1 or Size2 as values
    /// through the string member names set in the focus handler, so renaming a property breaks that
    /// binding. Size2 is used only by the Object chart; other types pass 0.
    /// </summary>
    class Record
    {
        public string Name { get; set; }
        public int Size1 { get; set; }
        public int Size2 { get; set; }

        public Record(string name, int value1, int value2)
        {
            this.Name = name;
            this.Size1 = value1;
            this.Size2 = value2;
        }
    }
}

/*
 * Shows a DB2 pureScale cluster as a grid of members and caching facilities, with each row's
 * network adapters as detail rows, next to a summary control and a code-level versions tab. The
 * Trl setter supplies the connection; everything else reads it from m_conn. On each refreshControl
 * tick, under a static lock, the control checks that it is visible and calls RefreshData.
 * RefreshData rebuilds or invalidates the data accessors, fills a PureScaleModel, then posts the
 * grid and summary update to the UI thread. The versions grid reloads on a Task whenever its
 * visibility changes, and each version cell is colored by its rank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Helpers;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Toad.Db;
using Quest.Toad.DB2.CommonControls;
using Quest.Toad.DB2.Dov.PureScale;
using Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.Editor.Dialogs;
using Quest.Toad.Export.ExportFormats;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Dov
{
	public class PureScaleControl : BaseObjectViewControl
	{
		// ReSharper disable once InconsistentNaming
		private static Sql m_membersSql = new Sql(typeof(DbInstanceInfoListTrl),
		                                                 "MemebersList",
		                                                 "Members List",
		                                                 @"
                                                    SELECT MEMBER_NUMBER,
                                                           HOST_NAME,
                                                           PARTITION_NUMBER,
                                                           MEMBER_TYPE,
                                                           PORT_NUMBER,
                                                           SWITCH_NAME,
                                                           STATUS
                                                      FROM TABLE (SYSPROC.DB_MEMBERS ())
                                                    ",
		                                                 "DB2",
		                                                 "10.0"
		                                                );

		// ReSharper disable once InconsistentNaming
		private static Sql m_clusterHostState = new Sql(typeof(DbInstanceInfoListTrl),
		                                                       "ClusterHostState",
		                                                       "Cluster Host State",
		                                                       @"select HOSTNAME, STATE, INSTANCE_STOPPED, ALERT from SYSIBMADM.DB2_CLUSTER_HOST_STATE;",
		                                                       "DB2",
		                                                       "10.0"
		                                                      );

		// ReSharper disable once InconsistentNaming
		private static Sql m_systemResources = new Sql(typeof(DbInstanceInfoListTrl),
		                                                      "SystemResources",
		                                                      "Member System resources information",
		                                                      @"SELECT MEMBER,
       OS_NAME,
       HOST_NAME,
       OS_VERSION,
       OS_RELEASE,
       MACHINE_IDENTIFICATION,
       OS_LEVEL,
       CPU_TOTAL,
       CPU_ONLINE,
       CPU_CONFIGURED,
       CPU_SPEED,
       CPU_TIMEBASE,
       CPU_HMT_DEGREE,
       CPU_CORES_PER_SOCKET,
       MEMORY_TOTAL,
       MEMORY_FREE,
       MEMORY_SWAP_TOTAL,
       MEMORY_SWAP_FREE,
       VIRTUAL_MEM_TOTAL,
       VIRTUAL_MEM_RESERVED,
       VIRTUAL_MEM_FREE,
       CPU_LOAD_SHORT,
       CPU_LOAD_MEDIUM,
       CPU_LOAD_LONG,
       CPU_USAGE_TOTAL,
       CPU_USER,
       CPU_IDLE,
       CPU_IOWAIT,
       CPU_SYSTEM,
       SWAP_PAGE_SIZE,
       SWAP_PAGES_IN,
       SWAP_PAGES_OUT 
  FROM TABLE (SYSPROC.ENV_GET_SYSTEM_RESOURCES ());",
		                                                      "DB2",
		                                                      "10.0"
		                                                     );

		// ReSharper disable once InconsistentNaming
		private static Sql m_networkResources = new Sql(typeof(DbInstanceInfoListTrl),
		                                                       "NetworkResources",
		                                                       "Member Network resources information",
		                                                       @"SELECT MEMBER,
       HOST_NAME,
       ADAPTER_NAME,
       PACKETS_RECEIVED,
       PACKETS_SENT,
       PACKET_RECEIVE_ERRORS,
       PACKET_SEND_ERRORS,
       TOTAL_BYTES_RECEIVED,
       TOTAL_BYTES_SENT
  FROM TABLE (ENV_GET_NETWORK_RESOURCES ());",
		                                                       "DB2",
		                                                       "10.0"
		                                                      );



        #region Private members

		//Private Members
		private DataTable m_dtInstanceInfo = new DataTable();
		/// <summary>
		/// Set once in the Load handler and copied into every PureScaleModel that RefreshData
		/// builds.
		/// </summary>
		private bool _isPureScale;
        /// <summary>
        /// Static, so it is shared by every PureScaleControl instance. Ticks from all open controls
        /// are therefore serialized, not just ticks from this one.
        /// </summary>
        private static readonly object lockObj = new object();

		/// <summary>
		/// Assigned only by the Trl setter and null until then; every data accessor in this class
		/// is built from it.
		/// </summary>
		private Quest.Toad.Db.IConnection m_conn;
		/// <summary>
		/// Recreated by InstanceInfoTrlInit when the connection changes, otherwise reused with its
		/// cache invalidated.
		/// </summary>
		private SqlTrl m_instanceInfoTrl;
		/// <summary>
		/// Preserves grid view state across data source swaps in RefreshData. Views are described
		/// by the field names passed in the constructor.
		/// </summary>
		private GridControlState m_gridControlState;

		/// <summary>
		/// Maps each distinct version shown in the versions grid to its rank, where 0 is the
		/// highest. It stays null until the first versions load, and until then GetCellColor
		/// returns Transparent.
		/// </summary>
		private Dictionary<Version, int> _versionColors;
		/// <summary>
		/// Indexed modulo its count, so with five entries the sixth distinct version reuses the
		/// first color.
		/// </summary>
		private List<Color> _versionColorPalette = new List<Color>		// Pastel colors of different versions (1..5)
		{
			Color.FromArgb(150, 200, 255, 200),
			Color.FromArgb(150, 255, 255, 200),
			Color.FromArgb(150, 255, 225, 200),
			Color.FromArgb(150, 255, 160, 160),
			Color.FromArgb(150, 225, 160, 255)
		};

		private System.ComponentModel.IContainer components;
		private Quest.Toad.DB2.Dov.PureScale.PureScaleSummaryControl pureScaleSummaryControl1;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage tabMembers;
		private DevExpress.XtraGrid.GridControl gcNodes;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewNetworkResources;
		private DevExpress.XtraGrid.Columns.GridColumn colAdapterName;
		private DevExpress.XtraGrid.Columns.GridColumn colTotalBytesReceived;
		private DevExpress.XtraGrid.Columns.GridColumn colTotalBytesSend;
		private DevExpress.XtraGrid.Columns.GridColumn colPacketsReceived;
		private DevExpress.XtraGrid.Columns.GridColumn colPacketsSend;
		private DevExpress.XtraGrid.Columns.GridColumn colPackedReceiveErrors;
		private DevExpress.XtraGrid.Columns.GridColumn colPackedSendErrors;
		private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandMain;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colId;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colHomeHost;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colType;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colState;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAlert;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbCPU;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCPUTotal;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCPUCoresPerSocket;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCPUSpeed;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCpuUsageTotal;
		private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandMemory;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMemoryTotal;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMemoryFree;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMemoryUtilization;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbVirtualMemory;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMemoryVirtualTotal;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMemoryVirtualReserved;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMemoryVirtualFree;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMemoryVirtualUtilization;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandMemorySwap;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMemorySwapTotal;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMemorySwapFree;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMemorySwapUtilization;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCurrentHost;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colNetName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLogicalPort;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colDBPartitionNumber;
		private DevExpress.XtraTab.XtraTabPage tabVersions;
		private DevExpress.XtraGrid.GridControl gridControlVersions;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewVersions;
		private DevExpress.XtraEditors.PanelControl panelTop;
		private Quest.Toad.DB2.CommonControls.PeriodicRefreshControl refreshControl;
		private DevExpress.XtraEditors.PanelControl panelCtrl;
		private DevExpress.XtraEditors.PanelControl panelMain;
		private DevExpress.XtraGrid.Columns.GridColumn colVRecordType;
		private DevExpress.XtraGrid.Columns.GridColumn colVId;
		private DevExpress.XtraGrid.Columns.GridColumn colVState;
		private DevExpress.XtraGrid.Columns.GridColumn colVLastUpdated;
		private DevExpress.XtraGrid.Columns.GridColumn colVArchitectureLevelDisk;
		private DevExpress.XtraGrid.Columns.GridColumn colVArchitectureLevelMemory;
		private DevExpress.XtraGrid.Columns.GridColumn colVCodeLevelDisk;
		private DevExpress.XtraGrid.Columns.GridColumn colVCodeLevelMemory;
		private DevExpress.XtraGrid.Columns.GridColumn colVSectionLevelDisk;
		private DevExpress.XtraGrid.Columns.GridColumn colVSectionLevelMemory;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditAlerts;
		private System.Windows.Forms.ImageList imageListAlerts;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
        #endregion //Private members

        #region Constructors and destructors
        public PureScaleControl()
		{
			// Must run first, because the view and column fields configured below are created
			// inside it.
			InitializeComponent();

			m_dtInstanceInfo.TableName = "INSTANCE_INFO";

			// Keeps focus on the same row when gcNodes.DataSource is replaced on every tick, and
			// leaves the grid read-only with whole-row selection.
			advBandedGridView1.OptionsBehavior.ImmediateUpdateRowPosition = false;
			advBandedGridView1.OptionsBehavior.KeepFocusedRowOnUpdate = true;
			advBandedGridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
			advBandedGridView1.OptionsBehavior.Editable = false;
			advBandedGridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;

            // The empty-name descriptor is for the main view and uses colId's field "Id". The
            // second is for the "NetworkResources" detail level, which is keyed by AdapterName.
            m_gridControlState = new GridControlState(new[]
                                                      {
                                                          new GridControlState.ViewDescriptor(string.Empty, colId.FieldName),
                                                          new GridControlState.ViewDescriptor("NetworkResources", colAdapterName.FieldName)
                                                      });

			// Supplies values for colDBPartitionNumber, which is declared as an unbound integer
			// column in InitializeComponent.
			advBandedGridView1.CustomUnboundColumnData += advBandedGridView1_CustomUnboundColumnData;

			// VisibleChanged fires on both show and hide, so the versions are reloaded each time
			// the tab is entered or left.
			gridControlVersions.VisibleChanged += (s, e) =>
			                                      {
				                                      RefreshVersions();
			                                      };

            //Initialize PureScale
            Load += (sender, e) =>
                    {
	                    //PureScale Tab 
	                    try
	                    {
		                    // Runs at Load, so Trl must be set before then. If m_conn is null or
		                    // not a DB2ToadConnection, the exception is reported and tabVersions
		                    // keeps its designer visibility.
		                    _isPureScale = ((DB2ToadConnection)m_conn).IsPureScale();
		                    tabVersions.PageVisible = _isPureScale;
	                    }
	                    catch(Exception ex)
	                    {
		                    NotificationManager.Exception(this, ex);
	                    }
                    };
        }

        #endregion //Constructors and destructors

        #region Public Properties

        #endregion //Public Properties

        #region Public Methods

		/// <summary>
		///	Refresh members info
		/// </summary>
		private void RefreshData()
		{
			// Any failure in loading is reported, and auto refresh is switched off so a failing
			// query is not repeated on every one-second tick.
			try
            {
                // Cancelling the task turns off periodic refresh. The cancel callback is marshaled
                // through Global.Invoke because refreshControl is a UI control.
                SimpleBackgroundTask sbt = new SimpleBackgroundTask("Refreshing members info", -1) { CanCancel = true };
                sbt.CancelInvoked += (sender, e) =>
                {
                    Util.Global.Invoke(new Action(() =>
                    {
                        StopAutoRefresh();
                    }));
                    
                };
                using(BackgroundProcess bgp = new BackgroundProcess(sbt, this))
				{
					// Ensures m_instanceInfoTrl matches the current m_conn and clears its cache,
					// so FastTable re-reads the members.
					InstanceInfoTrlInit();

					CachingFacilityResourcesInfoTrl cfTrl = new CachingFacilityResourcesInfoTrl(m_conn);
					// Both resource accessors are created fresh and their caches cleared, so each
					// tick fetches current CF and network figures instead of cached ones.
					cfTrl.InvalidateCache();
					NetworkResourcesTrl networkTrl = new NetworkResourcesTrl(m_conn);
					networkTrl.InvalidateCache();

					// The model combines the instance rows with CF resources and network
					// resources. It is built entirely before anything is handed to the UI thread.
					PureScaleModel model = new PureScaleModel();

					model.IsPureScale = _isPureScale;
					model.Load(m_instanceInfoTrl.FastTable);
					model.LoadCFResources(cfTrl.FastTable);
					model.LoadNetworkResources(networkTrl.GetList());

					// Posted asynchronously, so the control may have been closed before the
					// delegate runs; hence the disposal check inside.
					Util.Global.BeginInvoke(new Action(() =>
					                            {
						                            if(Disposing || IsDisposed) return;

						                            // View state is saved before the data source is
						                            // replaced and reapplied afterwards. Without this
						                            // pairing each refresh would reset the view. ToList
						                            // hands the grid a snapshot of MembersAndCFs.
						                            m_gridControlState.SaveViewInfo(advBandedGridView1);
						                            gcNodes.DataSource = model.MembersAndCFs.ToList();
						                            m_gridControlState.LoadViewInfo(advBandedGridView1);
						                            pureScaleSummaryControl1.SetDataSource(model);
					                            })
					                       );
				}
			}
			catch(Exception ex)
			{
				NotificationManager.Exception(this, ex);
				StopAutoRefresh();
			}
		}

		/// <summary>
		/// Called from the cancel callback and the error path, which can run after the control is
		/// torn down, so a disposing or disposed refreshControl is left alone.
		/// </summary>
		private void StopAutoRefresh()
		{
			if(refreshControl == null || refreshControl.Disposing || refreshControl.IsDisposed) return;

			refreshControl.RefreshEnabled = false;
		}

		//Refresh Versions
		private void RefreshVersions()
		{
			// Each call builds a new CodeLevelsTrl on the current connection. The query and the
			// color ranking run on a thread-pool Task, and only the data source assignment goes to
			// the UI thread.
			CodeLevelsTrl codeLevelsTrl = new CodeLevelsTrl(m_conn);
			List<CodeLevels> list = new List<CodeLevels>();

			#region background task

			Task t = new Task(() => 
			                  {
				                  try
				                  {
					                  using(BackgroundProcess bgp = new BackgroundProcess(new SimpleBackgroundTask("Loading Versions", -1), this))
					                  {
						                  list = codeLevelsTrl.GetList();
						                  // Computed before the data source is set, so the
						                  // CustomDrawCell handler already has the new ranking
						                  // when the grid first paints the rows.
						                  UpdateVersionColors(list);
						                  // Global.Invoke is synchronous, so the Task stays inside
						                  // the BackgroundProcess scope until the grid has been
						                  // updated.
						                  Global.Invoke(new System.Action(() =>
						                                                    {

								                                                    if(Disposing || IsDisposed) return;

								                                                    gridControlVersions.DataSource = list;
								                                                    gridViewVersions.BestFitColumns();
						                                                    }
							                              ));
					                  }
				                  }
				                  catch(Exception ex)
				                  {
					                  // Unlike RefreshData, a failure here is only reported;
					                  // periodic refresh is not stopped.
					                  NotificationManager.Exception(this, ex);
				                  }
			                  }
					 );
			t.Start();

			#endregion background task
		}

        #endregion //Public Methods

        #region Overridden Methods
		/// <summary>
		/// The getter always returns null. The setter ignores a null value or a value without a
		/// connection; otherwise it stores the connection and passes it to the summary control.
		/// </summary>
		public Quest.Toad.Trl.ITrl Trl
		{
			get
			{
				return null;
			}
			set
			{
				if(value != null && value.Connection != null)
				{
					m_conn = value.Connection;
					pureScaleSummaryControl1.Connection = m_conn;

				}
			}
		}



		/// <summary>
		/// Builds the accessor at TypeTrl.Location + "MEMBERS/INSTANCE_INFO" using the SQL from
		/// PureScaleCommon. For example, a location "X/" gives "X/MEMBERS/INSTANCE_INFO". On later
		/// calls with the same connection it only invalidates the cache.
		/// </summary>
		private void InstanceInfoTrlInit()
		{
			if(m_instanceInfoTrl == null || m_instanceInfoTrl.Connection != m_conn)
			{
				ITrl tmp = m_conn.TypeTrl;
				string loc = tmp.Location + @"MEMBERS/" + @"INSTANCE_INFO";
				m_instanceInfoTrl = new SqlTrl(loc, m_conn);
				m_instanceInfoTrl.Sql = PureScaleCommon.GetInstanceInfoSQL();
			}
			else
				m_instanceInfoTrl.InvalidateCache();
		}

		private void UpdateVersionColors(List<CodeLevels> codeLevelsList)
		{
			_versionColors = codeLevelsList.Select(a => a.ArchitectureLevelDisk)
			                               .Union(codeLevelsList.Select(b => b.ArchitectureLevelMemory))
			                               .Union(codeLevelsList.Select(c => c.CodeLevelDisk))
			                               .Union(codeLevelsList.Select(d => d.CodeLevelMemory))
			                               .Union(codeLevelsList.Select(e => e.SectionLevelDisk))
			                               .Union(codeLevelsList.Select(f => f.SectionLevelMemory))
			                               .Distinct()
			                               .Where(h => h != null)
			                               .Select(v => v)
			                               .OrderByDescending(v => v)
			                               .Select((v, index) => new { v, index })
			                               .ToDictionary(x => x.v, x => x.index);
		}
		/// <summary>
		/// Returns Transparent when no ranking exists yet, when the cell is null, or when the
		/// version is missing from the ranking. Otherwise the rank is wrapped by the palette size:
		/// rank 7 becomes 7 % 5 = 2, the third color.
		/// </summary>
		private Color GetCellColor(Version cellVersion)
		{
			if(_versionColors == null || cellVersion == null)
				return Color.Transparent;

			int colorIndex;
			if(_versionColors.TryGetValue(cellVersion, out colorIndex))
				return _versionColorPalette[colorIndex % _versionColorPalette.Count];

			return Color.Transparent;
		}

		public bool IsVisible()
		{
			return Global.IsVisible(this);
		}

        #endregion //Overridden Methods

        #region Events

		/// <summary>
		/// Visibility must be read on the UI thread. When called from another thread the check is
		/// marshaled, and disposal is re-tested inside the delegate because the control may close
		/// meanwhile.
		/// </summary>
		private void refreshControl_Tick(object sender, EventArgs e)
		{
			// This lock prevents possiblity to be ran two refreshes in parallel.
			// Situation when refresh starts while there is another refresh running
			// isn't expected
			lock(lockObj)
			{
				bool isVisible = false;
				if(Disposing || IsDisposed) return;

                if(Global.InvokeRequired)
				{
                    isVisible = Global.Invoke<bool>(() => !Disposing && !IsDisposed ? IsVisible() : false);
				}
				else
				{
					isVisible = IsVisible();
				}
				if(isVisible)
				{
					// The lock is held for the whole load, but the grid update is posted with
					// BeginInvoke and may run after the lock is released.
					RefreshData();
				}
			}
		}
        #endregion //Events

        #region Helper Methods
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
        #endregion

		/// <summary>
		/// Only rows that are Member objects get a value; any other row type in MembersAndCFs
		/// leaves the cell empty.
		/// </summary>
		private void advBandedGridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			if(e.Column == colDBPartitionNumber)
			{
				Member member = e.Row as Member;

				if(member != null)
					e.Value = member.DBPartitionNumber;
			}
		}

		/// <summary>
		/// Only the six version columns are tinted. A cell whose value is not a Version becomes
		/// null in the cast and gets Transparent.
		/// </summary>
		private void gridViewVersions_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{

			if(e.Column == colVArchitectureLevelDisk ||
			   e.Column == colVArchitectureLevelMemory ||
			   e.Column == colVCodeLevelDisk ||
			   e.Column == colVCodeLevelMemory ||
			   e.Column == colVSectionLevelDisk ||
			   e.Column == colVSectionLevelMemory)
			{
				Version versionCell = e.CellValue as Version;

				e.Appearance.BackColor = GetCellColor(versionCell);
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Wires gcNodes to show gridViewNetworkResources as the "NetworkResources" detail of each
		/// row, with ShowOnlyPredefinedDetails set. It also starts refreshControl enabled with a
		/// 1000 ms interval, so ticks begin as soon as the control exists.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PureScaleControl));
			DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
			gridViewNetworkResources = new DevExpress.XtraGrid.Views.Grid.GridView();
			colAdapterName = new DevExpress.XtraGrid.Columns.GridColumn();
			colTotalBytesReceived = new DevExpress.XtraGrid.Columns.GridColumn();
			colTotalBytesSend = new DevExpress.XtraGrid.Columns.GridColumn();
			colPacketsReceived = new DevExpress.XtraGrid.Columns.GridColumn();
			colPacketsSend = new DevExpress.XtraGrid.Columns.GridColumn();
			colPackedReceiveErrors = new DevExpress.XtraGrid.Columns.GridColumn();
			colPackedSendErrors = new DevExpress.XtraGrid.Columns.GridColumn();
			gcNodes = new DevExpress.XtraGrid.GridControl();
			advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			bandMain = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			colId = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colHomeHost = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colType = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colState = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colAlert = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			repositoryItemCheckEditAlerts = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			imageListAlerts = new System.Windows.Forms.ImageList(components);
			gbCPU = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			colCPUTotal = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colCPUCoresPerSocket = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colCPUSpeed = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colCpuUsageTotal = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
			bandMemory = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			colMemoryTotal = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colMemoryFree = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colMemoryUtilization = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			gbVirtualMemory = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			colMemoryVirtualTotal = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colMemoryVirtualReserved = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colMemoryVirtualFree = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colMemoryVirtualUtilization = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			bandMemorySwap = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			colMemorySwapTotal = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colMemorySwapFree = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colMemorySwapUtilization = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colCurrentHost = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colNetName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colLogicalPort = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			colDBPartitionNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
			pureScaleSummaryControl1 = new Quest.Toad.DB2.Dov.PureScale.PureScaleSummaryControl();
			xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			tabMembers = new DevExpress.XtraTab.XtraTabPage();
			tabVersions = new DevExpress.XtraTab.XtraTabPage();
			gridControlVersions = new DevExpress.XtraGrid.GridControl();
			gridViewVersions = new DevExpress.XtraGrid.Views.Grid.GridView();
			colVRecordType = new DevExpress.XtraGrid.Columns.GridColumn();
			colVId = new DevExpress.XtraGrid.Columns.GridColumn();
			colVState = new DevExpress.XtraGrid.Columns.GridColumn();
			colVLastUpdated = new DevExpress.XtraGrid.Columns.GridColumn();
			colVArchitectureLevelDisk = new DevExpress.XtraGrid.Columns.GridColumn();
			colVArchitectureLevelMemory = new DevExpress.XtraGrid.Columns.GridColumn();
			colVCodeLevelDisk = new DevExpress.XtraGrid.Columns.GridColumn();
			colVCodeLevelMemory = new DevExpress.XtraGrid.Columns.GridColumn();
			colVSectionLevelDisk = new DevExpress.XtraGrid.Columns.GridColumn();
			colVSectionLevelMemory = new DevExpress.XtraGrid.Columns.GridColumn();
			panelTop = new DevExpress.XtraEditors.PanelControl();
			refreshControl = new Quest.Toad.DB2.CommonControls.PeriodicRefreshControl();
			panelCtrl = new DevExpress.XtraEditors.PanelControl();
			panelMain = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)(gridViewNetworkResources)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gcNodes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(advBandedGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(repositoryItemCheckEditAlerts)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(repositoryItemProgressBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(repositoryItemImageEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xtraTabControl1)).BeginInit();
			xtraTabControl1.SuspendLayout();
			tabMembers.SuspendLayout();
			tabVersions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(gridControlVersions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridViewVersions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(panelTop)).BeginInit();
			panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(panelCtrl)).BeginInit();
			panelCtrl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(panelMain)).BeginInit();
			panelMain.SuspendLayout();
			SuspendLayout();
			// 
			// gridViewNetworkResources
			// 
			gridViewNetworkResources.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				colAdapterName,
				colTotalBytesReceived,
				colTotalBytesSend,
				colPacketsReceived,
				colPacketsSend,
				colPackedReceiveErrors,
				colPackedSendErrors});
			gridViewNetworkResources.GridControl = gcNodes;
			gridViewNetworkResources.Name = "gridViewNetworkResources";
			gridViewNetworkResources.OptionsBehavior.Editable = false;
			gridViewNetworkResources.OptionsCustomization.AllowColumnMoving = false;
			gridViewNetworkResources.OptionsCustomization.AllowGroup = false;
			gridViewNetworkResources.OptionsCustomization.AllowSort = false;
			gridViewNetworkResources.OptionsView.ShowGroupPanel = false;
			// 
			// colAdapterName
			// 
			resources.ApplyResources(colAdapterName, "colAdapterName");
			colAdapterName.FieldName = "AdapterName";
			colAdapterName.Name = "colAdapterName";
			// 
			// colTotalBytesReceived
			// 
			resources.ApplyResources(colTotalBytesReceived, "colTotalBytesReceived");
			colTotalBytesReceived.DisplayFormat.FormatString = "{0:### ### ### ### ### ###} bytes";
			colTotalBytesReceived.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colTotalBytesReceived.FieldName = "TotalBytesReceived";
			colTotalBytesReceived.Name = "colTotalBytesReceived";
			// 
			// colTotalBytesSend
			// 
			resources.ApplyResources(colTotalBytesSend, "colTotalBytesSend");
			colTotalBytesSend.DisplayFormat.FormatString = "{0:### ### ### ### ### ###} bytes";
			colTotalBytesSend.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colTotalBytesSend.FieldName = "TotalBytesSend";
			colTotalBytesSend.Name = "colTotalBytesSend";
			// 
			// colPacketsReceived
			// 
			resources.ApplyResources(colPacketsReceived, "colPacketsReceived");
			colPacketsReceived.DisplayFormat.FormatString = "### ### ### ### ### ###";
			colPacketsReceived.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colPacketsReceived.FieldName = "PacketsReceived";
			colPacketsReceived.Name = "colPacketsReceived";
			// 
			// colPacketsSend
			// 
			resources.ApplyResources(colPacketsSend, "colPacketsSend");
			colPacketsSend.DisplayFormat.FormatString = "### ### ### ### ### ###";
			colPacketsSend.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colPacketsSend.FieldName = "PacketsSend";
			colPacketsSend.Name = "colPacketsSend";
			// 
			// colPackedReceiveErrors
			// 
			colPackedReceiveErrors.AppearanceCell.ForeColor = ((System.Drawing.Color)(resources.GetObject("colPackedReceiveErrors.AppearanceCell.ForeColor")));
			colPackedReceiveErrors.AppearanceCell.Options.UseForeColor = true;
			resources.ApplyResources(colPackedReceiveErrors, "colPackedReceiveErrors");
			colPackedReceiveErrors.DisplayFormat.FormatString = "### ### ### ### ### ###";
			colPackedReceiveErrors.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colPackedReceiveErrors.FieldName = "PackedReceiveErrors";
			colPackedReceiveErrors.Name = "colPackedReceiveErrors";
			// 
			// colPackedSendErrors
			// 
			colPackedSendErrors.AppearanceCell.ForeColor = ((System.Drawing.Color)(resources.GetObject("colPackedSendErrors.AppearanceCell.ForeColor")));
			colPackedSendErrors.AppearanceCell.Options.UseForeColor = true;
			resources.ApplyResources(colPackedSendErrors, "colPackedSendErrors");
			colPackedSendErrors.DisplayFormat.FormatString = "### ### ### ### ### ###";
			colPackedSendErrors.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colPackedSendErrors.FieldName = "PacketsSendErrors";
			colPackedSendErrors.Name = "colPackedSendErrors";
			// 
			// gcNodes
			// 
			resources.ApplyResources(gcNodes, "gcNodes");
			helpTopicProvider.SetHelpFile(gcNodes, "");
			helpTopicProvider.SetHelpTopic(gcNodes, "");
			gridLevelNode1.LevelTemplate = gridViewNetworkResources;
			gridLevelNode1.RelationName = "NetworkResources";
			gcNodes.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
				gridLevelNode1});
			gcNodes.MainView = advBandedGridView1;
			gcNodes.Name = "gcNodes";
			gcNodes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				repositoryItemProgressBar1,
				repositoryItemImageEdit1,
				repositoryItemCheckEditAlerts});
			gcNodes.ShowOnlyPredefinedDetails = true;
			gcNodes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				advBandedGridView1,
				gridViewNetworkResources});
			// 
			// advBandedGridView1
			// 
			advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
				bandMain,
				gbCPU,
				bandMemory,
				gbVirtualMemory,
				bandMemorySwap});
			resources.ApplyResources(advBandedGridView1, "advBandedGridView1");
			advBandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
				colId,
				colHomeHost,
				colType,
				colState,
				colAlert,
				colCpuUsageTotal,
				colCPUTotal,
				colCPUCoresPerSocket,
				colCPUSpeed,
				colMemoryTotal,
				colMemoryFree,
				colMemoryUtilization,
				colMemorySwapTotal,
				colMemorySwapFree,
				colMemorySwapUtilization,
				colMemoryVirtualTotal,
				colMemoryVirtualReserved,
				colMemoryVirtualFree,
				colMemoryVirtualUtilization,
				colCurrentHost,
				colNetName,
				colLogicalPort,
				colDBPartitionNumber});
			advBandedGridView1.GridControl = gcNodes;
			advBandedGridView1.Name = "advBandedGridView1";
			advBandedGridView1.OptionsBehavior.Editable = false;
			advBandedGridView1.OptionsDetail.AllowZoomDetail = false;
			advBandedGridView1.OptionsDetail.AutoZoomDetail = true;
			// 
			// bandMain
			// 
			resources.ApplyResources(bandMain, "bandMain");
			bandMain.Columns.Add(colId);
			bandMain.Columns.Add(colHomeHost);
			bandMain.Columns.Add(colType);
			bandMain.Columns.Add(colState);
			bandMain.Columns.Add(colAlert);
			bandMain.VisibleIndex = 0;
			// 
			// colId
			// 
			resources.ApplyResources(colId, "colId");
			colId.FieldName = "Id";
			colId.Name = "colId";
			// 
			// colHomeHost
			// 
			resources.ApplyResources(colHomeHost, "colHomeHost");
			colHomeHost.FieldName = "HomeHost.DisplayName";
			colHomeHost.Name = "colHomeHost";
			// 
			// colType
			// 
			resources.ApplyResources(colType, "colType");
			colType.FieldName = "MemberType";
			colType.Name = "colType";
			// 
			// colState
			// 
			resources.ApplyResources(colState, "colState");
			colState.FieldName = "StateString";
			colState.Name = "colState";
			// 
			// colAlert
			// 
			resources.ApplyResources(colAlert, "colAlert");
			colAlert.ColumnEdit = repositoryItemCheckEditAlerts;
			colAlert.FieldName = "HasAlert";
			colAlert.Name = "colAlert";
			colAlert.RowIndex = 1;
			// 
			// repositoryItemCheckEditAlerts
			// 
			resources.ApplyResources(repositoryItemCheckEditAlerts, "repositoryItemCheckEditAlerts");
			repositoryItemCheckEditAlerts.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			repositoryItemCheckEditAlerts.ImageIndexChecked = 1;
			repositoryItemCheckEditAlerts.ImageIndexUnchecked = 0;
			repositoryItemCheckEditAlerts.Images = imageListAlerts;
			repositoryItemCheckEditAlerts.Name = "repositoryItemCheckEditAlerts";
			// 
			// imageListAlerts
			// 
			imageListAlerts.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAlerts.ImageStream")));
			imageListAlerts.TransparentColor = System.Drawing.Color.Transparent;
			imageListAlerts.Images.SetKeyName(0, "ok.png");
			imageListAlerts.Images.SetKeyName(1, "alertYellow.png");
			// 
			// gbCPU
			// 
			resources.ApplyResources(gbCPU, "gbCPU");
			gbCPU.Columns.Add(colCPUTotal);
			gbCPU.Columns.Add(colCPUCoresPerSocket);
			gbCPU.Columns.Add(colCPUSpeed);
			gbCPU.Columns.Add(colCpuUsageTotal);
			gbCPU.VisibleIndex = 1;
			// 
			// colCPUTotal
			// 
			resources.ApplyResources(colCPUTotal, "colCPUTotal");
			colCPUTotal.FieldName = "HomeHost.CpuTotal";
			colCPUTotal.Name = "colCPUTotal";
			// 
			// colCPUCoresPerSocket
			// 
			resources.ApplyResources(colCPUCoresPerSocket, "colCPUCoresPerSocket");
			colCPUCoresPerSocket.FieldName = "HomeHost.CpuCoresPerSocket";
			colCPUCoresPerSocket.Name = "colCPUCoresPerSocket";
			// 
			// colCPUSpeed
			// 
			resources.ApplyResources(colCPUSpeed, "colCPUSpeed");
			colCPUSpeed.DisplayFormat.FormatString = "{0} Mhz";
			colCPUSpeed.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colCPUSpeed.FieldName = "HomeHost.CpuSpeed";
			colCPUSpeed.Name = "colCPUSpeed";
			// 
			// colCpuUsageTotal
			// 
			resources.ApplyResources(colCpuUsageTotal, "colCpuUsageTotal");
			colCpuUsageTotal.ColumnEdit = repositoryItemProgressBar1;
			colCpuUsageTotal.FieldName = "HomeHost.CpuUsageTotal";
			colCpuUsageTotal.Name = "colCpuUsageTotal";
			colCpuUsageTotal.OptionsColumn.AllowEdit = false;
			colCpuUsageTotal.RowIndex = 1;
			// 
			// repositoryItemProgressBar1
			// 
			repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
			repositoryItemProgressBar1.ShowTitle = true;
			repositoryItemProgressBar1.Step = 1;
			// 
			// bandMemory
			// 
			resources.ApplyResources(bandMemory, "bandMemory");
			bandMemory.Columns.Add(colMemoryTotal);
			bandMemory.Columns.Add(colMemoryFree);
			bandMemory.Columns.Add(colMemoryUtilization);
			bandMemory.VisibleIndex = 2;
			// 
			// colMemoryTotal
			// 
			resources.ApplyResources(colMemoryTotal, "colMemoryTotal");
			colMemoryTotal.DisplayFormat.FormatString = "{0} MB";
			colMemoryTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colMemoryTotal.FieldName = "HomeHost.MemoryTotal";
			colMemoryTotal.Name = "colMemoryTotal";
			// 
			// colMemoryFree
			// 
			resources.ApplyResources(colMemoryFree, "colMemoryFree");
			colMemoryFree.DisplayFormat.FormatString = "{0} MB";
			colMemoryFree.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colMemoryFree.FieldName = "HomeHost.MemoryFree";
			colMemoryFree.Name = "colMemoryFree";
			// 
			// colMemoryUtilization
			// 
			resources.ApplyResources(colMemoryUtilization, "colMemoryUtilization");
			colMemoryUtilization.ColumnEdit = repositoryItemProgressBar1;
			colMemoryUtilization.FieldName = "HomeHost.MemoryUtilization";
			colMemoryUtilization.Name = "colMemoryUtilization";
			colMemoryUtilization.RowIndex = 1;
			// 
			// gbVirtualMemory
			// 
			resources.ApplyResources(gbVirtualMemory, "gbVirtualMemory");
			gbVirtualMemory.Columns.Add(colMemoryVirtualTotal);
			gbVirtualMemory.Columns.Add(colMemoryVirtualReserved);
			gbVirtualMemory.Columns.Add(colMemoryVirtualFree);
			gbVirtualMemory.Columns.Add(colMemoryVirtualUtilization);
			gbVirtualMemory.VisibleIndex = 3;
			// 
			// colMemoryVirtualTotal
			// 
			resources.ApplyResources(colMemoryVirtualTotal, "colMemoryVirtualTotal");
			colMemoryVirtualTotal.DisplayFormat.FormatString = "{0} MB";
			colMemoryVirtualTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colMemoryVirtualTotal.FieldName = "HomeHost.MemoryVirtualTotal";
			colMemoryVirtualTotal.Name = "colMemoryVirtualTotal";
			// 
			// colMemoryVirtualReserved
			// 
			resources.ApplyResources(colMemoryVirtualReserved, "colMemoryVirtualReserved");
			colMemoryVirtualReserved.DisplayFormat.FormatString = "{0} MB";
			colMemoryVirtualReserved.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colMemoryVirtualReserved.FieldName = "HomeHost.MemoryVirtualReserved";
			colMemoryVirtualReserved.Name = "colMemoryVirtualReserved";
			// 
			// colMemoryVirtualFree
			// 
			resources.ApplyResources(colMemoryVirtualFree, "colMemoryVirtualFree");
			colMemoryVirtualFree.DisplayFormat.FormatString = "{0} MB";
			colMemoryVirtualFree.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colMemoryVirtualFree.FieldName = "HomeHost.MemoryVirtualFree";
			colMemoryVirtualFree.Name = "colMemoryVirtualFree";
			// 
			// colMemoryVirtualUtilization
			// 
			resources.ApplyResources(colMemoryVirtualUtilization, "colMemoryVirtualUtilization");
			colMemoryVirtualUtilization.ColumnEdit = repositoryItemProgressBar1;
			colMemoryVirtualUtilization.FieldName = "HomeHost.MemoryVirtualUtilization";
			colMemoryVirtualUtilization.Name = "colMemoryVirtualUtilization";
			colMemoryVirtualUtilization.RowIndex = 1;
			// 
			// bandMemorySwap
			// 
			resources.ApplyResources(bandMemorySwap, "bandMemorySwap");
			bandMemorySwap.Columns.Add(colMemorySwapTotal);
			bandMemorySwap.Columns.Add(colMemorySwapFree);
			bandMemorySwap.Columns.Add(colMemorySwapUtilization);
			bandMemorySwap.VisibleIndex = 4;
			// 
			// colMemorySwapTotal
			// 
			resources.ApplyResources(colMemorySwapTotal, "colMemorySwapTotal");
			colMemorySwapTotal.DisplayFormat.FormatString = "{0} MB";
			colMemorySwapTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colMemorySwapTotal.FieldName = "HomeHost.MemorySwapTotal";
			colMemorySwapTotal.Name = "colMemorySwapTotal";
			// 
			// colMemorySwapFree
			// 
			resources.ApplyResources(colMemorySwapFree, "colMemorySwapFree");
			colMemorySwapFree.DisplayFormat.FormatString = "{0} MB";
			colMemorySwapFree.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			colMemorySwapFree.FieldName = "HomeHost.MemorySwapFree";
			colMemorySwapFree.Name = "colMemorySwapFree";
			// 
			// colMemorySwapUtilization
			// 
			resources.ApplyResources(colMemorySwapUtilization, "colMemorySwapUtilization");
			colMemorySwapUtilization.ColumnEdit = repositoryItemProgressBar1;
			colMemorySwapUtilization.FieldName = "HomeHost.MemorySwapUtilization";
			colMemorySwapUtilization.Name = "colMemorySwapUtilization";
			colMemorySwapUtilization.RowIndex = 1;
			// 
			// colCurrentHost
			// 
			resources.ApplyResources(colCurrentHost, "colCurrentHost");
			colCurrentHost.FieldName = "CurrentHost.DisplayName";
			colCurrentHost.Name = "colCurrentHost";
			// 
			// colNetName
			// 
			resources.ApplyResources(colNetName, "colNetName");
			colNetName.FieldName = "NetName";
			colNetName.Name = "colNetName";
			// 
			// colLogicalPort
			// 
			resources.ApplyResources(colLogicalPort, "colLogicalPort");
			colLogicalPort.FieldName = "LogicalPort";
			colLogicalPort.Name = "colLogicalPort";
			// 
			// colDBPartitionNumber
			// 
			resources.ApplyResources(colDBPartitionNumber, "colDBPartitionNumber");
			colDBPartitionNumber.FieldName = "DBPartitionNumber";
			colDBPartitionNumber.Name = "colDBPartitionNumber";
			colDBPartitionNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
			// 
			// repositoryItemImageEdit1
			// 
			resources.ApplyResources(repositoryItemImageEdit1, "repositoryItemImageEdit1");
			repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageEdit1.Buttons"))))});
			repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
			// 
			// pureScaleSummaryControl1
			// 
			pureScaleSummaryControl1.Connection = null;
			resources.ApplyResources(pureScaleSummaryControl1, "pureScaleSummaryControl1");
			helpTopicProvider.SetHelpFile(pureScaleSummaryControl1, "");
			helpTopicProvider.SetHelpTopic(pureScaleSummaryControl1, "");
			pureScaleSummaryControl1.Name = "pureScaleSummaryControl1";
			// 
			// xtraTabControl1
			// 
			resources.ApplyResources(xtraTabControl1, "xtraTabControl1");
			helpTopicProvider.SetHelpFile(xtraTabControl1, "");
			helpTopicProvider.SetHelpTopic(xtraTabControl1, "");
			xtraTabControl1.Name = "xtraTabControl1";
			xtraTabControl1.SelectedTabPage = tabMembers;
			xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
				tabMembers,
				tabVersions});
			// 
			// tabMembers
			// 
			tabMembers.Controls.Add(gcNodes);
			helpTopicProvider.SetHelpFile(tabMembers, "");
			helpTopicProvider.SetHelpTopic(tabMembers, "");
			tabMembers.Name = "tabMembers";
			resources.ApplyResources(tabMembers, "tabMembers");
			// 
			// tabVersions
			// 
			tabVersions.Controls.Add(gridControlVersions);
			helpTopicProvider.SetHelpFile(tabVersions, "");
			helpTopicProvider.SetHelpTopic(tabVersions, "");
			tabVersions.Name = "tabVersions";
			resources.ApplyResources(tabVersions, "tabVersions");
			// 
			// gridControlVersions
			// 
			resources.ApplyResources(gridControlVersions, "gridControlVersions");
			helpTopicProvider.SetHelpFile(gridControlVersions, "");
			helpTopicProvider.SetHelpTopic(gridControlVersions, "");
			gridControlVersions.MainView = gridViewVersions;
			gridControlVersions.Name = "gridControlVersions";
			gridControlVersions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				gridViewVersions});
			// 
			// gridViewVersions
			// 
			gridViewVersions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				colVRecordType,
				colVId,
				colVState,
				colVLastUpdated,
				colVArchitectureLevelDisk,
				colVArchitectureLevelMemory,
				colVCodeLevelDisk,
				colVCodeLevelMemory,
				colVSectionLevelDisk,
				colVSectionLevelMemory});
			gridViewVersions.GridControl = gridControlVersions;
			gridViewVersions.Name = "gridViewVersions";
			gridViewVersions.OptionsBehavior.Editable = false;
			gridViewVersions.OptionsBehavior.ReadOnly = true;
			gridViewVersions.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gridViewVersions_CustomDrawCell);
			// 
			// colVRecordType
			// 
			resources.ApplyResources(colVRecordType, "colVRecordType");
			colVRecordType.FieldName = "RecordType";
			colVRecordType.Name = "colVRecordType";
			// 
			// colVId
			// 
			resources.ApplyResources(colVId, "colVId");
			colVId.FieldName = "Id";
			colVId.Name = "colVId";
			// 
			// colVState
			// 
			resources.ApplyResources(colVState, "colVState");
			colVState.FieldName = "State";
			colVState.Name = "colVState";
			// 
			// colVLastUpdated
			// 
			resources.ApplyResources(colVLastUpdated, "colVLastUpdated");
			colVLastUpdated.DisplayFormat.FormatString = "g";
			colVLastUpdated.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			colVLastUpdated.FieldName = "LastUpdated";
			colVLastUpdated.Name = "colVLastUpdated";
			// 
			// colVArchitectureLevelDisk
			// 
			colVArchitectureLevelDisk.AppearanceCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("colVArchitectureLevelDisk.AppearanceCell.BackColor2")));
			colVArchitectureLevelDisk.AppearanceCell.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("colVArchitectureLevelDisk.AppearanceCell.GradientMode")));
			resources.ApplyResources(colVArchitectureLevelDisk, "colVArchitectureLevelDisk");
			colVArchitectureLevelDisk.FieldName = "ArchitectureLevelDisk";
			colVArchitectureLevelDisk.Name = "colVArchitectureLevelDisk";
			// 
			// colVArchitectureLevelMemory
			// 
			colVArchitectureLevelMemory.AppearanceCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("colVArchitectureLevelMemory.AppearanceCell.BackColor2")));
			colVArchitectureLevelMemory.AppearanceCell.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("colVArchitectureLevelMemory.AppearanceCell.GradientMode")));
			resources.ApplyResources(colVArchitectureLevelMemory, "colVArchitectureLevelMemory");
			colVArchitectureLevelMemory.FieldName = "ArchitectureLevelMemory";
			colVArchitectureLevelMemory.Name = "colVArchitectureLevelMemory";
			// 
			// colVCodeLevelDisk
			// 
			colVCodeLevelDisk.AppearanceCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("colVCodeLevelDisk.AppearanceCell.BackColor2")));
			colVCodeLevelDisk.AppearanceCell.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("colVCodeLevelDisk.AppearanceCell.GradientMode")));
			resources.ApplyResources(colVCodeLevelDisk, "colVCodeLevelDisk");
			colVCodeLevelDisk.FieldName = "CodeLevelDisk";
			colVCodeLevelDisk.Name = "colVCodeLevelDisk";
			// 
			// colVCodeLevelMemory
			// 
			colVCodeLevelMemory.AppearanceCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("colVCodeLevelMemory.AppearanceCell.BackColor2")));
			colVCodeLevelMemory.AppearanceCell.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("colVCodeLevelMemory.AppearanceCell.GradientMode")));
			resources.ApplyResources(colVCodeLevelMemory, "colVCodeLevelMemory");
			colVCodeLevelMemory.FieldName = "CodeLevelMemory";
			colVCodeLevelMemory.Name = "colVCodeLevelMemory";
			// 
			// colVSectionLevelDisk
			// 
			colVSectionLevelDisk.AppearanceCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("colVSectionLevelDisk.AppearanceCell.BackColor2")));
			colVSectionLevelDisk.AppearanceCell.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("colVSectionLevelDisk.AppearanceCell.GradientMode")));
			resources.ApplyResources(colVSectionLevelDisk, "colVSectionLevelDisk");
			colVSectionLevelDisk.FieldName = "SectionLevelDisk";
			colVSectionLevelDisk.Name = "colVSectionLevelDisk";
			// 
			// colVSectionLevelMemory
			// 
			colVSectionLevelMemory.AppearanceCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("colVSectionLevelMemory.AppearanceCell.BackColor2")));
			colVSectionLevelMemory.AppearanceCell.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("colVSectionLevelMemory.AppearanceCell.GradientMode")));
			resources.ApplyResources(colVSectionLevelMemory, "colVSectionLevelMemory");
			colVSectionLevelMemory.FieldName = "SectionLevelMemory";
			colVSectionLevelMemory.Name = "colVSectionLevelMemory";
			// 
			// panelTop
			// 
			panelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			panelTop.Controls.Add(refreshControl);
			resources.ApplyResources(panelTop, "panelTop");
			helpTopicProvider.SetHelpFile(panelTop, "");
			helpTopicProvider.SetHelpTopic(panelTop, "");
			panelTop.Name = "panelTop";
			// 
			// refreshControl
			// 
			helpTopicProvider.SetHelpFile(refreshControl, "");
			helpTopicProvider.SetHelpTopic(refreshControl, "");
			resources.ApplyResources(refreshControl, "refreshControl");
			refreshControl.Name = "refreshControl";
			refreshControl.RefreshEnabled = true;
			refreshControl.RefreshIntervalMS = 1000L;
			refreshControl.RefreshIntervalS = 1L;
			refreshControl.Tick += new Quest.Toad.DB2.CommonControls.PeriodicRefreshControl.TickEventHandler(refreshControl_Tick);
			// 
			// panelCtrl
			// 
			panelCtrl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			panelCtrl.Controls.Add(pureScaleSummaryControl1);
			resources.ApplyResources(panelCtrl, "panelCtrl");
			helpTopicProvider.SetHelpFile(panelCtrl, "");
			helpTopicProvider.SetHelpTopic(panelCtrl, "");
			panelCtrl.Name = "panelCtrl";
			// 
			// panelMain
			// 
			panelMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			panelMain.Controls.Add(xtraTabControl1);
			resources.ApplyResources(panelMain, "panelMain");
			helpTopicProvider.SetHelpFile(panelMain, "");
			helpTopicProvider.SetHelpTopic(panelMain, "");
			panelMain.Name = "panelMain";
			// 
			// PureScaleControl
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(panelMain);
			Controls.Add(panelCtrl);
			Controls.Add(panelTop);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			Name = "PureScaleControl";
			((System.ComponentModel.ISupportInitialize)(gridViewNetworkResources)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gcNodes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(advBandedGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(repositoryItemCheckEditAlerts)).EndInit();
			((System.ComponentModel.ISupportInitialize)(repositoryItemProgressBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(repositoryItemImageEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xtraTabControl1)).EndInit();
			xtraTabControl1.ResumeLayout(false);
			tabMembers.ResumeLayout(false);
			tabVersions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(gridControlVersions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridViewVersions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(panelTop)).EndInit();
			panelTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(panelCtrl)).EndInit();
			panelCtrl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(panelMain)).EndInit();
			panelMain.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}//class
}//Namespace

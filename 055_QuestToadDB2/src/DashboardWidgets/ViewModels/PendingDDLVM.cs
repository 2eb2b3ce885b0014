/*
 * Loads the objects with pending DDL for the widget's connection into a bound collection. A
 * refresh starts a BackgroundWorker, which prepares a SQL-backed trl for the connection and reads
 * its table through RunLoadingDataMethod. The rows are then turned into PendingDDL items inside a
 * dispatcher callback, so the bound collection changes on the UI thread. Setting
 * CountOfPendingDDLs also moves SelectedPageIndex to page 1 when there are no rows and to page 2
 * otherwise. SetPreviewViewModel fills the same collection with fixed sample items and runs no
 * query.
 */
using Quest.FastData;
using Quest.Toad.DB2.Trl.Subsystem;
using Quest.Toad.Dashboard;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class PendingDDLVM : WidgetVM
    {
        private int countOfPendingDLL;
        private int selectedPageIndex;
        /// <summary>
        /// Kept across refreshes and rebuilt in InitSQLTrl when the connection changes.
        /// </summary>
        private Quest.Toad.Trl.SqlTrl m_pendingSqlTrl;
        private BackgroundWorker bwObjectsLoader;
        private ObservableCollection<PendingDDL> pendingDDLs;

        public PendingDDLVM()
        {
            this.PendingDDLs = new ObservableCollection<PendingDDL>();
        }

        public ObservableCollection<PendingDDL> PendingDDLs
        {
            get
            {
                return pendingDDLs;
            }

            set
            {
                // Only a different collection instance replaces PendingDDLsView, which is the
                // default view that CollectionViewSource keeps for that collection.
                if(this.pendingDDLs != value)
                {
                    this.pendingDDLs = value;

                    ICollectionView dataView = CollectionViewSource.GetDefaultView(this.PendingDDLs);
                    this.PendingDDLsView = dataView;
                }
            }
        }

        public ICollectionView PendingDDLsView { get; set; }

        public int SelectedPageIndex
        {
            get
            {
                return selectedPageIndex;
            }
            set
            {
                // Raises the change event only when the page actually changes.
                if(selectedPageIndex != value)
                {
                    selectedPageIndex = value;
                    NotifyPropertyChanged("SelectedPageIndex");
                }
            }
        }

        public int CountOfPendingDDLs
        {
            get
            {
                return this.countOfPendingDLL;
            }
            // Picks the page from the count: 0 gives page 1, and 3 gives page 2. The count
            // notification is raised even when the value is unchanged.
            set
            {
                this.countOfPendingDLL = value;
                if(this.countOfPendingDLL == 0)
                {
                    this.SelectedPageIndex = 1;
                }
                else
                {
                    this.SelectedPageIndex = 2;
                }
                NotifyPropertyChanged("CountOfPendingDDLs");
            }
        }

        public override void SetPreviewViewModel()
        {
            // A disposed widget gets no sample items.
            if(this.disposedValue)
            {
                return;
            }

            PendingDDL pendingDDLObject1 = new PendingDDL();
            pendingDDLObject1.Name = "RD1.HOLLY6000";
            pendingDDLObject1.Created = new Types.DB2ToadTimeStamp(DateTime.Now.Subtract(TimeSpan.FromDays(10.2)));
            pendingDDLObject1.CreatedPretty = PrettyDateConverter.ToPrettyDateString(pendingDDLObject1.Created.DTValue, string.Empty);
            pendingDDLObject1.ObjType = 'I';

            PendingDDL pendingDDLObject2 = new PendingDDL();
            pendingDDLObject2.Name = "RD1.KRYTEN2X4B";
            pendingDDLObject2.Created = new Types.DB2ToadTimeStamp(DateTime.Now.Subtract(TimeSpan.FromDays(0.2)));
            pendingDDLObject2.CreatedPretty = PrettyDateConverter.ToPrettyDateString(pendingDDLObject2.Created.DTValue, string.Empty);
            pendingDDLObject2.ObjType = 'S';

            PendingDDL pendingDDLObject3 = new PendingDDL();
            pendingDDLObject3.Name = "STARBUG1.LISTER5692";
            pendingDDLObject3.Created = new Types.DB2ToadTimeStamp(DateTime.Now.Subtract(TimeSpan.FromDays(4.0)));
            pendingDDLObject3.CreatedPretty = PrettyDateConverter.ToPrettyDateString(pendingDDLObject3.Created.DTValue, string.Empty);
            pendingDDLObject3.ObjType = 'T';

            this.PendingDDLs.Add(pendingDDLObject1);
            this.PendingDDLs.Add(pendingDDLObject2);
            this.PendingDDLs.Add(pendingDDLObject3);
            this.PendingDDLs.OrderByDescending(o => o.Created);

            // With three sample items the count is 3, so SelectedPageIndex becomes 2.
            this.CountOfPendingDDLs = this.PendingDDLs.Count;
        }

        protected override void RefreshDataWidgetSpecific()
        {
            // Each refresh creates a new worker, and DoWork runs off the UI thread.
            bwObjectsLoader = new BackgroundWorker();
            bwObjectsLoader.DoWork += LoadPendingDDLTable;
            bwObjectsLoader.RunWorkerAsync();
        }

        private void LoadPendingDDLTable(object sender, DoWorkEventArgs e)
        {
            // The trl must exist and match the current connection before the loading method reads
            // from it.
            InitSQLTrl();
            this.RunLoadingDataMethod<int>(() => SetViewModelFromTable(), m_pendingSqlTrl);
        }

        private void InitSQLTrl()
        {
            // A trl is built when none exists yet or when the connection has changed, at the
            // subsystem trl's location with "/PENDING" appended. Otherwise the existing trl is
            // reused and its cache is invalidated.
            if (m_pendingSqlTrl == null || m_pendingSqlTrl.Connection != this.Connection)
            {
                var subsystemTrl = this.Connection.TypeTrl;
                string pendingSqlTrlLocation = subsystemTrl.Location + "/" + "PENDING";

                m_pendingSqlTrl = new Quest.Toad.Trl.SqlTrl(pendingSqlTrlLocation, this.Connection);
                m_pendingSqlTrl.Sql = SubsystemTrl.GetSQLofPendingDLL();
            }
            else
            {
                m_pendingSqlTrl.InvalidateCache();
            }
        }

        private int SetViewModelFromTable()
        {
            // FastTable is read on the worker thread. If the table or the Dispatcher is null,
            // nothing is posted, so the list, the count and IsLoading are left unchanged.
            FastTable table = m_pendingSqlTrl.FastTable;
            if(table != null && this.Dispatcher != null)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Clears the list first so that items from an earlier refresh don't remain
                    // beside the new rows.
                    this.PendingDDLs.Clear();
                    foreach (IFastRow row in table.Rows)
                    {
                        PendingDDL newPendingDDL = new PendingDDL(row);
                        this.PendingDDLs.Add(newPendingDDL);
                    }

                    this.PendingDDLs.OrderByDescending(o => o.Created);
                    this.CountOfPendingDDLs = this.PendingDDLs.Count;

                    // IsLoading is reset only when the posted update runs on the UI thread.
                    this.IsLoading = false;
                }));
            }

            // Always returns 1, which only meets the int result type expected by
            // RunLoadingDataMethod.
            return 1;
        }
    }
}

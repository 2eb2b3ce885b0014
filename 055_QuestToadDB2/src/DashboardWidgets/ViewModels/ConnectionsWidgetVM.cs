/*
 * Drives the connections widget. When the trl delivers a DataSet3, the view model takes ownership
 * of it and counts its client rows as the connections in use. It reads the connection limit
 * through a separate SumConnectionsTrl query, groups the remaining rows by event type into
 * ConnectionInfo items, and rebuilds the two-point Used/Free chart on the dispatcher. Counts are
 * reset through CleanProperty before each recalculation, and RefreshDataWidgetSpecific invalidates
 * the trl cache so the next update reads fresh rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.OleDb;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.DashboardWPF;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Grid;
using DevExpress.Xpf.Charts;
using Quest.Toad.DB2.DashboardWidgets.ConnectionsWidget;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{ 
    public class ConnectionsWidgetVM : TrlWidgetVM
    {

        private int m_Connecting;
        private int m_Connected;
        private int m_WaitingForRequest;
        private int m_UOW;
        private int m_StatusUnknown;
        private int m_ConnectionUsage;
        private int m_maxConnections;

        /// <summary>
        /// Owned by this view model: replacing it through CurrDataSet disposes the previous set.
        /// </summary>
        private DataSet3 m_DataSet = null;

        /// <summary>
        /// Created lazily by the Points getter, so SetSeriesPoints can run before any data arrives.
        /// </summary>
        private SeriesPointCollection points = null;
        private ObservableCollection<ConnectionInfo> connectionItems;

        public ConnectionsWidgetVM()
        {
            CleanProperty();
        }

        #region Properties
        //Number of connections in Connecting state
        public int Connecting
        {
            get { return m_Connecting; }
            set
            {
                m_Connecting = value;
                NotifyPropertyChanged("Connecting");
            }
        }

        //Number of connections in Connected state
        public int Connected
        {
            get { return m_Connected; }
            set
            {
                m_Connected = value;
                NotifyPropertyChanged("Connected");
            }
        }

        //Number of connections in WaitingForRequest state
        public int WaitingForRequest
        {
            get { return m_WaitingForRequest; }
            set
            {
                m_WaitingForRequest = value;
                NotifyPropertyChanged("WaitingForRequest");
            }
        }

        //Number of connections in UOW state
        public int UOW
        {
            get { return m_UOW; }
            set
            {
                m_UOW = value;
                NotifyPropertyChanged("UOW");
            }
        }

        //Number of connections in StatusUnknown state
        public int StatusUnknown
        {
            get { return m_StatusUnknown; }
            set
            {
                m_StatusUnknown = value;
                NotifyPropertyChanged("StatusUnknown");
            }
        }

        public int ConnectionUsage
        {
            get { return m_ConnectionUsage; }
            set
            {
                m_ConnectionUsage = value;
                NotifyPropertyChanged("ConnectionUsage");
            }
        }
        //Max connections
        public int MaxConnections
        {
            get { return m_maxConnections; }
            set
            {
                m_maxConnections = value;
                NotifyPropertyChanged("MaxConnections");
            }
        }

        public SeriesPointCollection Points
        {
            get
            {
                if (points == null)
                {
                    points = new SeriesPointCollection();

                }
                return points;
            }
            set
            {
                points = value;
                NotifyPropertyChanged("Points");
            }
        }

        /// <summary>
        /// Zeroes every count through its property setter, so each reset also raises change
        /// notifications for bound views.
        /// </summary>
        private void CleanProperty()
        {
            Connected = 0;
            Connecting = 0;
            WaitingForRequest = 0;
            UOW = 0;
            StatusUnknown = 0;
            MaxConnections = 0;
            ConnectionUsage = 0;
        }

        #endregion


        protected override void OnAfterTrlUpdated(Object data)
        {
            // Any update that is not a DataSet3 is ignored, and the current values stay on screen.
            DataSet3 ds = data as DataSet3;    
            if (ds != null)
            {
                CurrDataSet = ds;
                SetDataSource();
            }
        }


        /// <summary>
        /// Return the data of trl
        /// </summary>
        /// <param name="trl"></param>
        /// <returns></returns>
        protected override object GetDataObject(ITrl trl)
        {
            ShowClientApplicationsTrl usageTrl = (ShowClientApplicationsTrl)trl;
            // While the trl is still processing, null is returned so that no partial result is
            // treated as data.
            if( usageTrl != null && usageTrl.Processing )
                return null;

            return usageTrl.Data;
        }

        protected override ITrl GetContextTrl()
        {
            ShowClientApplicationsTrl availTrl = (ShowClientApplicationsTrl)trl;
            // A trl that is in the middle of a refresh is not handed out; the base class's context
            // trl is used instead.
            if( availTrl != null && availTrl.Processing )
                return base.GetContextTrl();

            return availTrl;
        }

        public DataSet3 CurrDataSet
        {
            get { return m_DataSet; }
            set
            {
                if (m_DataSet != null)
                {
                    m_DataSet.Dispose();

                }
                m_DataSet = value;
            }
        }


        #region New binding      
        public ObservableCollection<ConnectionInfo> ConnectionItems
        {
            get { return connectionItems; }
            set
            {
                if (connectionItems != value)
                {
                    connectionItems = value;
                    NotifyPropertyChanged("ConnectionItems");
                }
            }
        }
        #endregion

        protected void SetDataSource()
        {
            string t = DateTime.Now.ToString("h:mm:ss");
          
            // With no client rows, the method returns before CleanProperty, so the previous counts
            // and chart stay as they were.
            if (CurrDataSet.Clients.Rows.Count < 1)
                return;

            System.Data.DataRow r = CurrDataSet.Clients.Rows[CurrDataSet.Clients.Rows.Count - 1];

            if (r == null)
                return;

            CleanProperty();

            int k = 0;
            // Every row counts as one connection, so Connected and k both end up equal to the row
            // count.
            foreach (System.Data.DataRow row in CurrDataSet.Clients.Rows)
            {
                Connected++;
                k++;
            }

            Dictionary<string, string> rvMaxConnections = GetMaxConnections();
            String connectbyte = null;
            Int32 connectvalue = -1;

            // max_connections wins when it parses to zero or more. Int32.TryParse sets 0 on
            // failure, so a non-numeric value gives 0 rather than falling back. Only a negative
            // value makes the code try max_coordagents: for example, -1 and 200 give 200. If
            // max_connections is absent, MaxConnections stays 0 from CleanProperty.
            if (rvMaxConnections.TryGetValue("max_connections", out connectbyte))
            {
                Int32.TryParse(connectbyte, out connectvalue);
                if (connectvalue > -1)
                {
                    MaxConnections = connectvalue;
                }
                else
                {
                    if (rvMaxConnections.TryGetValue("max_coordagents", out connectbyte))
                    {
                        Int32.TryParse(connectbyte, out connectvalue);
                        if (connectvalue > -1)
                        {
                            MaxConnections = connectvalue;
                        }
                    }
                }

            }

            // Rows whose Event Type is Connected are excluded and the rest are grouped per event
            // type. Each group's percentage is taken against MaxConnections, which must therefore
            // already be set. The query runs when the ObservableCollection below copies it.
            var selq = from c in CurrDataSet.Clients.Rows.Cast<System.Data.DataRow>() where c["Event Type"].ToString() != "Connected"  group c by c["Event Type"].ToString() into g select new ConnectionInfo(g.Key, g.Count(), MaxConnections);
            
            ConnectionItems = new System.Collections.ObjectModel.ObservableCollection<ConnectionInfo>(selq);

            ConnectionUsage = k;

            // OrderValue receives the same row count as ConnectionUsage.
            OrderValue = ConnectionUsage;
            // The chart collection is changed through the dispatcher; without a dispatcher the
            // points are not rebuilt here.
            if (Dispatcher != null)
                Dispatcher.BeginInvoke(new Action(() => { SetSeriesPoints(); }));
        }

        /// <summary>
        /// Rebuilds the chart as two points: Used is ConnectionUsage and Free is MaxConnections
        /// minus it. For example, 200 and 119 give Used 119 and Free 81. Each Tag holds the same
        /// value as text.
        /// </summary>
        public void SetSeriesPoints()
        {
            Points.Clear();
            Points.Add(new SeriesPoint("Used", ConnectionUsage) { Tag = ConnectionUsage.ToString() });
            Points.Add(new SeriesPoint("Free", MaxConnections - ConnectionUsage) { Tag = (MaxConnections - ConnectionUsage).ToString() });
           
        }

        private Dictionary<string, string> GetMaxConnections()
        {
            // A new SumConnectionsTrl is created on the trl's connection for every recalculation,
            // and its list is returned as name/value strings.
            SumConnectionsTrl ctx = new SumConnectionsTrl(this.Trl.Connection);
            Dictionary<string, string> ret = ctx.GetList();
            
            return ret;
        }
        
        /// <summary>
        /// Fixed sample values for the preview: 200 maximum and 119 in use chart as 119 used and 81
        /// free.
        /// </summary>
        public override void SetPreviewViewModel()
        {
            MaxConnections = 200;
            Connecting = 10;
            Connected = 100;
            WaitingForRequest = 5;
            UOW = 1;
            StatusUnknown = 3;
            ConnectionUsage = 119;

            SetSeriesPoints();
        }


        #region ExtraClasses

        /// <summary>
        /// One row of the per-event-type list. The percentage is truncated, so 3 of 200 connections
        /// is 1.5 and is stored as 1.
        /// </summary>
        public class ConnectionInfo
        {
            int count;
            int countPercent;
            string name = string.Empty;
            public ConnectionInfo(string Name, int Count, int MaxConnections)
            {
                name = Name;
                count = Count;
                countPercent = (int)(((double)Count / (double)MaxConnections) * 100d);
                
            }
           public string Name
            {
                get { return name; }
            }

           public int Count
            {
                get { return count; }
            }

           public int CountPercent
            {
                get { return countPercent; }
            }

        }


        #endregion

        /// <summary>
        /// Marks the trl cache stale so the next trl update fetches fresh client rows.
        /// </summary>
        protected override void RefreshDataWidgetSpecific()
        {
            // Set the cache dirty.
            ((ShowClientApplicationsTrl)trl).InvalidateCache();
        }
    }

}

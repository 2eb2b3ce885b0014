/*
 * Runs a user-supplied SQL query on the widget's connection and shows the first four columns of up
 * to fifty rows as a grid, bar chart, line chart or pie chart. RefreshDataWidgetSpecific validates
 * the query and starts a background task running LoadData. A continuation then posts ProcessData
 * to the dispatcher, which copies each cell as a string into the shared Data and ColumnNames
 * collections. DataBinding lazily builds one DataBindingClass per template, all holding those same
 * collection instances, and returns the one named by Settings.TemplateName. Each binding object
 * recomputes its chart points from the strings on every read, so the change notifications raised
 * after loading are what make views refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Xpf.Charts;
using Quest.FastData;
using Quest.Toad.DashboardWPF;
using Quest.Toad.Db;
using Quest.Toad.DB2.DashboardWidgets.SimpleSelectWidget;
using Quest.Toad.Notification;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class SimpleSelectWidgetVM : TrlWidgetVM, IResourceService
    {
        #region Internal VM
        /// <summary>
        /// One bindable view source per template. Every property below reads the shared Data and
        /// ColumnNames collections at the moment it is read, so nothing is cached between reads.
        /// </summary>
        public class DataBindingClass : INotifyPropertyChanged
        {
            private SimpleSelectWidgetVM parentViewModel;
            public SimpleSelectWidgetVM ParentViewModel
            {
                get
                {
                    return parentViewModel;
                }
                set
                {
                    parentViewModel = value;
                    NotifyPropertyChanged("ParentViewModel");
                }
            }

            /// <summary>
            /// Returns the name of the column at this series' index, or an empty string when the
            /// query returned fewer columns. A chart bound to an absent series therefore gets a
            /// blank title instead of an index exception.
            /// </summary>
            public string Series0_Name
            {
                get
                {
                    if (ColumnNames.Count > 0)
                    {
                        return ColumnNames[0];
                    }
                    return string.Empty;
                }
            }
            public string Series1_Name
            {
                get
                {
                    if (ColumnNames.Count > 1)
                    {
                        return ColumnNames[1];
                    }
                    return string.Empty;
                }
            }
            public string Series2_Name
            {
                get
                {
                    if (ColumnNames.Count > 2)
                    {
                        return ColumnNames[2];
                    }
                    return string.Empty;
                }
            }
            public string Series3_Name
            {
                get
                {
                    if (ColumnNames.Count > 3)
                    {
                        return ColumnNames[3];
                    }
                    return string.Empty;
                }
            }

            /// <summary>
            /// Builds a new single-point collection from the first data row only. The category is
            /// the column name and the value is Column0 parsed in the current culture. The return
            /// value of TryParse is ignored, so text that does not parse plots as 0. Example with
            /// the preview row ("1","ABC","12.5",…): BarSeries0 is ("ID",1) and BarSeries1 is
            /// ("CODE",0).
            /// </summary>
            public SeriesPointCollection BarSeries0
            {
                get
                {
                    SeriesPointCollection values = new SeriesPointCollection();
                    if (Data.Count > 0 && ColumnNames.Count > 0)
                    {
                        double column;
                        double.TryParse(Data[0].Column0, out column);
                        values.Add(new SeriesPoint(ColumnNames[0], column));
                    }
                    return values;
                }
            }
            public SeriesPointCollection BarSeries1
            {
                get
                {
                    SeriesPointCollection values = new SeriesPointCollection();
                    if (Data.Count > 0 && ColumnNames.Count > 1)
                    {
                        double column;
                        double.TryParse(Data[0].Column1, out column);
                        values.Add(new SeriesPoint(ColumnNames[1], column));
                    }
                    return values;
                }
            }

            public SeriesPointCollection BarSeries2
            {
                get
                {
                    SeriesPointCollection values = new SeriesPointCollection();
                    if (Data.Count > 0 && ColumnNames.Count > 2)
                    {
                        double column;
                        double.TryParse(Data[0].Column2, out column);
                        values.Add(new SeriesPoint(ColumnNames[2], column));
                    }
                    return values;
                }
            }

            public SeriesPointCollection BarSeries3
            {
                get
                {
                    SeriesPointCollection values = new SeriesPointCollection();
                    if (Data.Count > 0 && ColumnNames.Count > 3)
                    {
                        double column;
                        double.TryParse(Data[0].Column3, out column);
                        values.Add(new SeriesPoint(ColumnNames[3], column));
                    }
                    return values;
                }
            }

            /// <summary>
            /// Takes X from Column0, tried first as a number and only then as a date, and Y from
            /// Column1. Rows where either value fails to parse are skipped. With the preview data
            /// every Column1 is text like "ABC", so this series comes out empty.
            /// </summary>
            public SeriesPointCollection LineSeries1
            {
                get
                {
                    SeriesPointCollection values = new SeriesPointCollection();
                    foreach (var item in Data)
                    {
                        double column0;
                        DateTime column0_dt;
                        double column1;

                        if (Double.TryParse(item.Column0, out column0))
                        {
                            if (Double.TryParse(item.Column1, out column1))
                            {
                                values.Add(new SeriesPoint(column0, column1));
                            }
                        }
                        else if (DateTime.TryParse(item.Column0, out column0_dt))
                        {
                            if(Double.TryParse(item.Column1, out column1))
                            {
                                values.Add(new SeriesPoint(column0_dt, column1));
                            }
                        }                        
                    }
                    return values;
                }
            }

            /// <summary>
            /// Same rule as LineSeries1, but Y comes from Column2. Preview rows give the points
            /// (1,12.5), (2,-75), (3,-1.25), (4,2501) and (5,15).
            /// </summary>
            public SeriesPointCollection LineSeries2
            {
                get
                {
                    SeriesPointCollection values = new SeriesPointCollection();
                    foreach (var item in Data)
                    {
                        double column0;
                        DateTime column0_dt;
                        double column2;
                        if (Double.TryParse(item.Column0, out column0))
                        {
                            if (Double.TryParse(item.Column2, out column2))
                            {
                                values.Add(new SeriesPoint(column0, column2));
                            }
                        }
                        else if (DateTime.TryParse(item.Column0, out column0_dt))
                        {
                            if (Double.TryParse(item.Column2, out column2))
                            {
                                values.Add(new SeriesPoint(column0_dt, column2));
                            }
                        }
                    }
                    return values;
                }
            }

            /// <summary>
            /// Same rule again, with Y from Column3. Rows that have fewer than four columns hold an
            /// empty string there, fail the parse and are skipped.
            /// </summary>
            public SeriesPointCollection LineSeries3
            {
                get
                {
                    SeriesPointCollection values = new SeriesPointCollection();
                    foreach (var item in Data)
                    {
                        double column0;
                        DateTime column0_dt;
                        double column3;

                        if (Double.TryParse(item.Column0, out column0))
                        {
                            if (Double.TryParse(item.Column3, out column3))
                            {
                                values.Add(new SeriesPoint(column0, column3));
                            }
                        }
                        else if (DateTime.TryParse(item.Column0, out column0_dt))
                        {
                            if (Double.TryParse(item.Column3, out column3))
                            {
                                values.Add(new SeriesPoint(column0_dt, column3));
                            }
                        }
                    }
                    return values;
                }
            }
            /// <summary>
            /// Produces one slice per row whose Column0 label is non-empty and whose Column1 parses
            /// as a number. Rows failing either test are dropped, so the preview data (Column1
            /// "ABC", "BCD", …) yields no slices.
            /// </summary>
            public ObservableCollection<SimpleSelectPieChartData> PieChartSeries
            {
                get
                {
                    ObservableCollection<SimpleSelectPieChartData> values = new ObservableCollection<SimpleSelectPieChartData>();
                    foreach (var item in Data)
                    {
                        double column1;
                        if (!string.IsNullOrEmpty(item.Column0) && Double.TryParse(item.Column1, out column1))
                        {
                            values.Add(new SimpleSelectPieChartData(item.Column0, column1));
                        }
                    }
                    return values;
                }
            }

            /// <summary>
            /// Set once by the parent's DataBinding getter to the template this instance serves.
            /// </summary>
            public string TemplateName { get; set; }
            /// <summary>
            /// These two point at the parent's collections as they were when this object was
            /// created. Later in-place edits are visible here, but assigning a new collection to
            /// the parent's property is not.
            /// </summary>
            public ObservableCollection<SimpleSelectWidgetData> Data { get; set; }
            public ObservableCollection<string> ColumnNames { get; set; }

            private bool m_autoGeneratedColumns = false;
            /// <summary>
            /// The setter raises PropertyChanged even when the value does not change. The
            /// false-then-true toggles elsewhere rely on this to produce notifications.
            /// </summary>
            public bool AutoGeneratedColumns
            {
                get
                {
                    return m_autoGeneratedColumns;
                }
                set
                {
                    m_autoGeneratedColumns = value;
                    NotifyPropertyChanged("AutoGeneratedColumns");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            protected void NotifyPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            public DataBindingClass()
            {

            }
            public DataBindingClass(SimpleSelectWidgetVM vm) : this()
            {
                ParentViewModel = vm;
            }

            /// <summary>
            /// Raises a change for every computed series so bound charts call the getters again and
            /// rebuild their points. Series name properties are not included.
            /// </summary>
            public void NotifyDataChanged()
            {
                NotifyPropertyChanged("BarSeries0");
                NotifyPropertyChanged("BarSeries1");
                NotifyPropertyChanged("BarSeries2");
                NotifyPropertyChanged("BarSeries3");
                NotifyPropertyChanged("LineSeries1");
                NotifyPropertyChanged("LineSeries2");
                NotifyPropertyChanged("LineSeries3");
                NotifyPropertyChanged("PieChartSeries");
                NotifyPropertyChanged("WidgetTitle");
            }
        }
        /// <summary>
        /// Created together on the first read of DataBinding and kept for the life of the view
        /// model. Only the instance returned for the current template receives the notifications
        /// sent after a load.
        /// </summary>
        private DataBindingClass m_dataBindingGrid = null;
        private DataBindingClass m_dataBindingBarGraph = null;
        private DataBindingClass m_dataBindingLineGraph = null;
        private DataBindingClass m_dataBindingPieChart = null;

        public DataBindingClass DataBinding
        {
            get
            {
                if (m_dataBindingGrid == null)
                {
                    m_dataBindingGrid = new DataBindingClass(this);
                    m_dataBindingGrid.TemplateName = "GridTemplate";
                    m_dataBindingGrid.Data = Data;
                    m_dataBindingGrid.ColumnNames = ColumnNames;
                    m_dataBindingGrid.AutoGeneratedColumns = AutoGeneratedColumns;
                }
                if (m_dataBindingBarGraph == null)
                {
                    m_dataBindingBarGraph = new DataBindingClass(this);
                    m_dataBindingBarGraph.TemplateName = "BarGraphTemplate";
                    m_dataBindingBarGraph.Data = Data;
                    m_dataBindingBarGraph.ColumnNames = ColumnNames;
                    m_dataBindingBarGraph.AutoGeneratedColumns = AutoGeneratedColumns;
                }
                if (m_dataBindingLineGraph == null)
                {
                    m_dataBindingLineGraph = new DataBindingClass(this);
                    m_dataBindingLineGraph.TemplateName = "LineGraphTemplate";
                    m_dataBindingLineGraph.Data = Data;
                    m_dataBindingLineGraph.ColumnNames = ColumnNames;
                    m_dataBindingLineGraph.AutoGeneratedColumns = AutoGeneratedColumns;
                }
                if (m_dataBindingPieChart == null)
                {
                    m_dataBindingPieChart = new DataBindingClass(this);
                    m_dataBindingPieChart.TemplateName = "PieChartTemplate";
                    m_dataBindingPieChart.Data = Data;
                    m_dataBindingPieChart.ColumnNames = ColumnNames;
                    m_dataBindingPieChart.AutoGeneratedColumns = AutoGeneratedColumns;
                }
                if (Settings.TemplateName == "LineGraphTemplate")
                {
                    return m_dataBindingLineGraph;
                }
                else if (Settings.TemplateName == "BarGraphTemplate")
                {
                    return m_dataBindingBarGraph;
                }
                else if (Settings.TemplateName == "PieChartTemplate")
                {
                    return m_dataBindingPieChart;
                }
                return m_dataBindingGrid;
            }
        }

        DevExpress.Xpf.Charts.CustomPalette linesPalette;
        /// <summary>
        /// Built on first read from five colour keys in Resources, then cached. Resources must be
        /// assigned before that read, and each key must hold a Color, or the unboxing cast fails.
        /// Later changes to Resources do not affect the cached palette.
        /// </summary>
        public DevExpress.Xpf.Charts.CustomPalette LinesPalette
        {
            get
            {
                if (linesPalette == null)
                {
                    linesPalette = new DevExpress.Xpf.Charts.CustomPalette();

                    linesPalette.Colors.Add((System.Windows.Media.Color)Resources["cGreen"]);
                    linesPalette.Colors.Add((System.Windows.Media.Color)Resources["cLightGreen"]);
                    linesPalette.Colors.Add((System.Windows.Media.Color)Resources["cTeal"]);
                    linesPalette.Colors.Add((System.Windows.Media.Color)Resources["cRed"]);
                    linesPalette.Colors.Add((System.Windows.Media.Color)Resources["cOrange"]);
                }
                return linesPalette;
            }
        }

        DevExpress.Xpf.Charts.CustomPalette barsPalette;
        /// <summary>
        /// Uses the same five colours as LinesPalette but is a separate palette instance.
        /// </summary>
        public DevExpress.Xpf.Charts.CustomPalette BarsPalette
        {
            get
            {
                if (barsPalette == null)
                {
                    barsPalette = new DevExpress.Xpf.Charts.CustomPalette();

                    barsPalette.Colors.Add((System.Windows.Media.Color)Resources["cGreen"]);
                    barsPalette.Colors.Add((System.Windows.Media.Color)Resources["cLightGreen"]);
                    barsPalette.Colors.Add((System.Windows.Media.Color)Resources["cTeal"]);
                    barsPalette.Colors.Add((System.Windows.Media.Color)Resources["cRed"]);
                    barsPalette.Colors.Add((System.Windows.Media.Color)Resources["cOrange"]);
                }
                return barsPalette;
            }
        }
        #endregion

        /// <summary>
        /// Copied into each binding object when it is created. Changing it afterwards does not
        /// update the bindings, which keep their own flag.
        /// </summary>
        private bool m_autoGeneratedColumns = false;

        public bool AutoGeneratedColumns
        {
            get
            {
                return m_autoGeneratedColumns;
            }
            set
            {
                m_autoGeneratedColumns = value;
                NotifyPropertyChanged("AutoGeneratedColumns");
            }
        }

        private ObservableCollection<string> m_columnName;
        /// <summary>
        /// Created empty on first access. The setter raises no notification and does not update
        /// binding objects that already exist.
        /// </summary>
        public ObservableCollection<string> ColumnNames
        {
            get
            {
                if (m_columnName == null)
                {
                    m_columnName = new ObservableCollection<string>();
                }
                return m_columnName;
            }
            set
            {
                m_columnName = value;
            }
        }
        ObservableCollection<SimpleSelectWidgetData> m_data;
        /// <summary>
        /// Created empty on first access. ProcessData clears and refills this same instance so the
        /// binding objects that share it stay in step.
        /// </summary>
        public ObservableCollection<SimpleSelectWidgetData> Data
        {
            get
            {
                if (m_data == null)
                {
                    m_data = new ObservableCollection<SimpleSelectWidgetData>();
                }
                return m_data;
            }
            set
            {
                m_data = value;
            }
        }

        SimpleSelectWidgetSettings m_settings;
        /// <summary>
        /// SqlQuery is read by RefreshDataWidgetSpecific and LoadData, and TemplateName is read by
        /// DataBinding.
        /// </summary>
        public SimpleSelectWidgetSettings Settings
        {
            get
            {
                return m_settings;
            }
            set
            {
                m_settings = value;
                NotifyPropertyChanged("Settings");
            }
        }

        bool m_SQLisValid;
        /// <summary>
        /// Set true only when a non-blank query is configured. LoadData sets it false when the
        /// query throws.
        /// </summary>
        public bool SQLisValid
        {
            get
            {
                return m_SQLisValid;
            }
            set
            {
                m_SQLisValid = value;
                NotifyPropertyChanged("SQLisValid");
            }
        }

        string m_SQLisInvalid = NO_SQL_IS_SET;
        /// <summary>
        /// Holds the message for the invalid state. Each refresh resets it to NO_SQL_IS_SET, and a
        /// failing query replaces it with SQL_HAS_ERRORS.
        /// </summary>
        public string SQLisInvalid
        {
            get
            {
                return m_SQLisInvalid;
            }
            set
            {
                m_SQLisInvalid = value;
                NotifyPropertyChanged("SQLisInvalid");
            }
        }
        
        /// <summary>
        /// Source of the named colours used by both palettes.
        /// </summary>
        public ResourceDictionary Resources { set; get; }

        public SimpleSelectWidgetVM()
        {
        }

        public override void SetPreviewViewModel()
        {
            SQLisValid = true;
            ColumnNames.Add("ID");
            ColumnNames.Add("CODE");
            ColumnNames.Add("VALUE");
            ColumnNames.Add("DESCRIPTION");

            this.Settings = new SimpleSelectWidgetSettings();
            this.Settings.TemplateName = "GridTemplate";

            DataBinding.Data.Add(new SimpleSelectWidgetData("1", "ABC", "12.5", "Test 1", ColumnNames));
            DataBinding.Data.Add(new SimpleSelectWidgetData("2", "BCD", "-75", "Test 2", ColumnNames));
            DataBinding.Data.Add(new SimpleSelectWidgetData("3", "TFV", "-1.25", "Test 3", ColumnNames));
            DataBinding.Data.Add(new SimpleSelectWidgetData("4", "AGV", "2501", "Test 4", ColumnNames));
            DataBinding.Data.Add(new SimpleSelectWidgetData("5", "HML", "15", "Test 5", ColumnNames));

            NotifyPropertyChanged("Data");
            NotifyPropertyChanged("ColumnNames");
            NotifyPropertyChanged("TemplateName");

            DataBinding.AutoGeneratedColumns = false;
            DataBinding.AutoGeneratedColumns = true;
        }

        /// <summary>
        /// Guards the check-and-start below so two concurrent refreshes cannot both see no running
        /// task and start two loads.
        /// </summary>
        private readonly object taskLock = new object();

        /// <summary>
        /// Without a non-blank query it clears IsLoading and stops. With no connection it stops
        /// without touching IsLoading. If a load is still in progress the call does nothing, so
        /// that refresh request is dropped rather than queued.
        /// </summary>
        protected override void RefreshDataWidgetSpecific()
        {
            SQLisValid = this.Settings != null && !string.IsNullOrWhiteSpace(this.Settings.SqlQuery);
            SQLisInvalid = NO_SQL_IS_SET;
            if (!SQLisValid)
            {
                IsLoading = false;
                return;
            }
            if (Connection == null)
            {
                return;
            }
            lock (taskLock)
            {
                // task holds the continuation, so it counts as finished once the dispatcher call
                // has been queued, not when ProcessData has run. A finished task is disposed
                // before a new one replaces it.
                if (task == null || task.IsCanceled == true || task.IsCompleted == true || task.IsFaulted == true)
                {
                    if (task != null)
                    {
                        task.Dispose();
                        task = null;
                    }
                    IsLoading = true;
                    // The query runs on a thread-pool task. A null table, which is LoadData's
                    // failure result, dispatches nothing, because LoadData has already cleared
                    // IsLoading. ProcessData and the final IsLoading change are posted to the
                    // dispatcher because they change the collections the views are bound to.
                    task = Task<FastTable>.Factory.StartNew(() => RunLoadingDataMethod(() => LoadData(), this)).ContinueWith((t) =>
                    {
                        if (t.Result != null && Dispatcher != null)
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ProcessData(t.Result);
                                IsLoading = false;
                            }));
                        }
                    });
                }
            }
        }

        #region private loading code
        Task task;

        /// <summary>
        /// The two messages that SQLisInvalid can hold.
        /// </summary>
        const string SQL_HAS_ERRORS = "SQL script contains errors";
        const string NO_SQL_IS_SET = "No SQL Query is set";

        /// <summary>
        /// Takes an extended connection, runs the configured query through the connection's adapter
        /// and fills a new table. The finally block releases the connection on both the success and
        /// exception paths. On an exception it reports through NotificationManager, records the
        /// error state, clears IsLoading and returns null. The cast requires Connection to be a
        /// Quest.Toad.Db.Connection.
        /// </summary>
        FastTable LoadData()
        {
            FastTable table = new FastTable();
            var conn = Connection.Db(ConnectionType.Extended);
            try
            {
                ToadDataAdapter adapter = ((Quest.Toad.Db.Connection)Connection).AdapterSpecialExecute(conn, Settings.SqlQuery, null);
                adapter.Fill(table);
                return table;
            }
            catch (Exception ex)
            {
                SQLisInvalid = SQL_HAS_ERRORS;
                NotificationManager.Exception(this, ex);
                SQLisValid = false;
                IsLoading = false;
                return null;
            }
            finally
            {
                Connection.Release(conn);
            }
        }

        /// <summary>
        /// Example: a result with 6 columns and 120 rows keeps 4 names and 50 rows, and columns 4
        /// and 5 are never read. A 2-column result leaves Column2 and Column3 as empty strings.
        /// BarSeries2 is then empty because ColumnNames has only 2 entries, and LineSeries2 and
        /// LineSeries3 skip every row.
        /// </summary>
        void ProcessData(FastTable ft)
        {
            int i = 0;

            ColumnNames.Clear();
            foreach (FastColumn col in ft.Columns)
            {
                ColumnNames.Add(col.ColumnName);
                i++;
                if (i == 4)
                {
                    // 4 column limit (for display reasons).
                    break;
                }
            }

            i = 0;
            Data.Clear();

            // Each cell is turned into text with ToString. All parsing back into numbers or dates
            // happens later in the binding getters.
            foreach (FastRow row in ft)
            {
                string column0 = string.Empty;
                string column1 = string.Empty;
                string column2 = string.Empty;
                string column3 = string.Empty;

                if (ft.Columns.Count >= 1)
                {
                    column0 = row[0].ToString();
                }
                if (ft.Columns.Count >= 2)
                {
                    column1 = row[1].ToString();
                }
                if (ft.Columns.Count >= 3)
                {
                    column2 = row[2].ToString();
                }
                if (ft.Columns.Count >= 4)
                {
                    column3 = row[3].ToString();
                }

                Data.Add(new SimpleSelectWidgetData(column0, column1, column2, column3, ColumnNames));
                i++;
                if (i == 50)
                {
                    // 50 row limit (for display reasons).
                    break;
                }
            }
            // The DataBinding notification makes views fetch the current template's binding
            // object. The flag toggle and NotifyDataChanged then force that object's grid columns
            // and chart series to be read again.
            NotifyPropertyChanged("Data");
            NotifyPropertyChanged("ColumnNames");
            NotifyPropertyChanged("DataBinding");

            DataBinding.AutoGeneratedColumns = false;
            DataBinding.AutoGeneratedColumns = true;
            DataBinding.NotifyDataChanged();
        }

        /// <summary>
        /// Left empty, so an update to the widget's trl does not trigger a reload here.
        /// </summary>
        protected override void OnAfterTrlUpdated(object data)
        {

        }
        #endregion

        #region Internal Classes
        /// <summary>
        /// One result row held as four strings. Columns the query did not return hold empty
        /// strings. ColumnNames refers to the view model's shared name collection, not a copy.
        /// </summary>
        public class SimpleSelectWidgetData
        {
            public SimpleSelectWidgetData()
            {

            }

            public SimpleSelectWidgetData(string pCol0, string pCol1, string pCol2, string pCol3, ObservableCollection<string> columnNames)
            {
                Column0 = pCol0;
                Column1 = pCol1;
                Column2 = pCol2;
                Column3 = pCol3;
                ColumnNames = columnNames;
            }

            public string Column0 { set; get; }
            public string Column1 { set; get; }
            public string Column2 { set; get; }
            public string Column3 { set; get; }
            public ObservableCollection<string> ColumnNames { set; get; }
        }

        /// <summary>
        /// One pie slice: the row's Column0 label and its parsed Column1 value.
        /// </summary>
        public class SimpleSelectPieChartData
        {
            public string Name { get; set; }
            public double Value { get; set; }

            public SimpleSelectPieChartData(string pName, double pValue)
            {
                Name = pName;
                Value = pValue;
            }
        }
        #endregion
    }
}

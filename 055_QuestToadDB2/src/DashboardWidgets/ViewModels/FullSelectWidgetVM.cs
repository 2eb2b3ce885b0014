/*
 * Runs the SQL query from the widget settings and exposes the result as a DataTable.
 * RefreshDataWidgetSpecific checks that a query is set, then starts at most one background load at
 * a time under taskLock. LoadData executes the query on a borrowed connection into a FastTable.
 * The continuation then hands a non-null result to ProcessData on the dispatcher, which converts
 * it and raises the binding notifications. Query failures are reported through NotificationManager
 * and flagged through SQLisValid and SQLisInvalid.
 */
using System;
using System.Data;
using Quest.Toad.DashboardWPF;
using Quest.Toad.DB2.DashboardWidgets.FullSelectWidget;
using Quest.Toad.Comparison;
using Quest.Toad.Grid;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Notification;
using System.Threading.Tasks;
using System.Windows;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class FullSelectWidgetVM : TrlWidgetVM, IResourceService
    {
        private FullSelectWidgetSettings m_settings = null;
        private DataTable m_data = null;
        private bool m_SQLisValid = false;
        /// <summary>
        /// Holds the current background load; it is guarded by taskLock so two refreshes cannot
        /// start overlapping loads.
        /// </summary>
        private Task task;
        private readonly object taskLock = new object();
        private const string SQL_HAS_ERRORS = "SQL script contains errors";
        private const string NO_SQL_IS_SET = "No SQL Query is set";
        /// <summary>
        /// Message paired with SQLisValid. It starts as the no-query text and becomes the error
        /// text only when execution fails.
        /// </summary>
        private string m_SQLisInvalid = NO_SQL_IS_SET;
        #region Fields

        #endregion

        #region Properties

        #region Data + Settings

        public DataTable Data
        {
            get
            {
                // Created lazily, so readers get an empty table before the first load instead of
                // null.
                if (m_data == null)
                    m_data = new DataTable();

                return m_data;
            }
            set
            {
                m_data = value;
            }
        }

        public FullSelectWidgetSettings Settings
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
        #endregion

        #region Resources

        public ResourceDictionary Resources 
        { 
            get;
            set;
        }

        #endregion

        #endregion

        #region Methods

        public FullSelectWidgetVM()
        {
        }
        /// <summary>
        /// Fills fixed sample rows so the widget can be previewed without a connection or a query.
        /// </summary>
        public override void  SetPreviewViewModel()
        {
            SQLisValid = true;
            this.Settings = new FullSelectWidgetSettings();
            this.Settings.TemplateName = "Select";

            DataTable data = new DataTable();
            data.Columns.Add(new DataColumn("CODE"));
            data.Columns.Add(new DataColumn("VALUE"));
            data.Columns.Add(new DataColumn("DESCRIPTION"));
            data.Columns.Add(new DataColumn("TEXT"));
            data.Columns.Add(new DataColumn("ID"));

            DataRow row = data.NewRow();
            row[0] = "1";
            row[1] = "ABC";
            row[2] = "12.5";
            row[3] = "Test 1";
            row[4] = "1001";
            data.Rows.Add(row);

            row = data.NewRow();
            row[0] = "2";
            row[1] = "BCD";
            row[2] = "-75";
            row[3] = "Test 2";
            row[4] = "2001";
            data.Rows.Add(row);

            row = data.NewRow();
            row[0] = "3";
            row[1] = "TFV";
            row[2] = "-1.25";
            row[3] = "Test 3";
            row[4] = "3001";
            data.Rows.Add(row);

            row = data.NewRow();
            row[0] = "4";
            row[1] = "AGV";
            row[2] = "2501";
            row[3] = "Test 4";
            row[4] = "4001";
            data.Rows.Add(row);

            row = data.NewRow();
            row[0] = "5";
            row[1] = "HML";
            row[2] = "15";
            row[3] = "Test 5";
            row[4] = "5001";
            data.Rows.Add(row);

            this.Data = data;

            NotifyPropertyChanged("Data");
            NotifyPropertyChanged("ColumnNames");
            NotifyPropertyChanged("TemplateName");

        }
        protected override void RefreshDataWidgetSpecific()
        {
            SQLisValid = (this.Settings != null) && !string.IsNullOrWhiteSpace(this.Settings.SqlQuery);
            // The message is reset to the no-query text on every refresh, so an earlier error
            // message is replaced until the next failure.
            SQLisInvalid = NO_SQL_IS_SET;

            if (!SQLisValid)
            {
                IsLoading = false;
                return;
            }

            // Without a connection the method returns with IsLoading left unchanged.
            if (this.Connection == null)
                return;

            lock (taskLock)
            {
                // If a load is still running, this refresh is dropped; only a finished, faulted or
                // cancelled task is disposed and replaced.
                if (task == null || task.IsCanceled || task.IsCompleted || task.IsFaulted)
                {
                    if (task != null)
                    {
                        task.Dispose();
                        task = null;
                    }
                    IsLoading = true;
                    task = Task<FastTable>.Factory.StartNew(() =>
                    {
                        return RunLoadingDataMethod<FastTable>(LoadData, this);
                    })
                .ContinueWith((t) =>
                    {
                        // A null result means LoadData failed and already cleared IsLoading, so
                        // nothing is sent to the dispatcher.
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

        protected override void OnAfterTrlUpdated(Object data)
        {
        }

        private FastTable LoadData()
        {
            var rv = new FastTable();
            // The borrowed connection is released in the finally block on both the success path
            // and the error path.
            System.Data.IDbConnection conn = this.Connection.Db(ConnectionType.DEFAULT);

            try
            {
                var dta = Connection.AdapterSpecialExecute( conn, Settings.SqlQuery, null );
                dta.Fill(rv);
                return rv;
            }
            catch (Exception e)
            {
                // These setters run on the load task's background thread, not on the dispatcher.
                SQLisInvalid = SQL_HAS_ERRORS;
                NotificationManager.Exception(this, e);
                SQLisValid = false;
                IsLoading = false;
                return null;
            }
            finally
            {
                this.Connection.Release(conn);
            }
  
        }

        /// <summary>
        /// Replaces Data with the converted table and raises notifications for Data, ColumnNames
        /// and DataBinding, so bound views reread the table and its columns.
        /// </summary>
        private void ProcessData(FastTable ft)
        {
            Data = ft.GetDataTable((IFastConversion)null);

            NotifyPropertyChanged("Data");

            NotifyPropertyChanged("ColumnNames");
            NotifyPropertyChanged("DataBinding");
        }

        #endregion
    }
}

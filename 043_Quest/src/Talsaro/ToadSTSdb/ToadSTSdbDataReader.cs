/*
 * Supplies the rows of a data set fact as DBRow objects, and also acts as the IBackgroundTask that
 * reports load progress. Columns come from the fact's OriginalFactColumns or from a sampling query
 * run through ToadSTSdbDataHandler. DataRows first yields the rows preloaded in the fact's
 * FastTable. It then yields rows the fact's paused adapter pushes through its PrePostProcess
 * event. A lock-based hand-off with a batch-size limit passes those rows from the adapter to the
 * enumerator. Once enumeration ends, the preload is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.LocalStorage;
using Quest.Toad.Processing;
using Quest.Toad.Util;



namespace Quest.Talsaro.ToadSTSdb
{
    public class ToadSTSdbDataReader : DataReader, IBackgroundTask
    {
        /// <summary>
        /// Filled from OriginalFactColumns when built from a fact, otherwise on the first
        /// GetDataColumns call.
        /// </summary>
        public MirandaList<FactColumn> cachedColumns;
        /// <summary>
        /// Counts the rows yielded by DataRows. Description reports it.
        /// </summary>
        private int _rowsRead;
        protected string EvaluatedSQL = "";

        public ToadSTSdbDataReader(DataSource ds)
            : base(ds)
        {
        }

        public ToadSTSdbDataReader(DataSetFact dfact)
            : base(dfact)
        {
            cachedColumns = dfact.OriginalFactColumns;
        }

        public override bool isConnected
        {
            get { return mDataSource.Connection.Open; }
        }

        public override void OpenConnection()
        {
            // no-op
        }

        public override void CloseConnection()
        {
            // no-op
        }

        public override MirandaList<FactColumn> GetDataColumns()
        {
            return GetDataColumns(EvaluatedSQL);
        }

        /// <summary>
        /// Queries with EvaluatedSQL, which stays "" until SetQuerySQL or Prepare has run. The
        /// result is cached, so later calls return the same list even if the SQL changes.
        /// </summary>
        public MirandaList<FactColumn> GetDataColumns(string sql)
        {
            if (cachedColumns == null)
            {
                ToadSTSdbDataHandler dh = new ToadSTSdbDataHandler();
                cachedColumns = dh.GetDataForSQL(imdb, EvaluatedSQL, mDataSource.Connection);
            }
            return cachedColumns;
        }

        /// <summary>
        /// Limits how many converted rows may wait for the consumer. Up to 8 columns allows 2000
        /// rows. Wider tables allow 16000 / columns, but never fewer than 10. For example, 20
        /// columns gives 800, and 2000 columns gives 8, which is raised to 10.
        /// </summary>
        private int GetBatchSize(FastTable table)
        {
            int columns = table.Columns.Count;
            if (columns > 8)
            {
                return Math.Max(16000 / columns, 10);
            }
            else
            {
                return 2000;
            }
        }

        public override IEnumerable<DBRow> DataRows()
        {
            _rowsRead = 0;
            using (var proc = new BackgroundProcess(this))
            {
                var preload = mDataFact as PreloadedDataSetFact;
                try
                {
                IActiveStorageSource rdr = null;
                if (preload != null)
                {
                    rdr = preload.DataReader;
                }
                FastTable table = null;
                if (preload != null)
                {
                    table = preload.PreloadedRows;
                }
                // Starts true so the loop below ends at once when there is no adapter. Otherwise
                // it becomes !rdr.IsAlive after ReadAllRows and is set to true again by
                // doneHandler.
                bool done = true;
                List<DBRow> processedRows = new List<DBRow>();
                object lockObj = new object();
                var dateFormats = Quest.Analytics.Model.ValueType.GetDateTimePatterns();
                // The body leaves this lock with Monitor.Exit while yielding and takes it back
                // with Monitor.Enter in a finally. Every exit must stay paired with an enter so
                // that the lock statement's own release still matches.
                lock (lockObj)
                {
                    ToadDataAdapter.PrePostProcessHandler prePostHandler = null;
                    EventHandler doneHandler = null;
                    try
                    {
                    if (rdr != null)
                    {
                        // The handler takes lockObj around the shared list, so it may run on a
                        // different thread from the enumerator. Values are found by each column's
                        // SourceColumnName index in the preloaded table, so that table must be
                        // present whenever an adapter is. A value that fails to convert is
                        // replaced by the empty string converted to the column type.
                        prePostHandler = new ToadDataAdapter.PrePostProcessHandler((sender, e) =>
                        {
                            DBRow newRow = FactColumnRow.Duplicate();
                            foreach (DBColumn c in newRow.columns)
                            {
                                if (!(c is DBTransposeColumn))
                                {
                                    try
                                    {
                                        newRow.data[c.IMDBColumnName] = (((object[])e.Data)[table.Columns.IndexOf(c.SourceColumnName)]).ValidateData(c.ColumnDataType, c.ValueOnTypeConversionError, dateFormats);
                                    }
                                    catch
                                    {
                                        newRow.data[c.IMDBColumnName] = ((object)string.Empty).ValidateData(c.ColumnDataType, c.ValueOnTypeConversionError, dateFormats);
                                    }
                                }
                            }
                            lock (lockObj)
                            {
                                // Back-pressure: the producer waits while the backlog is over the
                                // batch size. Monitor.Wait releases the lock so the consumer can
                                // drain it.
                                while (processedRows.Count > GetBatchSize(table))
                                {
                                    Monitor.Wait(lockObj);
                                }
                                foreach (var processedRow in GetRows(newRow))
                                {
                                    processedRows.Add(processedRow);
                                }
                                // Clears the row's data after conversion, then wakes a consumer
                                // waiting for rows.
                                e.Data = null;
                                Monitor.Pulse(lockObj);
                            }
                        });
                        doneHandler = new EventHandler((sender, args) =>
                        {
                            lock (lockObj)
                            {
                                done = true;
                                Monitor.Pulse(lockObj);
                            }
                        });
                        rdr.PrePostProcess += prePostHandler;
                        rdr.Done += doneHandler;
                        rdr.ReadAllRows();
                        done = !rdr.IsAlive;
                    }
                    // Preloaded rows are yielded while the lock is still held. A producer raising
                    // rows in the meantime blocks until the loop below releases it, so all
                    // preloaded rows come before any adapter rows.
                    if (table != null)
                    {
                        foreach (FastRow r in table)
                        {
                            DBRow newRow = FactColumnRow.Duplicate();
                            foreach (DBColumn c in newRow.columns)
                            {
                                if (!(c is DBTransposeColumn))
                                {
                                    try
                                    {
                                        newRow.data[c.IMDBColumnName] = ((object)r[c.SourceColumnName]).ValidateData(c.ColumnDataType, c.ValueOnTypeConversionError, dateFormats);
                                    }
                                    catch
                                    {
                                        newRow.data[c.IMDBColumnName] = ((object)string.Empty).ValidateData(c.ColumnDataType, c.ValueOnTypeConversionError, dateFormats);
                                    }
                                }
                            }
                            foreach (var processedRow in GetRows(newRow))
                            {
                                _rowsRead++;
                                yield return processedRow;
                            }
                        }
                    }
                    // Keeps going until the adapter is done and the backlog is empty. When nothing
                    // is pending it waits for the producer or the done signal.
                    while (!done || processedRows.Any())
                    {
                        if (processedRows.Count == 0)
                        {
                            Monitor.Wait(lockObj);
                        }
                        // Swaps in a fresh list and wakes the producer. The lock is then released
                        // while the batch is yielded, so the adapter can keep converting rows
                        // while the caller works on this batch.
                        List<DBRow> prevRows = processedRows;
                        processedRows = new List<DBRow>();
                        Monitor.Pulse(lockObj);
                        Monitor.Exit(lockObj);
                        try
                        {
                            foreach (var processedRow in prevRows)
                            {
                                _rowsRead++;
                                yield return processedRow;
                            }
                        }
                        finally
                        {
                            Monitor.Enter(lockObj);
                        }
                    }
                    
                    }
                    finally
                    {
                    // Unsubscribes so that a later DataRows call, or the adapter's remaining
                    // events, no longer feed this enumeration.
                    if (rdr != null)
                    {
                        rdr.PrePostProcess -= prePostHandler;
                        rdr.Done -= doneHandler;
                    }
                    // Lets a producer waiting on back-pressure continue; its rows are no longer read.
                    processedRows = new List<DBRow>();
                    Monitor.PulseAll(lockObj);
                    }
                }
                }
                finally
                {
                // Frees the preloaded rows and reader once enumeration ends, so these rows can
                // only be enumerated once.
                if (preload != null)
                {
                    preload.DestroyPreload();
                }
                }
            }
        }

        /// <summary>
        /// SetQuerySQL runs first so EvaluatedSQL is already filled when base.Prepare runs.
        /// </summary>
        public override void Prepare()
        {
            SetQuerySQL();
            base.Prepare();
        }

        public void SetQuerySQL()
        {
            EvaluatedSQL = mDataSource.QueryString;
        }

        #region IBackgroundTask Members

        public string Description
        {
            get
            {
                // Progress text built from _rowsRead at the moment it is read.
                return Global.GetString("Loading rows ({0} read)", _rowsRead);
            }
        }

        public bool CanCancel
        {
            // Cancellation is not offered, and Cancel does nothing.
            get { return false; }
        }

        public int TotalSteps
        {
            // Zero total and finished steps, with Processing always true, give no step count to
            // measure progress against.
            get { return 0; }
        }

        public bool Processing
        {
            get { return true; }
        }

        public int FinishedSteps
        {
            get { return 0; }
        }

        public void Cancel()
        {

        }

        #endregion
    }
}

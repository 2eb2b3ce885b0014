using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Base for a dataset's column table: it fans open, close, transaction, load and register calls
    /// out to every column in DBSourceColumns.
    /// </summary>
    public abstract class IMDBFact : IMDBObjectBase
    {
        public bool EnableCaseSensitivity = false;
        public uint LastFmrRowKey;
        public EVIMDBFactOnProgress OnProgress;
        public bool IsDeltaRefreshWithNoNewColumns = false;
        public DataSetFact Dataset;
        public List<IMDBObject> DBSourceColumns;

        public List<IMDBObject> DBLastRefreshedColumns;

        /// <summary>
        /// Static, so one cancel flag is shared by every dataset in the process.
        /// </summary>
        private static bool CancelDataLoad_backing;

        //Example => dataset name = CHOLESTEROLNEW
        //           table name = CHOLESTEROLNEW_R
        public string t_factName { get { return DataSetName + "_r"; } }

        public static bool CancelDataLoad
        {
            get { return IMDBFact.CancelDataLoad_backing; }
            set { IMDBFact.CancelDataLoad_backing = value; }
        }

        /// <summary>
        /// DBSourceColumns is not created here; InitColumns and every other member that uses it
        /// expect the caller to have assigned it first.
        /// </summary>
        public IMDBFact()
        {
            DBLastRefreshedColumns = new List<IMDBObject>();
        }

        /// <summary>
        /// Rebuilds both column lists from the dataset's configuration; DBSourceColumns must
        /// already be assigned or Clear throws.
        /// </summary>
        public virtual void InitColumns(DataSetFact dsf)
        {
            DBSourceColumns.Clear();
            foreach (var fc in dsf.FactColumnsConfigured)
            {
                DBSourceColumns.Add(DataStore.InitDBColumn(fc));
            }

            InitLastRefreshedColumns(dsf.LastRefreshedFactColumns);
        }

        public void InitLastRefreshedColumns(MirandaList<FactColumn> lastRefreshedColumns)
        {
            DBLastRefreshedColumns.Clear();
            foreach (var fc in lastRefreshedColumns)
            {
                DBLastRefreshedColumns.Add(DataStore.InitDBColumn(fc));
            }
        }

        public override void Close(bool commitBuffers)
        {
            var sw = new Stopwatch();
            foreach (var c in DBSourceColumns)
            {
                sw.Restart();
                c.Close(commitBuffers);
                sw.Stop();
                // Non-short-circuit &, so OnProgress is read even when nothing is committed;
                // progress is reported only for committing closes.
                if (OnProgress != null & commitBuffers)
                    OnProgress(this, "close", string.Format("Column {0} complete.", c.IMDBColumnName));
            }

            // The store commit runs after every column has closed, so it sees all flushed column
            // buffers.
            if (commitBuffers)
                this.DataStore.CommitDB();
        }

        public override void Open(OpenMode mode)
        {
            // Read-only opens start at row key 0; only ReadWrite continues after the last stored
            // row so appended rows get fresh keys.
            LastFmrRowKey = 0;
            if (mode == OpenMode.ReadWrite)
                LastFmrRowKey = LastFmrRowValue();

            foreach (var c in DBSourceColumns)
            {
                c.LastFmrRowKey = LastFmrRowKey;
                c.Open(mode);
                // Delta refresh with no new columns preloads each column's row buffer, presumably
                // so existing rows can be matched.
                if (IsDeltaRefreshWithNoNewColumns)
                    c.LoadFmrByRowBuffer();
            }
        }

        public override void CommitTransaction()
        {
            foreach (var c in DBSourceColumns) c.CommitTransaction();
        }

        public override void RollbackTransaction()
        {
            foreach (var c in DBSourceColumns) c.RollbackTransaction();
        }

        public override void StartTransaction()
        {
            foreach (var c in DBSourceColumns) c.StartTransaction();
        }

        public virtual void LoadValue(DBRow row)
        {
            foreach (var col in DBSourceColumns)
            {
                try
                {
                    if (!col.IsAggregatedCalcualtedColumn)
                    {
                        col.LoadValue(row.data[col.IMDBColumnName]);
                    }
                }
                catch (Exception ex)
                {
                    // Adds the column name to the exception and rethrows it unchanged; a second
                    // Add of the same "errormsg" key on one exception would throw.
                    ex.Data.Add("errormsg", col.GetLoadErrorMessage(ex));
                    throw;
                }
            }
        }

        public virtual void LoadValue(DBRow row, uint rowId)
        {
            foreach (var col in DBSourceColumns)
            {
                try
                {
                    // Sets the row key explicitly before the value is loaded, so this overload
                    // places the row at rowId rather than the column's next key.
                    col.NextFmrRowKey = Convert.ToUInt32(rowId);
                    // Aggregated calculated columns hold no row values and are skipped during
                    // load.
                    if (!col.IsAggregatedCalcualtedColumn)
                    {
                        col.LoadValue(row.data[col.IMDBColumnName]);
                    }
                }
                catch (Exception ex)
                {
                    ex.Data.Add("errormsg", col.GetLoadErrorMessage(ex));
                    throw;
                }
            }
        }

        public virtual IEnumerable<IMDBObject> ColumnsNotInDB()
        {
            foreach (var c in DBSourceColumns)
            {
                var dc = DataStore.GetRegisteredDBColumn(c);
                if (dc == null)
                    yield return c;
            }
        }

        /// <summary>
        /// Yields registered columns of this dataset that match no source column by name, type,
        /// dataset and data type, so a data type change also makes the old column an orphan.
        /// </summary>
        public virtual IEnumerable<IMDBObject> OrphanDBColumns()
        {
            foreach (var dc in DataStore.RegisteredColumns(DataSetName))
            {
                var q = dc;
                var cnt = DBSourceColumns.Where(c => q.Compare(c)).Count();
                if (cnt == 0)
                    yield return dc;
            }
        }

        public virtual void UnregisterOrphanColumns()
        {
            var orphans = OrphanDBColumns();
            // ToList materialises the orphans first because Unregister changes the registered
            // column collection that is being enumerated.
            foreach (var o in orphans.ToList())
            {
                o.Unregister();
            }
        }

        public virtual void UnregisterColumns()
        {
            // Drops columns from the last refresh, not the current configuration, so columns that
            // were removed from the configuration are dropped too.
            foreach (IMDBObject dbc in DBLastRefreshedColumns) dbc.Unregister();
        }

        public virtual void Unregister()
        {
            UnregisterColumns();
        }

        public virtual void UnregisterOnFactDelete()
        {
            // Copied to a list because Unregister removes entries from the enumerated collection.
            foreach (IMDBObject dbc in DataStore.RegisteredColumns(DataSetName).ToList())
            {
                dbc.Unregister();
            }
            Dataset = null;
        }

        public virtual void Register()
        {
            foreach (IMDBObject dbc in DBSourceColumns) dbc.Register();
        }

        /// <summary>
        /// True when any domain-linked column from the last refresh now differs in data type from
        /// its registered column; stops at the first match.
        /// </summary>
        public bool IsDomainColumnDataTypeChanged()
        {
            bool isDTChanged = false;
            //if earlier linked, use last refresh list to check linkage as the current list won't be the current source of info to determine linkage
            foreach (IMDBObject dbc in DBLastRefreshedColumns) //we need the column from the last refresh here, the current one will only represent the current request
            {
                FactColumn fc = Dataset.FactColumns.Where(x => x.IMDBColumnName == dbc.IMDBColumnName && x.ParentFactName == dbc.DataSetName).FirstOrDefault();
                IMDBObject registeredDbColumn = dbc.DataStore.GetRegisteredDBColumn(dbc);
                if (fc != null && fc.MappedDomainColumn != null && registeredDbColumn != null)
                {
                    if (fc.DataType != registeredDbColumn.DataType)
                    {
                        isDTChanged = true;
                        break;
                    }
                }
            }

            return isDTChanged;
        }

        public void UpdateIMDBObjectProperties()
        {
            //If column is domain column, add appropriate non-metadata properties
            //if earlier linked, use last refresh list to check linkage as the current list won't be the current source of info to determine linkage
            foreach (IMDBObject dbc in DBLastRefreshedColumns) //we need the column from the last refresh here, the current one will only represent the current request
            {
                FactColumn fc = Dataset.FactColumns.Where(x => x.IMDBColumnName == dbc.IMDBColumnName && x.ParentFactName == dbc.DataSetName).FirstOrDefault();
                IMDBObject registeredDbColumn = dbc.DataStore.GetRegisteredDBColumn(dbc);
                if (fc != null && fc.MappedDomainColumn != null && registeredDbColumn != null)  //re setting things...which might be required in somee cases
                {
                    // Flags are set on the registered instance, not the last-refresh copy, so
                    // later unregister or drop logic sees them.
                    registeredDbColumn.IsDomainColumnLinked = true;
                    if (fc.DataType != registeredDbColumn.DataType)
                    {
                        registeredDbColumn.IsDomainColumnDropOnDatatypeChange = true;
                    }
                }
            }
        }

        public virtual void PrepareForLoad(RefreshMode mode, bool removeOrphanColumns)
        {
            // Reset up front so a previous delta refresh does not leave the row buffer preload
            // switched on.
            IsDeltaRefreshWithNoNewColumns = false;

            //quick hack to make sure an existing column's grain can be changed upon metadata change (edit) in order to propagate changes 
            //to the view to help with the view refresh, the DBLastRefreshedColumns are created and used instead
            IsDomainColumnDataTypeChanged();

            //quick hack to update some propeties of the column in isolation when edited at the following critical stage
            //which isn't captured otherwise
            UpdateIMDBObjectProperties();

            if (this.ExistsInDB)
            {
                // Full refresh drops every column from the last refresh and registers the current
                // set, so all columns are rebuilt from scratch.
                if (mode == RefreshMode.Refresh)
                {
                    if (removeOrphanColumns)
                        UnregisterOrphanColumns();
                    Unregister();
                    Register();
                }
                else if (mode == RefreshMode.Append || mode == RefreshMode.Delta)
                {
                    // Edited columns are copied into their new columns before orphans are dropped;
                    // the reverse order would delete the old data first.
                    HandleColumnEditInAppendMode();

                    UnregisterOrphanColumns();
                    int createdColumnCount = RegisterNewColumnsWithNullRows();

                    if (mode == RefreshMode.Delta)
                    {
                        // Delta skips the row buffer preload whenever new columns were just
                        // back-filled.
                        IsDeltaRefreshWithNoNewColumns = createdColumnCount == 0;
                    }
                }
            }
            else
            {
                // Nothing stored yet, so only registration is needed.
                Register();
            }
        }

        /// <summary>
        /// This method will check for edited columns and copy for the edited columns to new columns.
        /// This is column is added to rebuild the imdb in case of append.
        /// The root cause of this defect is - while we edit a measure expression the data in the edited columns are not copied from old to new column because of which when the expression is evaluated the column data is removed as we are doing the fct for removal in the data load phase.
        /// A new fact column was getting created which was being created as a new dim and the fmr file was missing.
        /// </summary>
        public virtual void HandleColumnEditInAppendMode()
        {
            // Columns whose names no longer appear in the configuration but whose GUID does are
            // treated as renamed or edited; their stored data is copied to the new column.
            MirandaList<FactColumn> U = MirandaListFactColumnExtensions.CompareGetModifiedForViewUpdate(Dataset.FactColumnsConfigured,
                    Dataset.LastRefreshedFactColumns);

            foreach (var oldFc in U)
            {
                if (Dataset.FactColumnsConfigured.FirstOrDefault(f => f.IMDBColumnName.ToUpper()
                == oldFc.IMDBColumnName.ToUpper()) == null)
                {
                    IMDBObject oldDbCol = this.DataStore.GetRegisteredDBColumn(oldFc);
                    if (oldDbCol != null)
                    {
                        var newFc = MirandaListFactColumnExtensions.FindByGUID(Dataset.FactColumnsConfigured, oldFc);
                        if (newFc != null)
                        {
                            var newDbc = this.DataStore.InitDBColumn(newFc);

                            newDbc.CopyFrom(oldDbCol);
                        }
                    }
                }
            }
        }

        /// <returns>
        /// Returns the number of created columns.
        /// </returns>
        public virtual int RegisterNewColumnsWithNullRows()
        {
            int createdColumnCount = 0;
            // Opens read-only so LastFmrRowValue can read the current last row key; finally closes
            // without committing.
            this.Open();
            try
            {
                var dbCols = ColumnsNotInDB().ToList();
                createdColumnCount = dbCols.Count;
                if (dbCols.Count > 0)
                {
                    byte[] rows;
                    // Every existing row key from 1 to the last one is written as a 4-byte uint,
                    // e.g. last key 3 gives 12 bytes holding 1, 2 and 3.
                    var count = Convert.ToUInt32(LastFmrRowValue());
                    using (var ms = new MemoryStream())
                    using (var bw = new BinaryWriter(ms))
                    {
                        for (uint i = 1; i <= count; i++) bw.Write(i);
                        rows = ms.ToArray();
                    }

                    // Enumerated again instead of reusing dbCols; each column is registered inside
                    // the loop.
                    foreach (var dc in ColumnsNotInDB())
                    {
                        dc.Register();
                        dc.Open(OpenMode.ReadWrite);
                        try
                        {
                            dc.StartTransaction();
                            // Back-fills every existing row of the new column with the null value
                            // so row keys line up with the older columns.
                            dc.AddNewDimValue(dc.NullValue, rows);
                            dc.CommitTransaction();
                            dc.Close(true);
                        }
                        catch
                        {
                            // On failure the column is closed without committing and the error is
                            // rethrown, leaving columns processed earlier already committed.
                            dc.Close(false);
                            throw;
                        }
                    }
                }
            }
            finally
            {
                this.Close();
            }
            return createdColumnCount;
        }

        public override bool ExistsInDB
        {
            get
            {
                // Checks only the first last-refresh column; an empty list means the table is
                // treated as not stored.
                var dbc = DBLastRefreshedColumns.FirstOrDefault();
                return dbc == null ? false : dbc.ExistsInDB;
            }
        }

        public virtual int RowCount()
        {
            var rowCount = 0;
            // Row count and last row key come from the first source column alone and are 0 when
            // there are no columns.
            var dbc = DBSourceColumns.FirstOrDefault();
            if (dbc != null)
                return dbc.GetFMRRowCount();
            return rowCount;
        }

        public virtual uint LastFmrRowValue()
        {
            uint lastFmrRowValue = 0;
            var dbc = DBSourceColumns.FirstOrDefault();
            if (dbc != null)
                return dbc.GetLastFMRRowValue();
            return lastFmrRowValue;
        }

        /// <summary>
        /// Base version never reports a row as existing.
        /// </summary>
        public virtual bool RowExistInIMDB(DBRow dbRow)
        {
            return false;
        }
    }
}

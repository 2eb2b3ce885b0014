/*
 * Keeps an analytics model in three STSdb4 storage files (facts, dimensions and views), each
 * opened as its own storage engine on a working copy inside a private directory. OpenDatabase
 * copies the files from a chosen folder into that directory and opens the engines, and
 * SaveDatabase commits them and copies the files back out. Table operations go to the engine that
 * the call names. Flat tables built from fact columns are serialized as snapshots inside the view
 * store. Dispose closes the engines and deletes the working copies, so changes that were never
 * saved are lost.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using STSdb4.Database;
using STSdb4.Storage;
using STSdb4.WaterfallTree;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Quest.Analytics.DataStore
{
    /// <summary>
    /// Backs the data store with three storage engines, one per file. Each engine field stays null
    /// until OpenDatabase has run, so table, snapshot and commit calls made before that point
    /// dereference null.
    /// </summary>
    public class STSDBConnector : DataStoreEngine
    {
        public System.Data.Common.DbConnection Connection;
        /// <summary>
        /// Bare file names, used both inside the working directory and inside any folder that is
        /// saved to or opened from.
        /// </summary>
        private string DBFactFile { get { return "dbFact.stsdb" ; } }
        private string DBDimFile { get { return "dbDim.stsdb"; } }
        private string DBViewFile { get { return "dbView.stsdb"; } }
        /// <summary>
        /// Full paths of the working copies, built by joining WorkingDBDirectory and the file name
        /// with a backslash.
        /// </summary>
        private string DBFactWorkingFile { get { return string.Format("{0}\\{1}", WorkingDBDirectory, DBFactFile); } }
        private string DBDimWorkingFile { get { return string.Format("{0}\\{1}", WorkingDBDirectory, DBDimFile); } }
        private string DBViewWorkingFile { get { return string.Format("{0}\\{1}", WorkingDBDirectory, DBViewFile); } }

        /// <summary>
        /// Engines on the fact, dimension and view working files; RefreshConnection and
        /// CompactViewEngine replace them, and Dispose nulls them.
        /// </summary>
        public IStorageEngine dbFactStoreEngine { get; set; }
        public IStorageEngine dbDimStoreEngine { get; set; }
        public IStorageEngine dbViewStoreEngine { get; set; }
        /// <summary>
        /// Each instance gets its own folder under the application data "DB" directory. The folder
        /// is named from the current time down to seven fractional-second digits, so two connectors
        /// open at once do not share working files.
        /// </summary>
        public STSDBConnector()
        {
            string newName = string.Format("{0}\\{1}\\{2}", Quest.Toad.Util.Global.ApplicationDataDirectory , "DB", DateTime.Now.ToString("yyyyMMddHHmmss_fffffff"));
            InitializeDatabaseDirectory(newName);
        }
        /// <summary>
        /// Yields the three bare file names in fact, dimension, view order.
        /// </summary>
        public override IEnumerable<string> DatabaseFiles
        {
            get
            {
                yield return DBFactFile;
                yield return DBDimFile;
                yield return DBViewFile;
            }
        }
        /// <summary>
        /// Same three files as full working-copy paths; ClearDatabaseFiles walks this list.
        /// </summary>
        private IEnumerable<string> DatabaseFilesWorkingCopy
        {
            get
            {
                yield return DBFactWorkingFile;
                yield return DBDimWorkingFile;
                yield return DBViewWorkingFile;
            }
        }
        /// <summary>
        /// Commits all three engines first so that pending writes reach the working files before
        /// they are copied.
        /// </summary>
        public override void SaveDatabase(string dbPathDestination)
        {
            dbFactStoreEngine.Commit();
            dbDimStoreEngine.Commit();
            dbViewStoreEngine.Commit();

            // Copies overwrite files of the same name at the destination, which must already exist
            // as a directory.
            System.IO.File.Copy(DBFactWorkingFile, string.Format("{0}\\{1}", dbPathDestination, DBFactFile), true);
            System.IO.File.Copy(DBDimWorkingFile, string.Format("{0}\\{1}", dbPathDestination, DBDimFile), true);
            System.IO.File.Copy(DBViewWorkingFile, string.Format("{0}\\{1}", dbPathDestination, DBViewFile), true);
        }

        /// <summary>
        /// Replaces the current working set with the files found in dbFilesDir and reopens the
        /// engines on them.
        /// </summary>
        public override void OpenDatabase(string dbFilesDir)
        {
            // The engines are disposed and nulled before their working files are deleted, so no
            // engine still points at a file that is being removed and replaced.
            if (dbFactStoreEngine != null) { dbFactStoreEngine.Dispose(); dbFactStoreEngine = null; }
            if (dbDimStoreEngine != null) { dbDimStoreEngine.Dispose(); dbDimStoreEngine = null; }
            if (dbViewStoreEngine != null) { dbViewStoreEngine.Dispose(); dbViewStoreEngine = null; }
            ClearDatabaseFiles();

            // A file missing from dbFilesDir is skipped, so its working path has no file when
            // RefreshConnection opens an engine on it.
            if (System.IO.File.Exists(string.Format("{0}\\{1}", dbFilesDir, DBFactFile)))
            {
                System.IO.File.Copy(string.Format("{0}\\{1}", dbFilesDir, DBFactFile), DBFactWorkingFile, true);
                Console.WriteLine("File created: " + DBFactWorkingFile);
            }
            if (System.IO.File.Exists(string.Format("{0}\\{1}", dbFilesDir, DBViewFile)))
            {
                System.IO.File.Copy(string.Format("{0}\\{1}", dbFilesDir, DBViewFile), DBViewWorkingFile, true);
                Console.WriteLine("File created: " + DBViewWorkingFile);
            }
            if (System.IO.File.Exists(string.Format("{0}\\{1}", dbFilesDir, DBDimFile)))
            {
                System.IO.File.Copy(string.Format("{0}\\{1}", dbFilesDir, DBDimFile), DBDimWorkingFile, true);
                Console.WriteLine("File created: " + DBDimWorkingFile);
            }
            
            // Runs after every copy so that each engine opens on the newly copied file.
            RefreshConnection();
        }

        /// <summary>
        /// Disposes each engine, if there is one, and reopens it from its working file, handling
        /// fact, dimension and view in turn.
        /// </summary>
        private void RefreshConnection()
        {
            if (dbFactStoreEngine != null)
            {
                dbFactStoreEngine.Dispose();
                dbFactStoreEngine = null;
            }

            dbFactStoreEngine = STSdb.FromFile(DBFactWorkingFile);

            if (dbDimStoreEngine != null)
            {
                dbDimStoreEngine.Dispose();
                dbDimStoreEngine = null;
            }

            dbDimStoreEngine = STSdb.FromFile(DBDimWorkingFile);

            if (dbViewStoreEngine != null)
            {
                dbViewStoreEngine.Dispose();
                dbViewStoreEngine = null;
            }

            dbViewStoreEngine = STSdb.FromFile(DBViewWorkingFile);
        }

        /// <summary>
        /// Runs the base disposal, then disposes each engine and deletes the working copies.
        /// Anything not copied out by SaveDatabase is gone after this.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (dbFactStoreEngine != null)
            {
                dbFactStoreEngine.Dispose();
                dbFactStoreEngine = null;
            }

            if (dbDimStoreEngine != null)
            {
                dbDimStoreEngine.Dispose();
                dbDimStoreEngine = null;
            }

            if (dbViewStoreEngine != null)
            {
                dbViewStoreEngine.Dispose();
                dbViewStoreEngine = null;
            }

            ClearDatabaseFiles();
        }

        /// <summary>
        /// Deletes whichever of the three working files exist and logs each deletion; a file that
        /// is absent is skipped.
        /// </summary>
        protected override void ClearDatabaseFiles()
        {
            foreach (string file in DatabaseFilesWorkingCopy)
            {
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                    Console.WriteLine("File deleted: " + file);
                }
            }
        }

        /// <summary>
        /// Commits the view engine, then closes and disposes it and opens a fresh engine on the
        /// same working file. Any reference to the old engine held elsewhere is left disposed.
        /// </summary>
        public void CompactViewEngine()
        {
            this.dbViewStoreEngine.Commit();
            this.dbViewStoreEngine.Close();
            this.dbViewStoreEngine.Dispose();
            this.dbViewStoreEngine = null;
            this.dbViewStoreEngine = STSdb.FromFile(DBViewWorkingFile);
        }

        public void DropDimTable(string tableName)
        {
            DropTable(tableName, dbDimStoreEngine);
        }

        public void DropFactTable(string tableName)
        {
            DropTable(tableName, dbFactStoreEngine);
        }

        public void DropViewTable(string tableName)
        {
            DropTable(tableName, dbViewStoreEngine);
        }

        /// <summary>
        /// Deletes the table and commits at once, so a drop persists in the working file without
        /// waiting for CommitDB.
        /// </summary>
        private void DropTable(string tableName, IStorageEngine engine)
        {
            engine.Delete(tableName);
            engine.Commit();
        }

        /// <summary>
        /// Commits the three engines in dimension, fact, view order.
        /// </summary>
        public override void CommitDB()
        {
            dbDimStoreEngine.Commit();
            dbFactStoreEngine.Commit();
            dbViewStoreEngine.Commit();
        }

        public void RenameDimTable(string oldTableName, string newTableName)
        {
            RenameTable(oldTableName, newTableName, dbDimStoreEngine);
        }

        public void RenameViewTable(string oldTableName, string newTableName)
        {
            RenameTable(oldTableName, newTableName, dbViewStoreEngine);
        }
        public void RenameFactTable(string oldTableName, string newTableName)
        {
            RenameTable(oldTableName, newTableName, dbFactStoreEngine);
        }

        /// <summary>
        /// Renames without committing; the change reaches the file only on a later commit.
        /// </summary>
        private void RenameTable(string oldTableName, string newTableName, IStorageEngine engine)
        {
            engine.Rename(oldTableName, newTableName);
        }

        public bool IsDimTablePresent(string tableName)
        {
            // Null, empty or whitespace-only names report false without consulting the engine.
            if (string.IsNullOrWhiteSpace(tableName))
            {
                return false;
            }

            XTable xTable = null;
            // Dimension names are upper-cased before lookup, while the fact and view checks below
            // use the name exactly as passed.
            return dbDimStoreEngine.TryGet(tableName.ToUpper(), out xTable);
        }
        public bool IsViewTablePresent(string tableName)
        {
            if (string.IsNullOrWhiteSpace(tableName))
            {
                return false;
            }

            XTable xTable = null;
            return dbViewStoreEngine.TryGet(tableName, out xTable);
        }

        public bool IsFactTablePresent(string tableName)
        {
            if (string.IsNullOrWhiteSpace(tableName))
            {
                return false;
            }

            XTable xTable = null;
            return dbFactStoreEngine.TryGet(tableName, out xTable);
        }
        
        /// <summary>
        /// Opens the named view table of uint pairs and returns its values in the table's key
        /// order; the keys are dropped.
        /// </summary>
        public IEnumerable<uint> GetFilterFact(string VFFName)
        {
            List<uint> filterFact = new List<uint>();
            ITable<uint, uint> dictFilterFact = dbViewStoreEngine.OpenXTable<uint, uint>(VFFName);
            if (dictFilterFact != null)
            {
               foreach(var pair in dictFilterFact)
                {
                    filterFact.Add(pair.Value);
                }
            }
            return filterFact;
        }

        /// <summary>
        /// Removes every entry of the view table whose value is in deletedRowIDs. For example, with
        /// entries 1→10, 2→11, 3→10 and deleted {10}, keys 1 and 3 go.
        /// </summary>
        public void UpdateViewFFTableOnRowDelete(string ViewFF, HashSet<uint> deletedRowIDs)
        {
            // Keys are gathered in a first pass and deleted in a second, so the table is not
            // modified while it is being enumerated. Nothing is committed here.
            List<uint> keysToDelete = new List<uint>();
            var dictFilterFact = dbViewStoreEngine.OpenXTable<uint, uint>(ViewFF);
            if (dictFilterFact != null)
            {
                // get all the key to delete
                foreach (var pair in dictFilterFact.Forward())
                {
                    if(deletedRowIDs.Contains(pair.Value))
                    {
                        keysToDelete.Add(pair.Key);
                    }
                }

                foreach (var key in keysToDelete)
                {
                    dictFilterFact.Delete(key);
                }
            }
        }

        // TDQD-25105 - For Date and String COlumn, construct fmr to check, whether Deleted RowIds are present there
        // if present, it means we have found records on which we can apply this filter
        public bool CheckIfRowIdsExistsForStringAndDate(HashSet<uint> deletedRowIDs, FactColumn fc)
        {
            bool found = false;

            // Merges the row IDs held in every entry of the column's fmr table into one set, then
            // reports whether any of them is in deletedRowIDs. For example, entries holding [1,2]
            // and [5] with deleted {5} give true; an empty table gives false.
            HashSet<uint> allRowIDs = new HashSet<uint>();
            // InitDBColumn builds a column object here only to get its fmr table name; for string
            // and date columns that table is keyed by long.
            var fmrTable = dbFactStoreEngine.OpenXTable<long, byte[]>(InitDBColumn(fc).fmrTableName);
            if (fmrTable != null)
            {
                // Construct the total rowids set
                foreach (var pair in fmrTable.Forward())
                {
                    // Each value is a byte array that ReadUInt32All decodes into the row IDs
                    // stored under that key.
                    var ynMap = pair.Value;
                    // create all row IDs
                    foreach (var rowID in ynMap.ReadUInt32All())
                    {
                        allRowIDs.Add(rowID);
                    }
                }

                // Check with the deleted rowIds
                foreach (var rowID in allRowIDs)
                {
                    if (deletedRowIDs.Contains(rowID))
                    {
                        found = true;
                        break;
                    }
                }
            }

            return found;
        }
        // TDQD-25105 - For Numeric Column, construct fmr to check, whether Deleted RowIds are present there
        // if present, it means we have found records on which we can apply this filter
        public bool CheckIfRowIdsExistsForNumeric(HashSet<uint> deletedRowIDs, FactColumn fc)
        {
            // Same walk as the string and date check: merge all row IDs from the fmr table, then
            // return true on the first one found in deletedRowIDs.
            bool found = false;

            HashSet<uint> allRowIDs = new HashSet<uint>();
            // Same as the string and date check, except that this fmr table has nullable double keys to
            // match numeric columns.
            var fmrTable = dbFactStoreEngine.OpenXTable<double?, byte[]>(InitDBColumn(fc).fmrTableName);
            // A null table, or one with no entries, leaves found false.
            if (fmrTable != null)
            {
                // Construct the total rowids set
                foreach (var pair in fmrTable.Forward())
                {
                    var ynMap = pair.Value;
                    // create all row IDs
                    foreach (var rowID in ynMap.ReadUInt32All())
                    {
                        allRowIDs.Add(rowID);
                    }
                }

                // Check with the deleted rowIds
                foreach (var rowID in allRowIDs)
                {
                    if (deletedRowIDs.Contains(rowID))
                    {
                        found = true;
                        break;
                    }
                }
            }

            return found;
        }
        public List<string> GetAllVFFNameByDatasetName(string datasetFactName)
        {
            // Matching uses Contains, not StartsWith, on the table key's text. The trailing
            // underscore keeps dataset "Sales" from matching "VFF_SalesQ_1", while "VFF_Sales_1"
            // matches.
            var query = $"VFF_{datasetFactName}_";
            return this.dbViewStoreEngine
                       .Where(s => s.KeyPersist.ToString().Contains(query))
                       .Select(r => r.KeyPersist.ToString()).ToList();
        }

        /// <summary>
        /// The two view-store tables that hold snapshots share their uint keys. The lookup index
        /// maps a key to an upper-cased table name, and the container maps the same key to that
        /// table's serialized bytes.
        /// </summary>
        public const string SNAPSHOT_CONTAINER_TABLE = "Snapshot_Container";
        public const string SNAPSHOT_LOOKUP_INDEX = "Sanpshot_Lookup_Index";


        /// <summary>
        /// Opens both snapshot tables only when the lookup index is not yet present in the view
        /// store; the opened handles are not kept.
        /// </summary>
        private void InitSnapshotContainers()
        {
            if (!IsViewTablePresent(SNAPSHOT_LOOKUP_INDEX))
            {
                var ndxSnapshots = dbViewStoreEngine.OpenXTable<uint, byte[]>(SNAPSHOT_CONTAINER_TABLE);
                var tblSnapshotLookup = dbViewStoreEngine.OpenXTable<uint, string>(SNAPSHOT_LOOKUP_INDEX);
            }
        }

        // Returns the index
        public uint SnapshotTableExist(string tableName)
        {
            // Upper-cases the name to match how SaveSnapshotTable stores it, so lookups ignore
            // case.
            tableName = tableName.ToUpper();

            // Zero means "not found". Saved keys start at 1 (the maximum key plus one, counting up
            // from 0), so zero is never a real position.
            uint index = 0;
            if (IsViewTablePresent(SNAPSHOT_LOOKUP_INDEX))
            {
                var tblSnapshotLookup = dbViewStoreEngine.OpenXTable<uint, string>(SNAPSHOT_LOOKUP_INDEX);
                // Scans in key order and returns the first match, the lowest key, if one name was
                // somehow saved more than once.
                foreach (var pair in tblSnapshotLookup.Forward())
                {
                    if (pair.Value == tableName)
                    {
                        index = pair.Key;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Appends a snapshot under a new key rather than overwriting; callers such as
        /// CreateFlatTable drop the old entry first to keep one per name.
        /// </summary>
        public void SaveSnapshotTable(string tableName, Quest.FastData.FastTable ft)
        {
            tableName = tableName.ToUpper();
            ft.AcceptChanges();
            InitSnapshotContainers();
            //Store a index here
            var ndxTable = dbViewStoreEngine.OpenXTable<uint, string>(SNAPSHOT_LOOKUP_INDEX);
            var ndxSnapshots = dbViewStoreEngine.OpenXTable<uint, byte[]>(SNAPSHOT_CONTAINER_TABLE);
            // Any exception thrown while storing is caught and discarded, so the caller gets no
            // error if the save fails. Nothing is committed here.
            try
            {
                uint pos = 0; //Do dynamicly, because we want to be able to recover to an earlier version
                // The new key is one more than the largest key in use. For example, keys 1 and 3
                // give pos 4, and an empty index gives 1.
                foreach (var pair in ndxTable.Forward())
                {
                    if (pos < pair.Key) pos = pair.Key;
                }
                pos++;
                ndxTable[pos] = tableName;
                // The table is serialized to memory and stored as a single byte array value.
                MemoryStream ms = new MemoryStream();
                ft.SaveToStream(ms);
                var snapshot = ms.ToArray();
                ndxSnapshots[pos] = snapshot;
            }
            catch { }
        }

        /// <summary>
        /// Removes the lookup entry and the container entry for the first key matching the name; a
        /// name that is not found does nothing.
        /// </summary>
        public void DropSnapshotTable(string tableName)
        {
            uint pos = SnapshotTableExist(tableName);
            if (pos > 0)
            {
                var ndxTable = dbViewStoreEngine.OpenXTable<uint, string>(SNAPSHOT_LOOKUP_INDEX);
                var ndxSnapshots = dbViewStoreEngine.OpenXTable<uint, byte[]>(SNAPSHOT_CONTAINER_TABLE);
                try
                {
                    ndxTable.Delete(pos);
                    ndxSnapshots.Delete(pos);
                }
                catch { }
            }

        }

        /// <summary>
        /// Returns null when no snapshot exists under the upper-cased name; otherwise rebuilds the
        /// table from the stored bytes.
        /// </summary>
        public Quest.FastData.FastTable GetSnapshotTable(string tableName)
        {
            Quest.FastData.FastTable result = null;
            tableName = tableName.ToUpper();

            uint pos = SnapshotTableExist(tableName);
            if (pos > 0)
            {
                var ndxSnapshots = dbViewStoreEngine.OpenXTable<uint, byte[]>(SNAPSHOT_CONTAINER_TABLE);
                var snapshot = ndxSnapshots[pos];
                var ms = new MemoryStream(snapshot);
                result = new Quest.FastData.FastTable(ms);
            }
            return result;

        }

        /// <summary>
        /// Builds an in-memory table from the given rows and stores it as a snapshot under the
        /// upper-cased flat table name, replacing any earlier one.
        /// </summary>
        public override void CreateFlatTable(MirandaList<FactColumn> FactColumns, string flatTableName, IEnumerable<object[]> dtValues)
        {
            Quest.FastData.FastTable table = new Quest.FastData.FastTable();
            table.TableName = flatTableName.ToUpper();
            // Numeric columns become Double and all others String, in FactColumns order. Each
            // object[] row must follow that order, and columns are named by FriendlyName.
            foreach (var col in FactColumns)
            {
                if (col.DataType == DataType.Numeric)
                {
                    table.Columns.Add(col.FriendlyName, typeof(Double));
                }
                else
                {
                    table.Columns.Add(col.FriendlyName, typeof(String));
                }
            }

            // If adding a row fails, the handler checks whether each fact column can still be
            // obtained from the column cache. If any cannot, a localized "source data not found"
            // exception replaces the original; otherwise the original is rethrown.
            table.BeginLoadData();
            try
            {
                foreach (var row in dtValues)
                {
                    table.Rows.Add(row);
                }
            }
            catch
            {

                bool ok = true;
                foreach (var col in FactColumns)
                {
                    if (GetOrAddCachedColumn(col) == null)
                    {
                        ok = false;
                        break;
                    }
                }
                if (!ok)
                {
                    throw (new Exception(StringResources.Res.Source_data_not_found));
                }
                else
                {
                    throw;
                }
             }
            table.AcceptChanges();
            table.EndLoadData();
            // Dropping before saving leaves exactly one snapshot entry for this name.
            DropSnapshotTable(flatTableName);
            SaveSnapshotTable(flatTableName, table);
        }

        /// <summary>
        /// Builds the fact wrapper for a dataset and points it at this store. Columns are loaded
        /// only when InitColumns is true; otherwise the column list stays empty and the loop below
        /// does nothing.
        /// </summary>
        public override IMDBFact InitDBFact(DataSetFact dsf, bool InitColumns)
        {
            STSDBFact factTable = new STSDBFact();
            factTable.DataStore = this;
            factTable.DataSetName = dsf.Name;
            factTable.Dataset = dsf;
            factTable.DBSourceColumns = new List<IMDBObject>();

            if (InitColumns)
                factTable.InitColumns(dsf);

            factTable.EnableCaseSensitivity = dsf.EnableCaseSensitivity;

            // Copies the dataset's case-sensitivity setting onto every string column.
            foreach (IMDBObject col in factTable.DBSourceColumns)
            {
                if (col.DataType == DataType.String)
                {
                    (col as STSDBStringColumn).EnableCaseSensitivity = factTable.EnableCaseSensitivity;
                }
            }

            return factTable;
        }

        /// <summary>
        /// Creates the column type that matches fc.DataType, fills it from fc, and sets its store
        /// to this connector.
        /// </summary>
        public override IMDBObject InitDBColumn(FactColumn fc)
        {
            IMDBObject colTable = InitDBColumn(fc.DataType);
            colTable.InitFromFactColumn(fc);
            colTable.DataStore = this;
            return colTable;
        }

        /// <summary>
        /// Same as the overload above, but a string column takes its case sensitivity from
        /// CaseSensitive instead of keeping what the fact column gave it.
        /// </summary>
        public override IMDBObject InitDBColumn(FactColumn fc, bool CaseSensitive)
        {
            IMDBObject colTable = InitDBColumn(fc.DataType);
            colTable.InitFromFactColumn(fc);
            if (colTable.DataType == DataType.String)
            {
                (colTable as STSDBStringColumn).EnableCaseSensitivity = CaseSensitive;
            }
            colTable.DataStore = this;
            return colTable;
        }

        /// <summary>
        /// Maps Date, Time, Numeric and String to their column classes. With any other DataType
        /// results stays null, and the assignment after the chain throws NullReferenceException.
        /// </summary>
        public override IMDBObject InitDBColumn(DataType dt)
        {
            IMDBObject results = null;

            if (dt == DataType.Date)
            {
                STSDBDateColumn dateColTable = new STSDBDateColumn();
                results = dateColTable;
            }
            else if (dt == DataType.Time)
            {
                STSDBTimeColumn timeColTable = new STSDBTimeColumn();
                results = timeColTable;
            }
            else if (dt == DataType.Numeric)
            {
                STSDBNumericColumn numColTable = new STSDBNumericColumn();
                results = numColTable;
            }
            else if (dt == DataType.String)
            {
                STSDBStringColumn stringColTable = new STSDBStringColumn();
                results = stringColTable;
            }

            results.DataType = dt;
            results.DataStore = this;

            return results;

        }

        /// <summary>
        /// Points key 1 of the target fmr table at every row ID stored by another column. The other
        /// column's fmr table is opened with double? keys when it is numeric and with long keys
        /// otherwise.
        /// </summary>
        public void PopulateCountOfRowsColumn(string dimTableName, string fmrTableName, string anyOtherFmrTableName, DataType anyOtherColDatatype)
        {
            var tblDim = dbDimStoreEngine.OpenXTable<long, double?>(dimTableName);
            ITable<double?, byte[]> tblOtherFMR = null;
            ITable<long, byte[]> tblOtherFMRString = null;
            if (anyOtherColDatatype == DataType.Numeric)
            {
                tblOtherFMR = dbFactStoreEngine.OpenXTable<double?, byte[]>(anyOtherFmrTableName);
            }
            else
            {
                tblOtherFMRString = dbFactStoreEngine.OpenXTable<long, byte[]>(anyOtherFmrTableName);
            }

            var tblFMR = dbFactStoreEngine.OpenXTable<double?, byte[]>(fmrTableName);

            // Only the byte-array values are used; their keys are ignored.
            var bytesOther = anyOtherColDatatype == DataType.Numeric ? tblOtherFMR.Select(v => v.Value) : tblOtherFMRString.Select(v => v.Value);

            //Insert the dim record
            if (tblDim.Count() == 0)
            {
                // Writes a single dimension row, key 1 with value 1, only when the dimension table
                // is empty.
                tblDim[1] = 1;
            }


            // Joins all the byte arrays end to end. For example, values of 8 and 4 bytes give a
            // 12-byte array, which replaces tblFMR[1].
            var ms = new MemoryStream();
            foreach (var b in bytesOther)
            {
                ms.Write(b, 0, b.Length);
            }
            var reader = new System.IO.BinaryReader(ms);
            ms.Position = 0;

            tblFMR[1] = reader.ReadBytes((int)ms.Length); ;
        }

        /// <summary>
        /// Load hooks that call ResetLoadCache and ClearLoadCache, which have empty bodies.
        /// </summary>
        public override void OnPrepareForLoad()
        {
            ResetLoadCache();
        }

        public override void OnLoadFinished()
        {
            ClearLoadCache();
        }

        public void ResetLoadCache()
        {
           
        }

        public void ClearLoadCache()
        {
           
   
        }

    }

    public enum columnType
    {
        rowFloat,
        rowInt,
        value,
        keyFloat,
        keyInt
    }
}

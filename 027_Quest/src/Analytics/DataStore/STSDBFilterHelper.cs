/*
 * Static helpers for filter-fact tables in the view store. Each table maps a uint key to a uint
 * fact row ID, and its values serve as the set of fact rows that pass a filter. The helpers open,
 * drop, copy, bulk-fill, read back and prune these tables through the connector's
 * dbViewStoreEngine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using STSdb4.Database;

namespace Quest.Analytics.DataStore
{
    public class STSDBFilterHelper
    {
        /// <summary>
        /// Opens the named table. If that throws, it compacts the view engine and retries once, and
        /// a second failure propagates to the caller.
        /// </summary>
        public static void NewFilterFactTable(STSDBConnector _stsdbConnector, string tableName)
        {
            try
            {
                ITable<uint, uint> filterFactTable = _stsdbConnector.dbViewStoreEngine.OpenXTable<uint, uint>(tableName);
            }
            catch
            {
                _stsdbConnector.CompactViewEngine();
                ITable<uint, uint> filterFactTable = _stsdbConnector.dbViewStoreEngine.OpenXTable<uint, uint>(tableName);
            }
        }

        public static void DropFilterFactTable(STSDBConnector _stsdbConnector, string tableName)
        {
            _stsdbConnector.DropViewTable(tableName);
        }


        /// <summary>
        /// Overwrites destination entries that have matching keys, and leaves destination keys that
        /// are absent from the source in place.
        /// </summary>
        public static void CopyFilterFactTable(STSDBConnector _stsdbConnector, string sourceFFTable, string destFFTable)
        {
            ITable<uint, uint> source = _stsdbConnector.dbViewStoreEngine.OpenXTable<uint, uint>(sourceFFTable);
            ITable<uint, uint> dest = _stsdbConnector.dbViewStoreEngine.OpenXTable<uint, uint>(destFFTable);

            foreach (KeyValuePair<uint, uint> kv in source.Forward())
            {
                dest[kv.Key] = kv.Value;
            }
        }

        /// <summary>
        /// Keys are numbered from 1 in enumeration order, so input {42, 17} is stored as 1→42 and
        /// 2→17. Existing entries with keys 1..n are overwritten, and a null input writes nothing.
        /// </summary>
        public static void ExecuteBulkInsert(STSDBConnector _stsdbConnector, IEnumerable<uint> filterFact, string filterFactTableName)
        {
            if (filterFact != null)
            {
                ITable<uint, uint> tbl = _stsdbConnector.dbViewStoreEngine.OpenXTable<uint, uint>(filterFactTableName);
                uint i = 1;
                foreach (uint fr in filterFact)
                {
                    tbl[i] = fr;
                    i++;
                }
            }
        }



        /// <summary>
        /// Only the values are kept, so key order and duplicate row IDs are lost in the returned
        /// set.
        /// </summary>
        public static HashSet<uint> GetFilterFactByFactTable(STSDBConnector _stsdbConnector, string filterFactTableName)
        {
            HashSet<uint> filterFactData = new HashSet<uint>();
            ITable<uint, uint> filterFact = _stsdbConnector.dbViewStoreEngine.OpenXTable<uint, uint>(filterFactTableName);
            if (filterFact != null)
            {
                foreach (KeyValuePair<uint, uint> res in filterFact.Forward())
                {
                    filterFactData.Add(res.Value);
                }
            }
            return filterFactData;
        }

        /// <summary>
        /// Removes every entry whose fact row ID appears in rowsDeleted. Surviving keys are not
        /// renumbered, so gaps remain.
        /// </summary>
        public static void UpdateViewFiltersOnDimValueDelete(STSDBConnector _stsdbConnector, HashSet<uint> rowsDeleted, Filter objFilter)
        {
            if (_stsdbConnector.IsViewTablePresent(objFilter.ViewFilterFact))
            {
                ITable<uint, uint> filterFactTable = _stsdbConnector.dbViewStoreEngine.OpenXTable<uint, uint>(objFilter.ViewFilterFact);
                // Keys are collected first and deleted afterwards, so the table is not changed
                // while Forward() is still enumerating it.
                List<uint> frTobeDeleted = new List<uint>();
                if (filterFactTable.Count() > 0)
                {

                    foreach (KeyValuePair<uint, uint> kv in filterFactTable.Forward())
                    {
                        if (rowsDeleted.Contains(kv.Value))
                        {
                            frTobeDeleted.Add(kv.Key);
                        }
                    }
                }
                foreach (uint fr in frTobeDeleted)
                {
                    filterFactTable.Delete(fr);
                }
            }
        }
    }
}

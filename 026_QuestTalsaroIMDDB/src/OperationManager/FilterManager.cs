/*
 * Builds and combines filter fact tables, which are sets of UInt32 fact keys stored through
 * STSDBFilterHelper, and maps a filter onto the values of a shared column. Column and
 * shared-column filter fact tables are intersected into one effective set. That set is either
 * returned or bulk-inserted into a view filter fact table. Other methods copy, reload, read and
 * drop these tables through the connector given to the constructor. GetSharedDimValuesByFilter
 * caches column buffers on that connector and turns the fact keys that pass a filter into
 * dimension values of a second column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.QueryManager;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        /// <summary>
        /// Set once in the constructor and used by every table and cache call below.
        /// </summary>
        private STSDBConnector _stsdbConnector;
        private STSDBColumn dbFilterColumn;
        /// <summary>
        /// Searched last by GetFilterColumnsByName, and only when it is not null.
        /// </summary>
        public MirandaList<FactColumn> SelectedColumns;

        /// <summary>
        /// Filter Class Object.
        /// </summary>
        public Filter ObjFilterClass;
        public bool RemoveFilter;


        #region Filter Fact Regeneration

        #region Constructor

        /// <summary>
        /// ObjFilterClass is not set here, but GetFilterColumnsByName needs it before it is called.
        /// </summary>
        public FilterManager(STSDBConnector imdb)
        {
            _stsdbConnector = imdb;
        }

        /// <summary>
        /// The target table is dropped before the copy, so the copy never meets an existing table
        /// of that name.
        /// </summary>
        public void CreateFilterFactTableCopy(string oldFFTable, string newFFTable)
        {
            STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, newFFTable);
            STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, newFFTable);
            STSDBFilterHelper.CopyFilterFactTable(_stsdbConnector, oldFFTable, newFFTable);
        }

        /// <summary>
        /// Drop, create, then insert, so the table holds only the given keys and none from an
        /// earlier load.
        /// </summary>
        public void LoadIntoColumnFactTable(IEnumerable<UInt32> filterFact, string filterFactTableName)
        {
            STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, filterFactTableName);
            STSDBFilterHelper.NewFilterFactTable(_stsdbConnector, filterFactTableName);
            STSDBFilterHelper.ExecuteBulkInsert(_stsdbConnector, filterFact, filterFactTableName);
        }

        public HashSet<UInt32> ReadFromFilterFactTable(string filterFactTableName)
        {
            var FilterFact = STSDBFilterHelper.GetFilterFactByFactTable(_stsdbConnector, filterFactTableName);
            return FilterFact;
        }

        /// <summary>
        /// The view table is always dropped first. When both dictionaries are empty it is not
        /// recreated, so no view filter table remains. Otherwise it receives the intersection of
        /// every column table and every shared table. For example, column tables {1,2,3} and
        /// {2,3,4} with shared table {3,5} store {3}.
        /// </summary>
        public void UpdateViewFilterFact(Dictionary<string, string> factColFilterFacts, Dictionary<string, string> sharedColumnFilterFacts, string viewFilterFactTable)
        {
            STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, viewFilterFactTable);

            if (factColFilterFacts.Count > 0 || sharedColumnFilterFacts.Count > 0)
            {
                STSDBFilterHelper.NewFilterFactTable(_stsdbConnector, viewFilterFactTable);

                // Null means no column table has been read yet, which is different from an empty
                // set, where nothing passes.
                HashSet<UInt32> filterFacts = null;
                HashSet<UInt32> sharedFilterFacts;

                // The first table seeds a new set, and each later table narrows it with
                // IntersectWith, so only keys present in all tables survive.
                for (int i = 0; i < factColFilterFacts.Values.Count; i++)
                {
                    if (i == 0)
                        filterFacts = new HashSet<uint>(STSDBFilterHelper.GetFilterFactByFactTable(_stsdbConnector, factColFilterFacts.ElementAt(i).Value));
                    else
                        filterFacts.IntersectWith(STSDBFilterHelper.GetFilterFactByFactTable(_stsdbConnector, factColFilterFacts.ElementAt(i).Value));
                }

                sharedFilterFacts = null;

                for (int i = 0; i < sharedColumnFilterFacts.Values.Count; i++)
                {
                    if (i == 0)
                        sharedFilterFacts = new HashSet<uint>(STSDBFilterHelper.GetFilterFactByFactTable(_stsdbConnector, sharedColumnFilterFacts.ElementAt(i).Value));
                    else
                        sharedFilterFacts.IntersectWith(STSDBFilterHelper.GetFilterFactByFactTable(_stsdbConnector, sharedColumnFilterFacts.ElementAt(i).Value));
                }

                // Both sets cannot be null here, because the outer check guarantees at least one
                // dictionary is non-empty. If only shared tables exist, their intersection is used
                // alone.
                if (filterFacts != null)
                {
                    if (sharedFilterFacts != null)
                        filterFacts.IntersectWith(sharedFilterFacts);
                }
                else
                    filterFacts = sharedFilterFacts;

                STSDBFilterHelper.ExecuteBulkInsert(_stsdbConnector, filterFacts, viewFilterFactTable);
            }

        }

        //use the underlying stsdb filter helper that contains the individual ff by colname/agg pair colname
        //to generate the effective filter permutation
        public HashSet<UInt32> GetEffectiveFilterFact(Dictionary<string, string> factColFilterFacts, Dictionary<string, string> sharedColumnFilterFacts)
        {
            // Same intersection as UpdateViewFilterFact, but nothing is written. Null is returned
            // when both dictionaries are empty, meaning no filter at all, while an empty set means
            // no key passes.
            HashSet<UInt32> filterFacts = null;

            if (factColFilterFacts.Count > 0 || sharedColumnFilterFacts.Count > 0)
            {
                HashSet<UInt32> sharedFilterFacts;

                for (int i = 0; i < factColFilterFacts.Values.Count; i++)
                {
                    if (i == 0)
                        filterFacts = new HashSet<uint>(STSDBFilterHelper.GetFilterFactByFactTable(_stsdbConnector, factColFilterFacts.ElementAt(i).Value));
                    else
                        filterFacts.IntersectWith(STSDBFilterHelper.GetFilterFactByFactTable(_stsdbConnector, factColFilterFacts.ElementAt(i).Value));
                }

                sharedFilterFacts = null;

                for (int i = 0; i < sharedColumnFilterFacts.Values.Count; i++)
                {
                    if (i == 0)
                        sharedFilterFacts = new HashSet<uint>(STSDBFilterHelper.GetFilterFactByFactTable(_stsdbConnector, sharedColumnFilterFacts.ElementAt(i).Value));
                    else
                        sharedFilterFacts.IntersectWith(STSDBFilterHelper.GetFilterFactByFactTable(_stsdbConnector, sharedColumnFilterFacts.ElementAt(i).Value));
                }

                if (filterFacts != null)
                {
                    if (sharedFilterFacts != null)
                        filterFacts.IntersectWith(sharedFilterFacts);
                }
                else
                    filterFacts = sharedFilterFacts;

            }

            return filterFacts;
        }

        #endregion





        /// <summary>
        /// Lookup order after trimming the name: filtering columns by filter key or friendly name,
        /// then referenced aggregation columns by exact, case-sensitive InternalName, then
        /// SelectedColumns. The first match wins, and null is returned when nothing matches.
        /// </summary>
        private FactColumn GetFilterColumnsByName(string strName)
        {
            FactColumn col = null;
            strName = strName.Trim();

            col = findFCByFilterKeyOrFriendlyName(ObjFilterClass.FilteringFactColumns, strName);
            if (col == null)
            {
                // On no match, FirstOrDefault yields a default KeyValuePair whose Value is null,
                // so reading Value does not throw.
                col = ObjFilterClass.ReferrencedAggregationFactColumns.FirstOrDefault(f => f.Value.InternalName == strName).Value;
            }

            if (SelectedColumns != null && col == null)
            {
                col = findFCByFilterKeyOrFriendlyName(SelectedColumns, strName);
            }

            return col;

        }

        private FactColumn findFCByFilterKeyOrFriendlyName(MirandaList<FactColumn> fclist, string strName)
        {
            FactColumn col = null;

            if (fclist != null)
            {
                // Both comparisons ignore case through ToUpper, so "sales" matches a filter key
                // "SALES". A filter key match is preferred over a friendly name match.
                col = fclist.FirstOrDefault(fc => fc.FilterKeyName().ToUpper() == strName.ToUpper());
                if (col == null)
                {
                    col = fclist.FirstOrDefault(fc => fc.FriendlyName.ToUpper() == strName.ToUpper());
                }
            }

            return col;
        }

        /// <summary>
        /// Gets the connector's cached column for the fact column and caches it in
        /// DimsByRowAndFmrByRow mode, whose buffers GetSharedDimValuesByFilter reads. A null column
        /// gives null.
        /// </summary>
        STSDBColumn CacheDimFmrBuffers(FactColumn factColumn)
        {
            if (factColumn != null)
            {
                var stsdbColumn = (STSDBColumn)_stsdbConnector.GetOrAddCachedColumn(factColumn);
                stsdbColumn.Cache(ColumnCacheMode.DimsByRowAndFmrByRow);
                return stsdbColumn;
            }

            return null;
        }

        /// <summary>
        /// Counterpart of CacheDimFmrBuffers; it tolerates null.
        /// </summary>
        private void UnCacheBuffers(STSDBColumn s)
        {
            if (s != null)
                s.ClearCache();
        }


        /// <summary>
        /// For each filter, drops its column tables, its shared tables and its view table. A null
        /// dictionary drops nothing.
        /// </summary>
        public void ClearAllFilterFactTables(Dictionary<string, Filter> existingFilters)
        {
            if (existingFilters == null)
                return;

            foreach (var item in existingFilters)
            {
                var eFilter = item.Value;
                foreach (var colFilter in eFilter.ColumnFilterFacts)
                {
                    STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, colFilter.Value);
                }
                foreach (var sharedFilter in eFilter.SharedFilterFacts)
                {
                    STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, sharedFilter.Value);
                }
                STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, eFilter.ViewFilterFact);
            }
        }

        /// <summary>
        /// The result depends on whether the filter fact table exists. If it does, only rows whose
        /// fact keys are in it contribute keys of sharedFc. Otherwise every row of sharedFc
        /// contributes. Those keys then select matching entries of otherDSFsharedFc.
        /// </summary>
        public IEnumerable<object> GetSharedDimValuesByFilter(
                FactColumn filterfc,
                FactColumn sharedFc,
                FactColumn otherDSFsharedFc,
                string filterfactTable)
        {
            HashSet<UInt32> filterfactTable_test = null;
            // A missing table is treated as no filter, leaving filterfactTable_test null.
            bool isview = _stsdbConnector.IsViewTablePresent(filterfactTable);
            if (isview)
            {
                isview = _stsdbConnector.IsViewTablePresent(filterfactTable);
                filterfactTable_test = ReadFromFilterFactTable(filterfactTable);
            }

            #region calculate shared values from the shared column's row buffer
            // sharedFc must not be null, because a null column leaves no buffer to read below.
            var filtersharedfcDimKeys_buffer = CacheDimFmrBuffers(sharedFc);

            HashSet<double> filtersharedfcDimKeys_test = new HashSet<double>();
            if (filterfactTable_test != null)
            {
                // The row buffer maps each fact key to a nullable double key. For example, filter
                // {10,11} over buffer {10→5, 11→5, 12→7} collects {5}; duplicates collapse in the
                // HashSet.
                var t_res = filtersharedfcDimKeys_buffer.t_existing_fmrbyrow_buffer.Where(f => filterfactTable_test.Contains(f.Key))
                                           .Select(f => f.Value);
                foreach (var item in t_res)
                {
                    double t_k = item.Value;
                    filtersharedfcDimKeys_test.Add(t_k);
                }

            }
            else
            {
                // Unfiltered case: every row's key is collected.
                var t_res = filtersharedfcDimKeys_buffer.t_existing_fmrbyrow_buffer.Select(f => f.Value);
                foreach (var item in t_res)
                {
                    double t_k = item.Value;
                    filtersharedfcDimKeys_test.Add(t_k);
                }
            }


            #endregion

            // otherDSFsharedFc is dereferenced for its DataType right after, so it must not be
            // null.
            var otherDSFsharedfc_buffer = CacheDimFmrBuffers(otherDSFsharedFc);

            // The branches return deferred LINQ queries, which read the cached buffers only when
            // enumerated.
            if (otherDSFsharedFc.DataType == DataType.String)
            {
                var dbColShared = otherDSFsharedfc_buffer as STSDBStringColumn;
                // For strings, the buffer key is compared with the collected keys, and the buffer
                // value is returned.
                var t_res = dbColShared.t_dimbykey_buffer.Where(d => filtersharedfcDimKeys_test.Contains(d.Key)).Select(d => d.Value);
                return t_res;
            }
            else if (otherDSFsharedFc.DataType == DataType.Numeric)
            {
                var dbColShared = otherDSFsharedfc_buffer as STSDBNumericColumn;
                // For numbers, each entry's Value is compared, and the entry itself is returned
                // boxed.
                var t_res = dbColShared.t_dimbykey_buffer.Where(d => filtersharedfcDimKeys_test.Contains(d.Value)).Select(d => (object)d);
                return t_res;
            }
            else if (otherDSFsharedFc.DataType == DataType.Date)
            {
                var dbColShared = otherDSFsharedfc_buffer as STSDBDateColumn;
                // For dates, each entry is converted to a double key through ConvertToDouble for
                // the match. It is converted again and turned into a date part according to
                // DateViewOption.
                var t_res = dbColShared.t_dimbykey_buffer.Where(d => filtersharedfcDimKeys_test.Contains(dbColShared.ConvertToDouble(d).Value)).Select(d => DataAccess.getDatePartfromKey(dbColShared.ConvertToDouble(d).Value, otherDSFsharedFc.DateViewOption));
                return t_res;
            }
            else if (otherDSFsharedFc.DataType == DataType.Time)
            {
                // Same matching as the date branch, but the nullable double goes to
                // FilterExtensions.getTimePartfromKey.
                var dbColShared = otherDSFsharedfc_buffer as STSDBTimeColumn;
                // Time keys hold HHmmss, so their parts are read as times.
                var t_res = dbColShared.t_dimbykey_buffer.Where(d => filtersharedfcDimKeys_test.Contains(dbColShared.ConvertToDouble(d).Value)).Select(d => FilterExtensions.getTimePartfromKey(dbColShared.ConvertToDouble(d), otherDSFsharedFc.DateViewOption));
                return t_res;
            }

            // Any other data type yields an empty list rather than null.
            return new List<object>();
        }

        #endregion
    }
}

/*
 * Turns in-memory column buffers into raw fact data keyed by row. MapFactColumnsToDBColumns sorts
 * the view's fact columns into dimensions, date parts and measures, records each one's position
 * among the fact columns, and caches their values. FetchFilterFact can then load a restricted set
 * of row IDs. Build groups each row's measure values under a hash of its dimension and date-part
 * values. BuildRawFactWithAllRows is a separate path that caches every fact column and copies each
 * row into one array, and GetRowIterator reads the allColumns list that this path fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;

namespace Quest.Talsaro.IMDDB.QueryManager
{
    /// <summary>
    /// Holds a date or time column, its position among the fact columns, and the date or time part
    /// that Build extracts from it.
    /// </summary>
    public class DatePart
    {
        public STSDBColumn Col { get; set; }
        public int ColIndex { get; set; }
        public Quest.Analytics.Model.Enums.DateOptionView DateOptionView { get; set; }

        public DatePart(STSDBColumn col, int colIndex, Quest.Analytics.Model.Enums.DateOptionView dateOptionView)
        {
            Col = col;
            ColIndex = colIndex;
            DateOptionView = dateOptionView;
        }
    }

    public class RawFactBuilder
    {
        private List<FactColumn> _factColumns;
        private STSDBConnector _imdbConnector;
        private string _filterFact;
        /// <summary>
        /// Stays empty until MapFactColumnsToDBColumns finds a "Count of rows" column. Build
        /// compares each measure's IMDBColumnName against this value.
        /// </summary>
        private string countOfRowsColInternalName = String.Empty;
        
        public List<STSDBColumn> dimensions = new List<STSDBColumn>();
        public List<STSDBColumn> measures = new List<STSDBColumn>();
        public List<STSDBColumn> dateparts = new List<STSDBColumn>();
        public List<STSDBColumn> allColumns = new List<STSDBColumn>();

        public Dictionary<int, int> dimcolumnOrderMapping = new Dictionary<int, int>(); // mapping for col position in DimensionQuery Result. Result column position start from 0 for every Resulset
        /// <summary>
        /// The key is an index into measures, and the value lists every fact-column position that
        /// reads that measure. If the same IMDB column appears as Sum at position 2 and Avg at
        /// position 4, the entry is {0: [2, 4]}.
        /// </summary>
        public Dictionary<int, List<int>> mesurecolOrderMapping = new Dictionary<int, List<int>>();
        public List<DatePart> datePartsOrdermappingNew = new List<DatePart>(); // mapping for col position in DimensionQuery Result. Result column position start from 0 for every Resulset
        /// <summary>
        /// Defaults to empty, so if useFilterFact is true and FetchFilterFact was not called, Build
        /// and BuildRawFactWithAllRows visit no rows.
        /// </summary>
        public IEnumerable<uint> FilterFact = new List<uint>();

        public bool useFilterFact;
        /// <summary>
        /// Used only by BuildRawFactWithAllRows. When it is true and no filter applies, rows are
        /// visited in ascending row-ID order.
        /// </summary>
        public bool getRowID;
        public string DSname;
        /// <summary>
        /// Each value holds one linked list per measure, in the order of measures, and gains one
        /// entry per row whose key hashes here.
        /// </summary>
        public Dictionary<string, List<LinkedList<double?>>> RawFact = new Dictionary<string, List<LinkedList<double?>>>();
        /// <summary>
        /// Each array holds one row's values in _factColumns order.
        /// </summary>
        public List<double?[]> RawFactAllRows = new List<double?[]>();

        public RawFactBuilder(STSDBConnector imdbConnector, List<FactColumn> viewfactColumns, string filterFact, string dsName)
        {
            _imdbConnector = imdbConnector;
            _factColumns = viewfactColumns;
            _filterFact = filterFact;
            // Decided once here, from whether a view table named by filterFact exists.
            useFilterFact = _imdbConnector.IsViewTablePresent(_filterFact);
            DSname = dsName;
        }

        public void MapFactColumnsToDBColumns()
        {
            // Advances for every fact column, including skipped ones with a null FriendlyName or
            // no cached column, so each recorded position stays the column's index in
            // _factColumns.
            int colOrderIndex = 0;

            foreach (FactColumn fc in _factColumns)
            {
                if (fc.FriendlyName != null)
                {
                    STSDBColumn col = (STSDBColumn)_imdbConnector.GetOrAddCachedColumn(fc);
                    if (col != null)
                    {

                        // A column without an aggregate is a dimension, unless it has a date
                        // option other than None, DateTime or Time and is not a string; in that
                        // case it becomes a date part.
                        if (fc.Aggregate == Quest.Analytics.Model.Enums.AggregateType.None)
                        {
                            //dimension
                            if (fc.DateViewOption == Quest.Analytics.Model.Enums.DateOptionView.None ||
                                fc.DateViewOption == Quest.Analytics.Model.Enums.DateOptionView.DateTime ||
                                fc.DateViewOption == Quest.Analytics.Model.Enums.DateOptionView.Time ||
                                fc.DataType == Quest.Analytics.Model.Enums.DataType.String)
                            {
                                dimensions.Add(col);
                                // If fact columns 0 and 3 are the only dimensions, the mapping
                                // becomes {0: 0, 1: 3}.
                                dimcolumnOrderMapping[dimensions.Count - 1] = colOrderIndex;
                            }
                            else
                            {
                                //date parts
                                dateparts.Add(col);
                                datePartsOrdermappingNew.Add(new DatePart(col, colOrderIndex, fc.DateViewOption));
                            }
                        }
                        else
                        {
                            //measures
                            var measureCol = measures.Find(f => f.IMDBColumnName == fc.IMDBColumnName);
                            // Measures are deduplicated by IMDBColumnName, and only the first
                            // matching column object is kept in measures.
                            if (measureCol == null)
                            {
                                measures.Add(col);
                                mesurecolOrderMapping[measures.Count - 1] = new List<int>() { colOrderIndex };
                            }
                            else
                            {
                                //duplicate measure (measure is queried as different aggregate)
                                mesurecolOrderMapping[measures.IndexOf(measureCol)].Add(colOrderIndex);
                            }
                        }
                        // MirandaUI adds a measure called "Count of rows" for chart axis, it should not be cached as it is not present in IMDB storage
                        if (fc.FriendlyName.Equals("Count of rows"))
                        {
                            countOfRowsColInternalName = fc.InternalName;
                        }
                        else
                        {
                            // String columns are cached in Dictionary mode and all other columns
                            // in FullFill. The "Count of rows" column is still classified above
                            // but is never cached.
                            col.Cache(col.DataType == Quest.Analytics.Model.Enums.DataType.String ?
                                        Quest.Analytics.Model.Enums.ColumnCacheMode.Dictionary :
                                        Quest.Analytics.Model.Enums.ColumnCacheMode.FullFill);
                        }
                    }
                }
                colOrderIndex++;
            }
        }
        /// <summary>
        /// Must run before Build whenever useFilterFact is true.
        /// </summary>
        public void FetchFilterFact()
        {
            if (useFilterFact)
            {
                FilterFact = _imdbConnector.GetFilterFact(_filterFact);
            }
        }

        public void Build()
        {
            // The first dimension, otherwise the first date part, otherwise the first measure,
            // supplies the row IDs. If all three lists are empty, indexing measures[0] throws.
            STSDBColumn col0 = dimensions.Count == 0 ? (dateparts.Count == 0 ? measures[0] : dateparts[0]) : dimensions[0];
            IEnumerable<uint> iterateRows = useFilterFact ? FilterFact : col0.t_existing_fmrbyrow_buffer.Select(v => v.Key);

            int i = 0;
            foreach (uint rowID in iterateRows)
            {
                List<object> keyComps = new List<object>();
                List<LinkedList<double?>> rawValComps = null;

                i = 0;
                foreach (STSDBColumn dim in dimensions)
                {
                    keyComps.Add(dim.t_existing_fmrbyrow_buffer[rowID]);
                    ++i;
                }
                // Date-part components follow all dimension components. A column that is neither a
                // date column nor a time column adds no component.
                foreach (DatePart d in datePartsOrdermappingNew)
                {
                    if (d.Col is STSDBDateColumn)
                    {
                        string key = d.Col.t_existing_fmrbyrow_buffer[rowID].ToString();
                        // A non-empty key is padded with zeros to 14 characters, so a 13-character
                        // value gains one leading '0'. An empty key passes through unchanged.
                        key = String.IsNullOrEmpty(key) ? key : key.PadLeft(14, '0'); // needed for "Date view option" where Key ==null

                        keyComps.Add(DataAccess.GetDatePartfromKey(key, d.DateOptionView));

                    }
                    else if (d.Col is STSDBTimeColumn)
                    {
                        string key = d.Col.t_existing_fmrbyrow_buffer[rowID].ToString();
                        // Time keys are padded the same way, to 6 characters.
                        key = String.IsNullOrEmpty(key) ? key : key.PadLeft(6, '0'); // needed for "Date view option" where Key ==null

                        keyComps.Add(DataAccess.GetTimePartfromKey(key, d.DateOptionView));
                    }
                }

                // Rows with identical key components produce the same hash and so add their values
                // to the same RawFact entry.
                string keyHash = DataAccess.GetKeyHash(keyComps);
                if (RawFact.ContainsKey(keyHash))
                {
                    rawValComps = RawFact[keyHash];
                }
                else
                {
                    // A new entry starts with one empty list per measure, so index i below lines
                    // up with measures.
                    rawValComps = new List<LinkedList<double?>>();
                    foreach (var m in measures)
                    {
                        rawValComps.Add(new LinkedList<double?>());
                    }
                }


                i = 0;
                foreach (STSDBColumn msr in measures)
                {
                    if (msr.IMDBColumnName == countOfRowsColInternalName)
                    {
                        // Each row adds 1 for the count column, so the length or sum of that list
                        // is the row count for the key.
                        rawValComps[i].AddLast(1);
                    }
                    else
                    {
                        rawValComps[i].AddLast(msr.t_existing_fmrbyrow_buffer[rowID]);
                    }
                    ++i;
                }

                // Stores a newly created entry. For an existing key it assigns the same list
                // object again.
                RawFact[keyHash] = rawValComps;
            }
        }

        /// <summary>
        /// Does not depend on MapFactColumnsToDBColumns. It caches every fact column in Dictionary
        /// mode and adds it to allColumns.
        /// </summary>
        public void BuildRawFactWithAllRows()
        {
            for (int i = 0; i < _factColumns.Count; i++)
            {
                STSDBColumn col = (STSDBColumn)_imdbConnector.GetOrAddCachedColumn(_factColumns[i]);
                this.allColumns.Add(col);
                col.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.Dictionary);
            }

            // The first fact column supplies the row IDs when no filter applies.
            STSDBColumn col0 = allColumns[0];
            IEnumerable<uint> iterateRows = null;
            if (getRowID)
            {
                iterateRows = useFilterFact ? FilterFact : col0.t_existing_fmrbyrow_buffer.OrderBy(v => v.Key).Select(v => v.Key);
            }
            else
            {
                iterateRows = useFilterFact ? FilterFact : col0.t_existing_fmrbyrow_buffer.Select(v => v.Key);
            }
            foreach (uint rowID in iterateRows)
            {
                // Sized by _factColumns.Count, which matches allColumns.Count when allColumns was
                // empty before the loop above.
                double?[] xArr = new double?[_factColumns.Count];
                for (int i = 0; i < allColumns.Count; i++)
                {
                    xArr[i] = allColumns[i].t_existing_fmrbyrow_buffer[rowID];
                }
                RawFactAllRows.Add(xArr);
            }
        }

        /// <summary>
        /// Reads allColumns[0], so BuildRawFactWithAllRows must have run first. Without a filter it
        /// returns row IDs in ascending order.
        /// </summary>
        public IEnumerable<uint> GetRowIterator()
        {
            if (!useFilterFact)
                return allColumns[0].t_existing_fmrbyrow_buffer.OrderBy(v=>v.Key).Select(v=>v.Key);
            else
                return FilterFact;
        }
    }
}

/*
 * Turns cached in-memory columns into result rows, for queries over one dataset or over several
 * joined datasets. GetAppropritateDataReader picks a query plan from the fact columns and the
 * result type, then hands off to one of the GetData* iterators. Those iterators cache the needed
 * columns, narrow the row ids by an optional filter view, decode stored keys into text, dates,
 * times or numbers, and aggregate measures. Multi-dataset readers first order the datasets with
 * GetRequiredDatasets, then spread the columns over them with SplitColumnsOverDataset, and merge
 * each dataset's groups by their '|'-joined key text. The remaining helpers convert keys, build
 * row key hashes, and copy reader rows into DataTable or FastTable results with renamed columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Talsaro.IMDDB.Extensions;

namespace Quest.Talsaro.IMDDB.QueryManager
{
    /// <summary>
    /// Holds only static methods and one constant, so no state survives between calls. Every
    /// GetData* reader is an iterator method, so no column is cached and no row is produced until
    /// the caller starts enumerating the returned sequence.
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// Friendly name of the synthetic row-count column. The same constant, lower-cased with
        /// spaces turned into underscores ("count_of_rows"), is matched against IMDBColumnName, so
        /// either name identifies that column.
        /// </summary>
        private const string COUNT_OF_ROWS = "Count of rows";

        /// <summary>
        /// Yields the distinct values of one column, optionally limited to the rows of a filter
        /// view. Distinct stored keys are gathered first, then each key is decoded by the column's
        /// data type into the row's only cell. The same DBDataAccessRow instance is overwritten and
        /// yielded for every value, so a caller must copy it before asking for the next one. Values
        /// come out in HashSet enumeration order, which follows neither the stored order nor any
        /// sort.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetDataQ1(STSDBConnector imdbConnector, FactColumn factCol, string filterfactName)
        {
            var col = imdbConnector.GetOrAddCachedColumn(factCol) as STSDBColumn;
            IEnumerable<uint> filterFact = new List<uint>();

            // A filter view that exists but holds no row ids means no row passes, so the reader
            // yields nothing. Only a missing view means that all rows are read.
            bool useFilterFact = imdbConnector.IsViewTablePresent(filterfactName);
            if (useFilterFact)
            {
                filterFact = imdbConnector.GetFilterFact(filterfactName);
                if (filterFact.Count() == 0)
                    yield break;
            }
            // BYROW_BOTH is the mode used wherever t_dimbykey_buffer lookups follow. Where only
            // BYROW_BUFFER is requested, string columns get an extra Reverse_Lookup before their
            // keys are decoded.
            col.Cache(ColumnCacheMode.BYROW_BOTH);

            // Collects distinct stored keys rather than decoded values, so two rows decoding to
            // the same text still share one key. A null key is kept as a single entry.
            HashSet<double?> HashKeys = new HashSet<double?>();

            if (useFilterFact)
            {
                // With a filter, each filtered row id is used directly as the key into the row
                // buffer, so only those rows contribute keys.
                foreach (var row in filterFact)
                {
                    if (!HashKeys.Contains(col.t_existing_fmrbyrow_buffer[row]))
                        HashKeys.Add(col.t_existing_fmrbyrow_buffer[row]);
                }
            }
            else
            {
                // Without a filter, every row present in the column's row buffer contributes its
                // key.
                foreach (var row in col.t_existing_fmrbyrow_buffer.Keys)
                {
                    if (!HashKeys.Contains(col.t_existing_fmrbyrow_buffer[row]))
                        HashKeys.Add(col.t_existing_fmrbyrow_buffer[row]);
                }
            }

            // Passing false builds a row with no leading row-id slot, so value 0 of the row is the
            // column itself. The all-rows readers pass true and write the row id into slot 0.
            var dRow = DBDataAccessRow.FromFactColumns(new MirandaList<FactColumn>() { factCol }, false);
            switch (col.DataType)
            {
                case DataType.String:
                    var colString = col as STSDBStringColumn;
                    // String keys are dictionary keys into t_dimbykey_buffer. Convert.ToInt64 on a
                    // boxed null returns 0, so a null key is looked up as key 0.
                    var dimValues = HashKeys.Select(i => Convert.ToInt64(i));
                    foreach (var item in dimValues)
                    {
                        dRow[0] = colString.t_dimbykey_buffer[item];
                        yield return dRow;
                    }
                    break;
                case DataType.Date:
                    var colDate = col as STSDBDateColumn;
                    foreach (var item in HashKeys)
                    {
                        // GetDateTimeByKey returns display text. It gives null for a null key or
                        // for a date that decodes to DateTime.MinValue.
                        dRow[0] = GetDateTimeByKey(colDate, item);
                        yield return dRow;
                    }
                    break;
                case DataType.Time:
                    var colTime = col as STSDBTimeColumn;
                    foreach (var item in HashKeys)
                    {
                        dRow[0] = GetDateTimeByKey(colTime, item);
                        yield return dRow;
                    }
                    break;
                case DataType.Numeric:
                    var breakDownvalues = HashKeys.Select(i => Convert.ToDouble(i));
                    var colNumeric = col as STSDBNumericColumn;
                    foreach (var item in breakDownvalues)
                    {
                        dRow[0] = item;
                        yield return dRow;
                    }
                    break;
            }
        }

        /// <summary>
        /// Grouped query over one dataset. RawFactBuilder groups rows by the '|'-joined keys of the
        /// dimension and date-part columns, and for each group it gathers one list of raw values
        /// per measure. Each group becomes a new output row: dimension segments are decoded into
        /// their output slots, date-part segments are copied as text, and each measure list is
        /// aggregated once for every output column fed by that measure. The builder calls must run
        /// in the order shown, and factColumns[0].Name is passed as the dataset name.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetDataQ5(STSDBConnector imdbConnector, MirandaList<FactColumn> factColumns, string filterfactName)
        {
            RawFactBuilder rfbuilder = new RawFactBuilder(imdbConnector, factColumns, filterfactName, factColumns[0].Name);

            // The filter is fetched before mapping and building. A filter view that is present but
            // empty ends the reader before any grouping work is done.
            rfbuilder.FetchFilterFact();
            if (rfbuilder.useFilterFact && rfbuilder.FilterFact.Count() == 0)
                yield break;

            // Mapping fact columns to database columns must follow FetchFilterFact and come before
            // Build. Build fills RawFact, which the loop below reads.
            rfbuilder.MapFactColumnsToDBColumns();
            rfbuilder.Build();

            int i = 0;
            foreach (var item in rfbuilder.RawFact)
            {
                // Key layout: one segment per dimension, in rfbuilder.dimensions order, followed
                // by one segment per date part. For key "12|null|3" with two dimensions and one
                // date part, segments 0 and 1 are dimension keys and segment 2 is the date-part
                // text.
                var splitKeys = item.Key.Split('|');

                // A fresh row is created for every group, so rows yielded here stay independent of
                // each other, unlike the reused row in GetDataQ1.
                var dbAccessRow = DBDataAccessRow.FromFactColumns(factColumns, false);
                // Dimension
                i = 0;
                foreach (var dim in rfbuilder.dimensions)
                {
                    // i walks rfbuilder.dimensions and splitKeys in step. dimcolumnOrderMapping[i]
                    // gives the output column that dimension i is written to, which need not equal
                    // i.
                    STSDBColumn col = rfbuilder.dimensions[i];

                    switch (col.DataType)
                    {
                        case DataType.String:
                            // String segments are integer keys into the column's
                            // t_dimbykey_buffer, which maps them back to display text.
                            var key = Convert.ToInt64(splitKeys[i]);
                            dbAccessRow[rfbuilder.dimcolumnOrderMapping[i]] = (rfbuilder.dimensions[i] as STSDBStringColumn).t_dimbykey_buffer[key];
                            break;
                        case DataType.Numeric:
                            // An absent numeric key arrives as the text "null" and becomes a null
                            // cell. Any other segment is parsed as a double.
                            dbAccessRow[rfbuilder.dimcolumnOrderMapping[i]] = splitKeys[i] == "null" ? (double?)null : Convert.ToDouble(splitKeys[i]);
                            break;
                        case DataType.Date:
                            string c = splitKeys[i];
                            // A date or time segment counts as null when it contains "null".
                            // Otherwise the number goes through GetDateTimeByKey, which pads it
                            // and formats it for display.
                            double? lkDate = c == null || c.Contains("null") ? (double?)null : Convert.ToDouble(c);
                            dbAccessRow[rfbuilder.dimcolumnOrderMapping[i]] = GetDateTimeByKey(col, lkDate);
                            break;
                        case DataType.Time:
                            string s = splitKeys[i];
                            double? lkTime = s == null || s.Contains("null") ? (double?)null : Convert.ToDouble(s);
                            dbAccessRow[rfbuilder.dimcolumnOrderMapping[i]] = GetDateTimeByKey(col, lkTime);
                            break;
                    }
                    i++;
                }
                // Date Part
                var x = 0;
                foreach (var item5 in rfbuilder.datePartsOrdermappingNew)
                {
                    // Date-part segments sit after all dimension segments, so part x is read from
                    // segment x + dimensions.Count; with two dimensions, the first part is segment
                    // 2. The text is stored unchanged at the ColIndex that the mapping carries.
                    var valueToSet = splitKeys[x + rfbuilder.dimensions.Count];
                    dbAccessRow[item5.ColIndex] = valueToSet;
                    x++;
                }
                // Measures
                i = 0;
                // item.Value holds one list per measure, in rfbuilder.measures order.
                // mesurecolOrderMapping[i] lists every output column fed by measure i, so one
                // value list can feed several output columns that differ only in their aggregate.
                foreach (LinkedList<double?> item2 in item.Value)
                {
                    switch (rfbuilder.measures[i].DataType)
                    {
                        case DataType.Numeric:

                            foreach (var col in rfbuilder.mesurecolOrderMapping[i])
                            {
                                double computedvalue = item2.ComputeAggregateValue(factColumns[col].Aggregate);
                                dbAccessRow[col] = computedvalue;
                            }
                            break;

                        case DataType.String:
                            // String measures hold dictionary keys. LookUpDimValues turns them
                            // into text before the string aggregate is applied.
                            var measureStringCol = rfbuilder.measures[i] as STSDBStringColumn;
                            foreach (var col in rfbuilder.mesurecolOrderMapping[i])
                            {
                                dbAccessRow[col] = LookUpDimValues(item2, measureStringCol).ComputeStringAggregateValue(factColumns[col].Aggregate);
                            }
                            break;

                        case DataType.Date:

                            foreach (var col in rfbuilder.mesurecolOrderMapping[i])
                            {
                                // A distinct count of dates is always taken over whole date
                                // values, whatever the view option, and its result is stored as
                                // text.
                                if (factColumns[col].Aggregate == AggregateType.DISTINCT_COUNT)
                                {
                                    dbAccessRow[col] = ToDateDimValues(item2).ComputeDateAggregateValue(factColumns[col].Aggregate).ToString();
                                    continue;
                                }
                                else
                                {
                                    // Other aggregates depend on the view. Whole Date or DateTime
                                    // values use date aggregation, the Quarter view uses string
                                    // aggregation over quarter labels, and any other part view
                                    // aggregates the extracted part as a number.
                                    if (factColumns[col].DateViewOption == DateOptionView.DateTime || factColumns[col].DateViewOption == DateOptionView.Date)
                                        dbAccessRow[col] = ToDateDimValues(item2).ComputeDateAggregateValue(factColumns[col].Aggregate).ToString();
                                    else if (factColumns[col].DateViewOption == DateOptionView.Quarter)
                                        dbAccessRow[col] = ToDateDimQuartesValues(item2).ComputeStringAggregateValue(factColumns[col].Aggregate).ToString();
                                    else
                                        dbAccessRow[col] = ToDateDimPartValues(item2, factColumns[col].DateViewOption).ComputeAggregateValue(factColumns[col].Aggregate);
                                }
                            }
                            break;

                        case DataType.Time:

                            foreach (var col in rfbuilder.mesurecolOrderMapping[i])
                            {
                                // Time measures follow the same split. A distinct count, or the
                                // Time view, aggregates whole times and stores text; other views
                                // aggregate the numeric part taken from each key.
                                if (factColumns[col].Aggregate == AggregateType.DISTINCT_COUNT)
                                    dbAccessRow[col] = ToTimeDimValues(item2).ComputeTimeAggregateValue(factColumns[col].Aggregate).ToString();
                                else
                                {
                                    DateOptionView option = factColumns[col].DateViewOption;
                                    if (option == DateOptionView.Time)
                                        dbAccessRow[col] = ToTimeDimValues(item2).ComputeTimeAggregateValue(factColumns[col].Aggregate).ToString();
                                    else
                                        dbAccessRow[col] = ToTimeDimPartValues(item2, factColumns[col].DateViewOption).ComputeAggregateValue(factColumns[col].Aggregate);
                                }
                            }
                            break;
                    }
                    i++;
                }
                yield return dbAccessRow;
            }
        }

        /// <summary>
        /// Aggregate-only query that yields exactly one row, with one value per fact column. Each
        /// column's values over the filtered rows, or over all rows, are reduced with its
        /// aggregate. A lone "Count of rows" column is answered from row counts alone. When a
        /// row-count column appears among other columns, it takes the value count of the last
        /// column aggregated.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetDataQ6(STSDBConnector imdbConnector, MirandaList<FactColumn> factColumns, string filterfactName)
        {
            // One row instance is filled slot by slot and yielded once at the end.
            var fr = DBDataAccessRow.FromFactColumns(factColumns, false);
            // Unlike GetDataQ1 and GetDataQ5, an empty filter view does not end the reader early.
            // Counts come out as 0 and every aggregate runs over an empty sequence.
            IEnumerable<uint> filterFact = new List<uint>();
            bool useFilterFact = imdbConnector.IsViewTablePresent(filterfactName);
            if (useFilterFact)
                filterFact = imdbConnector.GetFilterFact(filterfactName);

            // Matches either the friendly name or the IMDB name "count_of_rows". Example: with a
            // filter of 250 row ids the cell is 250; without a filter it is the number of entries
            // in that column's row buffer.
            if (factColumns.Count == 1 && (factColumns[0].FriendlyName == COUNT_OF_ROWS || factColumns[0].IMDBColumnName == COUNT_OF_ROWS.ToLower().Replace(" ", "_")))
            {
                FactColumn fc = factColumns[0];

                if (useFilterFact)
                    fr[0] = filterFact.Count();
                else
                {
                    STSDBColumn col = imdbConnector.GetOrAddCachedColumn(fc) as STSDBColumn;
                    col.Cache(ColumnCacheMode.BYROW_BUFFER);
                    fr[0] = Convert.ToDouble(col.t_existing_fmrbyrow_buffer.Count());
                }
                yield return fr;
                yield break;
            }

            double countOfRows = 0;
            int index = 0;
            foreach (var fc in factColumns)
            {
                // Columns with a null friendly name, and the row-count column, are skipped here,
                // so their cells keep whatever FromFactColumns put there. The row-count cell is
                // filled after the loop.
                if (fc.FriendlyName != null && fc.FriendlyName != COUNT_OF_ROWS && fc.IMDBColumnName != COUNT_OF_ROWS.ToLower().Replace(" ", "_"))
                {
                    STSDBColumn col = imdbConnector.GetOrAddCachedColumn(fc) as STSDBColumn;
                    col.Cache(ColumnCacheMode.BYROW_BUFFER);
                    // Loading whole column in the memory if column is string
                    if (col.DataType == DataType.String)
                        col.Cache(ColumnCacheMode.Reverse_Lookup);
 
                    // FilteredValues is lazy. It is enumerated once for the aggregate and again
                    // for countOfRows, and each enumeration reads the buffer afresh.
                    IEnumerable<double?> FilteredValues = GetFilteredValues(filterFact, useFilterFact, col);

                    switch(col.DataType)
                    {
                        case DataType.Numeric:
                            fr[index] = FilteredValues.ComputeAggregateValue(fc.Aggregate);
                            break;
                        case DataType.String:
                            fr[index] = LookUpDimValues(FilteredValues, col as STSDBStringColumn).ComputeStringAggregateValue(fc.Aggregate);
                            break;
                        case DataType.Date:
                            // Quarter, whole-date and part views are handled as in GetDataQ5.
                            // factColumns[index] is the same column as fc, because index counts
                            // every column, skipped ones included.
                            if (fc.DateViewOption == DateOptionView.Quarter)
                                fr[index] = ToDateDimQuartesValues(FilteredValues).ComputeStringAggregateValue(factColumns[index].Aggregate).ToString();
                            else if (fc.DateViewOption == DateOptionView.DateTime || fc.DateViewOption == DateOptionView.Date)
                                fr[index] = ToDateDimValues(FilteredValues).ComputeDateAggregateValue(factColumns[index].Aggregate).ToString();
                            else
                                fr[index] = ToDateDimPartValues(FilteredValues, factColumns[index].DateViewOption).ComputeAggregateValue(factColumns[index].Aggregate);
                            break;
                        case DataType.Time:
                            // The Time view aggregates whole times as text; every other view
                            // aggregates the numeric part extracted from each key.
                            DateOptionView option = fc.DateViewOption;
                            if (option == DateOptionView.Time)
                                fr[index] = ToTimeDimValues(FilteredValues).ComputeTimeAggregateValue(factColumns[index].Aggregate).ToString();
                            else
                                fr[index] = ToTimeDimPartValues(FilteredValues, factColumns[index].DateViewOption).ComputeAggregateValue(factColumns[index].Aggregate);
                            break;
                    }

                    // Overwritten for each aggregated column, so it ends up holding the last
                    // column's count. With a filter, this equals the number of filtered row ids.
                    countOfRows = FilteredValues.Count();
                }

                index++;
            }

            // When a row-count column is present it receives countOfRows. If no other column was
            // aggregated, it stays 0.
            var countofRowsCol = factColumns.FirstOrDefault(f => f.FriendlyName == COUNT_OF_ROWS || f.IMDBColumnName == COUNT_OF_ROWS.ToLower().Replace(" ", "_"));
            if (countofRowsCol != null)
            {
                fr[factColumns.IndexOf(countofRowsCol)] = countOfRows;
            }
            yield return fr;
        }

        /// <summary>
        /// Returns keys lazily. With no filter, it gives every buffer value in buffer order. With a
        /// filter, it does one buffer lookup per filtered row id, in the filter's order, and
        /// repeats a row id as often as the filter lists it.
        /// </summary>
        private static IEnumerable<double?> GetFilteredValues(IEnumerable<uint> filterFact, bool useFilterFact, STSDBColumn col)
        {
            if (!useFilterFact)
                return col.t_existing_fmrbyrow_buffer.Values.Select(value => value);

            return filterFact.Select(kv => col.t_existing_fmrbyrow_buffer[kv]);
        }

        /// <summary>
        /// Row-level reader that yields one row per row id: the id goes in slot 0 and the decoded
        /// value of each column follows. The same row instance is refilled for each id.
        /// requiredColumns[i] is paired with factColumns[i], so every fact column must resolve to a
        /// cached column; GetCachedDBColumns drops columns with a null friendly name, which would
        /// shift the pairing.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetDataQTypeAllRows(STSDBConnector imdbConnector, MirandaList<FactColumn> factColumns, string filterfactName, int limit)
        {
            IEnumerable<uint> filterFact = new List<uint>();
            // An empty join collection is passed in. A column whose parent is "Shared" would find
            // no join here and be left out of the list.
            List<STSDBColumn> requiredColumns = factColumns.GetCachedDBColumns(imdbConnector, new ViewJoinCollection()).ToList();
            foreach (var item in requiredColumns)
            {
                item.Cache(ColumnCacheMode.BYROW_BOTH);
            }
            var anchorcol = requiredColumns[0];
            bool useFilterFact = imdbConnector.IsViewTablePresent(filterfactName);
            if (useFilterFact)
            {
                filterFact = imdbConnector.GetFilterFact(filterfactName);
                if (filterFact.Count() == 0)
                    yield break;
            }

            // Without a filter, row ids are taken from the first column's buffer and sorted
            // ascending. With a filter, the filter's own order is kept.
            var masterrows = useFilterFact ? filterFact : anchorcol.t_existing_fmrbyrow_buffer.OrderBy(row => row.Key).Select(row => row.Key);

            var dr = DBDataAccessRow.FromFactColumns(factColumns, true);
            int rowCount = 0;
            foreach (var row in masterrows)
            {
                dr[0] = row;
                for (int i = 0; i < requiredColumns.Count; i++)
                    dr[i + 1] = GetDataValue(requiredColumns[i], row, factColumns[i]);

                // The limit check comes after the row is filled but before it is yielded, so at
                // most limit rows are yielded. With limit 2, ids at positions 0 and 1 are yielded,
                // and the loop ends on the third.
                if (rowCount == limit)
                    break;
                yield return dr;
                rowCount++;
            }
        }

        /// <summary>
        /// Works like GetDataQTypeAllRows but yields a fresh object array per row and has no row
        /// limit. The row id goes first only when getRowID is set, and only then are ids sorted;
        /// otherwise buffer order is kept. An empty filter view yields nothing, because masterrows
        /// is then empty.
        /// </summary>
        public static IEnumerable<object[]> GetDataReaderQTypeAllRows(STSDBConnector imdbConnector, MirandaList<FactColumn> factColumns, string filterfactName, bool getRowID)
        {
            IEnumerable<uint> filterFact = new List<uint>();
            List<STSDBColumn> requiredColumns = factColumns.GetCachedDBColumns(imdbConnector, new ViewJoinCollection()).ToList();
            foreach (var item in requiredColumns)
            {
                item.Cache(ColumnCacheMode.BYROW_BOTH);
            }
            bool useFilterFact = imdbConnector.IsViewTablePresent(filterfactName);
            if (useFilterFact)
            {
                filterFact = imdbConnector.GetFilterFact(filterfactName);
            }

            // colIndent shifts the column values one slot to the right when the id takes slot 0.
            // For two columns with getRowID set, each array is [id, v0, v1].
            int colIndent = 0;
            IEnumerable<uint> masterrows = null;
            if (getRowID)
            {
                colIndent = 1;
                masterrows = useFilterFact ? filterFact : requiredColumns[0].t_existing_fmrbyrow_buffer.OrderBy(row => row.Key).Select(row => row.Key);
            }
            else
            {
                colIndent = 0;
                masterrows = useFilterFact ? filterFact : requiredColumns[0].t_existing_fmrbyrow_buffer.Select(row => row.Key);
            }
            foreach (var row in masterrows)
            {
                var dr = new object[requiredColumns.Count + colIndent];
                if (getRowID)
                    dr[0] = row;
                for (int i = 0; i < requiredColumns.Count; i++)
                    dr[i + colIndent] = GetDataValue(requiredColumns[i], row, factColumns[i]);

                yield return dr;
            }
        }

        /// <summary>
        /// Decodes one row's stored key according to the column's data type. Strings go through the
        /// dictionary buffer and numbers are returned as stored. Dates and times become either a
        /// whole formatted value or the one part chosen by the fact column's view. Date keys are
        /// left-padded to 14 digits and whole times to 6, so fixed-offset substrings land on the
        /// right characters.
        /// </summary>
        private static object GetDataValue(STSDBColumn requiredColumn, uint row, FactColumn factColumn)
        {
            var val = requiredColumn.t_existing_fmrbyrow_buffer[row];
            object dataval = null;
            switch (requiredColumn.DataType)
            {
                case DataType.String:
                    dataval = (requiredColumn as STSDBStringColumn).t_dimbykey_buffer[Convert.ToInt64(val)];
                    break;
                case DataType.Numeric:
                    dataval = val;
                    break;
                case DataType.Date:
                    if (factColumn.DateViewOption == DateOptionView.DateTime || factColumn.DateViewOption == DateOptionView.Date)
                        dataval = val.ToString().PadLeft(14, '0').DisplayDateToDateTime().toIMDDBFormat();
                    else
                        dataval = val.ToString().PadLeft(14, '0').GetDatePartfromKey(factColumn.DateViewOption);
                    break;
                case DataType.Time:
                    // Time keys are padded to 6 digits for whole-time display. For part views they
                    // are padded to 14 digits, because GetDatePartfromKey reads fixed offsets of
                    // that longer string.
                    if (factColumn.DateViewOption == DateOptionView.Time || factColumn.DateViewOption == DateOptionView.DateTime)
                        dataval = val.ToString().PadLeft(6, '0').DisplayTimeToDateTime().GetDisplayTime();
                    else
                        dataval = val.ToString().PadLeft(14, '0').GetDatePartfromKey(factColumn.DateViewOption);
                    break;
            }

            return dataval;
        }

        /// <summary>
        /// Counts distinct combinations of the non-aggregated columns' values over the filtered
        /// rows, or over all rows. A column viewed as a whole Date or DateTime contributes its
        /// stored key. Other views of one column are merged, so that column contributes its parts
        /// from the first up to the deepest one requested. Aggregated columns are still cached but
        /// add nothing to the key.
        /// </summary>
        public static int GetCountOfDistinctRows(STSDBConnector imdbConnector, List<FactColumn> factColumns, string filterFact)
        {
            Dictionary<string, List<LinkedList<double>>> repeatedRows = new Dictionary<string, List<LinkedList<double>>>();

            Dictionary<int, int> NonDateCalcs = new Dictionary<int, int>();
            Dictionary<int, int[]> DateCalcs = new Dictionary<int, int[]>();
            List<STSDBColumn> NonDateCalcColumns = new List<STSDBColumn>();
            List<STSDBColumn> DateCalcColumns = new List<STSDBColumn>();

            IEnumerable<uint> filterfact = new List<uint>();
            bool useFilterFact = imdbConnector.IsViewTablePresent(filterFact);
            if (useFilterFact)
                filterfact = imdbConnector.GetFilterFact(filterFact);

            int index = 0;
            // loading columns in memeory
            foreach (var fc in factColumns)
            {
                // Columns with a null friendly name are skipped entirely, yet index still advances
                // so that it keeps matching positions in factColumns.
                if (fc.FriendlyName != null)
                {
                    STSDBColumn col = imdbConnector.GetOrAddCachedColumn(fc) as STSDBColumn;
                    if (col != null)
                    {
                        if (fc.Aggregate == AggregateType.NONE)
                        {
                            if (fc.DateViewOption == DateOptionView.DateTime || fc.DateViewOption == DateOptionView.Date)
                            {
                                NonDateCalcColumns.Add(col);
                                NonDateCalcs[NonDateCalcColumns.Count - 1] = index;
                            }
                            else
                            {
                                // Each DateCalcs entry is [fact column index, highest part index],
                                // where a part index is the view value minus 1. Example: a
                                // column's first view leaves the maximum at 0; a later view of
                                // value 4 raises it to 3, so each row then adds the parts for view
                                // values 1 through 4.
                                var anchorCol = DateCalcColumns.Find(f => f.IMDBColumnName == fc.IMDBColumnName);
                                // add column only once
                                if (anchorCol == null)
                                {
                                    DateCalcColumns.Add(col);
                                    DateCalcs[DateCalcColumns.Count - 1] = new int[] { index, 0 };
                                }
                                else
                                {
                                    var colProps = DateCalcs[DateCalcColumns.IndexOf(anchorCol)];
                                    if (((int)fc.DateViewOption - 1) > colProps[1])
                                        DateCalcs[DateCalcColumns.IndexOf(anchorCol)][1] = (int)fc.DateViewOption - 1;
                                }

                            }
                        }
                        col.Cache(ColumnCacheMode.BYROW_BOTH);
                    }
                }
                index++;
            }
            int count = 0;
            // The anchor supplies row ids when there is no filter: the first whole-value column,
            // or else the first part-viewed column. At least one non-aggregated column must
            // resolve for either list to have an entry.
            var anchor = NonDateCalcColumns.Count == 0 ? DateCalcColumns[0] : NonDateCalcColumns[0];
            var masterRows = useFilterFact ? filterfact : anchor.t_existing_fmrbyrow_buffer.Select(v => v.Key);
            foreach (var row in masterRows)
            {
                var val = row;
                List<object> rowKey = new List<object>();

                count = 0;
                foreach (var item in NonDateCalcColumns)
                {
                    // Whole-value columns add their raw stored key, not decoded text, so equal
                    // keys compare equal without any lookup.
                    rowKey.Add(item.t_existing_fmrbyrow_buffer[val]);
                    count++;
                }

                count = 0;
                foreach (var item in DateCalcColumns)
                {
                    var dateValue = item.t_existing_fmrbyrow_buffer[val].ToString().PadLeft(14, '0');

                    // Parts are appended for view values 1 up to the stored maximum plus 1, which
                    // matches the cast (DateOptionView)i + 1.
                    for (int i = 0; i <= DateCalcs[count][1]; i++)
                        rowKey.Add(dateValue.GetDatePartfromKey((DateOptionView)i + 1));

                    count++;
                }

                // Only the distinct keys matter, so each dictionary value is left null and only
                // the key count is returned.
                string uniqueRowKey = GetKeyHash(rowKey);
                repeatedRows[uniqueRowKey] = null;
            }

            return repeatedRows.Count;
        }

        /// <summary>
        /// Merges per-dataset grouped results into one table keyed by each group's '|'-joined key
        /// text. Datasets are processed in GetRequiredDatasets order, and a key seen again from a
        /// later dataset reuses its existing row and marks it shared. Under a left outer join only
        /// the first dataset may create rows. Inner join and intersect return shared rows only,
        /// while outer joins return every row. All rows are built before the first one is yielded.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetDatafromMultipleDSCase1and3(STSDBConnector imdbConnector, MirandaList<FactColumn> viewfactColumns, Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings, JoinType joinType)
        {
            List<STSDBColumn> requiredColumns = viewfactColumns.GetCachedDBColumns(imdbConnector, joinSettings).ToList();
            foreach (var item in requiredColumns)
            {
                item.Cache(ColumnCacheMode.BYROW_BOTH);
            }
            List<string> requiredDatasets = GetRequiredDatasets(viewfactColumns, joinSettings);
            // Seperate out columns based on Dataset
            var multipleDSColumns = SplitColumnsOverDataset(requiredDatasets, viewfactColumns, joinSettings);

            // Maps a group's key text to the index of its row in mergedTable, so a later dataset
            // can find and fill the same row.
            Dictionary<string, int> resultDict = new Dictionary<string, int>();

            int i = 0;
            List<DBDataAccessRow> mergedTable = new List<DBDataAccessRow>();
            var splitFeatureEnabled = CheckifSameColumnWithDifferentDataset(viewfactColumns);

            if (joinType == JoinType.None)
            {
                // JoinType.None is resolved from the columns: any Shared column gives OuterJoin,
                // otherwise LeftOuterJoin.
                joinType = GetJoinType(viewfactColumns);
            }

            string outerDataset = string.Empty;
            if (joinType == JoinType.LeftOuterJoin)
                outerDataset = requiredDatasets[0];

            foreach (var rDS in requiredDatasets)
            {
                // tupleCols lists this dataset's columns, each with its output position. A
                // position of -1 marks a join-only column added by SplitColumnsOverDataset.
                List<KeyValuePair<FactColumn, int>> tupleCols = multipleDSColumns[rDS];
                var fcList = tupleCols.Select(v => v.Key).ToList();

                RawFactBuilder rfbuilder = new RawFactBuilder(imdbConnector, fcList, filterFacts[rDS], rDS);
                rfbuilder.FetchFilterFact();
                rfbuilder.MapFactColumnsToDBColumns();
                rfbuilder.Build();
                DBDataAccessRow finalRow = DBDataAccessRow.FromFactColumns(viewfactColumns, false);

                foreach (var item in rfbuilder.RawFact)
                {
                    // Rows from different datasets merge only when their key texts are identical.
                    if (resultDict.ContainsKey(item.Key))
                    {
                        finalRow = mergedTable[resultDict[item.Key]];
                        finalRow.IsShared = true;
                    }
                    else
                    {
                        // Under a left outer join, keys found only in later datasets are dropped,
                        // so the first dataset decides which rows exist.
                        if (joinType == JoinType.LeftOuterJoin && outerDataset != rDS)
                            continue;

                        resultDict.Add(item.Key, mergedTable.Count);
                        // A new key gets a copy of finalRow, so each key owns its own row instance
                        // in mergedTable.
                        finalRow = finalRow.Duplicate() as DBDataAccessRow;
                        mergedTable.Add(finalRow);
                    }

                    int nIndex = 0;
                    // Uses the same key layout as GetDataQ5: dimension segments first, then
                    // date-part segments.
                    var splitKeys = item.Key.Split('|');
                    // Dimension
                    foreach (var dim in rfbuilder.dimensions)
                    {
                        // dimcolumnOrderMapping gives an index into tupleCols, whose value is the
                        // output slot. A slot of -1 means the column serves only to group and
                        // match, and is never written.
                        var position = tupleCols[rfbuilder.dimcolumnOrderMapping[nIndex]].Value;
                        if (position != -1)
                        {
                            STSDBColumn col = rfbuilder.dimensions[nIndex];

                            switch (col.DataType)
                            {
                                case DataType.String:
                                    var key = Convert.ToInt64(splitKeys[nIndex]);
                                    finalRow[position] = (rfbuilder.dimensions[nIndex] as STSDBStringColumn).t_dimbykey_buffer[key];
                                    break;
                                case DataType.Numeric:
                                    finalRow[position] = Convert.ToDouble(splitKeys[nIndex]);
                                    break;
                                case DataType.Date:
                                case DataType.Time:
                                    // Date and time segments are parsed as Int64 here before
                                    // GetDateTimeByKey formats them.
                                    var lk = Convert.ToInt64(splitKeys[nIndex]);
                                    finalRow[position] = GetDateTimeByKey(col, lk);
                                    break;
                            }
                        }
                        nIndex++;
                    }
                    //Datepart
                    int indx = 0;
                    // Date parts go to the ColIndex carried by the mapping, not through tupleCols,
                    // so they are written whatever position tupleCols holds.
                    foreach (DatePart datepart in rfbuilder.datePartsOrdermappingNew)
                    {
                        var valueToSet = splitKeys[indx + rfbuilder.dimensions.Count];
                        finalRow[datepart.ColIndex] = valueToSet;
                        indx++;
                    }

                    nIndex = 0;
                    foreach (LinkedList<double?> l in item.Value)
                    {
                        switch (rfbuilder.measures[nIndex].DataType)
                        {

                            case DataType.Numeric:
                                foreach (var col in rfbuilder.mesurecolOrderMapping[nIndex])
                                {
                                    // The output position also indexes viewfactColumns for the
                                    // aggregate type, so the aggregate comes from the view's
                                    // column rather than from the dataset's clone.
                                    var position = tupleCols[col].Value;
                                    if (position != -1)
                                    {
                                        double computedvalue = l.ComputeAggregateValue(viewfactColumns[position].Aggregate);
                                        finalRow[position] = computedvalue;
                                    }
                                }

                                break;

                            case DataType.String:
                                var measureStringCol = rfbuilder.measures[nIndex] as STSDBStringColumn;
                                foreach (var col in rfbuilder.mesurecolOrderMapping[nIndex])
                                {
                                    var position = tupleCols[col].Value;
                                    if (position != -1)
                                    {
                                        finalRow[position] = LookUpDimValues(l, measureStringCol).ComputeStringAggregateValue(viewfactColumns[position].Aggregate);
                                    }
                                }
                                break;

                            case DataType.Date:

                                foreach (var col in rfbuilder.mesurecolOrderMapping[nIndex])
                                {
                                    var position = tupleCols[col].Value;
                                    if (position != -1)
                                        finalRow[position] = ToDateDimValues(l).ComputeDateAggregateValue(viewfactColumns[position].Aggregate).ToString();
                                }

                                break;
                            case DataType.Time:
                                foreach (var col in rfbuilder.mesurecolOrderMapping[nIndex])
                                {
                                    var position = tupleCols[col].Value;
                                    if (position != -1)
                                        finalRow[position] = ToTimeDimValues(l).ComputeTimeAggregateValue(viewfactColumns[position].Aggregate).ToString();
                                }
                                break;
                        }
                        nIndex++;
                    }
                }
                i++;
            }

            // Outer joins return every merged row. Inner join and intersect keep only rows that
            // were reached by a later dataset's key.
            switch (joinType)
            {
                case JoinType.LeftOuterJoin:
                case JoinType.OuterJoin:
                    foreach (var item in mergedTable)
                        yield return item;
                    break;
                case JoinType.Intersect:
                case JoinType.InnerJoin:
                    foreach (var item in mergedTable.Where(t => t.IsShared))
                        yield return item;
                    break;
            }
        }

        /// <summary>
        /// Formats a date or time key for display: date keys are padded to 14 digits and time keys
        /// to 6. The result is null for a null key, for a date that decodes to DateTime.MinValue,
        /// or for a column that is neither a date nor a time column.
        /// </summary>
        private static string GetDateTimeByKey(STSDBColumn col, double? lookupkeydt)
        {
            STSDBDateColumn dtcol = col as STSDBDateColumn;
            STSDBTimeColumn tmCol = col as STSDBTimeColumn;

            if (dtcol != null)
            {
                if (lookupkeydt != null)
                {
                    var v = lookupkeydt.ToString().PadLeft(14, '0').DisplayDateToDateTime();
                    return v == DateTime.MinValue ? null : v.toIMDDBFormat();
                }

                return null;
            }
            else if (tmCol != null)
            {
                if (lookupkeydt != null)
                {
                    var v = lookupkeydt.ToString().PadLeft(6, '0').DisplayTimeToDateTime();
                    if (v != null)
                        return v.GetDisplayTime();
                }
                else
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Aggregates one column across every required dataset as if their values formed a single
        /// list. For each dataset, the column is re-targeted at that dataset, its filter is
        /// applied, and its values are appended to a list chosen by data type; one aggregate is
        /// then taken over the list. Example: values [1, 2] from one dataset and [3] from another
        /// are aggregated as [1, 2, 3]. Always yields one row.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetDatafromMultipleDSSingleSharedMeasure(STSDBConnector imdbConnector, MirandaList<FactColumn> fc, Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings, JoinType joinType)
        {
            DBDataAccessRow resultrow = DBDataAccessRow.FromFactColumns(fc, false);
            List<string> requiredDatasets = GetRequiredDatasets(fc, joinSettings);
            List<double?> numericKeys = new List<double?>();
            List<string> dimKeys = new List<string>();
            List<DateTime?> dateKeys = new List<DateTime?>();
            List<DateTime?> timeKeys = new List<DateTime?>();

            foreach (var item in requiredDatasets)
            {
                // fc[0] is cloned for each dataset, so the caller's column stays unchanged while
                // ParentFactName points at the dataset being read.
                FactColumn fcNoAgg = fc[0].Clone() as FactColumn;
                fcNoAgg.ParentFactName = item;
                // Except for the row-count column, the column type is taken from that dataset's
                // own column with the same IMDB name.
                if (fc[0].FriendlyName != COUNT_OF_ROWS && fc[0].IMDBColumnName != COUNT_OF_ROWS.ToLower().Replace(" ", "_"))
                {
                    fcNoAgg.ColumnType = joinSettings.GetDatasetFactByname(item).FactColumns.FindByIMDBColumnName(fc[0].IMDBColumnName).ColumnType;

                }
                IEnumerable<uint> filterFact = new List<uint>();
                bool useFilterFact = imdbConnector.IsViewTablePresent(filterFacts[item]);
                if (useFilterFact)
                    filterFact = imdbConnector.GetFilterFact(filterFacts[item]);

                STSDBColumn col = imdbConnector.GetOrAddCachedColumn(fcNoAgg) as STSDBColumn;
                col.Cache(ColumnCacheMode.BYROW_BUFFER);
                // Loading whole column in the memory if column is string
                if (col.DataType == DataType.String)
                    col.Cache(ColumnCacheMode.Reverse_Lookup);
                // Each dataset's own filter view applies. An empty filter contributes no values,
                // while a missing view contributes every row.
                IEnumerable<double?> FilteredValues = GetFilteredValues(filterFact, useFilterFact, col);

                switch (fc[0].DataType)
                {
                    case DataType.Numeric:
                        numericKeys.AddRange(FilteredValues);
                        break;

                    case DataType.String:
                        dimKeys.AddRange(LookUpDimValues(FilteredValues, col as STSDBStringColumn));
                        break;

                    case DataType.Date:
                        dateKeys.AddRange(ToDateDimValues(FilteredValues));
                        break;
                    case DataType.Time:
                        timeKeys.AddRange(ToTimeDimValues(FilteredValues));
                        break;
                }
            }

            // The view column's data type picks both the list that was filled and the aggregate
            // that is applied.
            switch (fc[0].DataType)
            {
                case DataType.Numeric:
                    resultrow[0] = numericKeys.ComputeAggregateValue(fc[0].Aggregate);
                    break;

                case DataType.String:
                    resultrow[0] = dimKeys.ComputeStringAggregateValue(fc[0].Aggregate);
                    break;

                case DataType.Date:
                    resultrow[0] = dateKeys.ComputeDateAggregateValue(fc[0].Aggregate);
                    break;

                case DataType.Time:
                    resultrow[0] = timeKeys.ComputeTimeAggregateValue(fc[0].Aggregate);
                    break;
            }

            yield return resultrow;
        }

        /// <summary>
        /// Multi-dataset grouped query built through SharedFactBuilder. Each dataset's groups are
        /// added in GetRequiredDatasets order: InitializeSharedKeys runs before a dataset's groups,
        /// Packup after them, and Reduce once after all datasets. Output rows come from ReducedSet
        /// when reduction took place, otherwise from sharedRowList. One output row instance is
        /// reused for every result, so callers must copy it.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetDatafromMultipleDSCase2(STSDBConnector imdbConnector, MirandaList<FactColumn> viewfactColumns, Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings, JoinType joinType)
        {
            List<STSDBColumn> requiredColumns = viewfactColumns.GetCachedDBColumns(imdbConnector, joinSettings).ToList();
            foreach (var item in requiredColumns)
            {
                item.Cache(ColumnCacheMode.BYROW_BOTH);
            }

            List<string> requiredDatasets = GetRequiredDatasets(viewfactColumns, joinSettings);
            // Seperate out columns based on Dataset

            var multipleDSColumns = SplitColumnsOverDataset(requiredDatasets, viewfactColumns, joinSettings);

            if (joinType == JoinType.None)
            {
                joinType = GetJoinType(viewfactColumns);
            }

            string driverDataset = string.Empty;
            driverDataset = requiredDatasets[0];

            // The first argument counts the non-aggregated columns. The first required dataset is
            // passed as the driver, together with the join type and the dataset order.
            var resultBuilder = new SharedFactBuilder(viewfactColumns.Count(v => v.Aggregate == AggregateType.NONE), viewfactColumns, driverDataset, joinType, requiredDatasets, ResultType.Shared);
            List<string> processedDatasets = new List<string>();

            foreach (var rDS in requiredDatasets)
            {
                List<KeyValuePair<FactColumn, int>> tupleCols = multipleDSColumns[rDS];
                var fcList = tupleCols.Select(v => v.Key).ToList();

                RawFactBuilder rfb = new RawFactBuilder(imdbConnector, fcList, filterFacts[rDS], rDS);
                rfb.FetchFilterFact();
                rfb.MapFactColumnsToDBColumns();
                rfb.Build();
                // Shared keys are set up for each dataset before its groups are added.
                resultBuilder.InitializeSharedKeys(rfb, joinSettings, tupleCols, ResultType.Shared);

                foreach (var item in rfb.RawFact)
                {
                    resultBuilder.Add(item.Key, item.Value, rfb, tupleCols);
                }
                resultBuilder.Packup();
            }

            resultBuilder.Reduce();

            IEnumerable<SharedRow> aggRowList = resultBuilder.IsReduced ? resultBuilder.ReducedSet.Select(r => r.Value) : resultBuilder.sharedRowList;

            DBDataAccessRow resultrow = DBDataAccessRow.FromFactColumns(viewfactColumns, false);
            foreach (SharedRow row in aggRowList)
            {
                // Inner join and intersect skip any row that SharedFactBuilder did not mark as
                // shared.
                if ((joinType == JoinType.InnerJoin || joinType == JoinType.Intersect) && !row.IsShared)
                    continue;
                resultrow.InitDataRow();
                for (int i = 0; i < viewfactColumns.Count; i++)
                {
                    if (viewfactColumns[i].Aggregate == AggregateType.NONE)
                    {
                        // The Date and DateTime views select whole-value decoding, and this
                        // applies to string and numeric columns as well. Any other non-aggregated
                        // view falls through, and its key text is written unchanged.
                        if (viewfactColumns[i].DateViewOption == DateOptionView.Date || viewfactColumns[i].DateViewOption == DateOptionView.DateTime)
                        {
                            // coltoIndex maps an output column to its position in the shared row.
                            // A null key leaves the cell as InitDataRow left it.
                            var key = row.visiblekey[resultBuilder.coltoIndex[i]];
                            if (key == null)
                                continue;

                            // The cached column is looked up by IMDB name, because decoding string
                            // and date keys needs that column's buffers.
                            var col = requiredColumns.Find(r => r.IMDBColumnName == viewfactColumns[i].IMDBColumnName);
                            switch (viewfactColumns[i].DataType)
                            {
                                case DataType.String:
                                    var lkDim = Convert.ToInt64(key);
                                    resultrow[i] = ((STSDBStringColumn)col).t_dimbykey_buffer[lkDim];
                                    break;
                                case DataType.Numeric:
                                    resultrow[i] = Convert.ToDouble(key);
                                    break;
                                case DataType.Date:
                                case DataType.Time:
                                    var lk = Convert.ToInt64(key);
                                    resultrow[i] = GetDateTimeByKey(col, lk);
                                    break;
                            }
                            continue;
                        }
                    }

                    if (viewfactColumns[i].Aggregate == AggregateType.NONE)
                    {
                        var key = row.visiblekey[resultBuilder.coltoIndex[i]];
                        if (key == null)
                            continue;
                        resultrow[i] = key;
                    }
                    else
                    {
                        // Numeric results are divided by splitCount when the row has an entry.
                        // Example: a value list aggregating to 30 with a split of 3 writes 10.
                        // Columns without an entry divide by 1.
                        int index = resultBuilder.coltoIndex[i];

                        //If not present assign it to 1 to compute Aggregation value
                        int split = 1;
                        if (row.splitCount.ContainsKey(index))
                            split = row.splitCount[index];

                        switch (viewfactColumns[i].DataType)
                        {
                            case DataType.Numeric:
                                // An empty numeric list leaves the cell unset rather than
                                // aggregating nothing.
                                if (row.List[index].Count == 0)
                                    continue;

                                resultrow[i] = ToNumericValues(row.List[index]).ComputeAggregateValue(viewfactColumns[i].Aggregate) / split;
                                break;
                            case DataType.String:
                                resultrow[i] = ToStringDimValues(row.List[index]).ComputeStringAggregateValue(viewfactColumns[i].Aggregate);
                                break;
                            case DataType.Date:
                                resultrow[i] = ToDateDimValues(row.List[index]).ComputeDateAggregateValue(viewfactColumns[i].Aggregate);
                                break;
                            case DataType.Time:
                                resultrow[i] = ToTimeDimValues(row.List[index]).ComputeTimeAggregateValue(viewfactColumns[i].Aggregate);
                                break;
                        }
                    }
                }

                yield return resultrow;
            }
        }

        /// <summary>
        /// Row-level multi-dataset reader. Every column is cloned with its aggregate removed, each
        /// dataset's rows are fed to SharedFactBuilder in FullDetail mode, and each shared row
        /// becomes one output row. When getRowID is set, ids from the first dataset's row iterator
        /// fill slot 0 in step with the output rows. Once that iterator runs out, slot 0 is no
        /// longer written. The output row instance is reused for every result.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetDatafromMultipleDSWithAllRows(STSDBConnector imdbConnector, MirandaList<FactColumn> viewfactColumns, 
                    Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings, JoinType joinType, bool getRowID)
        {
            // Working clones with no aggregate leave the caller's column list unchanged.
            MirandaList<FactColumn> factColumns = new MirandaList<FactColumn>();
            foreach (var item in viewfactColumns)
            {
                FactColumn fc = item.Clone() as FactColumn;
                fc.Aggregate = AggregateType.NONE;
                factColumns.Add(fc);
            }
            List<STSDBColumn> requiredColumns = factColumns.GetCachedDBColumns(imdbConnector, joinSettings).ToList();
            foreach (var item in requiredColumns)
            {
                item.Cache(ColumnCacheMode.BYROW_BOTH);
            }

            List<string> requiredDatasets = GetRequiredDatasets(factColumns, joinSettings);
            // Seperate out columns based on Dataset

            var multipleDSColumns = SplitColumnsOverDataset(requiredDatasets, factColumns, joinSettings);

            if (joinType == JoinType.None)
            {
                joinType = GetJoinType(factColumns);
            }

            string driverDataset = requiredDatasets[0];

            // Every column counts as a key column here, and FullDetail mode is passed both to the
            // builder and to InitializeSharedKeys.
            var resultBuilder = new SharedFactBuilder(factColumns.Count, factColumns, driverDataset, joinType, requiredDatasets, ResultType.FullDetail);
            List<string> processedDatasets = new List<string>();
            System.Collections.Generic.IEnumerator<uint> rowiterator = null;
            
            foreach (var rDS in requiredDatasets)
            {
                List<KeyValuePair<FactColumn, int>> tupleCols = multipleDSColumns[rDS];
                var fcList = tupleCols.Select(v => v.Key).ToList();

                RawFactBuilder rfb = new RawFactBuilder(imdbConnector, fcList, filterFacts[rDS], rDS);
                rfb.getRowID = getRowID;
                rfb.FetchFilterFact();
                rfb.BuildRawFactWithAllRows();
                // Only the first dataset in order provides row ids.
                if (requiredDatasets.IndexOf(rDS) == 0)
                {
                    rowiterator = rfb.GetRowIterator().GetEnumerator();
                }
                resultBuilder.InitializeSharedKeys(rfb, joinSettings, tupleCols, ResultType.FullDetail);
                foreach (var item in rfb.RawFactAllRows)
                {
                    resultBuilder.Add(item, rfb, tupleCols);
                }
                resultBuilder.Packup();
            }
            DBDataAccessRow resultrow = DBDataAccessRow.FromFactColumns(factColumns, getRowID);
            // Column values shift one slot to the right when slot 0 holds the row id.
            int colIndent = getRowID ? 1 : 0;

            foreach (SharedRow row in resultBuilder.sharedRowList)
            {
                if ((joinType == JoinType.InnerJoin || joinType == JoinType.Intersect) && !row.IsShared)
                    continue;
                resultrow.InitDataRow();

                if (getRowID)
                {
                    if (rowiterator.MoveNext())
                        resultrow[0] = rowiterator.Current;
                }

                for (int i = 0; i < factColumns.Count; i++)
                {
                    // Whole-value views decode the key by data type, as in
                    // GetDatafromMultipleDSCase2.
                    if (factColumns[i].DateViewOption == DateOptionView.Date || factColumns[i].DateViewOption == DateOptionView.DateTime)
                    {
                        var key = row.visiblekey[resultBuilder.coltoIndex[i]];
                        if (key == null)
                            continue;

                        var col = requiredColumns.Find(r => r.IMDBColumnName == factColumns[i].IMDBColumnName);
                        switch (factColumns[i].DataType)
                        {
                            case DataType.String:
                                var lkDim = Convert.ToInt64(key);
                                resultrow[i + colIndent] = ((STSDBStringColumn)col).t_dimbykey_buffer[lkDim];
                                break;
                            case DataType.Numeric:
                                resultrow[i + colIndent] = Convert.ToDouble(key);
                                break;
                            case DataType.Date:
                            case DataType.Time:
                                var lk = Convert.ToInt64(key);
                                resultrow[i + colIndent] = GetDateTimeByKey(col, lk);
                                break;
                        }
                        continue;
                    }

                    if (factColumns[i].Aggregate == AggregateType.NONE)
                    {
                        var key = row.visiblekey[resultBuilder.coltoIndex[i]];
                        if (key == null)
                            continue;
                        // Every column here has no aggregate, so each part view becomes a date
                        // part: the key is padded to 14 digits before the part is read.
                        resultrow[i+colIndent] = key.PadLeft(14, '0').GetDatePartfromKey(factColumns[i].DateViewOption);
                    }
                }
                yield return resultrow;
            }
        }

        /// <summary>
        /// Dispatches on GetQueryPlan. The returned sequence is lazy, so no column is cached until
        /// it is enumerated. The all-rows plan is capped at 100000 rows.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetAppropritateDataReader(STSDBConnector imdbConnector, MirandaList<FactColumn> factColumns, string filterFactName, ResultType resultType)
        {
            DataAccessQueryType queryType = GetQueryPlan(factColumns, resultType, filterFactName);
            IEnumerable<DBDataAccessRow> reader = null;

            switch (queryType)
            {
                case DataAccessQueryType.QueryType1:
                    reader = GetDataQ1(imdbConnector, factColumns[0], filterFactName);
                    break;
                case DataAccessQueryType.QueryType5:
                    reader = GetDataQ5(imdbConnector, factColumns, filterFactName);
                    break;
                case DataAccessQueryType.QueryType6:
                    reader = GetDataQ6(imdbConnector, factColumns, filterFactName);
                    break;
                case DataAccessQueryType.QueryTypeAllRows:
                    reader = GetDataQTypeAllRows(imdbConnector, factColumns, filterFactName, 100000);
                    break;
            }
            return reader;
        }

        /// <summary>
        /// Dispatches on GetQueryPlanMDV. MDVType1, MDVType2 and MDVType3 all use
        /// GetDatafromMultipleDSCase2. MDVAllRows is always read without row ids.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetAppropritateDataReader(STSDBConnector imdbConnector, MirandaList<FactColumn> viewFactColumns, 
            Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings, JoinType joinType, ResultType resultType)
        {
            DataAccessQueryType queryType = GetQueryPlanMDV(viewFactColumns, resultType, joinSettings);
            IEnumerable<DBDataAccessRow> reader = null;

            switch (queryType)
            {
                case DataAccessQueryType.MDVType1:
                case DataAccessQueryType.MDVType2:
                case DataAccessQueryType.MDVType3:
                    reader = GetDatafromMultipleDSCase2(imdbConnector, viewFactColumns, filterFacts, joinSettings, joinType);
                    break;
                case DataAccessQueryType.MDVType4:
                    reader = GetDatafromMultipleDSSingleSharedMeasure(imdbConnector, viewFactColumns, filterFacts, joinSettings, joinType);
                    break;
                case DataAccessQueryType.MDVAllRows:
                    reader = GetDatafromMultipleDSWithAllRows(imdbConnector, viewFactColumns, filterFacts, joinSettings, joinType, false);
                    break;
                case DataAccessQueryType.SingleDSQuery:
                    // When every column comes from one dataset, the single-dataset reader is used
                    // with the filter registered under that dataset's name, so filterFacts must
                    // contain that name.
                    return GetAppropritateDataReader(imdbConnector, viewFactColumns, filterFacts[viewFactColumns[0].ParentFactName], resultType);
            }

            return reader;
        }

        /// <summary>
        /// Return all the keys with
        /// </summary>
        /// <param name="masterfactCols"></param>
        /// <returns>Dictionary where key is concatinated dimension key for whole row </returns>
        public static Dictionary<string, int> GetCountExistIntermediateResult(STSDBConnector imdbConnector, MirandaList<FactColumn> masterfactCols, string targerDSName)
        {
            Dictionary<string, int> masterkeys = new Dictionary<string, int>();
            var columns = new List<STSDBColumn>();

            foreach (var item in masterfactCols)
            {
                FactColumn col = item.Clone() as FactColumn;
                col.ParentFactName = targerDSName;
                STSDBColumn mappedCol = imdbConnector.GetOrAddCachedColumn(col) as STSDBColumn;
                mappedCol.Cache(ColumnCacheMode.BYROW_BOTH);
                columns.Add(mappedCol);
            }

            // Row ids come from the first column's buffer, and every other column is read at those
            // same ids.
            var anchorcol = columns[0].t_existing_fmrbyrow_buffer.Select(r => r.Key);
            foreach (var item in anchorcol)
            {
                List<object> keys = new List<object>();
                for (int i = 0; i < columns.Count; i++)
                {
                    keys.Add(GetDataValue(columns[i], item, masterfactCols[i]));
                }
                var key = GetKeyHash(keys);
                if (masterkeys.ContainsKey(key))
                    masterkeys[key]++;
                else
                    masterkeys[key] = 1;
            }
            return masterkeys;
        }

        /// <summary>
        /// Row-by-row reader that avoids keeping the first column cached. Row ids are copied from
        /// that column's buffer, its cache is cleared, and each row then asks every registered
        /// column for its value by row id. A fresh row is yielded each time, and no filter is
        /// applied.
        /// </summary>
        public static IEnumerable<DBDataAccessRow> GetDataRowsForLargeData(STSDBConnector imdbConnector, MirandaList<FactColumn> factColumns, string filterFactName, ResultType resultType)
        {
            List<IMDBObject> IMDBCols = factColumns.Select(f => imdbConnector.GetRegisteredDBColumn(f)).ToList();
            var col = imdbConnector.GetOrAddCachedColumn(factColumns[0]) as STSDBColumn;
            if (col != null)
            {
                col.Cache(col.DataType == DataType.String ? ColumnCacheMode.BYROW_BOTH : ColumnCacheMode.BYROW_BUFFER);
                List<uint> rowIds = new List<uint>();
                // The ids are copied into rowIds first, because the cache they come from is
                // cleared before the rows are read.
                rowIds.AddRange(col.t_existing_fmrbyrow_buffer.Keys);
                col.ClearCache();
                foreach (var item in rowIds)
                {
                    DBDataAccessRow dr = DBDataAccessRow.FromFactColumns(factColumns, false);
                    int i = 0;
                    foreach (var datacol in IMDBCols)
                    {
                        dr[i] = datacol.GetDimValueByRowId(item);
                        i++;
                    }

                    yield return dr;
                }
                rowIds.Clear();
            }
        }

        /// <summary>
        /// Column 0 holds the row id, so naming starts at 1 and gives each following column its
        /// fact column's friendly name. The table needs one more column than factColumns has.
        /// </summary>
        public static void RenameColumnsForTab(DataTable dt, MirandaList<FactColumn> factColumns)
        {
            int i = 1;
            foreach (var col in factColumns)
            {
                dt.Columns[i].ColumnName = col.FriendlyName;
                i++;
            }
        }

        /// <summary>
        /// FastTable counterpart of the overload above, with the same offset of 1 for the row-id
        /// column.
        /// </summary>
        public static void RenameColumnsForTab(FastTable dt, MirandaList<FactColumn> factColumns)
        {
            int i = 1;
            foreach (var col in factColumns)
            {
                dt.Columns[i].ColumnName = col.FriendlyName;
                i++;
            }
        }

        /// <summary>
        /// Joins values with '|' to form a row key, writing null as "null" and doubles with the
        /// round-trip "r" format so that distinct doubles give distinct text. Example: [2.5, null,
        /// "A"] gives "2.5|null|A", and an empty list gives "dummy". A boxed double? that has a
        /// value tests as double. A real null and the string "null" produce the same text.
        /// </summary>
        public static string GetKeyHash(List<object> keys)
        {
            if (keys.Count == 0)
                return "dummy";

            string temphash = string.Empty;

            // if first value is double then use "r" to convert it into string
            if (keys[0] is double)
                temphash = ((double)keys[0]).ToString("r");
            else
                temphash = keys[0] == null ? "null" : keys[0].ToString();

            for (int i = 1; i < keys.Count; i++)
            {
                if (keys[i] is double)
                    temphash += "|" + ((double)keys[i]).ToString("r");
                else
                    temphash += "|" + (keys[i] == null ? "null" : keys[i]);
            }
            return temphash;
        }

        /// <summary>
        /// Array form: every value, the first included, is preceded by '|', so {"a", "b"} gives
        /// "|a|b". An empty array gives "dummy".
        /// </summary>
        public static string GetKeyHash(this string[] keys)
        {
            if (keys.Length == 0)
                return "dummy";

            string temphash = string.Empty;

            for (int i = 0; i < keys.Length; i++)
            {
                temphash += "|" + keys[i];
            }
            return temphash;
        }

        /// <summary>
        /// Lazily resolves fact columns to cached database columns, in input order. Columns with a
        /// null friendly name are skipped, so the result can be shorter than the input. A Shared
        /// column is resolved through the first join that lists it and is re-parented to that
        /// join's first dataset. The row-count column keeps its own definition, while any other
        /// column takes the join's definition. A Shared column found in no join is skipped.
        /// </summary>
        public static IEnumerable<STSDBColumn> GetCachedDBColumns(this List<FactColumn> factColumns, STSDBConnector connector, ViewJoinCollection joinSettings)
        {
            foreach (var fc in factColumns)
            {
                if (fc.ParentFactName != "Shared")
                {
                    if (fc.FriendlyName != null)
                        yield return connector.GetOrAddCachedColumn(fc) as STSDBColumn;
                }
                else
                {
                    FactColumn fcwithparent = null;
                    if (fc.FriendlyName != null)
                    {
                        foreach (var x in joinSettings.ViewJoinList)
                        {
                            if (x.JoinColumns.FindByIMDBColumnName(fc.IMDBColumnName) != null)
                            {
                                if (fc.IsSharedCountOfRows)
                                    fcwithparent = fc.Clone() as FactColumn;
                                else
                                    fcwithparent = x.JoinColumns.FindByIMDBColumnName(fc.IMDBColumnName).Clone() as FactColumn;
                                fcwithparent.ParentFactName = x.FirstDatasetFact.Name;
                                break;
                            }
                        }

                        if (fcwithparent != null)
                            yield return connector.GetOrAddCachedColumn(fcwithparent) as STSDBColumn;
                    }
                }
            }
        }

        /// <summary>
        /// True only for a non-aggregated dimension of a single dataset that is viewed as a whole
        /// Date or DateTime value. GetQueryPlan uses it to send a lone column to the
        /// distinct-values reader.
        /// </summary>
        public static bool IsUnsharedDimColumn(this FactColumn fc)
        {
            if (fc.ColumnType == ColumnType.Dimension && !fc.IsSharedDim && fc.Aggregate == AggregateType.NONE && fc.ParentFactName != "Shared")
            {
                if (fc.DateViewOption == DateOptionView.Date || fc.DateViewOption == DateOptionView.DateTime)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Reads one part of a 14-digit date key: characters 0–3 hold the year, 4–5 the month and
        /// 6–7 the day. Year, quarter and month are adjusted through CatalogManager.START_OF_YEAR,
        /// and the year also needs the month for that. Any other view reads two characters at
        /// offset ((int)view - 2) * 2, so a view whose value is 6 reads characters 8–9. A null or
        /// empty key gives "{null}".
        /// </summary>
        public static object GetDatePartfromKey(this string key, DateOptionView dateOptionView)
        {
            if (string.IsNullOrEmpty(key))
                return "{null}";

            switch (dateOptionView)
            {
                case DateOptionView.Year:
                    return GetYear(key.Substring(0, 4), key.Substring(4, 2), CatalogManager.CatalogManager.START_OF_YEAR);
                case DateOptionView.Quarter:
                    return GetQuarter(key.Substring(4, 2), CatalogManager.CatalogManager.START_OF_YEAR);
                case DateOptionView.Month:
                    return GetMonth(key.Substring(4, 2), CatalogManager.CatalogManager.START_OF_YEAR);
                case DateOptionView.Day:
                    return key.Substring(6, 2);
                default:
                    int partindex = (int)dateOptionView - 2;// To ignore Date, Year, Quarter and month
                    return key.Substring(partindex * 2, 2);
            }
        }

        /// <summary>
        /// Reads a 6-digit time key, with the hour at 0, the minute at 2 and the second at 4. The
        /// Time view, and any view not listed, returns the formatted display time. A null or empty
        /// key gives "{null}".
        /// </summary>
        public static object GetTimePartfromKey(this string key, DateOptionView part)
        {
            if (string.IsNullOrEmpty(key))
                return "{null}";

            switch (part)
            {
                case DateOptionView.Time:
                    return key.DisplayTimeToDateTime().GetDisplayTime();
                case DateOptionView.TimeHour:
                    return key.Substring(0, 2);
                case DateOptionView.TimeMinute:
                    return key.Substring(2, 2);
                case DateOptionView.TimeSecond:
                    return key.Substring(4, 2);
                default:
                    return key.DisplayTimeToDateTime().GetDisplayTime();
            }
        }

        /// <summary>
        /// Parses a two-digit month, maps it through GetVirtualMonth with the start-of-year month,
        /// and pads the result back to two digits.
        /// </summary>
        public static string GetMonth(string month, int startofYear)
        {
            var monNo = Convert.ToInt32(month);
            return monNo.GetVirtualMonth(startofYear).ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// Parses the month and lets the GetQuarter extension turn it into a quarter label relative
        /// to the start-of-year month.
        /// </summary>
        public static string GetQuarter(string month, int startofYear)
        {
            var monNo = Convert.ToInt32(month);
            return monNo.GetQuarter(startofYear);
        }

        /// <summary>
        /// Both the year and the month are parsed, because the GetYear extension takes the month
        /// and the start-of-year month; the result is padded to four digits.
        /// </summary>
        public static string GetYear(string year, string month, int startofYear)
        {
            var yrNo = Convert.ToInt32(year);
            var monNo = Convert.ToInt32(month);

            return yrNo.GetYear(monNo, startofYear).ToString().PadLeft(4, '0');
        }

        /// <summary>
        /// Both numeric overloads forward to FilterExtensions, passing the catalog's start-of-year
        /// month.
        /// </summary>
        public static object getDatePartfromKey(this double? dKey, DateOptionView dateViewOption)
        {
            return FilterExtensions.getDatePartfromKey(dKey, dateViewOption, CatalogManager.CatalogManager.START_OF_YEAR);
        }

        public static object getDatePartfromKey(this double dKey, DateOptionView dateViewOption)
        {
            return FilterExtensions.getDatePartfromKey(dKey, dateViewOption, CatalogManager.CatalogManager.START_OF_YEAR);
        }

        /// <summary>
        /// Names each table column from the fact column at the same index. It uses the IMDB name
        /// when there is no friendly name, the friendly name for a "Count of rows" column
        /// aggregated with Count, and the display name otherwise. The table may not have more
        /// columns than factColumns.
        /// </summary>
        public static void RenameColumns(DataTable dt, List<FactColumn> factColumns)
        {
            int i = 0;
            foreach (DataColumn col in dt.Columns)
            {
                if (factColumns[i].FriendlyName == null)
                {
                    col.ColumnName = factColumns[i].IMDBColumnName;
                    i++;
                }
                else
                {
                    if (factColumns[i].FriendlyName != COUNT_OF_ROWS || factColumns[i].Aggregate != AggregateType.Count)
                        col.ColumnName = factColumns[i].DisplayName;
                    else
                        col.ColumnName = factColumns[i].FriendlyName;
                    i++;
                }
            }
        }

        /// <summary>
        /// FastTable version that follows the same naming rules, matching table columns to fact
        /// columns by index.
        /// </summary>
        public static void RenameColumns(FastTable dt, List<FactColumn> factColumns)
        {
            int i = 0;
            foreach (FastColumn col in dt.Columns)
            {
                if (factColumns[i].FriendlyName == null)
                {
                    col.ColumnName = factColumns[i].IMDBColumnName;
                    i++;
                }
                else
                {
                    if (factColumns[i].FriendlyName != COUNT_OF_ROWS || factColumns[i].Aggregate != AggregateType.Count)
                        col.ColumnName = factColumns[i].DisplayName;
                    else
                        col.ColumnName = factColumns[i].FriendlyName;
                    i++;
                }
            }
        }

        /// <summary>
        /// Lazily maps keys to text through t_dimbykey_buffer. A null key is converted to 0 by
        /// Convert.ToInt64, and keys are rounded to whole numbers before the lookup.
        /// </summary>
        public static IEnumerable<string> LookUpDimValues(this IEnumerable<double?> lstkeys, STSDBStringColumn dbcol)
        {
            foreach (var item in lstkeys)
            {
                yield return (dbcol.t_dimbykey_buffer[Convert.ToInt64(item)]);
            }
        }

        public static IEnumerable<string> LookUpDimValues(this IEnumerable<double> lstkeys, STSDBStringColumn dbcol)
        {
            foreach (double item in lstkeys)
            {
                yield return (dbcol.t_dimbykey_buffer[Convert.ToInt64(item)]);
            }
        }

        /// <summary>
        /// Pads each key to 14 digits and parses it as a date, so a shorter key gains leading zeros
        /// before the fixed offsets are read.
        /// </summary>
        public static IEnumerable<DateTime?> ToDateDimValues(this IEnumerable<double?> lstkeys)
        {
            foreach (var item in lstkeys)
            {
                yield return item.ToString().PadLeft(14, '0').DisplayDateToDateTime();
            }
        }

        /// <summary>
        /// Produces quarter labels through the numeric getDatePartfromKey. The nullable overload
        /// below yields null for a null key.
        /// </summary>
        public static IEnumerable<string> ToDateDimQuartesValues(this IEnumerable<double> lstkeys)
        {
            foreach (double item in lstkeys)
            {
                yield return item.getDatePartfromKey(DateOptionView.Quarter).ToString();
            }
        }

        public static IEnumerable<string> ToDateDimQuartesValues(this IEnumerable<double?> lstkeys)
        {
            foreach (var item in lstkeys)
            {
                yield return item != null ? item.Value.getDatePartfromKey(DateOptionView.Quarter).ToString() : null;
            }
        }

        /// <summary>
        /// Extracts one numeric date part per key. In the nullable overload, a null key yields 0.
        /// </summary>
        public static IEnumerable<double> ToDateDimPartValues(this IEnumerable<double> lstkeys, DateOptionView option)
        {
            foreach (var item in lstkeys)
            {
                yield return Convert.ToDouble(item.getDatePartfromKey(option));
            }
        }

        public static IEnumerable<double> ToDateDimPartValues(this IEnumerable<double?> lstkeys, DateOptionView option)
        {
            foreach (var item in lstkeys)
            {
                yield return Convert.ToDouble((item != null) ? item.Value.getDatePartfromKey(option) : 0);
            }
        }

        /// <summary>
        /// Object-key form used on SharedFactBuilder value lists. Null stays null; anything else is
        /// padded to 14 digits and parsed.
        /// </summary>
        public static IEnumerable<DateTime?> ToDateDimValues(this IEnumerable<object> lstkeys)
        {
            foreach (var item in lstkeys)
            {
                yield return item == null ? (DateTime?)null : item.ToString().PadLeft(14, '0').DisplayDateToDateTime();
            }
        }

        /// <summary>
        /// Time keys are padded to 6 digits before parsing, so a 5-digit key gains a leading zero
        /// and the hour keeps its two-digit position.
        /// </summary>
        public static IEnumerable<DateTime?> ToTimeDimValues(this IEnumerable<double?> lstkeys)
        {
            foreach (var item in lstkeys)
            {
                yield return item.ToString().PadLeft(6, '0').DisplayTimeToDateTime();
            }
        }

        public static IEnumerable<double> ToTimeDimPartValues(this IEnumerable<double?> lstkeys, DateOptionView option)
        {
            foreach (var item in lstkeys)
            {
                yield return Convert.ToDouble((item != null) ? item.Value.getDatePartfromKey(option) : 0);
            }
        }

        public static IEnumerable<DateTime?> ToTimeDimValues(this IEnumerable<object> lstkeys)
        {
            foreach (var item in lstkeys)
            {
                yield return item.ToString().PadLeft(6, '0').DisplayTimeToDateTime();
            }
        }

        /// <summary>
        /// Turns each stored key into its text form for string aggregation.
        /// </summary>
        public static IEnumerable<string> ToStringDimValues(this IEnumerable<object> lstkeys)
        {
            foreach (var item in lstkeys)
            {
                yield return item.ToString();
            }
        }

        public static IEnumerable<double> ToNumericValues(this IEnumerable<object> lstkeys)
        {
            foreach (var item in lstkeys)
            {
                yield return Convert.ToDouble(item);
            }
        }

        // Method to find out round function and fetch the precision value
        public static int RoundValue(FactColumn fc)
        {
            // Gets the precision of a Round(...) call. It reads the mapped column's source
            // expression, or the column's own expression when unmapped. The greedy group captures
            // everything from the first "Round(" to the last ")". Example: "Round(x, 2)" gives 2
            // and "Round(x)" gives 0. No match, or more than two arguments, gives -1.
            string ce = string.Empty;
            if (fc.MappedDomainColumn != null)
                ce = fc.MappedDomainColumn.Properties.SourceExpression;
            else
                ce = fc.Expression;

            if (ce != null)
            {
                // Escaping the parentheses makes the pattern match the literal text "Round(" and
                // ")" rather than open a regex group.
                string start = "Round" + Regex.Escape("(");
                string end = Regex.Escape(")");

                var reg = start + "(.*)" + end + ".*?";

                Match m = Regex.Match(ce, reg);

                if (m.Success)
                {
                    string functionArg = m.Groups[1].ToString();
                    string[] vs = functionArg.Split(',');
                    if (vs.Count() == 1)
                        return 0;
                    if (vs.Count() == 2)
                        return Convert.ToInt32(vs[1]);
                }
            }

            return -1;
        }

        /// <summary>
        /// Seperate given factcolumns onto multipleDatasets. The column will be same even if there are multiple 
        /// occurences of same column in multiple dataset.
        /// </summary>
        /// <param name="requiredDatasets"></param>
        /// <param name="viewfactColumns"></param>
        /// <param name="joinSettings"></param>
        /// <returns>
        /// <paramref name="multipleDSColumns"/> Mutiple DS columns is a dictonary with key as dataset name and
        /// value is list of keyvalue pair where key is factcolumns and value is integer which represents position of the column in the given list of Factcolumns.
        /// This is used to rearrange the columns in final output.
        /// </returns>
        public static Dictionary<string, List<KeyValuePair<FactColumn, int>>> SplitColumnsOverDataset(List<string> requiredDatasets,
            MirandaList<FactColumn> viewfactColumns,
            ViewJoinCollection joinSettings)
        {
            // Phase one places every view column at its view position. A dataset column goes to
            // its own dataset. A Shared column goes to both datasets of each join that lists it,
            // provided both are required. The row-count column goes to every required dataset.
            // Phase two adds, for each join between required datasets, the join columns a dataset
            // still lacks, with position -1 so that readers use them only to group and match.
            Dictionary<string, List<KeyValuePair<FactColumn, int>>> multipleDSColumns = new Dictionary<string, List<KeyValuePair<FactColumn, int>>>();

            int i = 0;
            foreach (var fc in viewfactColumns)
            {
                if (fc.ParentFactName != "Shared")
                    multipleDSColumns.AddColumnToDictionary(null, fc, i);
                else
                {
                    // joinDatasets keeps a dataset from receiving the same Shared column twice
                    // when several joins touch it.
                    var joinDatasets = new List<string>();
                    foreach (var item in joinSettings.ViewJoinList)
                    {
                        if (requiredDatasets.Contains(item.FirstDatasetFact.Name) && requiredDatasets.Contains(item.SecondDatasetFact.Name))
                        {
                            // In case of shared ds, we to have to add shared column on both shared dataset
                            if (item.JoinColumns.FindByIMDBColumnName(fc.IMDBColumnName) != null)
                            {
                                if (!joinDatasets.Contains(item.FirstDatasetFact.Name))
                                {
                                    multipleDSColumns.AddColumnToDictionary(item.FirstDatasetFact, fc, i);
                                    joinDatasets.Add(item.FirstDatasetFact.Name);
                                }

                                if (!joinDatasets.Contains(item.SecondDatasetFact.Name))
                                {
                                    multipleDSColumns.AddColumnToDictionary(item.SecondDatasetFact, fc, i);
                                    joinDatasets.Add(item.SecondDatasetFact.Name);
                                }
                            }
                        }
                    }
                }
                // The row-count column is added to every required dataset, on top of any placement
                // made above.
                if (fc.IsSharedCountOfRows)
                {
                    foreach (var rs in requiredDatasets)
                    {
                        multipleDSColumns.AddColumnToDictionary(joinSettings.GetDatasetFactByname(rs), fc, i);
                    }
                }
                i++;
            }

            foreach (var j in joinSettings.ViewJoinList)
            {
                string fn = j.FirstDatasetFact.Name;
                string sn = j.SecondDatasetFact.Name;

                if (requiredDatasets.Contains(fn) && requiredDatasets.Contains(sn))
                {
                    // Natural joins and single-column joins test for presence by DbAlias and add a
                    // no-aggregate clone of a non-date join column. Other joins test by IMDB name
                    // and add only columns that the view itself contains.
                    if (j.JoinType == ViewDatasetJoinType.Naturaljoin || j.JoinColumns.Count == 1)
                    {
                        List<FactColumn> SharedColumns = new List<FactColumn>();
                        foreach (var sc in j.JoinColumns)
                        {
                            // Shared columns should always used it without any aggregation 
                            FactColumn fcClone = sc.Clone() as FactColumn;
                            fcClone.Aggregate = AggregateType.NONE;

                            // Presence is tested by DbAlias here, so a view column with the same
                            // alias counts as already present.
                            var colExistInFirstDS = multipleDSColumns.ContainsKey(fn) ? multipleDSColumns[fn].Count(f => f.Key.DbAlias == fcClone.DbAlias) : 0;
                            if (colExistInFirstDS == 0)
                            {
                                if (fcClone.DataType == DataType.Date || fcClone.DataType == DataType.Time)
                                {
                                    if (viewfactColumns.FindByInternalNameANDDateViewOption(fcClone.IMDBColumnName, fcClone.DateViewOption, fcClone.CalcType) != null)
                                    {
                                        FactColumn parentFC = viewfactColumns.FindByInternalNameANDDateViewOption(fcClone.IMDBColumnName, fcClone.DateViewOption, fcClone.CalcType);
                                        multipleDSColumns.AddColumnToDictionary(j.FirstDatasetFact, parentFC, -1);
                                    }
                                    // For date and time join columns, the view's own column with
                                    // the same view option is added, followed by any view columns
                                    // that match the join column's DateComponents.
                                    foreach (var dt in fcClone.DateComponents)
                                    {
                                        if (multipleDSColumns.ContainsKey(fn) && multipleDSColumns[fn].Where(f => f.Key.IMDBColumnName == fcClone.IMDBColumnName).Count() == 0)
                                        {
                                            FactColumn Datecol = viewfactColumns.FindByInternalNameANDDateViewOption(dt.IMDBColumnName, dt.DateViewOption, dt.CalcType);
                                            if (Datecol != null)
                                                multipleDSColumns.AddColumnToDictionary(j.FirstDatasetFact, Datecol, -1);
                                        }
                                    }
                                    // A clone of the join column is added only when the view has
                                    // no column of that IMDB name at all.
                                    if (viewfactColumns.FindByIMDBColumnName(fcClone.IMDBColumnName) == null)
                                        multipleDSColumns.AddColumnToDictionary(j.FirstDatasetFact, fcClone, -1);
                                }
                                else
                                {
                                    multipleDSColumns.AddColumnToDictionary(j.FirstDatasetFact, fcClone, -1);
                                }
                            }

                            var colExistInsecondDS = multipleDSColumns.ContainsKey(sn) ? multipleDSColumns[sn].Count(f => f.Key.DbAlias == fcClone.DbAlias) : 0;
                            if (colExistInsecondDS == 0)
                            {
                                if (fcClone.DataType == DataType.Date || fcClone.DataType == DataType.Time)
                                {
                                    if (viewfactColumns.FindByInternalNameANDDateViewOption(fcClone.IMDBColumnName, fcClone.DateViewOption, fcClone.CalcType) != null)
                                    {
                                        FactColumn parentFC = viewfactColumns.FindByInternalNameANDDateViewOption(fcClone.IMDBColumnName, fcClone.DateViewOption, fcClone.CalcType);
                                        multipleDSColumns.AddColumnToDictionary(j.SecondDatasetFact, parentFC, -1);
                                    }
                                    if (multipleDSColumns.ContainsKey(sn) && multipleDSColumns[sn].Where(f => f.Key.IMDBColumnName == fcClone.IMDBColumnName).Count() == 0)
                                    {
                                        foreach (var dt in fcClone.DateComponents)
                                        {
                                            var Datecol = viewfactColumns.FindByInternalNameANDDateViewOption(dt.IMDBColumnName, dt.DateViewOption, dt.CalcType);
                                            if (Datecol != null)
                                                multipleDSColumns.AddColumnToDictionary(j.SecondDatasetFact, Datecol, -1);
                                        }
                                    }
                                    if (viewfactColumns.FindByIMDBColumnName(fcClone.IMDBColumnName) == null)
                                        multipleDSColumns.AddColumnToDictionary(j.SecondDatasetFact, fcClone, -1);
                                }
                                else
                                {
                                    multipleDSColumns.AddColumnToDictionary(j.SecondDatasetFact, fcClone, -1);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var sc in j.JoinColumns)
                        {
                            // Here presence is tested by IMDB name across all view options, so any
                            // view of the column counts as present.
                            var colExistInFirstDS = multipleDSColumns.ContainsKey(fn) ?
                                multipleDSColumns[fn].Where(f => f.Key.IMDBColumnName == sc.IMDBColumnName).Select(f => f.Key).Count() : 0;
                            if (colExistInFirstDS == 0)
                            {
                                if (sc.DataType == DataType.Date || sc.DataType == DataType.Time)
                                {
                                    if (viewfactColumns.FindByInternalNameANDDateViewOption(sc.IMDBColumnName, sc.DateViewOption, sc.CalcType) != null)
                                    {
                                        FactColumn parentFC = viewfactColumns.FindByInternalNameANDDateViewOption(sc.IMDBColumnName, sc.DateViewOption, sc.CalcType);
                                        multipleDSColumns.AddColumnToDictionary(j.FirstDatasetFact, parentFC, -1);
                                    }

                                    foreach (var dt in sc.DateComponents)
                                    {
                                        FactColumn Datecol = viewfactColumns.FindByInternalNameANDDateViewOption(dt.IMDBColumnName, dt.DateViewOption, dt.CalcType);
                                        if (Datecol != null)
                                            multipleDSColumns.AddColumnToDictionary(j.FirstDatasetFact, Datecol, -1);
                                    }
                                }
                                else
                                {
                                    // A non-date join column is added only when the view has a
                                    // column of that IMDB name, and that view column is the one
                                    // used.
                                    if (viewfactColumns.FindByIMDBColumnName(sc.IMDBColumnName) != null)
                                    {
                                        FactColumn col = viewfactColumns.FindByIMDBColumnName(sc.IMDBColumnName);
                                        multipleDSColumns.AddColumnToDictionary(j.FirstDatasetFact, col, -1);
                                    }
                                }
                            }

                            var colExistInsecondDS = multipleDSColumns.ContainsKey(sn) ?
                                multipleDSColumns[sn].Where(f => f.Key.IMDBColumnName == sc.IMDBColumnName).Select(f => f.Key).Count() : 0;
                            if (colExistInsecondDS == 0)
                            {
                                if (sc.DataType == DataType.Date || sc.DataType == DataType.Time)
                                {
                                    if (viewfactColumns.FindByInternalNameANDDateViewOption(sc.IMDBColumnName, sc.DateViewOption, sc.CalcType) != null)
                                    {
                                        FactColumn parentFC = viewfactColumns.FindByInternalNameANDDateViewOption(sc.IMDBColumnName, sc.DateViewOption, sc.CalcType);
                                        multipleDSColumns.AddColumnToDictionary(j.SecondDatasetFact, parentFC, -1);
                                    }

                                    foreach (var dt in sc.DateComponents)
                                    {
                                        var Datecol = viewfactColumns.FindByInternalNameANDDateViewOption(dt.IMDBColumnName, dt.DateViewOption, dt.CalcType);
                                        if (Datecol != null)
                                            multipleDSColumns.AddColumnToDictionary(j.SecondDatasetFact, Datecol, -1);
                                    }
                                }
                                else
                                {
                                    if (viewfactColumns.FindByIMDBColumnName(sc.IMDBColumnName) != null)
                                    {
                                        FactColumn col = viewfactColumns.FindByIMDBColumnName(sc.IMDBColumnName);
                                        multipleDSColumns.AddColumnToDictionary(j.SecondDatasetFact, col, -1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return multipleDSColumns;
        }

        /// <summary>
        /// Seperate the required dataset. All the original required dataset from view factcolumn and all intermediate
        /// datasets are populated in the list.
        /// </summary>
        /// <param name="viewfactColumns"></param>
        /// <param name="joinSettings"></param>
        /// <returns>List of RequiredDataset by a View.</returns>
        public static List<string> GetRequiredDatasets(MirandaList<FactColumn> viewfactColumns, ViewJoinCollection joinSettings)
        {
            // Gathers datasets from the columns' parents, from both sides of every join that lists
            // a Shared column, and from all view datasets for the row-count column.
            // GetAllRequiredDatasets then appends the intermediate hops. With two or more
            // datasets, the list is reordered so that each dataset after the first joins one
            // already placed. The driver is the parent of the first non-shared, non-aggregated
            // column, or else the first dataset.
            List<string> lstDatasets = new List<string>();
            List<string> requiredDatasetsOrdered = new List<string>();

            foreach (var fc in viewfactColumns)
            {
                if (fc.ParentFactName == "Shared")
                {
                    foreach (var join in joinSettings.ViewJoinList)
                    {
                        // add both datasets of every join which contains the shared column
                        if (join.JoinColumns.FindByIMDBColumnName(fc.IMDBColumnName) != null)
                        {
                            lstDatasets.Add(join.FirstDatasetFact.Name);
                            lstDatasets.Add(join.SecondDatasetFact.Name);
                        }
                    }
                }
                else
                {
                    lstDatasets.Add(fc.ParentFactName);
                }

                if (fc.IsSharedCountOfRows)
                {
                    lstDatasets.AddRange(joinSettings.GetAllDatasetsinView());
                }
            }

            //required list has distinct DS only
            lstDatasets = GetAllRequiredDatasets(lstDatasets.Distinct().ToList(), joinSettings);

            if (lstDatasets.Count == 1)
            {
                return lstDatasets;
            }

            var lstnonsharedfact = viewfactColumns.FirstOrDefault(v => v.ParentFactName != "Shared" && v.Aggregate == AggregateType.NONE);
            var driverDataset = lstnonsharedfact == null ? lstDatasets[0] : lstnonsharedfact.ParentFactName;

            requiredDatasetsOrdered.Add(driverDataset);
            string nextds = lstDatasets.FirstOrDefault(r => joinSettings.GetJoinPairByDatasets(driverDataset, r) != null);

            if (nextds == null)
                nextds = lstDatasets.FirstOrDefault(r => joinSettings.GetJoinPairByDatasets(driverDataset, r) != null);

            requiredDatasetsOrdered.Add(nextds);

            string lastjoinedDs = nextds;
            // Each pass places one more dataset, and the loop ends once every dataset is placed.
            while (requiredDatasetsOrdered.Count != lstDatasets.Count)
            {
                string nds = lstDatasets.FirstOrDefault(r => joinSettings.GetJoinPairByDatasets(lastjoinedDs, r) != null && !requiredDatasetsOrdered.Contains(r));

                // When the last placed dataset joins nothing new, the next unplaced dataset is
                // taken, and lastjoinedDs moves to a placed dataset that joins it.
                if (nds == null)
                {
                    string nextds2 = lstDatasets.Find(ds => !requiredDatasetsOrdered.Contains(ds));
                    lastjoinedDs = requiredDatasetsOrdered.Find(r => joinSettings.GetJoinPairByDatasets(r, nextds2) != null);
                    nds = nextds2;
                }
                requiredDatasetsOrdered.Add(nds);
            }

            return requiredDatasetsOrdered;
        }

        /// <summary>
        /// Get Intermediate dataset. For multi hop scenearios, return all datasets which are required for join.
        /// Doesnt work on cyclic joins.
        /// </summary>
        /// <param name="requiredDs"></param>
        /// <param name="joinSettings"></param>
        /// <returns></returns>
        public static List<string> GetAllRequiredDatasets(List<string> requiredDs, ViewJoinCollection joinSettings)
        {
            // For every ordered pair of required datasets, the interior of their relation path is
            // collected once. Example: required [A, C] with path A, B, C gives [A, C, B]. The
            // required datasets keep their order ahead of the intermediate ones.
            List<string> requiredDss = new List<string>();
            List<string> intermediateDs = new List<string>();

            // get combination of each datasets
            foreach (var item1 in requiredDs)
            {
                foreach (var item2 in requiredDs)
                {
                    if (item1 != item2)
                    {
                        var datasets = joinSettings.GetRelationPath(item1, item2);
                        if (datasets.Count > 2)
                        {
                            // GetRange drops the two end points of the path and keeps only the
                            // intermediate hops.
                            foreach (var item in datasets.GetRange(1, datasets.Count - 2))
                            {
                                if (!requiredDs.Contains(item) && !intermediateDs.Contains(item))
                                    intermediateDs.Add(item);
                            }
                        }
                    }
                }
            }

            // order does matter. sending in this order requiredDatasets - intermediateDatasets
            requiredDss.AddRange(requiredDs);
            requiredDss.AddRange(intermediateDs);

            return requiredDss;
        }

        public static void AddColumnToDictionary(this Dictionary<string, List<KeyValuePair<FactColumn, int>>> multipleDSColumns, DataSetFact dsf, FactColumn fc, int index)
        {
            // Files a clone of fc under dsf's name when dsf is given, otherwise under the column's
            // own parent. The clone takes its column type from dsf's definition when dsf has one.
            string ds = fc.ParentFactName;
            FactColumn fcClone = fc.Clone() as FactColumn;
            if (dsf != null)
            {
                var dsfc = dsf.FactColumns.FindByIMDBColumnName(fc.IMDBColumnName);
                ds = dsf.Name;
                // Get Column constlevel
                if (dsfc != null)
                {
                    fcClone.ColumnType = dsfc.ColumnType;
                }
            }

            fcClone.ParentFactName = ds;

            if (multipleDSColumns.ContainsKey(ds))
            {
                // An entry with the same IMDB name, view option and position is not added twice.
                // The same column can still sit under one dataset at different positions, such as
                // a view position and -1.
                var fcitem = multipleDSColumns[ds].Where(l => l.Key.IMDBColumnName == fcClone.IMDBColumnName && l.Key.DateViewOption == fcClone.DateViewOption && l.Value == index).Select(l => l.Key).FirstOrDefault();
                if (fcitem == null)
                    multipleDSColumns[ds].Add(new KeyValuePair<FactColumn, int>(fcClone, index));
            }
            else
            {
                MirandaList<KeyValuePair<FactColumn, int>> tpList = new MirandaList<KeyValuePair<FactColumn, int>>();
                tpList.Add(new KeyValuePair<FactColumn, int>(fcClone, index));
                multipleDSColumns.Add(ds, tpList);
            }
        }

        /// <summary>
        /// check if factcolumn exist twice in the fcList which would occur for same column with different aggregation on it
        /// It wont check the split feature for DateOptionViews from FC list.
        /// 
        /// </summary>
        /// 
        /// <param name="viewfactColumns"></param>
        /// <returns>
        /// true: if there are multiple occurences of same column with different aggregation
        /// false: no multiple occurences of same columns
        /// </returns>
        public static bool CheckifSameColumnWithDifferentDataset(List<FactColumn> viewfactColumns)
        {
            // Groups the columns by friendly name, aggregate and view option; any group of two or
            // more makes the result true. Columns that differ only in their dataset but share
            // these three values count as repeats.
            bool sameColWithDiffDS = false;

            Dictionary<int, string> FactColumnIMDDBName = new Dictionary<int, string>();
            var counts = viewfactColumns.GroupBy(v => new { v.FriendlyName, v.Aggregate, v.DateViewOption })
                .Select(gp => new { Key = gp.Key.ToString(), aggValue = gp.Count() });

            foreach (var item in counts)
            {
                if (item.aggValue > 1)
                    sameColWithDiffDS = true;
            }
            return sameColWithDiffDS;
        }

        private static JoinType GetJoinType(MirandaList<FactColumn> viewfactColumns)
        {
            // Any column whose parent is "Shared" gives OuterJoin; otherwise LeftOuterJoin, under
            // which GetDatafromMultipleDSCase1and3 keeps only keys from the first dataset.
            if (viewfactColumns[0].ParentFactName == "Shared")
                return JoinType.OuterJoin;
            else if (viewfactColumns.Find(fc => fc.ParentFactName == "Shared") != null)
                return JoinType.OuterJoin;
            else
                return JoinType.LeftOuterJoin;
        }

        /// <summary>
        /// This function will give all the joinfactcolumns for a ds from available joinsettings for a view.
        /// Ex: if 4 datasets are used in views, it wil give all the joins with clause for a particular ds.
        /// </summary>
        /// <param name="requiredDatasets"></param>
        /// <param name="joinSettings"></param>
        /// <param name="ds"></param>
        /// <param name="viewfactColumns"></param>
        /// <param name="fcList"></param>
        /// <returns></returns>
        public static MirandaList<FactColumn> GetJoinFactColumns(List<string> requiredDatasets, ViewJoinCollection joinSettings, string ds,
            List<FactColumn> viewfactColumns,
            List<FactColumn> fcList)
        {
            // For each other required dataset joined directly to ds, takes the view columns that
            // match a join column. Part views of dates or times are taken only when the join
            // column lists that part among its DateComponents, and each name and view is taken
            // once. Join columns not yet present by name are then added. If nothing is found, the
            // shared columns of fcList are returned instead.
            MirandaList<FactColumn> joinFactColumns = new MirandaList<FactColumn>();

            foreach (var requds in requiredDatasets)
            {
                if (requds != ds)
                {
                    // A null result means the two datasets are not joined directly, so that pair
                    // adds nothing.
                    var diff = joinSettings.GetJoinPairByDatasets(ds, requds);
                    if (diff != null)
                    {
                        foreach (var item in viewfactColumns)
                        {
                            foreach (var jfc in diff.JoinColumns)
                            {
                                if (item.IMDBColumnName == jfc.IMDBColumnName)
                                {
                                    // A date column viewed as a part is taken only when the join
                                    // lists that part, and only once per name and part.
                                    if (item.DataType == DataType.Date && item.DateViewOption != DateOptionView.Date)
                                    {
                                        foreach (var datepart in jfc.DateComponents)
                                        {
                                            if (item.DateViewOption == datepart.DateViewOption &&
                                                joinFactColumns.Find(f => f.IMDBColumnName == item.IMDBColumnName && f.DateViewOption == datepart.DateViewOption) == null)
                                            {
                                                joinFactColumns.Add(item);
                                            }
                                        }
                                    }
                                    else if (item.DataType == DataType.Time && item.DateViewOption != DateOptionView.Time)
                                    {
                                        foreach (var datepart in jfc.DateComponents)
                                        {
                                            if (item.DateViewOption == datepart.DateViewOption &&
                                                joinFactColumns.Find(f => f.IMDBColumnName == item.IMDBColumnName && f.DateViewOption == datepart.DateViewOption) == null)
                                            {
                                                joinFactColumns.Add(item);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (joinFactColumns.Find(e => e.IMDBColumnName == item.IMDBColumnName &&
                                            e.DateViewOption == item.DateViewOption) == null)
                                            joinFactColumns.Add(item);
                                    }
                                }
                            }
                        }

                        // Join columns that no view column covered are added by name, so the join
                        // keys are always included.
                        foreach (var item in diff.JoinColumns)
                        {
                            if (joinFactColumns.FindByIMDBColumnName(item.IMDBColumnName) == null)
                                joinFactColumns.Add(item);
                        }
                    }
                }
            }

            if (joinFactColumns.Count == 0)
            {
                foreach (var item in fcList)
                {
                    if (joinSettings.GetAllSharedColumns().FindByIMDBColumnName(item.IMDBColumnName) != null)
                    {
                        joinFactColumns.Add(item);
                    }
                }

            }

            return joinFactColumns;
        }

        public static DataAccessQueryType GetQueryPlan(MirandaList<FactColumn> factColumns, ResultType resultType, string filterFactName)
        {
            // FullDetail and WithRowID always read all rows, whatever the columns are.
            if (resultType == ResultType.FullDetail || resultType == ResultType.WithRowID)
                return DataAccessQueryType.QueryTypeAllRows;

            // A single whole-value dimension of one dataset reads its distinct values.
            if (factColumns.Count == 1 && factColumns[0].IsUnsharedDimColumn())
                return DataAccessQueryType.QueryType1;

            // When every column is aggregated, the single-row summary is used; any non-aggregated
            // column selects the grouped query. All returns true on an empty list, so an empty
            // column list selects QueryType6.
            bool noDimensionInFactColumns = factColumns.All(f => f.Aggregate != AggregateType.NONE);

            if (noDimensionInFactColumns)
                return DataAccessQueryType.QueryType6;
            else
                return DataAccessQueryType.QueryType5;
        }

        public static DataAccessQueryType GetQueryPlanMDV(MirandaList<FactColumn> factColumns, ResultType resultType, ViewJoinCollection joinSettings)
        {
            // With no Shared column, a single distinct parent dataset means a single-dataset
            // query.
            if (factColumns.Find(f => f.ParentFactName == "Shared") == null)
            {
                IEnumerable<string> DSList = factColumns.Select(v => v.ParentFactName);
                if (DSList.Distinct().Count() == 1)
                    return DataAccessQueryType.SingleDSQuery;
            }

            // Unlike GetQueryPlan, only FullDetail is checked here, not WithRowID.
            if (resultType == ResultType.FullDetail)
                return DataAccessQueryType.MDVAllRows;

            // A lone aggregated column, or the shared row-count column, uses the reader that
            // aggregates one value across all datasets.
            if (factColumns.Count == 1)
            {
                if (factColumns[0].Aggregate != AggregateType.NONE)
                    return DataAccessQueryType.MDVType4;

                if (factColumns[0].IsSharedCountOfRows)
                    return DataAccessQueryType.MDVType4;
            }

            // The remaining checks pick MDVType2 when there is no grouping column, when a grouping
            // column is not shared by any join, when a shared column is aggregated, or when a
            // natural join has more than one column; otherwise they pick MDVType1. Both plans go
            // to the same reader in GetAppropritateDataReader.
            if (factColumns.Count(f => f.Aggregate == AggregateType.NONE) == 0)
                return DataAccessQueryType.MDVType2;

            bool hasUnsharedNonAggregateMeasure = false;
            foreach (var item in factColumns)
            {
                if (joinSettings.GetAllSharedColumns().FindByIMDBColumnName(item.IMDBColumnName) == null && item.Aggregate == AggregateType.NONE)
                {
                    hasUnsharedNonAggregateMeasure = true;
                    break;
                }
            }

            if (hasUnsharedNonAggregateMeasure)
                return DataAccessQueryType.MDVType2;

            foreach (var item in factColumns)
            {
                if (joinSettings.GetAllSharedColumns().FindByIMDBColumnName(item.IMDBColumnName) != null && item.Aggregate != AggregateType.NONE)
                    return DataAccessQueryType.MDVType2;
            }

            foreach (var join in joinSettings.ViewJoinList)
            {
                if (join.JoinType == ViewDatasetJoinType.Naturaljoin)
                {
                    if (join.JoinColumns.Count > 1)
                        return DataAccessQueryType.MDVType2;
                }
            }
            return DataAccessQueryType.MDVType1;
        }

        public static DataTable GetDataTableFromReaderForSendTo(IEnumerable<DBDataAccessRow> DBreader, MirandaList<FactColumn> viewfactColumns, bool useRowID)
        {
            // Copies every reader row into a typed table built from the columns, with an optional
            // leading row-id column, turning null cells into DBNull.Value. BeginLoadData and
            // EndLoadData bracket the copy, which suspends notifications, index maintenance and
            // constraints while rows are added. Columns are not renamed here.
            DataTable res = viewfactColumns.GetTypedDataTableWithDateViewOptions(useRowID);

            res.Rows.Clear();
            res.AcceptChanges();
            int indent = useRowID ? 1 : 0;
            res.BeginLoadData();

            foreach (var item in DBreader)
            {
                DataRow r = res.NewRow();

                // Reader rows are indexed up to Count + indent, so every row must carry the row-id
                // slot when useRowID is set. Cells are copied before the next row is requested,
                // which lets readers reuse one row instance.
                for (int i = 0; i < viewfactColumns.Count + indent; i++)
                {
                    if (item[i] == null)
                        r[i] = DBNull.Value;
                    else
                        r[i] = item[i];
                }
                res.Rows.Add(r);
            }
            res.EndLoadData();
            return res;
        }

        public static DataTable GetDataTableFromReader(IEnumerable<DBDataAccessRow> DBreader, MirandaList<FactColumn> viewfactColumns, bool useDSName, bool useRowID)
        {
            // Copies rows the same way into a table named by DB alias. Unless dataset names are
            // wanted, columns are renamed afterwards, starting at 1 when the row id occupies
            // column 0.
            DataTable res = viewfactColumns.GetDataTableUsingDBAlias(useDSName, useRowID);

            res.Rows.Clear();
            int indent = useRowID ? 1 : 0;
            res.BeginLoadData();

            foreach (var item in DBreader)
            {
                DataRow r = res.NewRow();

                for (int i = 0; i < viewfactColumns.Count + indent; i++)
                {
                    if (item[i] == null)
                        r[i] = DBNull.Value;
                    else
                        r[i] = item[i];
                }
                res.Rows.Add(r);
            }
            res.EndLoadData();
            
            if (!useDSName)
            {
                if (useRowID)
                    RenameColumnsForTab(res, viewfactColumns);
                else
                    RenameColumns(res, viewfactColumns);
            }

            return res;
        }

        public static FastTable GetFastTableFromReader(IEnumerable<DBDataAccessRow> DBreader, MirandaList<FactColumn> viewfactColumns, bool useDSName, bool useRowID)
        {
            // FastTable version. useDSName is only passed to the table builder, and renaming
            // always runs after the load.
            FastTable res = viewfactColumns.GetFastTableUsingDBAlias(useDSName, useRowID);

            res.Rows.Clear();
            int indent = useRowID ? 1 : 0;
            Stopwatch s = new Stopwatch();
            s.Start();
            
            res.BeginLoadData();

            foreach (var item in DBreader)
            {
                // A new array is built for each row before it is handed to FastTable, so the
                // reused reader row can be overwritten safely by the next iteration.
                object[] r = new object[viewfactColumns.Count + indent];

                for (int i = 0; i < viewfactColumns.Count + indent; i++)
                {
                    r[i] = item[i] == null ? DBNull.Value : item[i];
                }
                res.Rows.Add(r);
            }
            res.EndLoadData();
            s.Stop();

            if (useRowID)
                RenameColumnsForTab(res, viewfactColumns);
            else
                RenameColumns(res, viewfactColumns);
            
            return res;
        }
    }
}

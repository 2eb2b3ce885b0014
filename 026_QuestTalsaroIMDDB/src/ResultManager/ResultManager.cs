/*
 * Profiles one fact column across all the datasets it is graph-connected to, and can reduce string
 * columns to the length of their longest dimension value. GetSharedColumnByDataset gathers the
 * related registered columns in the requested datasets plus the profiled column itself.
 * GetBoundaryFactData and GetDistinctValues then cache each of those columns and read the values
 * held by existing rows. They reduce them to a lower/upper pair or a sorted distinct-value table,
 * and GetDistinctValuesCount counts that table. The branch taken depends on the column's DataType
 * and, for date and time types, on its DateViewOption. ConnectionObject supplies every column
 * lookup and must be set before any method runs.
 */
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.QueryManager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Talsaro.IMDDB.ResultManager
{
    /// <summary>
    /// Provides the union of 1 or more IMDB query result tables.
    /// </summary>
    public class ResultManager
    {
        /// <summary>
        /// Every column lookup in this class goes through this connector, so calling any method
        /// while it is unassigned fails with a NullReferenceException.
        /// </summary>
        public STSDBConnector ConnectionObject { get; set; }



        /// <summary>
        /// Builds the list of columns whose values are merged into one profile. Related columns
        /// come from the connector's graph of registered objects, and the profiled column is
        /// appended last.
        /// </summary>
        private IEnumerable<IMDBObject> GetSharedColumnByDataset(FactColumn factColumn, List<DataSetFact> DataSets)
        {
            // The current column that we are profiling
            var dbCol = this.ConnectionObject.InitDBColumn(factColumn);

            // A list of graph connected IMDB columns with the same name
            List<IMDBObject> connectedColumns = new List<IMDBObject>();

            // A related column is kept only when its dataset is one of the requested DataSets and
            // is not the profiled column's own parent fact. That way the parent dataset enters the
            // list once, through dbCol.
            foreach (var cCol in this.ConnectionObject.RelatedRegisteredObjects(dbCol))
            {
                // If the connected column is in the specified DataSets, add it to the list of graph connected IMDB columns.
                if (DataSets.Any(d => d.Name == cCol.DataSetName) && cCol.DataSetName != factColumn.ParentFactName)
                    connectedColumns.Add(cCol);
            }

            // Add the (no shared factcolumn) profiled data set to the table.
            connectedColumns.Add(dbCol);

            // Example: factColumn lives in dataset A, DataSets is {A, B, C}, and related columns
            // exist in B, D and A. The result is [B's column, A's dbCol]: D is not requested and
            // the A-related column is excluded.
            return connectedColumns;
        }

        /// <summary>
        /// Returns the lower bound followed by the upper bound of the existing values across all
        /// connected columns, as strings. Each column is reduced to its own min and max first, then
        /// those partial results are reduced again. An unrecognised DataType falls through every
        /// branch and yields an empty list.
        /// </summary>
        public List<string> GetBoundaryFactData(FactColumn factColumn, List<DataSetFact> DataSets)
        {
            #region Methods
            // The profiled column is always part of this sequence, so the loops below run at least
            // once.
            IEnumerable<IMDBObject> connectedColumns = this.GetSharedColumnByDataset(factColumn, DataSets);

            List<string> lstBoundaries = new List<string>();

            // Enumerate distinct values for the item
            // DIMENSIONAL - All existing dimension values (for the given column name) not filtered by any column values (any table) or held by a filtered fact row
            if (factColumn.DataType == Quest.Analytics.Model.Enums.DataType.String)
            {
                List<string> lstStrings = new List<string>();
                foreach (var dbCol in connectedColumns)
                {
                    // Caching must precede the buffer reads below. String columns use the
                    // dimension-value mode, while all other types here use the column-value mode.
                    dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.DimensionValueCache);
                    STSDBStringColumn stsbColumn = dbCol as STSDBStringColumn;
                    // The join translates each existing row's dimension key into its text by
                    // matching the dimension key, cast to double?, against the row value.
                    // Dimension entries no row refers to drop out. Example: dimensions {1:"Apple",
                    // 2:"Pear", 3:"Fig"} and row keys {2, 2, 1} give "Pear", "Pear", "Apple", so
                    // the min is "Apple" and the max is "Pear".
                    IEnumerable<string> values = stsbColumn.t_dimbykey_buffer.
                       Join(stsbColumn.t_existing_fmrbyrow_buffer, d => (double?)d.Key, f => f.Value, (d, f) => d.Value);
                    // For a reference type such as string, Min and Max return null on an empty
                    // sequence, and the later Min/Max over lstStrings skip such nulls.
                    lstStrings.Add(values.Min());
                    lstStrings.Add(values.Max());
                }
                // The lowest of the per-column minimums and the highest of the per-column
                // maximums, compared with the default string comparer.
                lstBoundaries.Add(lstStrings.Min());
                lstBoundaries.Add(lstStrings.Max());
            }
            // NUMERIC - All existing numeric values (for the given column name) not filtered by any column values (any table) or held by a filtered fact row
            else if (factColumn.DataType == Quest.Analytics.Model.Enums.DataType.Numeric)
            {
                List<double?> lstDoubles = new List<double?>();
                foreach (var dbCol in connectedColumns)
                {
                    dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                    STSDBNumericColumn stsbColumn = dbCol as STSDBNumericColumn;
                    // Min and Max over double? ignore nulls and return null when a column holds no
                    // non-null values.
                    lstDoubles.Add(stsbColumn.t_existing_fmrbyrow_buffer.Values.Min());
                    lstDoubles.Add(stsbColumn.t_existing_fmrbyrow_buffer.Values.Max());
                }
                // Example: two columns holding {3, 10} and {-1, 4} give lstDoubles [3, 10, -1, 4],
                // so the bounds are "-1" and "10". An all-null result becomes an empty string
                // through Convert.ToString.
                lstBoundaries.Add(Convert.ToString(lstDoubles.Min()));
                lstBoundaries.Add(Convert.ToString(lstDoubles.Max()));
            }
            // DATE AND TIME - All existing DateTime values (for the given column name) not filtered by any column values (any table) or held by a filtered fact row
            else if (factColumn.DataType == Quest.Analytics.Model.Enums.DataType.Date)
            {
                // In the plain Date view the raw numeric keys are compared, and only the winning
                // keys are turned into dates.
                if (factColumn.DateViewOption == Quest.Analytics.Model.Enums.DateOptionView.Date)
                {
                    List<double?> lstDates = new List<double?>();
                    foreach (var dbCol in connectedColumns)
                    {
                        dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                        STSDBDateColumn stsbColumn = dbCol as STSDBDateColumn;
                        lstDates.Add(stsbColumn.t_existing_fmrbyrow_buffer.Values.Min());
                        lstDates.Add(stsbColumn.t_existing_fmrbyrow_buffer.Values.Max());
                    }
                    // Nulls are removed before Min and Max because these run on plain doubles,
                    // which throw InvalidOperationException on an empty sequence. This happens
                    // when no connected column has a non-null value.
                    DateTime lower = Convert.ToDateTime(DataAccess.getDatePartfromKey(lstDates.Where(v => v.HasValue).Select(v => v.Value).Min(), Quest.Analytics.Model.Enums.DateOptionView.Date));
                    DateTime upper = Convert.ToDateTime(DataAccess.getDatePartfromKey(lstDates.Where(v => v.HasValue).Select(v => v.Value).Max(), Quest.Analytics.Model.Enums.DateOptionView.Date));
                    // Convert.ToString on a DateTime formats with the current culture.
                    lstBoundaries.Add(Convert.ToString(lower));
                    lstBoundaries.Add(Convert.ToString(upper));
                }
                else if (factColumn.DateViewOption == Quest.Analytics.Model.Enums.DateOptionView.DateTime)
                {
                    // In the DateTime view every value is first converted to its string form. The
                    // bounds are therefore the textual min and max of those strings.
                    List<string> lstStrings = new List<string>();
                    foreach (var dbCol in connectedColumns)
                    {
                        dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                        STSDBDateColumn stsbColumn = dbCol as STSDBDateColumn;
                        var values = stsbColumn.t_existing_fmrbyrow_buffer.Where(f => f.Value.HasValue)
                            .Select(f => Convert.ToString(DataAccess.getDatePartfromKey(f.Value.Value, Quest.Analytics.Model.Enums.DateOptionView.DateTime)));
                        lstStrings.Add(values.Min());
                        lstStrings.Add(values.Max());
                    }
                    lstBoundaries.Add(lstStrings.Min());
                    lstBoundaries.Add(lstStrings.Max());
                }
                // Hours and Minutes
                else
                {
                    // Hour and minute views use the column's own DateViewOption to extract an
                    // integer part. Nulls are filtered because Min and Max on an empty int
                    // sequence throw.
                    List<int> lstInt = new List<int>();
                    foreach (var dbCol in connectedColumns)
                    {
                        dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                        STSDBDateColumn stsbColumn = dbCol as STSDBDateColumn;
                        var values = stsbColumn.t_existing_fmrbyrow_buffer.Where(f => f.Value.HasValue)
                            .Select(f => Convert.ToInt32(DataAccess.getDatePartfromKey(f.Value.Value, factColumn.DateViewOption)));
                        lstInt.Add(values.Min());
                        lstInt.Add(values.Max());
                    }
                    lstBoundaries.Add(lstInt.Min().ToString());
                    lstBoundaries.Add(lstInt.Max().ToString());
                }
            }
            else if (factColumn.DataType == Quest.Analytics.Model.Enums.DataType.Time)
            {
                // Time columns are always reduced to integers through the column's DateViewOption,
                // whatever that option is.
                List<int> lstInt = new List<int>();
                foreach (var dbCol in connectedColumns)
                {
                    dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                    STSDBTimeColumn stsbColumn = dbCol as STSDBTimeColumn;
                    var values = stsbColumn.t_existing_fmrbyrow_buffer.Where(f => f.Value.HasValue)
                        .Select(f => Convert.ToInt32(DataAccess.getDatePartfromKey(f.Value.Value, factColumn.DateViewOption)));
                    lstInt.Add(values.Min());
                    lstInt.Add(values.Max());
                }
                lstBoundaries.Add(lstInt.Min().ToString());
                lstBoundaries.Add(lstInt.Max().ToString());
            }

            // Holds either two strings, lower then upper, or none when the DataType matched no
            // branch.
            return lstBoundaries;
        }
        #endregion

        /// <summary>
        /// The count comes from building the full distinct-value table. Clear then empties its rows
        /// only after the count has been read.
        /// </summary>
        public int GetDistinctValuesCount(FactColumn factColumn, List<DataSetFact> DataSets)
        {
            DataTable dt = GetDistinctValues(factColumn, DataSets);
            int count = dt.Rows.Count;
            dt.Clear();
            return count;
        }

        /// <summary>
        /// For specified columns profiles the information contained in the entire data set (including all filtered out data).
        /// </summary>
        /// <param name="factColumn">The fact column being profiled</param>
        /// <param name="DataSets">The underlying datasets that contain the specified fact column</param>
        public DataTable GetDistinctValues(FactColumn factColumn, List<DataSetFact> DataSets)
        {
            // Every branch below adds exactly one column named after InternalName and one row per
            // distinct value. An unrecognised DataType returns a table with no columns.
            IEnumerable<IMDBObject> connectedColumns = this.GetSharedColumnByDataset(factColumn, DataSets);
            var distinctList = new DataTable();

            // Enumerate distinct values for the item
            // DIMENSIONAL - All existing dimension values (for the given column name) not filtered by any column values (any table) or held by a filtered fact row
            if (factColumn.DataType == Quest.Analytics.Model.Enums.DataType.String)
            {
                distinctList.Columns.Add(new DataColumn(factColumn.InternalName, typeof(string)));

                // The SortedDictionary serves as a sorted set; its bool value is never read. The
                // ContainsKey checks below avoid the ArgumentException that Add throws on a
                // duplicate key.
                SortedDictionary<string, bool> stringValues = new SortedDictionary<string, bool>();

                foreach (var dbCol in connectedColumns)
                {
                    dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.DimensionValueCache);
                    STSDBStringColumn stsbColumn = dbCol as STSDBStringColumn;
                    var values = stsbColumn.t_dimbykey_buffer.
                    Join(stsbColumn.t_existing_fmrbyrow_buffer, d => (double?)d.Key, f => f.Value, (d, f) => d.Value);
                    foreach (var dim in values)
                    {
                        if (!stringValues.ContainsKey(dim))
                        {
                            stringValues.Add(dim, true);
                        }
                    }
                }

                foreach (var str in stringValues.Keys)
                {
                    DataRow dr = distinctList.NewRow();
                    dr[0] = str;
                    distinctList.Rows.Add(dr);
                }
            }
            // NUMERIC - All existing numeric values (for the given column name) not filtered by any column values (any table) or held by a filtered fact row
            else if (factColumn.DataType == Quest.Analytics.Model.Enums.DataType.Numeric)
            {
                // The column is string-typed, which lets the "{null}" marker share it with numeric
                // values.
                distinctList.Columns.Add(new DataColumn(factColumn.InternalName, typeof(string)));

                // The KeyNullableDouble wrapper lets a missing value act as a key, because a bare
                // null key would make SortedList throw ArgumentNullException.
                SortedList<KeyNullableDouble, bool> numericValues = new SortedList<KeyNullableDouble, bool>();

                foreach (var dbCol in connectedColumns)
                {
                    dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                    STSDBNumericColumn stsbColumn = dbCol as STSDBNumericColumn;
                    foreach (double? d in stsbColumn.t_existing_fmrbyrow_buffer.Values)
                    {
                        KeyNullableDouble kd = new KeyNullableDouble(d);

                        if (!numericValues.ContainsKey(kd))
                        {
                            numericValues.Add(kd, true);
                        }
                    }
                }

                foreach (var num in numericValues.Keys)
                {
                    DataRow dr = distinctList.NewRow();
                    object displayVal = DBNull.Value;
                    // The DBNull initial value is always replaced by one of the two branches
                    // below.
                    if (num.HasValue)
                        displayVal = num.Value;
                    else
                        displayVal = "{null}";
                    dr[0] = displayVal;
                    distinctList.Rows.Add(dr);
                }
            }
            // DATE AND TIME - All existing DateTime values (for the given column name) not filtered by any column values (any table) or held by a filtered fact row
            else if (factColumn.DataType == Quest.Analytics.Model.Enums.DataType.Date)
            {
                if (factColumn.DateViewOption == Quest.Analytics.Model.Enums.DateOptionView.Date)
                {
                    distinctList.Columns.Add(new DataColumn(factColumn.InternalName, typeof(string)));

                    // Distinctness is decided on the raw numeric key, which is converted to a date
                    // only when its row is written.
                    SortedDictionary<KeyNullableDouble, bool> dataValues = new SortedDictionary<KeyNullableDouble, bool>();

                    foreach (var dbCol in connectedColumns)
                    {
                        dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                        STSDBDateColumn stsbColumn = dbCol as STSDBDateColumn;
                        foreach (double? d in stsbColumn.t_existing_fmrbyrow_buffer.Values)
                        {
                            KeyNullableDouble kd = new KeyNullableDouble(d);

                            if (!dataValues.ContainsKey(kd))
                            {
                                dataValues.Add(kd, true);
                            }
                        }
                    }

                    foreach (var dat in dataValues.Keys)
                    {
                        DataRow dr = distinctList.NewRow();
                        if (dat.HasValue)
                        {
                            // The fixed "yyyy-MM-dd HH:mm:ss" pattern makes the output independent
                            // of culture and always includes a time part.
                            dr[0] = Convert.ToDateTime(DataAccess.getDatePartfromKey(dat.Value, Quest.Analytics.Model.Enums.DateOptionView.Date)).ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                            dr[0] = "{null}";

                        distinctList.Rows.Add(dr);
                    }
                }
                else if (factColumn.DateViewOption == Quest.Analytics.Model.Enums.DateOptionView.DateTime)
                {
                    distinctList.Columns.Add(new DataColumn(factColumn.InternalName, typeof(string)));

                    // Here distinctness and sort order apply to the converted string. Null keys
                    // are dropped by the Where clause, so no "{null}" row appears in this view.
                    SortedDictionary<string, bool> dateValues = new SortedDictionary<string, bool>();

                    foreach (var dbCol in connectedColumns)
                    {
                        dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                        STSDBDateColumn stsbColumn = dbCol as STSDBDateColumn;
                        var values = stsbColumn.t_existing_fmrbyrow_buffer.Where(f => f.Value.HasValue)
                            .Select(f => Convert.ToString(DataAccess.getDatePartfromKey(f.Value.Value, Quest.Analytics.Model.Enums.DateOptionView.DateTime)));
                        foreach (string s in values)
                        {
                            if (!dateValues.ContainsKey(s))
                            {
                                dateValues.Add(s, true);
                            }
                        }
                    }

                    foreach (var dat in dateValues.Keys)
                    {
                        DataRow dr = distinctList.NewRow();
                        dr[0] = dat;
                        distinctList.Rows.Add(dr);
                    }
                }
                // Date Hours or Date Mintues
                else
                {
                    // The hour or minute view stores plain integers, sorted numerically, and drops
                    // null keys.
                    distinctList.Columns.Add(new DataColumn(factColumn.InternalName, typeof(Int32)));

                    SortedDictionary<int, bool> dateValuesInt = new SortedDictionary<int, bool>();

                    foreach (var dbCol in connectedColumns)
                    {
                        dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                        STSDBDateColumn stsbColumn = dbCol as STSDBDateColumn;
                        var values = stsbColumn.t_existing_fmrbyrow_buffer.Where(f => f.Value.HasValue)
                            .Select(f => Convert.ToInt32(DataAccess.getDatePartfromKey(f.Value.Value, factColumn.DateViewOption)));
                        foreach (int i in values)
                        {
                            if (!dateValuesInt.ContainsKey(i))
                            {
                                dateValuesInt.Add(i, true);
                            }
                        }
                    }

                    foreach (var dat in dateValuesInt.Keys)
                    {
                        DataRow dr = distinctList.NewRow();
                        dr[0] = dat;
                        distinctList.Rows.Add(dr);
                    }
                }
            }
            // TIME
            else if (factColumn.DataType == Quest.Analytics.Model.Enums.DataType.Time)
            {
                // TimeSpan
                if (factColumn.DateViewOption == Quest.Analytics.Model.Enums.DateOptionView.Time)
                {
                    distinctList.Columns.Add(new DataColumn(factColumn.InternalName, typeof(string)));

                    // Works like the Date view above, but the key is decoded by
                    // FilterExtensions.getTimePartfromKey and formatted as "HH:mm:ss".
                    SortedDictionary<KeyNullableDouble, bool> timeValues = new SortedDictionary<KeyNullableDouble, bool>();


                    foreach (var dbCol in connectedColumns)
                    {
                        dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                        STSDBTimeColumn stsbColumn = dbCol as STSDBTimeColumn;
                        foreach (double? d in stsbColumn.t_existing_fmrbyrow_buffer.Values)
                        {
                            KeyNullableDouble kd = new KeyNullableDouble(d);

                            if (!timeValues.ContainsKey(kd))
                            {
                                timeValues.Add(kd, true);
                            }
                        }
                    }

                    foreach (var dat in timeValues.Keys)
                    {
                        DataRow dr = distinctList.NewRow();
                        if (dat.HasValue)
                        {
                            dr[0] = Convert.ToDateTime(FilterExtensions.getTimePartfromKey(dat.Value, Quest.Analytics.Model.Enums.DateOptionView.Time)).ToString("HH:mm:ss");
                        }
                        else
                            dr[0] = "{null}";

                        distinctList.Rows.Add(dr);
                    }
                }
                // TimeSpan Hours or Minutes
                else
                {
                    distinctList.Columns.Add(new DataColumn(factColumn.InternalName, typeof(Int32)));

                    SortedDictionary<int, bool> dateValuesInt = new SortedDictionary<int, bool>();

                    foreach (var dbCol in connectedColumns)
                    {
                        dbCol.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.ColumnValueCache);
                        STSDBTimeColumn stsbColumn = dbCol as STSDBTimeColumn;
                        // Nulls are filtered first, but the nullable f.Value itself is passed to
                        // getTimePartfromKey, unlike the date branches, which pass f.Value.Value.
                        var values = stsbColumn.t_existing_fmrbyrow_buffer.Where(f => f.Value.HasValue)
                            .Select(f => Convert.ToInt32(FilterExtensions.getTimePartfromKey(f.Value, factColumn.DateViewOption)));
                        foreach (int i in values)
                        {
                            if (!dateValuesInt.ContainsKey(i))
                            {
                                dateValuesInt.Add(i, true);
                            }
                        }
                    }

                    foreach (var dat in dateValuesInt.Keys)
                    {
                        DataRow dr = distinctList.NewRow();
                        dr[0] = dat;
                        distinctList.Rows.Add(dr);
                    }
                }
            }

            // Callers receive one column of sorted distinct values, with "{null}" standing for
            // missing values in the Numeric, Date and Time views.
            return distinctList;
        }

        /// <summary>
        /// For each column specified retrieves the length of the longest string contained in the table tblResult
        /// </summary>
        /// <param name="lstfactColumns">A list of FactColumns for which to retrieve the maximum data length from the column name</param>
        public Dictionary<string, Int32> GetMaxDataLength(MirandaList<FactColumn> lstfactColumns, ViewJoinCollection joinSettings)
        {
            // The result is keyed by each column's LongName. Non-string columns still get an
            // entry, with length 0.
            Dictionary<string, Int32> result = new Dictionary<string, Int32>();
            foreach (FactColumn fc in lstfactColumns)
            {
                Int32 maxLength = 0;
                if (fc.DataType == Quest.Analytics.Model.Enums.DataType.String)
                {
                    string dimTableName = this.ConnectionObject.InitDBColumn(fc).dimTableName;
                    // Any exception raised while locating, caching or scanning the column is
                    // swallowed. The entry then keeps the length reached so far, which is 0 if the
                    // failure came before the scan.
                    try
                    {
                        maxLength = 0;
                        STSDBStringColumn col = null;
                        // Columns whose parent fact is "Shared" are looked up among the cached
                        // columns built from the whole list and joinSettings, matched by
                        // IMDBColumnName. Other columns come from the connector's per-column
                        // cache.
                        if (fc.ParentFactName == "Shared")
                        {
                            List<STSDBColumn> cachedColumns = DataAccess.GetCachedDBColumns(lstfactColumns, this.ConnectionObject, joinSettings).ToList();
                            col = (STSDBStringColumn)cachedColumns.FirstOrDefault(c => c.IMDBColumnName == fc.IMDBColumnName);
                        }
                        else
                        {
                            col = (STSDBStringColumn)this.ConnectionObject.GetOrAddCachedColumn(fc);
                        }
                        // This scans every entry of the dimension dictionary, not only values held
                        // by existing rows. Example: dimension values {"ab", "abcd", "x"} give a
                        // length of 4.
                        col.Cache(Quest.Analytics.Model.Enums.ColumnCacheMode.DimensionKeyCache);
                        foreach (var value in col.t_dimbykey_buffer)
                        {
                            if (value.Value.Length > maxLength)
                                maxLength = value.Value.Length;
                        }
                    }
                    catch { }
                }

                string fcKey = fc.LongName();

                // When two columns share a LongName, the one processed later overwrites the
                // earlier entry.
                if (result.ContainsKey(fcKey))
                    result[fcKey] = maxLength;
                else
                    result.Add(fcKey, maxLength);
            }

            return result;
        }

    }
}

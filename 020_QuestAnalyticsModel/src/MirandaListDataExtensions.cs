/*
 * Builds empty, schema-only tables from lists of FactColumn descriptions, as System.Data DataTable
 * objects or FastTable objects. Each builder walks the list in order and maps each column's
 * DataType, and for dates its DateViewOption, to a .NET column type: double, DateTime or string.
 * Most builders also give each column a default value and add one new row, so that row holds a
 * sample value in every column. The builders differ in how they name columns, whether they skip or
 * rename repeated names, and whether they add a leading "row" column. GettypedColumnForUnboundCols
 * holds the shared type mapping with fixed sample values, and two of the builders call it.
 */
namespace Quest.Analytics.Model
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;

    using Quest.Analytics.Model.Enums;
    using Quest.Analytics.Utils;
    using Quest.FastData;

    /// <summary>
    /// Data table extension methods
    /// </summary>
    public static class MirandaListDataExtensions
    {
        /// <summary>
        /// Gets the data table from a list of fact columns
        /// </summary>
        /// <param name="cols">The cols.</param>
        /// <returns>
        /// Datatable
        /// </returns>
        public static DataTable GetDataTable(this MirandaList<FactColumn> cols)
        {
            // The table is built as a schema plus one sample row; the defaults set on each column
            // below are what that row ends up holding.
            DataTable dtable = new DataTable();
            // The current culture governs the date parsing below, so the same SampleData text can
            // give a different default, or fall back, depending on the user's culture settings.
            CultureInfo provider = CultureInfo.CurrentCulture;
            foreach (var factcolumn in cols)
            {
                // Columns that have hierarchy children get no column of their own; only leaf
                // columns appear in the table.
                if (!factcolumn.HasHierarchyChieldren)
                {
                    DataColumn col = null;
                    switch (factcolumn.DataType)
                    {
                        case DataType.String:
                            col = new DataColumn(factcolumn.FriendlyName.Trim(), typeof(string));
                            {
                                // An empty or null SampleData gives an empty-string default rather
                                // than a null default.
                                if (!string.IsNullOrEmpty(factcolumn.SampleData))
                                {
                                    col.DefaultValue = factcolumn.SampleData;
                                }
                                else
                                {
                                    col.DefaultValue = string.Empty;
                                }
                            }

                            break;
                        case DataType.Numeric:
                            col = new DataColumn(factcolumn.FriendlyName.Trim(), typeof(double));
                            double dtabledouble;
                            // The double.TryParse overload without a provider also parses with the
                            // current culture; for example, "12.5" gives 12.5 under a culture that
                            // uses a dot for decimals, and text that does not parse gives 0.
                            if (factcolumn.SampleData != null && double.TryParse(factcolumn.SampleData, out dtabledouble))
                            {
                                col.DefaultValue = dtabledouble;
                            }
                            else
                            {
                                col.DefaultValue = 0d;
                            }

                            break;
                        case DataType.Date:
                        case DataType.Time:
                            switch (factcolumn.DateViewOption)
                            {
                                case DateOptionView.Date:
                                case DateOptionView.Time:
                                case DateOptionView.None:
                                    col = new DataColumn(factcolumn.FriendlyName.Trim(), typeof(DateTime));
                                    DateTime dtabledate = DateTime.MinValue;
                                    // The current-culture parse is tried first;
                                    // ValueType.ConvertToDateFormat is the second attempt, and
                                    // DateTime.MinValue is the default when both fail or
                                    // SampleData is null.
                                    if (factcolumn.SampleData != null && DateTime.TryParse(factcolumn.SampleData, provider, DateTimeStyles.None, out dtabledate))
                                    {
                                        col.DefaultValue = dtabledate;
                                    }
                                    else
                                    {
                                        if (factcolumn.SampleData != null && ValueType.ConvertToDateFormat(factcolumn.SampleData, out dtabledate))
                                        {
                                            col.DefaultValue = dtabledate;
                                        }
                                        else
                                        {
                                            col.DefaultValue = DateTime.MinValue;
                                        }
                                    }

                                    break;
                                // A quarter view is shown as text, so the column is a string with
                                // a fixed placeholder default instead of a date.
                                case DateOptionView.Quarter:
                                    col = new DataColumn(factcolumn.FriendlyName.Trim(), typeof(string));
                                    col.DefaultValue = "SampleData";

                                    break;
                                // Any other date view option, which is not Date, Time, None or
                                // Quarter, becomes a numeric column with a default of 100.
                                default:
                                    col = new DataColumn(factcolumn.FriendlyName.Trim(), typeof(double));
                                    col.DefaultValue = Convert.ToDouble("100");

                                    break;
                            }

                            break;
                        // Data types other than String, Numeric, Date and Time leave col null, so
                        // no column is added for them.
                        default:
                            break;
                    }

                    if (col != null)
                    {
                        // Names are compared after trimming, so when two facts share a trimmed
                        // friendly name the first one keeps the column and the later ones are
                        // dropped.
                        if (!dtable.Columns.Contains(col.ColumnName))
                        {
                            dtable.Columns.Add(col);
                        }
                    }
                }
            }

            // NewRow fills each field from its column's DefaultValue, so this single row carries
            // the sample values for every column.
            var newtNew = dtable.NewRow();
            dtable.Rows.Add(newtNew);
            return dtable;
        }

        /// <summary>
        /// Gets the data table.
        /// </summary>
        /// <param name="cols">The cols.</param>
        /// <param name="useStandardValues">if set to <c>true</c> [use standard values].</param>
        /// <returns>
        /// Datatable
        /// </returns>
        public static DataTable GetDataTable(this MirandaList<FactColumn> cols, bool useStandardValues)
        {
            // With false this is the same as the one-argument overload, which takes its defaults
            // from each column's SampleData.
            if (!useStandardValues)
            {
                return cols.GetDataTable();
            }

            DataTable dtable = new DataTable();
            // The culture is fixed so the sample date text below parses the same way on every
            // machine.
            CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US");
            foreach (var factcolumn in cols)
            {
                // The same hierarchy filter and first-name-wins rule apply as in the SampleData
                // overload, but every default here is a fixed sample value and SampleData is
                // ignored.
                if (!factcolumn.HasHierarchyChieldren)
                {
                    DataColumn col = null;
                    switch (factcolumn.DataType)
                    {
                        case DataType.String:
                            col = new DataColumn(factcolumn.FriendlyName.Trim(), typeof(string));
                            col.DefaultValue = "SampleData";
                            break;
                        case DataType.Numeric:
                            col = new DataColumn(factcolumn.FriendlyName.Trim(), typeof(double));
                            double dtabledouble;
                            if (double.TryParse("100", out dtabledouble))
                            {
                                col.DefaultValue = dtabledouble;
                            }
                            else
                            {
                                col.DefaultValue = 0d;
                            }

                            break;
                        // Unlike the SampleData overload, DateViewOption is not checked here, so
                        // every date or time fact becomes a DateTime column.
                        case DataType.Date:
                        case DataType.Time:
                            col = new DataColumn(factcolumn.FriendlyName.Trim(), typeof(DateTime));
                            DateTime dtabledate = DateTime.MinValue;
                            if (DateTime.TryParse("11/11/2011 12:00:00 PM", provider, DateTimeStyles.None, out dtabledate))
                            {
                                col.DefaultValue = dtabledate;
                            }
                            else if (DateTime.TryParseExact("11/11/2011 12:00:00 PM", "dd-MM-yyyy HH:mm:ss", provider, DateTimeStyles.None, out dtabledate))
                            {
                                col.DefaultValue = dtabledate;
                            }
                            else
                            {
                                col.DefaultValue = DateTime.MinValue;
                            }

                            break;
                        default:
                            break;
                    }

                    if (col != null)
                    {
                        if (!dtable.Columns.Contains(col.ColumnName))
                        {
                            dtable.Columns.Add(col);
                        }
                    }
                }
            }

            var newtNew = dtable.NewRow();
            dtable.Rows.Add(newtNew);
            return dtable;
        }

        /// <summary>
        /// Gets the (unique)data table by setting some default value.
        /// </summary>
        /// <param name="cols">The cols.</param>
        /// <returns>
        /// DataTable
        /// </returns>
        public static DataTable GetDataTableUsingDBAlias(this MirandaList<FactColumn> cols, bool useDatasetname, bool addDummyColforRowID)
        {
            DataTable dtable = new DataTable();
            // Counts, for each base column name, how many times it has appeared again after its
            // first use.
            Dictionary<string, int> duplicateColExist = new Dictionary<string, int>();
            // When requested, the row-ID column goes in first, so a fact column that is also named
            // "row" is treated as a repeat and renamed.
            if (addDummyColforRowID)
            {
                dtable.Columns.Add(new DataColumn("row", System.Type.GetType("System.Double")));
            }
            foreach (FactColumn factcolumn in cols)
            {
                // GetTypedDataColumn chooses both the column's name and its type from the fact,
                // using useDatasetname; a null result is skipped.
                DataColumn col = factcolumn.GetTypedDataColumn(useDatasetname);
                if (col != null)
                {
                    if (!dtable.Columns.Contains(col.ColumnName))
                    {
                        dtable.Columns.Add(col);
                    }
                    else
                    {
                        // Repeats get a numeric suffix instead of being dropped; for example,
                        // three facts named "Sales" give the columns "Sales", "Sales1" and
                        // "Sales2".
                        if (duplicateColExist.ContainsKey(col.ColumnName))
                        {
                            duplicateColExist[col.ColumnName]++;
                            // The counter is increased before it is appended, so the second repeat
                            // gets 2.
                            col.ColumnName = col.ColumnName + duplicateColExist[col.ColumnName];
                        }
                        else
                        {
                            duplicateColExist[col.ColumnName] = 1;
                            col.ColumnName = col.ColumnName + 1;
                        }
                        dtable.Columns.Add(col);
                    }
                }
            }

            // One row is added so that each column's default, if GetTypedDataColumn set one,
            // appears in it.
            DataRow newtTick = dtable.NewRow();
            dtable.Rows.Add(newtTick);
            return dtable;
        }

        /// <summary>
        /// Gets the (unique)data table by setting some default value.
        /// similar to extension method GetDataTableUsingDBAlias, but returns FASTTable Object
        /// used to fix custormer issue passing tabel definition with fastdata
        /// <c>useDatasetname</c>
        /// </summary>
        /// <param name="cols">The cols.</param>
        /// <returns>
        /// FastTable
        /// </returns>
        /// 
        public static FastTable GetFastTableUsingDBAlias(this MirandaList<FactColumn> cols, bool useDatasetname, bool addDummyColforRowID)
        {
            FastTable dtable = new FastTable();

            // The column naming and repeat handling come from GetDataTableUsingDBAlias; only the
            // column definitions are copied across, and the sample row added there is not.
            DataTable localDataTable = GetDataTableUsingDBAlias(cols, useDatasetname, addDummyColforRowID);

            foreach (DataColumn col in localDataTable.Columns)
            {
                // Each DataColumn is wrapped in a new FastColumn, in the same order as in the
                // DataTable.
                dtable.Columns.Add(new FastColumn(col));

            }
            return dtable;
        }

        /// <summary>
        /// Gets the typed data table.
        /// </summary>
        /// <param name="l">The l.</param>
        /// <returns>DataTable</returns>
        public static DataTable GetTypedDataTable(this MirandaList<FactColumn> l)
        {
            // Every fact in the list gets a column, including those with hierarchy children, and
            // friendly names are used untrimmed with no check for repeats.
            DataTable dtbl = new DataTable();
            foreach (var item in l)
            {
                DataColumn dc;
                switch (item.DataType)
                {
                    case DataType.Numeric:
                        dc = new DataColumn(item.FriendlyName, typeof(double));
                        dtbl.Columns.Add(dc);
                        break;
                    case DataType.Date:
                    case DataType.Time:
                        dc = new DataColumn(item.FriendlyName, typeof(DateTime));
                        dtbl.Columns.Add(dc);
                        break;
                    // String and every other data type that is not numeric, date or time become
                    // string columns.
                    default:
                        dc = new DataColumn(item.FriendlyName, typeof(string));
                        dtbl.Columns.Add(dc);
                        break;
                }
            }

            // No rows are added, so AcceptChanges has no pending rows to commit and the table has
            // columns only.
            dtbl.AcceptChanges();
            return dtbl;
        }

        /// <summary>
        /// Gets the typed data table with date view options.
        /// </summary>
        /// <param name="lst">The LST.</param>
        /// <param name="addDummyColforRowID">if set to <c>true</c> [add dummy colfor row identifier].</param>
        /// <returns></returns>
        public static DataTable GetTypedDataTableWithDateViewOptions(this MirandaList<FactColumn> lst, bool addDummyColforRowID)
        {
            DataTable dtbl = new DataTable();

            // The optional "row" column is added first, so fact columns start at index 1 when it
            // is present.
            if (addDummyColforRowID)
            {
                dtbl.Columns.Add(new DataColumn("row", typeof(double)));
            }

            foreach (var item in lst)
            {
                DataColumn dc;
                switch (item.DataType)
                {
                    case DataType.Numeric:
                        dc = new DataColumn(item.FriendlyName, typeof(double));
                        break;
                    case DataType.Date:
                    case DataType.Time:
                        // The same view-option mapping as GetDataTable is used, but no defaults
                        // are set, so the added row holds DBNull in every column.
                        if (item.DateViewOption == DateOptionView.Date || item.DateViewOption == DateOptionView.Time || item.DateViewOption == DateOptionView.None)
                        {
                            dc = new DataColumn(item.FriendlyName, typeof(DateTime));
                        }
                        else if (item.DateViewOption == DateOptionView.Quarter)
                        {
                            dc = new DataColumn(item.FriendlyName, typeof(string));
                        }
                        else
                        {
                            // Any other date view option is treated as a numeric value, so the
                            // column is a double.
                            dc = new DataColumn(item.FriendlyName, typeof(double));
                        }
                        break;
                    default:
                        dc = new DataColumn(item.FriendlyName, typeof(string));
                        break;
                }
                dtbl.Columns.Add(dc);
            }
            DataRow newtTick = dtbl.NewRow();
            dtbl.Rows.Add(newtTick);
            return dtbl;
        }

        /// <summary>
        /// Builds a typed table with one sample row, where each column's type and sample default
        /// come from GettypedColumnForUnboundCols.
        /// </summary>
        public static DataTable GetTypedDataTableUnboundCols(this MirandaList<FactColumn> l)
        {
            DataTable dtbl = new DataTable();
            foreach (var item in l)
            {
                // Sample values are always requested here, so the single row added below is filled
                // with them.
                DataColumn dc = GettypedColumnForUnboundCols(item, item.FriendlyName, true);
                // DataColumn.ToString gives the column name when no expression is set, so this
                // skips a fact whose friendly name is already used.
                if (!dtbl.Columns.Contains(dc.ToString()))
                {
                    dtbl.Columns.Add(dc);
                }

            }
            DataRow newtTick = dtbl.NewRow();
            dtbl.Rows.Add(newtTick);
            return dtbl;
        }


        /// <summary>
        /// Gets the typed data table for json builder.
        /// </summary>
        /// <param name="l">The l.</param>
        /// <returns>
        /// Data table
        /// </returns>
        public static DataTable GetTypedDataTableForJSONBuilder(this MirandaList<FactColumn> l)
        {
            DataTable dtbl = new DataTable();
            foreach (var item in l)
            {
                DataColumn dc;
                switch (item.DataType)
                {
                    case DataType.Numeric:
                        // Numeric facts whose friendly name contains this marker are renamed from
                        // Name and Aggregate; for example, a fact with Name "Size" and an
                        // aggregate other than None named X gives the column "Size.X".
                        if (item.FriendlyName != null && item.FriendlyName.Contains("Size_DropIntoSize"))
                        {
                            // The copy is used only to work out the column name; only its
                            // FriendlyName reaches the table.
                            FactColumn fc = new FactColumn(item);
                            fc.Name = item.Name;
                            fc.InternalName = item.InternalName;
                            if (item.Aggregate != AggregateType.None)
                            {
                                fc.FriendlyName = item.Name + '.' + item.Aggregate.ToString();
                            }
                            else
                            {
                                fc.FriendlyName = item.Name;
                            }
                            fc.DataType = item.DataType;
                            dc = new DataColumn(fc.FriendlyName, System.Type.GetType("System.Double"));
                        }
                        else
                        {
                            // Other numeric facts are named by DisplayName, while date and time
                            // facts below are named by FriendlyName.
                            dc = new DataColumn(item.DisplayName, System.Type.GetType("System.Double"));
                        }
                        // A repeated numeric column name is skipped, and the first fact with that
                        // name keeps the column; the date, time and default branches make no such
                        // check.
                        if (dtbl.Columns.Contains(dc.ColumnName))
                            continue;
                        break;
                    case DataType.Date:
                    case DataType.Time:
                        // Date and time columns take their type from the shared helper, including
                        // the double type for Count and CountUnique aggregates, and they get its
                        // sample defaults.
                        dc = item.GettypedColumnForUnboundCols(item.FriendlyName, true);
                        break;
                    default:
                        dc = new DataColumn(item.DisplayName, System.Type.GetType("System.String"));
                        break;
                }
                dtbl.Columns.Add(dc);
            }

            // No row is added, so the sample defaults set on date and time columns only show in
            // rows that a caller creates later.
            dtbl.AcceptChanges();
            return dtbl;
        }
        /// <summary>
        /// FastData alternative to GetDataTable (This method doesn't add any unique columns , GetDataTableUsingDBAlias does the job)
        /// </summary>
        /// <param name="cols">The cols.</param>
        /// <param name="includeRow">if set to <c>true</c> [include row].</param>
        /// <returns></returns>
        public static FastTable GetDataTableFast(this MirandaList<FactColumn> cols, bool includeRow)
        {
            // Unlike GetDataTable, this adds no sample row; the defaults are stored on the
            // FastColumn objects only.
            FastTable tbl = new FastTable();
            CultureInfo provider = CultureInfo.CurrentCulture;
            if (includeRow)
            {
                // The optional row column is typed uint here, while the DataTable builders use
                // double for their "row" column.
                tbl.Columns.Add("row", typeof(uint));
            }

            foreach (var col in cols)
            {
                if (!col.HasHierarchyChieldren)
                {
                    FastColumn column = null;
                    switch (col.DataType)
                    {
                        case DataType.String:
                            column = new FastColumn(col.FriendlyName.Trim(), typeof(string));
                            // SampleData is used as it is, so a null or empty value is passed
                            // straight through as the default.
                            column.DefaultValue = col.SampleData;
                            break;
                        case DataType.Numeric:
                            column = new FastColumn(col.FriendlyName.Trim(), typeof(double));
                            double d;
                            // double.TryParse returns false for null, so a missing sample gives 0.
                            column.DefaultValue = double.TryParse(col.SampleData, out d) ? d : 0d;
                            break;
                        case DataType.Date:
                        case DataType.Time:
                            switch (col.DateViewOption)
                            {
                                case DateOptionView.Date:
                                case DateOptionView.Time:
                                case DateOptionView.None:
                                    column = new FastColumn(col.FriendlyName.Trim(), typeof(DateTime));
                                    DateTime dt = DateTime.MinValue;
                                    // A null SampleData fails both parsers and falls through to
                                    // DateTime.MinValue.
                                    if (DateTime.TryParse(col.SampleData, provider, DateTimeStyles.None, out dt))
                                    {
                                        column.DefaultValue = dt;
                                    }
                                    else
                                    {
                                        if (ValueType.ConvertToDateFormat(col.SampleData, out dt))
                                        {
                                            column.DefaultValue = dt;
                                        }
                                        else
                                        {
                                            column.DefaultValue = DateTime.MinValue;
                                        }
                                    }

                                    break;
                                case DateOptionView.Quarter:
                                    column = new FastColumn(col.FriendlyName.Trim(), typeof(string));
                                    column.DefaultValue = "SampleData";

                                    break;
                                default:
                                    column = new FastColumn(col.FriendlyName.Trim(), typeof(double));
                                    column.DefaultValue = Convert.ToDouble("100");
                                    break;
                            }

                            break;
                        default:
                            break;
                    }

                    if (column != null)
                    {
                        // The same first-name-wins rule applies as in GetDataTable, and names are
                        // compared after trimming.
                        if (!tbl.Columns.Contains(column.ColumnName))
                        {
                            tbl.Columns.Add(column);
                        }
                    }
                }
            }

            return tbl;
        }
        /// <summary>
        /// Gettypeds the column for unbound cols.
        /// </summary>
        /// <param name="fc">The fc.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="useSampleValue">if set to <c>true</c> [use sample value].</param>
        /// <returns>System.Data.DataColumn</returns>
        public static DataColumn GettypedColumnForUnboundCols(this FactColumn fc, string fieldName, bool useSampleValue = false)
        {
            // A null fact gives a null column; callers such as GetTypedDataTableUnboundCols use
            // the result without checking.
            DataColumn dc = null;
            if (fc != null)
            {

                switch (fc.DataType)
                {
                    case DataType.Numeric:
                        dc = new DataColumn(fieldName, System.Type.GetType("System.Double"));
                        if (useSampleValue)
                        {
                            // DataColumn converts the string default to the column type, so "100"
                            // becomes the double 100; the date default below is a DateTime
                            // parsed with the invariant culture.
                            dc.DefaultValue = "100";
                        }
                        break;
                    case DataType.Date:
                    case DataType.Time:
                        switch (fc.DateViewOption)
                        {
                            case DateOptionView.Date:
                            case DateOptionView.Time:
                            case DateOptionView.None:
                                // Counting a date or time column gives a number, so Count and
                                // CountUnique get a double column instead of a DateTime column.
                                if (fc.Aggregate == AggregateType.Count || fc.Aggregate == AggregateType.CountUnique)
                                {
                                    dc = new DataColumn(fieldName, System.Type.GetType("System.Double"));
                                    if (useSampleValue)
                                    {
                                        dc.DefaultValue = "100";
                                    }
                                }
                                else
                                {
                                    dc = new DataColumn(fieldName, System.Type.GetType("System.DateTime"));
                                    if (useSampleValue)
                                    {
                                        // This text is read in the invariant culture, so the
                                        // default is the same whatever the user's culture is.
                                        dc.DefaultValue = DateTime.Parse("11/11/2011 12:00:00 PM", CultureInfo.InvariantCulture);
                                    }
                                }

                                break;
                            // A quarter view is shown as a label, so it gets a string column with
                            // a text placeholder.
                            case DateOptionView.Quarter:
                                dc = new DataColumn(fieldName, System.Type.GetType("System.String"));
                                if (useSampleValue)
                                {
                                    dc.DefaultValue = "SampleData";
                                }

                                break;
                            // Any other date view option is numeric, which matches the other
                            // builders in this class.
                            default:
                                dc = new DataColumn(fieldName, System.Type.GetType("System.Double"));
                                if (useSampleValue)
                                {
                                    dc.DefaultValue = "100";
                                }

                                break;
                        }

                        break;
                    default:
                        // The same count rule applies to string and other data types: Count and
                        // CountUnique produce doubles, and all other aggregates keep the value as
                        // text.
                        if (fc.Aggregate == AggregateType.Count || fc.Aggregate == AggregateType.CountUnique)
                        {
                            dc = new DataColumn(fieldName, System.Type.GetType("System.Double"));
                            if (useSampleValue)
                            {
                                dc.DefaultValue = "100";
                            }
                        }
                        else
                        {
                            dc = new DataColumn(fieldName, System.Type.GetType("System.String"));
                            if (useSampleValue)
                            {
                                dc.DefaultValue = "SampleData";
                            }
                        }

                        break;
                }
            }

            // For a non-null fact every branch assigns dc, so null is returned only when fc is
            // null.
            return dc;
        }
    }
}

/*
 * Reorders the rows of a FastTable by a list of sort columns and computes the measure-based value
 * orders that this reordering uses. PerformPreSortOperations runs preview queries through the
 * DBSession for columns sorted by a measure. It stores the resulting value orders on each
 * SortColumn, in CustomSortingValue or AdditionalCustomSortValue, and sets diff and
 * useAdditionalSort. SortData then makes three passes: a plain SortOrder for ascending or
 * descending columns, row-by-row rebuilds into cloned tables for custom or measure-derived orders,
 * and regrouping of columns whose order is None. Row groups are keyed by strings that Concatstr
 * builds and Containsstr matches, and UpdateTempTable copies rows in a given value order.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using System;
using Quest.Analytics.Model.IMDB;
using System.ComponentModel;
using Quest.FastData;
using Quest.Analytics.Model.DataSession;
using System.Collections.Generic;
using System.Linq;
using Enums = Quest.Analytics.Model.Enums;

namespace Quest.Talsaro.IMDDB.ResultManager
{
    /// <summary>
    /// calss for Sort Manager
    /// </summary>
    public class SortManager
    {
        #region Public Methods

        /// <summary>
        /// methos to sort Fast Table data
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="SortedColumns"></param>
        /// <returns></returns>
        public static FastTable SortData(FastTable dt, List<SortColumn> SortedColumns, List<FactColumn> DimColumn, Int32 DsCount)
        {
            try
            {
                // Maps a table column name to a direction for every sort column whose order is
                // plain Ascending or Descending. Entries are written with the indexer, so a table
                // column resolved by two sort columns keeps the direction of the later one instead
                // of throwing on a duplicate key.
                Dictionary<String, ListSortDirection> sort = new Dictionary<String, ListSortDirection>();

                // First pass: each sort column is resolved to an actual table column name.
                // Expression columns, single-column dimensions or measures, and date columns split
                // into parts each take their own route to that name.
                foreach (SortColumn sortedcolumn in SortedColumns)
                {
                    // Expression columns go to the final else branch and are looked up only by
                    // their FriendlyName, with no diff check and no redirection to a measure.
                    if (sortedcolumn.Column.CalcType != CalculationTypes.Expression)
                    {
                        // A date column with a grouping level (ExpandUpto other than NoGrouping)
                        // is spread over several table columns, one per date part, so the else
                        // branch resolves each part from GetDateSortingColumns on its own.
                        if (sortedcolumn.Column.DataType != Enums.DataType.Date || sortedcolumn.ExpandUpto == DateOptionView.NoGrouping)
                        {
                            // diff above 1 is set by PerformPreSortOperations when the sorting
                            // measure sits more than one position after this column in the query
                            // column order, or is absent from it (GetDiff then gives 2). Such
                            // columns are reordered in the second pass, not through SortOrder.
                            if (sortedcolumn.diff <= 1)
                            {
                                SortColumnSortingOrder sortingOrder = sortedcolumn.SortingOrder;
                                // Custom and None orders are left out of the SortOrder dictionary;
                                // Custom is applied by the second pass and None by the third.
                                if (sortingOrder == SortColumnSortingOrder.Ascending || sortingOrder == SortColumnSortingOrder.Descending)
                                {

                                    string strColumn = string.Empty;

                                    // When the column is sorted by a measure, the table column
                                    // looked up is the measure's column, not the dimension's.
                                    FactColumn fc = sortedcolumn.SortBy == SortBy.Column ? sortedcolumn.Column : sortedcolumn.SortByMeasureColumn;

                                    // The identifier string is SortBYColumnid for measure sorts
                                    // and the SortColumn's own GUID for column sorts.
                                    String sortid = sortedcolumn.SortBy != SortBy.Column ? (sortedcolumn.SortBYColumnid.ToString()) : (sortedcolumn.GUID.ToString());
                                    // With no GUID of its own (Guid.Empty) or a GUID equal to its
                                    // column's, the SortColumn is found by the column's
                                    // DisplayName; otherwise by the identifier string built above.
                                    string findcolumnname = sortedcolumn.GUID == Guid.Empty || sortedcolumn.GUID == sortedcolumn.Column.GUID ? fc.DisplayName : sortid;

                                    // An ungrouped column is always found by FriendlyName,
                                    // overriding the DisplayName or identifier choice just made.
                                    if (fc.DateViewOption == DateOptionView.NoGrouping)
                                    {
                                        findcolumnname = fc.FriendlyName;
                                    }

                                    strColumn = dt.GetDataTableColumnName(findcolumnname);

                                    // Fallback for a name that matched nothing: when the
                                    // SortColumn shares its column's GUID, the identifier string
                                    // is tried as the table column name.
                                    if (string.IsNullOrEmpty(strColumn) && sortedcolumn.GUID == sortedcolumn.Column.GUID)
                                    {
                                        strColumn = dt.GetDataTableColumnName(sortid);
                                    }


                                    // A name that resolves to empty or whitespace is dropped, so a
                                    // sort column absent from the table does not stop the others
                                    // from being applied.
                                    if (!string.IsNullOrEmpty(strColumn.Trim()))
                                    {
                                        sort[strColumn] = GetSortDirection(sortingOrder);
                                    }
                                }
                            }

                        }
                        else
                        {
                            // Each date part is resolved by its FriendlyName; the diff and order
                            // checks match those of the single-column branch.
                            foreach (SortColumn DateSortColumn in sortedcolumn.GetDateSortingColumns())
                            {
                                SortColumnSortingOrder sortingOrder = DateSortColumn.SortingOrder;

                                if (DateSortColumn.diff <= 1)
                                {
                                    if (sortingOrder == SortColumnSortingOrder.Ascending || sortingOrder == SortColumnSortingOrder.Descending)
                                    {
                                        string strColumn;
                                        FactColumn fc = DateSortColumn.SortBy == SortBy.Column ? DateSortColumn.Column : DateSortColumn.SortByMeasureColumn;
                                        strColumn = dt.GetDataTableColumnName(fc.FriendlyName);
                                        // When the table holds data sets (DsCount not zero) and
                                        // the plain name is not a column, the qualified form is
                                        // tried. For example, part "Year" with parent fact
                                        // "Orders" gives "Year(Orders)".
                                        if (DsCount != 0 && !dt.Columns.Contains(strColumn))
                                        {
                                            strColumn = dt.GetDataTableColumnName(fc.FriendlyName + "(" + fc.ParentFactName + ")");
                                        }

                                        if (!string.IsNullOrEmpty(strColumn.Trim()))
                                        {
                                            sort[strColumn] = GetSortDirection(sortingOrder);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Expression columns have no measure redirection and no diff, so only the
                        // order decides whether they enter the dictionary.
                        SortColumnSortingOrder sortingOrder = sortedcolumn.SortingOrder;
                        if (sortingOrder == SortColumnSortingOrder.Ascending || sortingOrder == SortColumnSortingOrder.Descending)
                        {
                            string strColumn = string.Empty;
                            string name = sortedcolumn.Column.FriendlyName;
                            strColumn = dt.GetDataTableColumnName(name);
                            if (!string.IsNullOrEmpty(strColumn.Trim()))
                            {
                                sort[strColumn] = GetSortDirection(sortingOrder);
                            }
                        }
                    }
                }
                // An empty dictionary is not assigned, so a table whose sort columns are all
                // Custom or None keeps the SortOrder it already had.
                if (sort.Count > 0)
                {
                    dt.SortOrder = sort;
                }

                // Second pass: for columns carrying a CustomSortingValue list, dt is rebuilt by
                // copying rows into a clone in the listed value order. Each rebuild replaces dt,
                // so later sort columns work on the table the earlier ones produced.
                foreach (SortColumn sorted in SortedColumns)
                {
                    #region comment

                    if (sorted.CustomSortingValue != null)
                    {
                        // SingleOrDefault throws when DimColumn holds two columns with this GUID.
                        // A sort column with no matching dimension yields null, which the next
                        // test treats as a reason to run the rebuild.
                        FactColumn cdim = DimColumn.SingleOrDefault(f2 => f2.GUID == sorted.GUID);

                        // The rebuild is skipped only when all four hold: the dimension exists, it
                        // is the last in DimColumn, the first sort column's type maps to
                        // ColumnType.Measure, and that first column has an order. Any one failing
                        // lets the rebuild go ahead.
                        if (cdim == null || DimColumn.IndexOf(cdim) != DimColumn.Count - 1 ||
                            ChartViewBaseExtensions.GetColumnType(SortedColumns[0].Column.DataType) != ColumnType.Measure ||
                            SortedColumns[0].SortingOrder == SortColumnSortingOrder.None)
                        {
                            // Non-date columns and ungrouped dates occupy one table column and are
                            // rebuilt here. Grouped dates go through their parts in the else
                            // branch.
                            if (sorted.Column.DataType != Enums.DataType.Date || (sorted.Column.DataType == Enums.DataType.Date && sorted.Column.ExpandUpto == DateOptionView.NoGrouping))
                            {
                                // Rows are rebuilt for an explicit Custom order and for orders
                                // that PerformPreSortOperations derived from a distant measure
                                // (diff above 1).
                                if (sorted.SortingOrder == SortColumnSortingOrder.Custom || sorted.diff > 1)
                                {
                                    // Same naming rule as the first pass but without the measure
                                    // redirection, because the dimension's own column is what gets
                                    // reordered.
                                    string strColumn = sorted.GUID != Guid.Empty && sorted.GUID != sorted.Column.GUID ? sorted.GUID.ToString() : sorted.Column.DisplayName;

                                    if (sorted.Column.DateViewOption == DateOptionView.NoGrouping)
                                        strColumn = sorted.Column.FriendlyName;

                                    // columnIndex is the position of the column whose values
                                    // decide the new row order; UpdateTempTable compares against
                                    // it.
                                    int columnIndex = dt.GetDataTableColumnIndex(strColumn);

                                    // Rows reach tempTable only through UpdateTempTable. Once dt
                                    // is replaced by it, a row that matched no value entry is no
                                    // longer in the result.
                                    FastTable tempTable = dt.Clone();
                                    // Without additional sort, rows are reordered inside groups
                                    // made of every table column up to the previous sorted column,
                                    // using one value list. With it, each group has its own list
                                    // taken from AdditionalCustomSortValue.
                                    if (!sorted.useAdditionalSort)
                                    {
                                        // Positions count only sort columns that have an order, so
                                        // a None column between two sorted ones does not shift
                                        // colindex.
                                        List<SortColumn> sortedcolumns = SortedColumns.Where(e => e.SortingOrder != SortColumnSortingOrder.None).ToList();

                                        string prevColumnname = string.Empty;


                                        // colindex is this column's position among ordered sort
                                        // columns. 0 means it leads and the whole table is
                                        // reordered at once; higher values reorder within parent
                                        // groups.
                                        int colindex = sortedcolumns.IndexOf(sorted);

                                        foreach (SortColumn sortedcolumn in sortedcolumns)
                                        {
                                            // Only the sort column just before this one sets
                                            // prevColumnname. For a grouped date it is the
                                            // DisplayName of the part at index ExpandUpto minus
                                            // one in DateSotringColumnInfo; if ExpandUpto cast to
                                            // 2, that is the part at index 1.
                                            if (sortedcolumns.IndexOf(sortedcolumn) == colindex - 1)
                                            {
                                                if (sortedcolumn.Column.DataType == Enums.DataType.Date || sortedcolumn.Column.DataType == Enums.DataType.Time)
                                                {
                                                    if (sortedcolumn.ExpandUpto != DateOptionView.NoGrouping)
                                                    {
                                                        SortColumn dateSortColumns = sortedcolumn.DateSotringColumnInfo[(int)sortedcolumn.ExpandUpto - 1];
                                                        prevColumnname = dateSortColumns.Column.DisplayName;
                                                        continue;
                                                    }
                                                }

                                                String prevstrColumn = sortedcolumn.GUID != Guid.Empty && sortedcolumn.GUID != sortedcolumn.Column.GUID ? sortedcolumn.GUID.ToString() : sortedcolumn.Column.DisplayName;

                                                prevColumnname = prevstrColumn;
                                            }

                                        }

                                        // columnIndexPrev is the right edge of the parent group
                                        // key: table columns from 0 through it, by position.
                                        int columnIndexPrev = dt.GetDataTableColumnIndex(prevColumnname);
                                        if (colindex > 0)
                                        {
                                            // The value list starts with the custom values, then
                                            // adds each distinct table value not yet listed. For
                                            // example, custom ["B","A"] over values A, B, C and
                                            // null gives ["B","A","C",""], because
                                            // Convert.ToString(null) is "". This padding keeps
                                            // every row, since UpdateTempTable copies only
                                            // matching rows.
                                            List<object> dtcolumnpre = dt.AsEnumerable().Select(r => r[columnIndex]).Distinct().ToList();
                                            List<String> CustomSortedArray = new List<String>();
                                            CustomSortedArray.AddRange(sorted.CustomSortingValue);
                                            foreach (object c1 in dtcolumnpre)
                                            {
                                                if (!CustomSortedArray.Contains(Convert.ToString(c1)))
                                                    CustomSortedArray.Add(Convert.ToString(c1));
                                            }
                                            // Makes sure an empty entry exists, which in
                                            // UpdateTempTable's trimmed comparison matches values
                                            // that are empty or only spaces.
                                            if (CustomSortedArray.IndexOf("") == -1)
                                                CustomSortedArray.Add("");

                                            // The group key spans every table column from position
                                            // 0 through the previous sorted column, so this relies
                                            // on the table listing those columns before this one.
                                            List<string> cols = new List<string>();
                                            for (int j = 0; j <= columnIndexPrev; j++)
                                            {
                                                cols.Add(dt.Columns[j].ColumnName);
                                            }
                                            // Groups are visited in the order Distinct yields
                                            // their keys. For example, rows (East,A), (West,B),
                                            // (East,C) keyed on Region give "East" then "West",
                                            // and each group's rows are reordered in turn.
                                            List<string> distinctList = dt.AsEnumerable().Select(r => Concatstr(r, cols)).Distinct().ToList();
                                            foreach (var val in distinctList)
                                            {
                                                // rows is a lazy query over the whole table. It is
                                                // re-run for each key and again for each value entry
                                                // inside UpdateTempTable, so cost grows with keys ×
                                                // values × rows.
                                                var rows = dt.AsEnumerable().Where(r => Containsstr(r, cols, val));

                                                UpdateTempTable(tempTable, rows, CustomSortedArray, columnIndex);

                                            }
                                        }
                                        else if (colindex == 0)
                                        {
                                            // For the leading column the same padded value list is
                                            // built from the whole column, and one UpdateTempTable
                                            // call reorders the full table.
                                            List<object> dtcolumn = dt.AsEnumerable().Select(r => r[columnIndex]).Distinct().ToList();
                                            List<String> CustomSortedArray = new List<String>();
                                            CustomSortedArray.AddRange(sorted.CustomSortingValue);
                                            foreach (object c1 in dtcolumn)
                                            {
                                                if (!CustomSortedArray.Contains(Convert.ToString(c1)))
                                                    CustomSortedArray.Add(Convert.ToString(c1));
                                            }
                                            if (CustomSortedArray.IndexOf("") == -1)
                                                CustomSortedArray.Add("");

                                            // All rows are passed, so the value list alone sets
                                            // the top-level row order.
                                            UpdateTempTable(tempTable, dt.AsEnumerable(), CustomSortedArray, columnIndex);
                                        }
                                    }
                                    else
                                    {
                                        // Builds the group key for additional sort. Table columns
                                        // 0 up to this sort column's position in SortedColumns are
                                        // walked, and a table column counts only when a dimension
                                        // with that FriendlyName exists and a sort column or date
                                        // part references it.
                                        List<string> cols = new List<string>();
                                        for (int sc = 0; sc < SortedColumns.IndexOf(sorted); sc++)
                                        {
                                            FactColumn dimCol = DimColumn.Find(d => d.FriendlyName == dt.Columns[sc].ColumnName);
                                            if (dimCol != null)
                                            {
                                                if (SortedColumns.Find(s => s.Column.GUID == dimCol.GUID) != null || SortedColumns.Find(s => s.DateSotringColumnInfo.Find(d => d.Column.GUID == dimCol.GUID) != null) != null)
                                                {
                                                    // The sort column at the same position sc supplies
                                                    // the name, so this assumes sort columns and table
                                                    // columns line up by position.
                                                    String strColumn1 = SortedColumns[sc].GUID != Guid.Empty && SortedColumns[sc].GUID != SortedColumns[sc].Column.GUID ? SortedColumns[sc].GUID.ToString() : SortedColumns[sc].Column.DisplayName;

                                                    // For an ungrouped column the key takes table
                                                    // columns from its index up to (int)ExpandUpto,
                                                    // exclusive; otherwise the key gets only the one
                                                    // column.
                                                    if (SortedColumns[sc].Column.DateViewOption == DateOptionView.NoGrouping)
                                                    {
                                                        strColumn1 = SortedColumns[sc].Column.FriendlyName;

                                                        int colindex = dt.GetDataTableColumnIndex(strColumn1);

                                                        for (int dc = colindex; dc < (int)SortedColumns[sc].ExpandUpto; dc++)
                                                        {
                                                            cols.Add(dt.Columns[dc].ColumnName);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        int colindex = dt.GetDataTableColumnIndex(strColumn1);

                                                        cols.Add(dt.Columns[colindex].ColumnName);
                                                    }
                                                }
                                            }
                                        }

                                        // Keys are joined the same way as in
                                        // ApplyAdditionalSortCustomValue, with no separator. That
                                        // is what lets drow match the dictionary keys stored
                                        // there.
                                        IEnumerable<String> distinctList = dt.AsEnumerable().Select(f => Concatstr(f, cols)).Distinct();
                                        foreach (var drow in distinctList)
                                        {
                                            var rows = dt.AsEnumerable().Where(f => Containsstr(f, cols, drow));

                                            // Only groups whose key has an entry are copied, each
                                            // in its own value order; rows of groups without an
                                            // entry are not added to tempTable.
                                            if (sorted.AdditionalCustomSortValue.ContainsKey(drow))
                                            {
                                                UpdateTempTable(tempTable, rows, sorted.AdditionalCustomSortValue[drow], columnIndex);
                                            }
                                        }
                                    }
                                    // dt now points at the rebuilt table, so the next sort column
                                    // in this pass reads the new row order.
                                    dt = (tempTable);

                                }

                            }
                            else
                            {
                                // For grouped dates, each part with Custom order or diff above 1
                                // is rebuilt separately, in the order GetDateSortingColumns
                                // returns the parts.
                                foreach (SortColumn DateSortcolumn in sorted.GetDateSortingColumns())
                                {
                                    if (DateSortcolumn.SortingOrder == SortColumnSortingOrder.Custom || DateSortcolumn.diff > 1)
                                    {
                                        // Date parts are found in the table by FriendlyName alone,
                                        // with no GUID or DisplayName rule.
                                        string strColumn = DateSortcolumn.Column.FriendlyName.ToString();
                                        FastTable tempTable = dt.Clone();
                                        int columnIndex = dt.GetDataTableColumnIndex(strColumn);
                                        if (!DateSortcolumn.useAdditionalSort)
                                        {
                                            // A part missing from the table (index -1) leaves dt
                                            // unchanged for this part.
                                            if (columnIndex != -1)
                                            {
                                                // YearsColumnIndex adds this part's level to the
                                                // column's position among ordered sort columns. At
                                                // position 0 with a DateViewOption that casts to 1,
                                                // it is 0 and the whole table is reordered; if the
                                                // option casts to 2, it is 1 and rows are grouped
                                                // first.
                                                int YearsColumnIndex = SortedColumns.Where(e => e.SortingOrder != SortColumnSortingOrder.None).ToList().IndexOf(sorted);

                                                YearsColumnIndex = YearsColumnIndex + (int)DateSortcolumn.Column.DateViewOption - 1;

                                                if (YearsColumnIndex > 0)
                                                {
                                                    // Same padded value list as for single columns:
                                                    // custom values, then remaining distinct values,
                                                    // then an empty entry.
                                                    List<object> dtcolumnpre = dt.AsEnumerable().Select(r => r[columnIndex]).Distinct().ToList();
                                                    List<String> CustomSortedArray = new List<String>();
                                                    CustomSortedArray.AddRange(DateSortcolumn.CustomSortingValue);
                                                    foreach (object c1 in dtcolumnpre)
                                                    {
                                                        if (!CustomSortedArray.Contains(Convert.ToString(c1)))
                                                            CustomSortedArray.Add(Convert.ToString(c1));
                                                    }
                                                    if (CustomSortedArray.IndexOf("") == -1)
                                                        CustomSortedArray.Add("");

                                                    // The parent grouping here uses only the table
                                                    // column directly left of the part (columnIndex -
                                                    // 1), compared as strings, not a multi-column key.
                                                    List<object> dtcolumn = dt.AsEnumerable().Select(r => r[columnIndex - 1]).Distinct().ToList();
                                                    foreach (object val in dtcolumn)
                                                    {
                                                        var rows = dt.AsEnumerable().Where(r => Convert.ToString(r[columnIndex - 1]) == Convert.ToString(val));

                                                        UpdateTempTable(tempTable, rows, CustomSortedArray, columnIndex);

                                                    }


                                                }
                                                else if (YearsColumnIndex == 0)
                                                {
                                                    // A leading date part reorders the whole table with
                                                    // one padded list.
                                                    List<object> dtcolumn = dt.AsEnumerable().Select(r => r[columnIndex]).Distinct().ToList();
                                                    List<String> CustomSortedArray = new List<String>();
                                                    CustomSortedArray.AddRange(DateSortcolumn.CustomSortingValue);
                                                    foreach (object c1 in dtcolumn)
                                                    {
                                                        if (!CustomSortedArray.Contains(Convert.ToString(c1)))
                                                            CustomSortedArray.Add(Convert.ToString(c1));
                                                    }
                                                    if (CustomSortedArray.IndexOf("") == -1)
                                                        CustomSortedArray.Add("");

                                                    UpdateTempTable(tempTable, dt.AsEnumerable(), CustomSortedArray, columnIndex);
                                                }

                                                // dt is replaced only when the part was found, so a
                                                // missing part keeps the earlier row order.
                                                dt = (tempTable);
                                            }
                                        }
                                        else
                                        {
                                            List<string> cols = new List<string>();
                                            // Bound is this column's position in SortedColumns
                                            // plus the part's position among its date parts,
                                            // capped at SortedColumns.Count because
                                            // SortedColumns[sc] is read inside the loop.
                                            for (int sc = 0; sc < (SortedColumns.IndexOf(sorted) + sorted.GetDateSortingColumns().IndexOf(DateSortcolumn)) && sc < SortedColumns.Count; sc++)
                                            {
                                                // A table column joins the key only when a dimension
                                                // shares its name and a sort column or date part
                                                // references that dimension, as in the single-column
                                                // branch.
                                                FactColumn dimCol = DimColumn.Find(d => d.FriendlyName == dt.Columns[sc].ColumnName);
                                                if (dimCol != null)
                                                {
                                                    if (SortedColumns.Find(s => s.Column.GUID == dimCol.GUID) != null ||
                                                        SortedColumns.Find(s => s.DateSotringColumnInfo.Find(d => d.Column.GUID == dimCol.GUID) != null) != null)
                                                    {
                                                        // Name rule: the SortColumn GUID when it differs
                                                        // from the column's and is not empty, else
                                                        // DisplayName, with FriendlyName for ungrouped
                                                        // columns.
                                                        String strColumn1 = SortedColumns[sc].GUID != Guid.Empty && SortedColumns[sc].GUID != SortedColumns[sc].Column.GUID ? SortedColumns[sc].GUID.ToString() : SortedColumns[sc].Column.DisplayName;

                                                        if (SortedColumns[sc].Column.DateViewOption == DateOptionView.NoGrouping)
                                                            strColumn1 = SortedColumns[sc].Column.FriendlyName;

                                                        int colindex = dt.GetDataTableColumnIndex(strColumn1);

                                                        cols.Add(dt.Columns[colindex].ColumnName);
                                                    }
                                                }
                                            }

                                            IEnumerable<String> distinctList = dt.AsEnumerable().Select(f => Concatstr(f, cols)).Distinct();
                                            foreach (var drow in distinctList)
                                            {
                                                var rows = dt.AsEnumerable().Where(f => Containsstr(f, cols, drow));

                                                // As above, only groups with an entry in this part's
                                                // AdditionalCustomSortValue are copied, each with
                                                // its own value order.
                                                if (DateSortcolumn.AdditionalCustomSortValue.ContainsKey(drow))
                                                {
                                                    UpdateTempTable(tempTable, rows, DateSortcolumn.AdditionalCustomSortValue[drow], columnIndex);
                                                }
                                            }

                                            // Unlike the non-additional branch, dt is replaced
                                            // here even when columnIndex could not be resolved.
                                            dt = (tempTable);
                                        }

                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }

                // Third pass: columns with order None are regrouped so equal values sit together,
                // keeping the order in which values first appear. SortCol counts positions over
                // all of SortedColumns, including None entries.
                int SortCol = 0;
                foreach (SortColumn col in SortedColumns)
                {
                    //SortedColumn order none apply last 
                    bool bolOrderNone = false;
                    // Marks a column for regrouping when its own order is None.
                    if (col.SortingOrder == SortColumnSortingOrder.None)
                    {
                        bolOrderNone = true;
                    }
                    else if (col.Column.DataType == Enums.DataType.Date || col.Column.DataType == Enums.DataType.Time)
                    {
                        // For a grouped date, the order of its first part decides, since the
                        // column's own order does not describe the parts.
                        if (col.ExpandUpto != DateOptionView.NoGrouping)
                        {
                            if (col.DateSotringColumnInfo.Count > 0 && col.DateSotringColumnInfo[0].SortingOrder == SortColumnSortingOrder.None)
                            {
                                bolOrderNone = true;
                            }
                        }
                    }

                    if (bolOrderNone)
                    {
                        string strColumn;
                        FastTable tempTable = dt.Clone();
                        // Name lookup mirrors the first pass: grouped dates by FriendlyName with
                        // the "(ParentFactName)" fallback, others by GUID string or DisplayName.
                        if (col.Column.DataType == Enums.DataType.Date || col.Column.DataType == Enums.DataType.Time)
                        {
                            if (col.ExpandUpto != DateOptionView.NoGrouping)
                            {
                                strColumn = dt.GetDataTableColumnName(col.Column.FriendlyName);
                                if (DsCount != 0 && !dt.Columns.Contains(strColumn))
                                {
                                    strColumn = dt.GetDataTableColumnName(col.Column.FriendlyName + "(" + col.Column.ParentFactName + ")");
                                }
                            }
                            else
                            {
                                strColumn = col.GUID != Guid.Empty && col.GUID != col.Column.GUID ? col.GUID.ToString() : col.Column.DisplayName;
                                strColumn = dt.GetDataTableColumnName(strColumn);
                            }
                        }
                        else
                        {
                            strColumn = col.GUID != Guid.Empty && col.GUID != col.Column.GUID ? col.GUID.ToString() : col.Column.DisplayName;
                            strColumn = dt.GetDataTableColumnName(strColumn);
                        }


                        // An unresolved name leaves the table as it is for this column.
                        if (!string.IsNullOrEmpty(strColumn))
                        {
                            int colindex = dt.Columns.IndexOf(strColumn);
                            // First position: the list is the column's distinct values in row
                            // order. For example, values B, A, B give [B, A] and rows end up B, B,
                            // A.
                            if (SortCol == 0)
                            {
                                IEnumerable<string> distinctList = dt.AsEnumerable().Select(c => Convert.ToString(c[strColumn])).Distinct();

                                UpdateTempTable(tempTable, dt.AsEnumerable(), distinctList.ToList(), colindex);
                                dt = tempTable;
                            }
                            else if (SortCol != SortedColumns.Count - 1)
                            {
                                List<string> cols = new List<string>();
                                // The parent key is every table column left of this one, by
                                // position.
                                for (int i = 0; i < colindex; i++)
                                {
                                    cols.Add(dt.Columns[i].ColumnName);
                                }
                                IEnumerable<String> distinctList = dt.AsEnumerable().Select(f => Concatstr(f, cols)).Distinct();
                                foreach (var drow in distinctList)
                                {
                                    var rows = dt.AsEnumerable().Where(f => Containsstr(f, cols, drow));
                                    // Each group's own values in row order form the list, so
                                    // UpdateTempTable gathers equal values together inside the
                                    // group. For example, X, Y, X becomes X, X, Y.
                                    UpdateTempTable(tempTable, rows, rows.Select(c => Convert.ToString(c[colindex])).ToList(), colindex);
                                }
                                // Replaced after all groups, so groups keep the order their keys
                                // were visited in.
                                dt = (tempTable);
                            }
                        }
                    }

                    SortCol++;
                }


                // The result may be a new table built by the later passes, or the input with only
                // its SortOrder set.
                return dt;
            }
            catch (Exception)
            {
                // Rethrows unchanged, which keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// method to update temp tables
        /// </summary>
        /// <param name="tempTable"></param>
        /// <param name="sourceRows"></param>
        /// <param name="CustomSortedArray"></param>
        /// <param name="columnIndex"></param>
        private static void UpdateTempTable(FastTable tempTable, IEnumerable<FastRow> sourceRows, List<String> CustomSortedArray, Int32 columnIndex)
        {
            // Each distinct value entry is matched against every source row, so output rows follow
            // the entry order and keep their relative order within an entry. For example, entries
            // [B, A] over rows (A,1), (B,2), (A,3) append (B,2), (A,1), (A,3). A row matching no
            // entry is not copied.
            foreach (var ctr in CustomSortedArray.Distinct())
            {
                foreach (var dr in sourceRows)
                {
                    // Compares trimmed strings, so "East " matches entry "East", and null cells
                    // match an empty entry.
                    if (Convert.ToString(dr[columnIndex]).Trim() == ctr.Trim())
                    {
                        // Copies every cell by index into a new empty row, which relies on
                        // tempTable sharing the source column layout; callers pass a clone of the
                        // source table.
                        FastRow row = tempTable.AddRowEmpty();
                        for (int index = 0; index < dr.ItemArray.Length; index++)
                        {
                            row[index] = dr[index];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// method to get sorting direction
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private static ListSortDirection GetSortDirection(SortColumnSortingOrder order)
        {
            // Custom, None and any other value fall back to Ascending. Callers filter to Ascending
            // or Descending before using the direction.
            switch (order)
            {
                case SortColumnSortingOrder.Ascending:
                    return ListSortDirection.Ascending;
                case SortColumnSortingOrder.Descending:
                    return ListSortDirection.Descending;
                default:
                    return ListSortDirection.Ascending;
            }
        }

        /// <summary>
        /// method to perform pre-sort operations
        /// </summary>
        /// <param name="SortColumns"></param>
        /// <param name="dimColumns"></param>
        /// <param name="session"></param>
        /// <param name="unboundCols"></param>
        public static void PerformPreSortOperations(List<SortColumn> SortColumns, List<FactColumn> dimColumns, DBSession session, List<UnboundColumn> unboundCols)
        {
            // Builds the query column order that GetDiff measures positions in. Dimensions
            // referenced by a sort column or one of its date parts come first, in dimColumns
            // order; other dimensions follow, then each unbound column's Column.
            List<FactColumn> orderedFactColumns = new List<FactColumn>();
            List<FactColumn> notExists = new List<FactColumn>();
            foreach (FactColumn col in dimColumns)
            {
                if (SortColumns.Find(s => s.Column.GUID == col.GUID) != null)
                {
                    orderedFactColumns.Add(col);
                }
                else if (SortColumns.Find(s => s.DateSotringColumnInfo.Find(dsc => dsc.Column.GUID == col.GUID) != null) != null)
                {
                    orderedFactColumns.Add(col);
                }
                else
                {
                    notExists.Add(col);
                }
            }
            // Unreferenced dimensions go after the referenced ones, so referenced dimensions take
            // the lowest positions.
            orderedFactColumns.AddRange(notExists);
            foreach (UnboundColumn col in unboundCols)
            {
                orderedFactColumns.Add(col.Column);
            }

            foreach (SortColumn sc in SortColumns)
            {
                // Both flags are reset on every call, so a value left from a previous query cannot
                // steer SortData.
                sc.useAdditionalSort = false;//set to false for new querys
                if (sc.Column.DataType != Enums.DataType.Date || sc.ExpandUpto == DateOptionView.NoGrouping)
                {
                    // diff is cleared first, so columns that are not measure sorts end with diff 0
                    // and only the first pass of SortData touches them.
                    sc.diff = 0;//if sortcolumn count is not contineous the diff will be added 
                    // Only measure sorts need a precomputed value order, because the measure
                    // column is not the column being reordered.
                    if (sc.SortBy == SortBy.Measure)
                    {
                        // The columns referenced by any sort column, its measure or a date part,
                        // in query order. Its first entry decides which branch below applies.
                        List<FactColumn> sortedColumns = orderedFactColumns.Where(d =>
                        SortColumns.Find(s => s.Column.GUID == d.GUID) != null ||
                        SortColumns.Find(s => s.SortByMeasureColumn != null && s.SortByMeasureColumn.GUID == d.GUID) != null ||
                        SortColumns.Find(s => s.DateSotringColumnInfo.Find(ds => ds.Column.GUID == d.GUID) != null) != null).ToList();
                        int diff = 0;

                        // Starting value: the gap between measure and dimension positions from
                        // GetDiff.
                        diff = GetDiff(sc, orderedFactColumns);
                        #region For Date Sorting Column Check
                        // Adjusts diff by the number of CLR_None aggregate columns minus the
                        // number of NotSortedFactColumns entries. For example, 3 such columns and
                        // 2 entries add 1. Any exception here falls back to the plain GetDiff
                        // value.
                        try
                        {
                            List<FactColumn> NotSortedFactColumns = new List<FactColumn>();
                            foreach (FactColumn col in orderedFactColumns)
                            {
                                // NoGrouping and Days columns count once when a sort column
                                // targets them directly. Other columns count once for each sort
                                // column whose date parts target them.
                                if (col.DateViewOption == DateOptionView.NoGrouping || col.DateViewOption == DateOptionView.Days)
                                {
                                    if (SortColumns.Find(s => s.Column.GUID == col.GUID) != null)
                                    { NotSortedFactColumns.Add(col); }
                                }
                                else
                                {
                                    foreach (SortColumn s in SortColumns)
                                    {
                                        if (s.DateSotringColumnInfo.Find(d => d.Column.GUID == col.GUID) != null)
                                        {
                                            NotSortedFactColumns.Add(col);
                                        }
                                    }
                                }
                            }

                            IEnumerable<FactColumn> fcalc = orderedFactColumns.Where(d => d.Aggregate == Enums.AggregateType.CLR_None);
                            int diffcount = fcalc.Count() - NotSortedFactColumns.Count();

                            diff = diff + diffcount;
                        }
                        catch
                        {
                            diff = GetDiff(sc, orderedFactColumns);
                        }
                        #endregion
                        // This sort column's dimension is the first referenced column, so its
                        // order does not depend on parent groups. Its values are ranked globally
                        // by a query of dimension and measure, and ApplySortCustomValue stores the
                        // result.
                        if (diff > 1 && sc.Column.GUID == sortedColumns[0].GUID)
                        {
                            sc.diff = diff;
                            MirandaList<FactColumn> qualificationColumns = new MirandaList<FactColumn>();
                            // The DataType change is made on a clone rather than on sc.Column, and
                            // the query uses the RawFactColumn type.
                            FactColumn tempcolumn = sc.Column.Clone() as FactColumn;
                            tempcolumn.DataType = sc.RawFactColumn.DataType;
                            tempcolumn.Aggregate = sc.Column.Aggregate;
                            qualificationColumns.Add(tempcolumn);


                            MirandaList<UnboundColumn> unboundColsquery = new MirandaList<UnboundColumn>();
                            // Expression measures are not selected directly. The columns their
                            // expression references are looked up among renamed copies of the
                            // dimensions and of other formula-based totals, and the measure's
                            // unbound column is passed with the query.
                            if (sc.SortByMeasureColumn.CalcType == CalculationTypes.Expression)
                            {
                                UnboundColumn mystunboundCols = unboundCols.Find(d => d.Column != null && d.Column.GUID == sc.SortByMeasureColumn.GUID);
                                var temDimCols = new MirandaList<FactColumn>();
                                foreach (var temp in dimColumns)
                                {
                                    FactColumn ifc = (FactColumn)temp.Clone();

                                    #region Remove Parent Name From Name

                                    // When InternalName differs from the catalog-valid form of
                                    // FriendlyName, FriendlyName becomes DisplayName up to its
                                    // last underscore, so "Region_Sales" gives "Region".
                                    // DisplayName must then contain an underscore, since
                                    // LastIndexOf returns -1 otherwise and Substring throws.
                                    if (temp.InternalName != session.imdb.CatalogGetValidName(temp.FriendlyName))
                                    {
                                        string val = temp.DisplayName.Substring(0, temp.DisplayName.LastIndexOf("_"));
                                        ifc.FriendlyName = val;
                                    }
                                    else
                                    {
                                        ifc.FriendlyName = temp.Name;
                                    }
                                    #endregion

                                    temDimCols.Add(ifc);
                                }
                                foreach (UnboundColumn temp in unboundCols)
                                {
                                    // Only formula-based totals other than the measure itself are
                                    // offered to the expression lookup.
                                    if (temp.CalcType == UnboundCalculationType.FormulaBasedTotal)
                                    {
                                        if (temp.Column != null && temp.Column.GUID != sc.SortByMeasureColumn.GUID)
                                        {
                                            FactColumn ifc = (FactColumn)temp.Column.Clone();

                                            #region Remove Parent Name From Name

                                            if (temp.Column.InternalName != session.imdb.CatalogGetValidName(temp.Column.FriendlyName))
                                            {
                                                string val = temp.Column.DisplayName.Substring(0, temp.Column.DisplayName.LastIndexOf("_"));

                                                ifc.FriendlyName = val;
                                                ifc.DisplayName = val;
                                            }
                                            else
                                            {
                                                ifc.FriendlyName = temp.Column.Name;
                                                ifc.DisplayName = temp.Column.Name;
                                            }
                                            #endregion

                                            temDimCols.Add(ifc);
                                        }
                                    }
                                }

                                // This branch resolves NestedCalculationExpression, while the
                                // other measure branches resolve Expression.
                                List<FactColumn> columns = temDimCols.GetRefrerencedColumnsFromListByexpression(sc.SortByMeasureColumn.NestedCalculationExpression, true);
                                qualificationColumns.AddRange(columns);

                                unboundColsquery.Add(mystunboundCols);

                            }
                            else
                            {
                                qualificationColumns.Add(sc.SortByMeasureColumn);
                            }

                            // The preview query returns the dimension in column 0 and the sorting
                            // values after it. ApplySortCustomValue sorts on column 1 and reads
                            // the ranked values from column 0.
                            DBQuery q = session.NewQuery();
                            q.SelectedColumns = qualificationColumns;
                            q.ResultType = ResultType.Preview;
                            q.UnboundColumns = unboundColsquery;
                            var table = q.Execute();
                            SortColumnSortingOrder sortingOrder = sc.SortingOrder;

                            Dictionary<string, ListSortDirection> sort = new Dictionary<String, ListSortDirection>();
                            // For other orders no values are computed, and CustomSortingValue
                            // keeps what it already held.
                            if (sortingOrder == SortColumnSortingOrder.Ascending || sortingOrder == SortColumnSortingOrder.Descending)
                            {
                                string colname = table.Columns[1].ColumnName;
                                ApplySortCustomValue(table, colname, sc, sortingOrder);
                            }
                        }
                        else if (diff > 1)
                        {
                            sc.diff = diff;
                            sc.useAdditionalSort = true;

                            MirandaList<FactColumn> qualificationColumns = new MirandaList<FactColumn>();
                            FactColumn tempcolumn = sc.Column.Clone() as FactColumn;
                            tempcolumn.DataType = sc.RawFactColumn.DataType;
                            tempcolumn.Aggregate = sc.Column.Aggregate;
                            // Adds CLR_None columns in query order up to and including this
                            // dimension; the GUID check follows the add, so the dimension itself
                            // is selected before the loop stops.
                            foreach (FactColumn upperfactcol in orderedFactColumns)
                            {
                                if (upperfactcol.Aggregate == Enums.AggregateType.CLR_None)
                                {
                                    qualificationColumns.Add(upperfactcol);
                                }
                                if (upperfactcol.GUID == tempcolumn.GUID)
                                {
                                    break;
                                }
                            }


                            MirandaList<UnboundColumn> unboundColsquery = new MirandaList<UnboundColumn>();
                            if (sc.SortByMeasureColumn.CalcType == CalculationTypes.Expression)
                            {
                                UnboundColumn mystunboundCols = unboundCols.Find(d => d.Column != null && d.Column.GUID == sc.SortByMeasureColumn.GUID);
                                var temDimCols = new MirandaList<FactColumn>();
                                foreach (var temp in dimColumns)
                                {

                                    FactColumn temp2 = (FactColumn)temp.Clone();

                                    #region Remove Parent Name From Name
                                    if (temp.InternalName != session.imdb.CatalogGetValidName(temp.FriendlyName))
                                    {
                                        string val = temp.DisplayName.Substring(0, temp.DisplayName.LastIndexOf("_"));
                                        temp2.FriendlyName = val;
                                    }
                                    else
                                    {
                                        temp2.FriendlyName = temp.Name;
                                    }
                                    #endregion

                                    temDimCols.Add(temp2);

                                }

                                foreach (UnboundColumn temp in unboundCols)
                                {
                                    if (temp.CalcType == UnboundCalculationType.FormulaBasedTotal)
                                    {
                                        if (temp.Column != null && temp.Column.GUID != sc.SortByMeasureColumn.GUID)
                                        {
                                            FactColumn temp2 = (FactColumn)temp.Column.Clone();

                                            #region Remove Parent Name From Name

                                            if (temp.Column.InternalName !=
                                                session.imdb.CatalogGetValidName(temp.Column.FriendlyName))
                                            {
                                                string val = temp.Column.DisplayName.Substring(0, temp.Column.DisplayName.LastIndexOf("_"));
                                                temp2.FriendlyName = val;
                                                temp2.DisplayName = val;
                                            }
                                            else
                                            {
                                                temp2.FriendlyName = temp.Column.Name;
                                                temp2.DisplayName = temp.Column.Name;
                                            }
                                            #endregion

                                            temDimCols.Add(temp2);
                                        }

                                    }
                                }

                                List<FactColumn> columns = temDimCols.GetRefrerencedColumnsFromListByexpression(sc.SortByMeasureColumn.Expression, true);
                                qualificationColumns.AddRange(columns);
                                unboundColsquery.Add(mystunboundCols);

                            }
                            else
                            {
                                qualificationColumns.Add(sc.SortByMeasureColumn);
                            }

                            DBQuery q = session.NewQuery();
                            q.SelectedColumns = qualificationColumns;
                            q.UnboundColumns = unboundColsquery;
                            q.ResultType = ResultType.Preview;
                            var table = q.Execute();
                            SortColumnSortingOrder sortingOrder = sc.SortingOrder;
                            Dictionary<string, ListSortDirection> sort = new Dictionary<String, ListSortDirection>();
                            if (sortingOrder == SortColumnSortingOrder.Ascending || sortingOrder == SortColumnSortingOrder.Descending)
                            {
                                // One table column name per selected column, taken by position, so
                                // the result table must have at least as many columns as
                                // qualificationColumns.
                                List<string> cols = new List<string>();
                                int colin = 0;
                                foreach (FactColumn thisCol in (List<FactColumn>)qualificationColumns)
                                {
                                    string storecolname = table.Columns[colin].ColumnName;
                                    cols.Add(storecolname);
                                    colin++;
                                }
                                ApplyAdditionalSortCustomValue(table, cols, sc, sortingOrder);
                            }
                        }
                    }
                }
                else
                {
                    // Grouped dates: each date part gets its own diff, flags and precomputed
                    // order, following the same rules as single columns.
                    foreach (SortColumn dsc in sc.GetDateSortingColumns())
                    {
                        dsc.diff = 0;//if sortcolumn count is not contineous the diff will be added 
                        dsc.useAdditionalSort = false;//set to false for new querys
                        if (dsc.SortBy == SortBy.Measure)
                        {
                            // Same referenced-column filter as for single columns; its first entry
                            // decides between a global and a per-group order.
                            List<FactColumn> sortedColumns = orderedFactColumns.Where(d =>
                          SortColumns.Find(s => s.DateSotringColumnInfo.Find(ds => ds.Column.GUID == d.GUID) != null) != null ||
                               SortColumns.Find(s => s.Column.GUID == d.GUID) != null ||
                               SortColumns.Find(s => s.SortByMeasureColumn != null && s.SortByMeasureColumn.GUID == d.GUID) != null).ToList();

                            int diff = 0;

                            diff = GetDiff(dsc, orderedFactColumns);
                            #region For Date Sorting Column Check
                            try
                            {
                                List<FactColumn> NotSortedFactColumns = new List<FactColumn>();
                                foreach (FactColumn col in orderedFactColumns)
                                {
                                    if (col.DateViewOption == DateOptionView.NoGrouping || col.DateViewOption == DateOptionView.Days)
                                    {
                                        if (SortColumns.Find(s => s.Column.GUID == col.GUID) != null)
                                        { NotSortedFactColumns.Add(col); }
                                    }
                                    else
                                    {
                                        foreach (SortColumn s in SortColumns)
                                        {
                                            if (s.DateSotringColumnInfo.Find(d => d.Column.GUID == col.GUID) != null)
                                            {
                                                NotSortedFactColumns.Add(col);
                                            }
                                        }

                                    }
                                }

                                IEnumerable<FactColumn> fcalc = orderedFactColumns.Where(d => d.Aggregate == Enums.AggregateType.CLR_None);
                                int diffcount = fcalc.Count() - NotSortedFactColumns.Count();

                                diff = diff + diffcount;
                            }
                            catch
                            {
                                diff = GetDiff(dsc, orderedFactColumns);
                            }
                            #endregion
                            // For a leading date part the query is just the part and the measure,
                            // with no expression handling and no unbound columns.
                            if (diff > 1 && dsc.Column.GUID == sortedColumns[0].GUID)
                            {
                                dsc.diff = diff;
                                dsc.useAdditionalSort = false;
                                MirandaList<FactColumn> qualificationColumns = new MirandaList<FactColumn>();
                                FactColumn column = dsc.Column.Clone() as FactColumn;

                                // The clone carries the raw data type, so the part's own Column
                                // keeps its type.
                                column.DataType = dsc.RawFactColumn.DataType;
                                qualificationColumns.Add(column);
                                qualificationColumns.Add(dsc.SortByMeasureColumn);


                                DBQuery q = session.NewQuery();
                                q.SelectedColumns = qualificationColumns;
                                q.ResultType = ResultType.Preview;
                                var table = q.Execute();
                                SortColumnSortingOrder sortingOrder = dsc.SortingOrder;

                                Dictionary<string, ListSortDirection> sort = new Dictionary<String, ListSortDirection>();
                                if (sortingOrder == SortColumnSortingOrder.Ascending || sortingOrder == SortColumnSortingOrder.Descending)
                                {
                                    string name = GetFindColumnName(dsc, dsc.SortByMeasureColumn);
                                    string colname = table.Columns[1].ColumnName;
                                    // Ranks the part's values globally by column 1 and stores them
                                    // in the part's CustomSortingValue.
                                    ApplySortCustomValue(table, colname, dsc, sortingOrder);
                                }
                            }
                            else if (diff > 1)
                            {
                                dsc.diff = diff;
                                dsc.useAdditionalSort = true;
                                MirandaList<FactColumn> qualificationColumns = new MirandaList<FactColumn>();
                                FactColumn column = dsc.Column.Clone() as FactColumn;
                                column.DataType = dsc.RawFactColumn.DataType;
                                column.Aggregate = dsc.Column.Aggregate;

                                // Parent columns come from CLR_None columns up to and including
                                // this part's column, as for single columns.
                                foreach (FactColumn FactCol in orderedFactColumns)
                                {
                                    if (FactCol.Aggregate == Enums.AggregateType.CLR_None)
                                    {
                                        qualificationColumns.Add(FactCol);
                                    }
                                    if (FactCol.GUID == column.GUID)
                                    {
                                        break;
                                    }
                                }

                                MirandaList<UnboundColumn> unboundColsquery = new MirandaList<UnboundColumn>();
                                // Expression measures are resolved through renamed dimension and
                                // formula-total copies, as in the single-column branch.
                                if (dsc.SortByMeasureColumn.CalcType == CalculationTypes.Expression)
                                {
                                    UnboundColumn mystunboundCols = unboundCols.Find(d => d.Column != null && d.Column.GUID == dsc.SortByMeasureColumn.GUID);
                                    var temDimCols = new MirandaList<FactColumn>();
                                    foreach (var temp in dimColumns)
                                    {
                                        FactColumn ifc = (FactColumn)temp.Clone();

                                        #region Remove Parent Name From Name

                                        if (temp.InternalName !=
                                            session.imdb.CatalogGetValidName(temp.FriendlyName))
                                        {
                                            string val = temp.DisplayName.Substring(0, temp.DisplayName.LastIndexOf("_"));


                                            ifc.FriendlyName = val;
                                        }
                                        else
                                        {
                                            ifc.FriendlyName = temp.Name;
                                        }

                                        #endregion

                                        temDimCols.Add(ifc);
                                    }
                                    foreach (UnboundColumn temp in unboundCols)
                                    {
                                        if (temp.CalcType == UnboundCalculationType.FormulaBasedTotal)
                                        {
                                            if (temp.Column != null && temp.Column.GUID != dsc.SortByMeasureColumn.GUID)
                                            {
                                                FactColumn ifc = (FactColumn)temp.Column.Clone();

                                                #region Remove Parent Name From Name

                                                if (temp.Column.InternalName !=
                                                    session.imdb.CatalogGetValidName(temp.Column.FriendlyName))
                                                {
                                                    string val = temp.Column.DisplayName.Substring(0, temp.Column.DisplayName.LastIndexOf("_"));
                                                    ifc.FriendlyName = val;

                                                }
                                                else
                                                {
                                                    ifc.FriendlyName = temp.Column.Name;
                                                }
                                                #endregion

                                                temDimCols.Add(ifc);
                                            }
                                        }
                                    }
                                    List<FactColumn> columns = temDimCols.GetRefrerencedColumnsFromListByexpression(dsc.SortByMeasureColumn.Expression, true);
                                    qualificationColumns.AddRange(columns);
                                    unboundColsquery.Add(mystunboundCols);

                                }
                                else
                                {
                                    qualificationColumns.Add(dsc.SortByMeasureColumn);
                                }

                                DBQuery q = session.NewQuery();
                                q.SelectedColumns = qualificationColumns;
                                q.UnboundColumns = unboundColsquery;
                                q.ResultType = ResultType.Preview;
                                var table = q.Execute();
                                SortColumnSortingOrder sortingOrder = dsc.SortingOrder;

                                Dictionary<string, ListSortDirection> sort = new Dictionary<String, ListSortDirection>();
                                if (sortingOrder == SortColumnSortingOrder.Ascending || sortingOrder == SortColumnSortingOrder.Descending)
                                {

                                    // Collects one table column name per selected column, by
                                    // position, for the per-group ranking.
                                    List<string> cols = new List<string>();
                                    int colin = 0;
                                    foreach (FactColumn thisCol in (List<FactColumn>)qualificationColumns)
                                    {
                                        string storecolname = table.Columns[colin].ColumnName;
                                        cols.Add(storecolname);
                                        colin++;
                                    }
                                    ApplyAdditionalSortCustomValue(table, cols, dsc, sortingOrder);

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// methoc to apply additional sort
        /// </summary>
        /// <param name="ft"></param>
        /// <param name="columns"></param>
        /// <param name="sc"></param>
        /// <param name="order"></param>
        public static void ApplyAdditionalSortCustomValue(FastTable ft, List<string> columns, SortColumn sc, SortColumnSortingOrder order)
        {
            // Sorts the query result by every column except the one at position Count - 2, then
            // records, for each parent key, the values of that column in sorted order. For
            // example, columns [Region, Product, Sales] Descending sort by Region and Sales and
            // store "East" → ["B", "A"] when B outsells A.
            Dictionary<String, ListSortDirection> sort = new Dictionary<String, ListSortDirection>();
            string strActualCol;
            foreach (string col in columns)
            {
                // The column at Count - 2 is the one being ranked, so it is kept out of the sort
                // keys; fewer than two columns makes that index negative and throws.
                if (!string.IsNullOrEmpty(col.Trim()) && col != columns[columns.Count - 2])
                {
                    sort.Add(col, GetSortDirection(order));
                }
            }
            ft.SortOrder = sort;
            strActualCol = ft.GetDataTableColumnName(ft.Columns[columns.Count - 2].ColumnName);

            // Previous values are cleared so the lists reflect only this query.
            sc.AdditionalCustomSortValue.Clear();
            foreach (FastRow row in ft.Rows)
            {
                String val = "";
                // The key joins the values of all columns before Count - 2 without a separator,
                // matching Concatstr, so SortData can find the list for each group.
                for (int i = 0; i < columns.Count - 2; i++)
                    val += row[columns[i]]?.ToString();
                if (!sc.AdditionalCustomSortValue.ContainsKey(val))
                    sc.AdditionalCustomSortValue[val] = new List<string>();
                // Values are appended in the order ft.Rows yields them after SortOrder is set, and
                // duplicates are kept; UpdateTempTable applies Distinct later.
                sc.AdditionalCustomSortValue[val].Add((row[columns.Count - 2]).ToString());
            }
        }

        /// <summary>
        /// method to find if 2 lists contain the same value after concatenation
        /// </summary>
        /// <param name="fr"></param>
        /// <param name="cols"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Boolean Containsstr(FastRow fr, List<string> cols, string str)
        {
            // Builds the key the same way as Concatstr and compares it whole. Values are joined
            // without a separator, so ("ab","c") and ("a","bc") both give "abc", and null cells
            // add nothing.
            String val = "";
            foreach (string c in cols)
                val += fr[c]?.ToString();
            return val == str;
        }

        /// <summary>
        /// method to concatenate list of values
        /// </summary>
        /// <param name="fr"></param>
        /// <param name="cols"></param>
        /// <returns></returns>
        public static String Concatstr(FastRow fr, List<string> cols)
        {
            // Joins the row's values for the given columns in list order, skipping nulls. SortData
            // and ApplyAdditionalSortCustomValue rely on this same form for group keys.
            String val = "";
            foreach (string c in cols)
                val += fr[c]?.ToString();
            return val;
        }
        #endregion

        #region private funcations

        /// <summary>
        /// method to get custom sorting order values
        /// </summary>
        /// <param name="ft"></param>
        /// <param name="column"></param>
        /// <param name="sc"></param>
        /// <param name="order"></param>
        public static void ApplySortCustomValue(FastTable ft, string column, SortColumn sc, SortColumnSortingOrder order)
        {
            // Sorts the query result by one column, then lists the distinct values of column 0 in
            // the resulting row order. For example, rows (A,50), (B,90), (C,70) sorted Descending
            // on column 1 give [B, C, A].
            Dictionary<String, ListSortDirection> sort = new Dictionary<String, ListSortDirection>();

            // A blank column name adds no key, so an empty dictionary is assigned and the table
            // keeps its row order.
            if (!string.IsNullOrEmpty(column.Trim()))
            {
                sort.Add(column, GetSortDirection(order));
            }

            ft.SortOrder = sort;
            // Column 0 is read back through GetDataTableColumnName, so the values come from the
            // column that name resolves to.
            string strActualCol = ft.GetDataTableColumnName(ft.Columns[0].ColumnName);
            IEnumerable<object> distictval = ft.AsEnumerable().Select(s => s[strActualCol]).Distinct();

            // Cleared first, so the stored order reflects only this query result.
            sc.CustomSortingValue.Clear();
            foreach (var e in distictval)
                sc.CustomSortingValue.Add(e.ToString());
        }

        /// <summary>
        /// method to get column name
        /// </summary>
        /// <param name="sc"></param>
        /// <param name="fc"></param>
        /// <param name="sortid"></param>
        /// <returns></returns>
        public static string GetFindColumnName(SortColumn sc, FactColumn fc, String sortid = "")
        {
            // An empty sortid defaults to the SortColumn's GUID string. The name rule matches
            // SortData's: DisplayName when the SortColumn has no GUID of its own or shares its
            // column's, the identifier otherwise.
            string strColumn;
            sortid = (!string.IsNullOrEmpty(sortid) ? sortid : sc.GUID.ToString());
            strColumn = sc.GUID == Guid.Empty || sc.GUID == sc.Column.GUID ? fc.DisplayName : sortid;
            // For an ungrouped fc the name comes from sc.Column's FriendlyName, not from fc.
            if (fc.DateViewOption == DateOptionView.NoGrouping)
            {
                strColumn = sc.Column.FriendlyName;
            }

            // A column named "Count of rows", in any letter case, maps to "Count_of_rows".
            if (fc.FriendlyName.ToUpper() == ("Count of rows").ToUpper())
            {
                strColumn = ("Count of rows").Replace(' ', '_');
            }

            return strColumn;
        }

        /// <summary>
        /// method to find difference for sorting
        /// </summary>
        /// <param name="sc"></param>
        /// <param name="dimCols"></param>
        /// <returns></returns>
        public static int GetDiff(SortColumn sc, List<FactColumn> dimCols)
        {
            // Gives how far the measure sits after the dimension in the column list. With [Region,
            // Product, Sales], dimension Region at 0 and measure Sales at 2 give 2. A missing
            // measure gives 2, and a missing dimension gives 0.
            int diff = 0;
            FactColumn dimCol = dimCols.Find(s => s.GUID == sc.Column.GUID);
            FactColumn mesCol = dimCols.Find(s => s.GUID == sc.SortByMeasureColumn.GUID);
            if (dimCol != null && mesCol != null)
            {
                // A measure placed before the dimension gives a negative result, which callers
                // treat like any value of 1 or less.
                diff = dimCols.IndexOf(mesCol) - dimCols.IndexOf(dimCol);
            }
            else if (dimCol != null)
            {
                diff = 2;
            }
            return diff;
        }
        #endregion
    }
}

/*
 * Builds a query result for the session's selected columns. It fetches raw rows from the in-memory
 * database that the parent session owns, then reshapes them in a fixed pipeline: expression
 * columns, sorting, running-total and difference calculations, trendlines, and finally a value
 * filter on the finished result. Sessions with one dataset query with only that dataset's filter
 * facts. Sessions with several datasets pass all filter facts together with the join settings and
 * RowJoinType. Unbound columns are changed in place during the pipeline: each gets its
 * SelectedColumns set before being added to the table. Dispose clears and releases ResultTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;

namespace Quest.Analytics.Model.DataSession
{
    public class DBQuery : IDisposable
    {
        private List<SortColumn> _sortColumns;
        public ViewDataBase View;
        public MirandaList<FactColumn> SelectedColumns;
        public MirandaList<UnboundColumn> UnboundColumns { get; set; }
        public Dictionary<FactColumn, FilterParameters> FilterValues { get; set; }
        public ResultType ResultType;
        public FastTable ResultTable;
        public JoinType RowJoinType;
        public List<SortColumn> SortColumns
        {
            get
            {
                return _sortColumns;
            }
            set
            {
                _sortColumns = value;
            }
        }

        /// <summary>
        /// True only when the sort list is non-null and has at least one entry; both ApplySort and
        /// ExecuteReader's fallback to a fully built table depend on it.
        /// </summary>
        private Boolean _IsSortingApplied
        {
            get
            {
                return ((_sortColumns != null) && (_sortColumns.Count != 0));
            }
        }

        private readonly DBSession parentSession;
        /// <summary>
        /// Read through the parent session on every access, so the query always uses whatever
        /// database the session holds at that moment.
        /// </summary>
        private IIMDBInterface imdb
        {
            get
            {
                return parentSession.imdb;
            }
        }

        private bool disposed; 

        public DBQuery(DBSession session)
        {
            parentSession = session;
            SelectedColumns = new MirandaList<FactColumn>();
            UnboundColumns = new MirandaList<UnboundColumn>();
            // The session's default join is copied once here, so later changes to
            // session.DefaultJoin do not reach an existing query.
            RowJoinType = session.DefaultJoin;
        }

        public FastTable Execute()
        {                      
            FastTable data =  new FastTable();

            // With exactly one dataset only its filter facts, looked up by the first dataset's
            // name, are passed; otherwise every filter fact plus the join settings go in so the
            // database can combine the datasets.
            if (parentSession.DatasetCount == 1)
            { 
                data = imdb.GetFastDataTable(SelectedColumns, ResultType, parentSession.FilterFacts[parentSession.Datasets[0].Name]);
            }
            else
            {                
                data = imdb.GetFastDataTable(SelectedColumns, ResultType, parentSession.FilterFacts, parentSession.JoinSettings, RowJoinType);
            }

            // For AllRows a leading column named "row" is removed before post-processing; the
            // final filter step maps filters by position in SelectedColumns, so an extra first
            // column would shift those positions.
            if ((ResultType == ResultType.AllRows) && (data.Columns.Count != 0) && (data.Columns[0].ColumnName == "row"))			
            data.Columns.RemoveAt(0);            
            // Order matters: expression columns exist before sorting, which can refer to them;
            // sorting happens before quick calculations, whose running values depend on row order;
            // the result-set filter runs last so calculations see the unfiltered rows.
            data = ApplyExpressioncolumns(data);
            data = ApplySort(data);
            data = ApplyQuickCalc(data);
            data = ApplyTrendline(data);         
            data = ApplyFilterOnResultSet(data);
            
            return data;
        }

        public IEnumerable<FastRow> ExecuteReader()
        {
            // UnboundColumns is created in the constructor, so unless it was later set to null
            // this branch runs and the whole table is built; the streaming GetDataRows path is
            // reached only with no unbound list and no sorting.
            if (_IsSortingApplied || (UnboundColumns != null))
            {
                FastTable ft = Execute();
                return ft.AsEnumerable();
            }
            if (parentSession.DatasetCount == 1)
            {
                return imdb.GetDataRows(SelectedColumns, ResultType, parentSession.FilterFacts[parentSession.Datasets[0].Name]);
            }
            return imdb.GetDataRows(SelectedColumns, ResultType, parentSession.FilterFacts, parentSession.JoinSettings, RowJoinType);
        }

        public int GetCountOfRowsInResultSet()
        {
            // The count runs over a reduced query of only non-aggregated or treat-as-dimension
            // columns, leaving out unbound grid columns; none of the pipeline steps run, and a
            // null table counts as 0.
            MirandaList<FactColumn> cols = new MirandaList<FactColumn>();
            foreach (var col in SelectedColumns.Where(v => (v.Aggregate == AggregateType.None || v.IsTreatAsDim) && !(v.CalcType == CalculationTypes.UnboundGridColumn)))
            {
                cols.Add(col);
            }
            FastTable data;

            if (parentSession.DatasetCount == 1)
            {
                data = imdb.GetFastDataTable(cols, ResultType, parentSession.FilterFacts[parentSession.Datasets[0].Name]);
            }
            else
            {
                data = imdb.GetFastDataTable(cols, ResultType, parentSession.FilterFacts, parentSession.JoinSettings, RowJoinType);                
            }
			return data?.Rows.Count ?? 0;
		}

        /// <summary>
        /// After appending, nested expressions are recomputed for every unbound column, because an
        /// existing column may refer to the expression column just added.
        /// </summary>
        public UnboundColumn AddUnboundColumn(UnboundCalculationType calcType, FactColumn fcColumn = null)
        {
            UnboundColumn uCol = new UnboundColumn(calcType, fcColumn);

            UnboundColumns.Add(uCol);

            var expressionColumns = UnboundColumns.Where(c => c.CalcType == UnboundCalculationType.Expression).Select(c => c.Column).ToList();
            
            foreach (UnboundColumn ucol in UnboundColumns)
            {
                imdb.SetNestedExpressionForUnboundColumn(ucol, expressionColumns, SelectedColumns);
            }
            return uCol;
        }

        public FastTable ApplySort(FastTable ft)
        {
            if (_IsSortingApplied)
            {
                ft = imdb.SortData(ft, SortColumns, SelectedColumns, parentSession,
                    UnboundColumns.Where(u => u.CalcType == UnboundCalculationType.Expression).ToList());
            }
            return ft;
        }

        /// <summary>
        /// Handles only RunningTotal and DifferenceFrom columns. For the vertical direction, pane
        /// and split columns are swapped for the calculation and restored afterwards, and unbound
        /// grid columns are dropped from the swapped-in pane. Example: pane [A], split [B, G] with
        /// G a grid column becomes pane [B], split [A]; it returns to pane [A], split [B, G] after
        /// AddColumn.
        /// </summary>
        public FastTable ApplyQuickCalc(FastTable ft)
        {
            foreach (UnboundColumn col in UnboundColumns.Where(f => f.CalcType == UnboundCalculationType.RunningTotal || f.CalcType == UnboundCalculationType.DifferenceFrom))
            {
                List<FactColumn> origPane = null, origSplit = null;
                if (col.CalcDirection == UnboundCalculationDirection.Vertical)
                {
                    List<FactColumn>fcCols = new List<FactColumn>();
                    fcCols.AddRange(col.PaneColumns);
                    origPane = new List<FactColumn>(fcCols);
                    origSplit = new List<FactColumn>(col.SplitColumns);
                    col.PaneColumns.Clear();
                    col.PaneColumns.AddRange(col.SplitColumns.Where(f => f.CalcType != CalculationTypes.UnboundGridColumn));
                    col.SplitColumns.Clear();
                    col.SplitColumns.AddRange(fcCols);
                }

                // Mark scope builds an ordered column list: pane columns, then split columns, then
                // any other non-numeric selected columns not already present, then every numeric
                // selected column. The table is re-sorted by that list, so the row order differs
                // from the one ApplySort produced.
                if (col.CalcScope == UnboundCalculationAcrossScope.Mark)
                {
                    // add all the dimesions in panes and Split part of table and the rest  should be sorted in desc
                    MirandaList<FactColumn> cols = new MirandaList<FactColumn>();
                    cols.AddRange(col.PaneColumns);
                    cols.AddRange(col.SplitColumns);

                    if (cols.Count != SelectedColumns.Count)
                    {
                        foreach (FactColumn sl in SelectedColumns)
                        {
                            if (sl.DataType != DataType.Numeric && cols.Count(f => f.GUID == sl.GUID) == 0 && !(sl.CalcType == CalculationTypes.UnboundGridColumn))
                            {
                                cols.Add(sl);
                            }
                        }
                    }
                    cols.AddRange(SelectedColumns.Where(f => f.DataType == DataType.Numeric));

                    //get the sort columns for the resultset
                    MirandaList<SortColumn> lstSorts = new MirandaList<SortColumn>();
                    foreach (FactColumn fcCol in cols)
                    {
                        SortColumn sort = null;
                        { 
                            // When several sort entries reference the same column, the last one
                            // found wins; lstSorts then keeps each sort only once by GUID.
                            foreach (SortColumn srt in SortColumns ?? new List<SortColumn>())
                            {
                                int count = srt.FCColumns.Count(f => f["GUID"] == fcCol.GUID.ToString());
                                if (count != 0)
                                {
                                    sort = srt;
                                }
                            }
                        }

                        if (sort != null && lstSorts.Count(f => f.GUID == sort.GUID) == 0)
                        {
                            lstSorts.Add(sort);
                        }
                    }

                    ft = imdb.SortData(ft, lstSorts, cols, parentSession, UnboundColumns);
                    col.SelectedColumns = cols;
                }
                else
                {
                    col.SelectedColumns = SelectedColumns;
                }
                ft = imdb.AddColumn(col, ft, View);
                // Only vertical calculations set origPane, so only they need their pane and split
                // lists put back.
                if (origPane != null)
                {
                    col.PaneColumns.Clear();
                    col.PaneColumns.AddRange(origPane);
                    col.SplitColumns.Clear();
                    col.SplitColumns.AddRange(origSplit);
                }
            }
            return ft;
        }

        /// <summary>
        /// Builds a map from each filtered column's position in SelectedColumns to its chosen
        /// values. Filters on columns that are not selected are skipped. Two keys sharing one GUID
        /// would give the same position, and Dictionary.Add would throw.
        /// </summary>
        public FastTable ApplyFilterOnResultSet(FastTable ft)
        { 
            //apply filter on unfiltered resultset
            if (FilterValues != null)
            {
                Dictionary<int, List<string>> fileterValues = new Dictionary<int, List<string>>();
                foreach (KeyValuePair<FactColumn, FilterParameters> filterV in FilterValues)
                {
                    int index = SelectedColumns.IndexOf(SelectedColumns.FirstOrDefault(f => f.GUID == filterV.Key.GUID));
                    if (index != -1)
                    {
                        fileterValues.Add(index, filterV.Value.SelectedValues);
                    }
                }
                ft = ft.GetFilterDataForSelectedValues(fileterValues);
            }

            return ft;
        }

        /// <summary>
        /// Each trendline column gets the full selected-column list before it is added to the
        /// table.
        /// </summary>
        public FastTable ApplyTrendline(FastTable ft)
        {
            foreach (UnboundColumn col in UnboundColumns.Where(f => f.CalcType == UnboundCalculationType.TrendLine))
            {
                col.SelectedColumns = SelectedColumns;
                ft = imdb.AddColumn(col, ft, View);
            }
            return ft;
        }

        /// <summary>
        /// Nested expressions are refreshed for all unbound columns first, so each expression
        /// column is added with its references already resolved.
        /// </summary>
        public FastTable ApplyExpressioncolumns(FastTable ft)
        {
            var expressionColumns = UnboundColumns.Where(c => c.CalcType == UnboundCalculationType.Expression).Select(c => c.Column).ToList();

            foreach (UnboundColumn ucol in UnboundColumns)
            {
                imdb.SetNestedExpressionForUnboundColumn(ucol, expressionColumns, SelectedColumns);
            }
            
            foreach (UnboundColumn col in UnboundColumns.Where(f => f.CalcType == UnboundCalculationType.Expression))
            {
                col.SelectedColumns = SelectedColumns;
                ft = imdb.AddColumn(col, ft, View);
            }
            return ft;
        }

        /// <summary>
        /// ResultTable is cleared and disposed only on an explicit Dispose call, not from the
        /// finalizer; the disposed flag turns repeat calls into no-ops.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if( !( this.ResultTable is null ) )
                    {
                        this.ResultTable.Clear();
                        this.ResultTable.Dispose();
                    }
                }
                disposed = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~DBQuery()
        {
            Dispose(false);
        }
    }
}

/*
 * Adds derived columns to a FastTable: running totals, differences from a reference row, trend
 * lines fitted over one or two value columns, and per-row expression results. AddColumn first
 * calls UpdateColumnReference, which can rename the column and checks that the needed columns
 * exist, and then dispatches on CalcType to one calculator, which writes into the table and
 * returns it. Rows are grouped into panes and splits by joining their dimension cell strings with
 * a separator into one key and comparing those keys. Several calculators change the UnboundColumn
 * itself (Column.DisplayName, MarkColumn, CalcScope), so repeated calls see the updated values.
 */
namespace Quest.Talsaro.IMDDB.ResultManager
{
    using Quest.Analytics.Model;
    using Quest.FastData;
    using Quest.Talsaro.IMDDB.Expressions;
    using Quest.Talsaro.Logger;
    using Quest.Analytics.DataStore.Imdb;
    using Quest.Analytics.Model.Enums;
    using Quest.Analytics.Model.PixieEnums;
    using Quest.Analytics.Utils;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The UnboundColumnExtensions.
    /// </summary>
    public static class UnboundColumnExtensions
    {
        /// <summary>
        /// AddColumn
        /// </summary>
        /// <param name="col">unbound column</param>
        /// <param name="ft">fast table</param>
        /// <param name="wb">workbook</param>
        /// <param name="view">view</param>
        /// <returns>updated fasttable</returns>
        public static FastTable AddColumn(this UnboundColumn col, FastTable ft, Workbook wb, ViewDataBase view)
        {

            // UpdateColumnReference may rewrite col.Column.DisplayName for expression columns, so
            // it must run before any lookup by display name. When it returns false the table is
            // returned exactly as passed in.
            if (!UpdateColumnReference(col, ft))
            {
                return ft;
            }

            // Each supported CalcType maps to exactly one calculator. Any other value reaches the
            // default branch and throws, so a new calculation type needs its own case here.
            switch (col.CalcType)
            {
                case UnboundCalculationType.RunningTotal:
                    ft = CalculateRunningTotal(col, ft);
                    break;
                case UnboundCalculationType.DifferenceFrom:
                    ft = CalculateDifferenceFrom(col, ft);
                    break;
                case UnboundCalculationType.TrendLine:

                    // The unary form fits the source values in row order alone. Every other trend
                    // input type goes to the two-dimensional fit, which also reads an X column.
                    if (col.TrendlineInfo.Type == TrendLineInputType.UnaryTrendLine)
                    {
                        ft = CalculateTrendLine(col, ft);
                    }
                    else
                    {
                        ft = CalculateTrendLine2D(col, ft);
                    }

                    break;

                case UnboundCalculationType.CalculateExpression:
                    ft = CalculateExpression(col, ft, wb, view);
                    break;
                default:
                    throw new Exception("This combination for unbound column is not valid");
            }

            return ft;
        }

        /// <summary>
        /// UpdateColumnReference
        /// </summary>
        /// <param name="col">unbound column</param>
        /// <param name="ft">fast table</param>
        /// <returns>Boolean</returns>
        private static bool UpdateColumnReference(UnboundColumn col, FastTable ft)
        {
            // Expression columns are tagged with their DCGUID, so two calculated columns with the
            // same friendly name get distinct display names. For example, FriendlyName "Profit"
            // and DCGUID "d1" give "Profit_d1". The Contains check stops the suffix from being
            // added a second time on later calls.
            if (col.CalcType == UnboundCalculationType.CalculateExpression)
            {
                if (!col.Column.DisplayName.Contains(col.DCGUID))
                {
                    col.Column.DisplayName = col.Column.FriendlyName + "_" + col.DCGUID;
                }
            }

            // Running total and difference-from read their input values from this same column and
            // overwrite them in place, so when it is absent there is nothing to compute and the
            // call stops. Trend line and expression columns are created later if missing, so they
            // pass this check.
            if (ft.GetDataTableColumnIndex(col.Column.DisplayName) == -1)
            {
                if (col.CalcType == UnboundCalculationType.RunningTotal || col.CalcType == UnboundCalculationType.DifferenceFrom)
                {
                    return false;
                }
            }

            // For ResetAcrossPane the mark column is needed to split rows into groups. It has to
            // be present in the table, and col.MarkColumn must be set, because its DisplayName is
            // read here.
            if (col.CalcScope == UnboundCalculationAcrossScope.ResetAcrossPane && ft.GetDataTableColumnIndex(col.MarkColumn.DisplayName) == -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// CalculateExpression
        /// </summary>
        /// <param name="col">unbound column</param>
        /// <param name="ft">fast table</param>
        /// <param name="wb">workbook</param>
        /// <param name="view">view</param>
        /// <returns>fast table</returns>
        private static FastTable CalculateExpression(this UnboundColumn col, FastTable ft, Workbook wb, ViewDataBase view)
        {
            // An index of -1 means the output column is not yet in the table. It is then created
            // below, and its real index is read again once the column list is final.
            string colDisplayName = col.Column.DisplayName;
            int colIndex = ft.GetDataTableColumnIndex(colDisplayName);
            if (colIndex == -1)
            {
                colIndex = ft.Columns.Count;
                // The type of the new column depends on the data type. A text column treated as a
                // dimension, or a numeric or date column, is inserted as a string column at
                // col.ColIndex. A text measure is appended as a double column.
                switch (col.Column.DataType)
                {
                    case DataType.AttributeText:
                        {
                            if (col.Column.IsTreatAsDim)
                            {
                                // Insert accepts any position from 0 up to Count. When ColIndex is
                                // beyond the end the column is appended instead. For example, with
                                // 5 columns and ColIndex 7 the column goes to position 5.
                                if (ft.Columns.Count >= col.ColIndex)
                                {
                                    ft.Columns.Insert(col.ColIndex, new FastColumn(col.Column.DisplayName, typeof(string)));
                                }
                                else
                                {
                                    ft.Columns.Insert(ft.Columns.Count, new FastColumn(col.Column.DisplayName, typeof(string)));
                                }
                            }
                            else
                            {
                                ft.Columns.Add(new FastColumn(col.Column.DisplayName, typeof(double)));
                            }
                        }

                        break;
                    case DataType.Numeric:
                    case DataType.Date:
                        {
                            if (ft.Columns.Count >= col.ColIndex)
                            {
                                ft.Columns.Insert(col.ColIndex, new FastColumn(col.Column.DisplayName, typeof(string)));
                            }
                            else
                            {
                                ft.Columns.Insert(ft.Columns.Count, new FastColumn(col.Column.DisplayName, typeof(string)));
                            }
                        }

                        break;
                }
            }

            // sortdt is a scratch DataTable with one column for each selected input plus the
            // output column. The evaluator reads its rows by column name, so each column's name
            // must be the name the expression uses to refer to it.
            DataTable sortdt = new DataTable();
            // The bool sort key puts numeric, date and dimension-text columns before plain text
            // measures. Because LINQ ordering is stable, columns within each group keep their
            // SelectedColumns order.
            foreach (FactColumn f in col.SelectedColumns.OrderByDescending(f => f.DataType != DataType.AttributeText || f.IsTreatAsDim))
            {
                if (f.DataType == DataType.Numeric)
                {
                    // When the view holds more than one dataset and the column does not come from
                    // "Shared", the name is qualified with the dataset's friendly name so that
                    // equal names from different datasets stay apart. For example, DisplayName
                    // "Sales_3" from a dataset called "Orders" becomes "Sales.Orders".
                    if (view != null && view.AllDatasets.Count > 1 && f.ParentFactName != "Shared")
                    {
                       // The copy lets the friendly name be rewritten without changing f. Only
                       // factCol.FriendlyName feeds the sortdt column name below.
                       FactColumn factCol = new FactColumn(f);
                       factCol.Name = f.Name;
                       factCol.InternalName = f.InternalName;
                        if (f.DisplayName.Contains(view.AllDatasets.getDatasetFriendlyNameByName(f.ParentFactName)))
                        {
                            factCol.FriendlyName = f.DisplayName;
                        }
                        else if (f.DisplayName.Contains("_"))
                        {
                            // LastIndexOf drops only the final "_" suffix, so "Net_Sales_3" keeps
                            // "Net_Sales" before the dataset name is appended.
                            factCol.FriendlyName = f.DisplayName.Substring(0, f.DisplayName.LastIndexOf("_")) + "." + view.AllDatasets.getDatasetFriendlyNameByName(f.ParentFactName);
                        }
                        else
                        {
                            factCol.FriendlyName = f.DisplayName + "." + view.AllDatasets.getDatasetFriendlyNameByName(f.ParentFactName);
                        }

                        factCol.DataType = f.DataType;
                        factCol.Aggregate = f.Aggregate;
                        // If the qualified name already exists in sortdt, the unqualified
                        // FriendlyName is tried instead. If that also exists, this input gets no
                        // column.
                        if (!sortdt.Columns.Contains(f.GettypedColumnForUnboundCols(factCol.FriendlyName).ToString()))
                        {
                            sortdt.Columns.Add(f.GettypedColumnForUnboundCols(factCol.FriendlyName));
                        }
                        else if(!sortdt.Columns.Contains(f.GettypedColumnForUnboundCols(f.FriendlyName).ToString()))
                        {
                            sortdt.Columns.Add(f.GettypedColumnForUnboundCols(f.FriendlyName));
                        }
                    }
                    else if (f.InternalName != wb.IMDDB.CatalogGetValidName(f.FriendlyName))
                    {
                        // For example, "Sales_2" becomes "Sales". A display name with no "_", or
                        // one whose shortened name is already in sortdt, is added under the full
                        // display name.
                        if (f.DisplayName.Contains("_") && !sortdt.Columns.Contains(f.GettypedColumnForUnboundCols(f.DisplayName.Substring(0, f.DisplayName.LastIndexOf("_"))).ToString()))
                        {
                            sortdt.Columns.Add(f.GettypedColumnForUnboundCols(f.DisplayName.Substring(0, f.DisplayName.LastIndexOf("_"))));
                        }
                       else
                        {                           
                            sortdt.Columns.Add(f.GettypedColumnForUnboundCols(f.DisplayName));
                        }
                    }
                    else
                    {
                        sortdt.Columns.Add(f.GettypedColumnForUnboundCols(f.DisplayName));
                    }

                }
                else if ((f.DataType == DataType.Date && f.DateViewOption != DateOptionView.None) || f.DataType == DataType.Date)
                {
                    // A date column gets its dataset name appended only once. The Contains test
                    // leaves a name that already carries ".DatasetName" as it is.
                    string dateColumnName = f.DisplayName;
                    if (view != null && view.AllDatasets.Count > 1 && f.ParentFactName != "Shared"
                        && !dateColumnName.Contains("." + view.AllDatasets.getDatasetFriendlyNameByName(f.ParentFactName)))
                    {
                        dateColumnName = dateColumnName + "." + view.AllDatasets.getDatasetFriendlyNameByName(f.ParentFactName);
                    }

                    sortdt.Columns.Add(f.GettypedColumnForUnboundCols(dateColumnName));
                }
                else if (view != null && view.AllDatasets.Count > 1 && f.ParentFactName != "Shared")
                {
                    FactColumn factCol = new FactColumn(f);
                    factCol.Name = f.Name;
                    factCol.InternalName = f.InternalName;
                    if (factCol.Aggregate != AggregateType.None)
                    {
                        factCol.FriendlyName = f.DisplayName.Substring(0, f.DisplayName.LastIndexOf("_")) + "." + f.Aggregate.ToString() + "." + view.AllDatasets.getDatasetFriendlyNameByName(f.ParentFactName);
                    }
                    else if (f.DataType == DataType.Date || f.DataType == DataType.Date)
                    {
                        factCol.FriendlyName = f.DisplayName;
                    }
                    else
                    {
                        factCol.FriendlyName = f.DisplayName.Substring(0, f.DisplayName.LastIndexOf("_")) + "." + view.AllDatasets.getDatasetFriendlyNameByName(f.ParentFactName);
                    }

                    // The name is added only when it is not already in sortdt. A second input
                    // resolving to the same qualified name adds no column.
                    if (!sortdt.Columns.Contains(f.GettypedColumnForUnboundCols(factCol.FriendlyName).ToString()))
                    {
                        sortdt.Columns.Add(f.GettypedColumnForUnboundCols(factCol.FriendlyName));
                    }
                }
                else if (f.InternalName != wb.IMDDB.CatalogGetValidName(f.FriendlyName))
                {
                    // This is the single-dataset counterpart of the renaming above. An aggregated
                    // column becomes "Name.Aggregate", a name with "_" loses its last suffix, and
                    // any other name stays as it is. If the result is taken, the full display name
                    // is used.
                    string renameName = null;
                    if (f.Aggregate != AggregateType.None)
                    {
                        renameName = f.DisplayName.Substring(0, f.DisplayName.LastIndexOf("_")) + "." + f.Aggregate.ToString();
                    }
                    else if (f.DisplayName.Contains("_"))
                    {
                        renameName = f.DisplayName.Substring(0, f.DisplayName.LastIndexOf("_"));
                    }
                    else
                    {
                        renameName = f.DisplayName;
                    }

                    if (!sortdt.Columns.Contains(f.GettypedColumnForUnboundCols(renameName).ToString()))
                    {
                        sortdt.Columns.Add(f.GettypedColumnForUnboundCols(renameName));
                    }
                    else
                    {
                        sortdt.Columns.Add(f.GettypedColumnForUnboundCols(f.DisplayName));
                    }

                }
                else if (!sortdt.Columns.Contains(f.GettypedColumnForUnboundCols(f.DisplayName).ToString()))
                {
                    sortdt.Columns.Add(f.GettypedColumnForUnboundCols(f.DisplayName));
                }
            }

            // The output column goes last. Unless it is a plain text measure, it is then moved to
            // ColIndex so that its position among sortdt's columns matches its position in ft. The
            // row-copy loop below relies on this positional match.
            sortdt.Columns.Add(col.Column.GettypedColumnForUnboundCols(col.Column.DisplayName));

            if (col.Column.DataType != DataType.AttributeText || col.Column.IsTreatAsDim)
            {
                if (sortdt.Columns.Count > col.ColIndex)
                {
                    sortdt.Columns[sortdt.Columns.Count - 1].SetOrdinal(col.ColIndex);
                }
            }

            // The scratch table starts the per-row fill with no rows, so sortdt row i lines up
            // with ft.Rows[i].
            sortdt.Rows.Clear();

            // The index is read again here because the column may have been inserted at ColIndex
            // rather than at the position guessed earlier.
            colIndex = ft.GetDataTableColumnIndex(colDisplayName);

            // An empty table gets one empty row, so the expression is still evaluated once and
            // yields one value.
            if (ft.Rows.Count == 0)
            {
                ft.AddRowEmpty();
            }

            // Each ft row adds one sortdt row at the same position. The evaluation loop later
            // writes the result of sortdt row i back into ft.Rows[i].
            foreach (FastRow row in ft.Rows)
            {
                int i = 0;
                DataRow sortrow = sortdt.NewRow();
                sortdt.Rows.Add(sortrow);

                // Values are copied by position. ft columns are walked left to right, and i
                // advances for every selected input and for the output column. So the k-th such
                // column in ft fills sortdt's k-th column.
                for (int colInd = 0; colInd < ft.Columns.Count; colInd++)
                {
                    FactColumn selectedColumn = col.SelectedColumns.FindByDisplayName(ft.Columns[colInd].ColumnName);
                    if (selectedColumn != null)
                    {
                        // A missing cell is stored as DBNull.Value, the DataTable form of a
                        // missing value, rather than as a CLR null.
                        if (row[colInd] == null)
                        {
                            sortrow[i] = DBNull.Value;
                        }
                        else
                        {
                            sortrow[i] = row[colInd];
                        }

                        i++;
                    }
                    else
                    {
                        // The output column's own cell is not copied, but its slot is still
                        // counted so that later inputs land one position further on. It is
                        // recognised in either name form, with or without the DCGUID suffix.
                        // Columns that are neither inputs nor the output are skipped without
                        // advancing i.
                        if (ft.Columns[colInd].ColumnName == col.Column.FriendlyName + "_" + col.DCGUID || ft.Columns[colInd].ColumnName == col.Column.FriendlyName)
                        {
                            i++;
                            continue;
                        }

                        continue;
                    }             
                }
            }

            // The evaluator needs AllData set before SetExpression, so the expression can refer to
            // the whole scratch table. Each row is then evaluated through DefaultView, which has
            // no sort or filter and therefore keeps row order.
            ExpressionEvaluator evaluator = new ExpressionEvaluator(ExpressionContext.ExpressionLine);
            evaluator.AllData = sortdt;
            evaluator.SetExpression(col.Column.NestedCalculationExpression, wb.IMDDB);

            for (int i = 0; i < sortdt.Rows.Count; i++)
            {
                try
                {
                    // The result of row i goes into the same row of ft at the output column index
                    // read above.
                    ft.Rows[i][colIndex] = evaluator.EvaluateExpressionRow(col.Column.NestedCalculationExpression, sortdt.DefaultView[i]);
                }
                catch
                {
                    if (col.Column.DataType == DataType.AttributeText)
                    {
                        ft.Rows[i].ItemArray[colIndex] = DataType.AttributeText.NullValue();
                    }
                    else
                    {
                        ft.Rows[i].ItemArray[colIndex] = string.Empty;
                    }
                }
            }

            return ft;
        }

        /// <summary>
        /// CalculateTrendLine2D.
        /// </summary>
        /// <param name="col">Unbound column.</param>
        /// <param name="ft">fast table.</param>
        /// <returns>Fast Table.</returns>
        private static FastTable CalculateTrendLine2D(this UnboundColumn col, FastTable ft)
        {
            // The source column is found by SourceColumnGuid when it is set, and otherwise by its
            // display name. The output and X columns are found by their GUID strings.
            TrendLine trendInfo = col.TrendlineInfo;

            string sourceColumnName = trendInfo.SourceColumnGuid != Guid.Empty ?
                       trendInfo.SourceColumnGuid.ToString() : trendInfo.SourceColumn.DisplayName;

            int sourceIndex = ft.GetDataTableColumnIndex(sourceColumnName);
            int newColindex = ft.GetDataTableColumnIndex(trendInfo.GUID.ToString());
            int Xcolindex = ft.GetDataTableColumnIndex(trendInfo.XcolumnGuid.ToString());

            // Without both the Y source and the X column there is nothing to fit, so the table is
            // returned unchanged.
            if (sourceIndex == -1 || Xcolindex == -1)
            {
                return ft;
            }

            // When no output column exists yet, one is appended under TrendLineHeader, and its
            // index is the last position.
            if (newColindex == -1)
            {
                string newColName = trendInfo.TrendLineHeader;
                ft.Columns.Add(new FastColumn(newColName, typeof(double)));
                newColindex = ft.Columns.Count - 1;
            }

            // With no pane columns and no colour mark, the whole table is one series. Every row's
            // source value is Y and its X-column value is X, and any value that does not parse as
            // a double becomes 0.
            if (col.PaneColumns.Count == 0 && col.MarkColumnOnColor == null)
            {
                var values = ft.AsEnumerable().Select(r => r[sourceIndex]);
                var xvalues = ft.AsEnumerable().Select(r => r[Xcolindex]);


                double[] yVlues = new double[values.Count()];
                double[] xVlues = new double[xvalues.Count()];

                int count = 0;
                int count1 = 0;

                foreach (var value in values)
                {
                    double val = 0;
                    double.TryParse(value.ToString(), out val);
                    yVlues[count] = val;
                    count++;
                }

                foreach (var xvalue in xvalues)
                {
                    double val = 0;
                    double.TryParse(xvalue.ToString(), out val);
                    xVlues[count1] = val;
                    count1++;
                }

                TrendLineDetails trenddetails = new TrendLineDetails(trendInfo.Option, trendInfo.MovingAvgType, trendInfo.Degree, trendInfo.Window);

                // PolynomialFit is called with X first and Y second. The loop below reads one
                // result per table row, in row order, so the returned array must have at least as
                // many entries as there are rows.
                yVlues = AnalyticalFunctions.PolynomialFit(xVlues, yVlues, trenddetails);

                count = 0;
                foreach (FastRow row in ft.Rows)
                {
                    row[newColindex] = yVlues[count].ToString();
                    count++;
                }
            }
            else
            {
                // paneMatchIndex holds the columns whose values define a pane, mapped to their
                // table indexes. sourceMatchIndex holds the remaining dimension columns, which
                // tell rows apart within a pane.
                Dictionary<FactColumn, int> sourceMatchIndex = new Dictionary<FactColumn, int>();
                Dictionary<FactColumn, int> paneMatchIndex = new Dictionary<FactColumn, int>();

                // Dimensions are the unaggregated selected columns, plus any treated as a
                // dimension.
                List<FactColumn> selectedDimCols = col.SelectedColumns.Where(c => c.Aggregate == AggregateType.None || c.IsTreatAsDim).ToList();

                //// add pane columns
                for (int i = 0; i < col.PaneColumns.Count; i++)
                {
                    FactColumn col2 = selectedDimCols[i];
                    int id = col.SelectedColumns.IndexOf(col2);
                    paneMatchIndex.Add(col.SelectedColumns[id], id);
                }

                // The colour mark column is added to the pane keys with the indexer, so it
                // replaces any entry already there. Every other dimension found in the table
                // becomes a within-pane key.
                if (col.MarkColumnOnColor != null)
                {
                    string displayName = col.MarkColumnOnColor.Column.DisplayName;
                    int matchIndex = ft.GetDataTableColumnIndex(displayName);
                    if (matchIndex != -1)
                    {
                        paneMatchIndex[col.MarkColumnOnColor.Column] = matchIndex;
                    }

                    foreach (FactColumn col2 in selectedDimCols)
                    {
                        if (col2.GUID != col.MarkColumnOnColor.Column.GUID)
                        {
                            string displayname = col2.DisplayName;
                            int matchidx = ft.GetDataTableColumnIndex(displayname);
                            if (matchidx != -1)
                            {
                                sourceMatchIndex.Add(col2, matchidx);
                            }
                        }
                    }
                }

                // Without a colour mark, each distinct pane key gets its own fit. A row's key is
                // its pane cell values joined by commas; for example, Region "East" and Year
                // "2020" give "East,2020". The panes list ensures that each pane is fitted only
                // once.
                if (col.MarkColumnOnColor == null)
                {
                    List<string> panes = new List<string>();

                    // get unique panes
                    foreach (FastRow row in ft.Rows)
                    {
                        List<string> rowDims = new List<string>();

                        // forming dim 
                        foreach (KeyValuePair<FactColumn, int> src in paneMatchIndex)
                        {
                            rowDims.Add(row[src.Value].ToString());
                        }

                        string rowDimensionString = string.Join(",", rowDims.ToArray());

                        if (panes.IndexOf(rowDimensionString) == -1)
                        {
                            panes.Add(rowDimensionString);
                            List<FastRow> currentPaneRows = new List<FastRow>();
                            // All rows of the current pane are gathered by comparing every pane
                            // column. Convert.ToString turns a null cell into an empty string, so
                            // null and empty values fall into the same pane.
                            foreach (FastRow row2 in ft.Rows)
                            {
                                bool dimEqualAll = true;
                                foreach (KeyValuePair<FactColumn, int> src in paneMatchIndex)
                                {
                                    if (Convert.ToString(row[src.Value]) != Convert.ToString(row2[src.Value]))
                                    {
                                        dimEqualAll = false;
                                    }
                                }

                                if (dimEqualAll)
                                {
                                    currentPaneRows.Add(row2);
                                }
                            }

                            // The pane's rows are fitted in table order, with unparsable values
                            // set to 0, just as in the whole-table case. The results are written
                            // back to the same rows in the same order.
                            var values = currentPaneRows.AsEnumerable().Select(r => r[sourceIndex]);

                            var xvalues = currentPaneRows.AsEnumerable().Select(r => r[Xcolindex]);

                            double[] yVlues = new double[values.Count()];
                            double[] xVlues = new double[xvalues.Count()];

                            int count = 0;
                            int count1 = 0;

                            foreach (var value in values)
                            {
                                double val = 0;
                                double.TryParse(value.ToString(), out val);
                                yVlues[count] = val;
                                count++;
                            }

                            foreach (var xvalue in xvalues)
                            {
                                double val = 0;
                                double.TryParse(xvalue.ToString(), out val);
                                xVlues[count1] = val;
                                count1++;
                            }

                            TrendLineDetails trenddetails = new TrendLineDetails(trendInfo.Option, trendInfo.MovingAvgType, trendInfo.Degree, trendInfo.Window);

                            yVlues = AnalyticalFunctions.PolynomialFit(xVlues, yVlues, trenddetails);

                            count = 0;
                            foreach (FastRow row2 in currentPaneRows)
                            {
                                row2[newColindex] = yVlues[count].ToString();
                                count++;
                            }
                        }
                    }
                }
                else
                {
                    // With a colour mark, markGroupDict is first filled with every within-pane key
                    // found anywhere in the table. Every pane therefore uses the same set of keys,
                    // and missing combinations stay null.
                    List<string> panes = new List<string>();

                    Dictionary<string, FastRow> markGroupDict = new Dictionary<string, FastRow>();

                    // get unique panes
                    foreach (FastRow row in ft.Rows)
                    {
                        List<string> rowDims = new List<string>();

                        // forming dim 
                        foreach (KeyValuePair<FactColumn, int> src in sourceMatchIndex) 
                        { 
                            rowDims.Add(row[src.Value].ToString()); 
                        }

                        string rowDimensionStringTemp = string.Join(",", rowDims.ToArray());
                        markGroupDict[rowDimensionStringTemp] = null;
                    }

                    foreach (FastRow row in ft.Rows)
                    {
                        List<string> rowDims = new List<string>();

                        // forming dim 
                        foreach (KeyValuePair<FactColumn, int> src in paneMatchIndex) 
                        { 
                            rowDims.Add(row[src.Value].ToString()); 
                        }

                        string rowDimensionString = string.Join(",", rowDims.ToArray());

                        if (panes.IndexOf(rowDimensionString) == -1)
                        {
                            // reset markGroupDict 
                            foreach (string key in markGroupDict.Keys.ToList()) 
                            { 
                                markGroupDict[key] = null; 
                            }

                            panes.Add(rowDimensionString);

                            foreach (FastRow row2 in ft.Rows)
                            {
                               bool dimEqualAll = true;
                               foreach (KeyValuePair<FactColumn, int> src in paneMatchIndex)
                                {
                                    if (Convert.ToString(row[src.Value]) != Convert.ToString(row2[src.Value]))
                                    {
                                        dimEqualAll = false;
                                    }
                                }

                                if (dimEqualAll)
                                {
                                    // build dimension list for this row
                                    List<string> rowDims2 = new List<string>();

                                    // forming dim 
                                    foreach (KeyValuePair<FactColumn, int> src in sourceMatchIndex) 
                                    { 
                                        rowDims2.Add(row2[src.Value].ToString()); 
                                    }

                                    string rowDimensionString2 = string.Join(",", rowDims2.ToArray());

                                    // If two rows of a pane share a within-pane key, the later one
                                    // replaces the earlier. Only one row per key is fitted and
                                    // receives a value.
                                    markGroupDict[rowDimensionString2] = row2;
                                }
                            }

                            // calculate polynom value
                            List<double> xvalues = new List<double>();
                            List<double> yvalues = new List<double>();

                            // Keys with no row in this pane are skipped. Source values are
                            // collected into xvalues and X-column values into yvalues. The fit
                            // call then passes the X-column values first, in the same argument
                            // order as the branch without a colour mark.
                            foreach (FastRow r in markGroupDict.Values)
                            {
                                if (r != null)
                                {

                                    double tmpx = 0;
                                    double.TryParse(r[sourceIndex].ToString(), out tmpx);
                                    xvalues.Add(tmpx);
                                }
                            }

                            foreach (FastRow r in markGroupDict.Values)
                            {
                                if (r != null)
                                {
                                    double tmpy = 0;
                                    double.TryParse(r[Xcolindex].ToString(), out tmpy);
                                    yvalues.Add(tmpy);
                                }
                            }

                            TrendLineDetails trenddetails = new TrendLineDetails(trendInfo.Option, trendInfo.MovingAvgType, trendInfo.Degree, trendInfo.Window);

                            double[] polyvalue = new double[xvalues.Count()];
                            polyvalue = AnalyticalFunctions.PolynomialFit(yvalues.ToArray(), xvalues.ToArray(), trenddetails);

                            int count = 0;
                            // Write-back walks the same dictionary and skips the same null
                            // entries. So the k-th present row gets polyvalue[k], matching the
                            // order in which its values were collected.
                            foreach (KeyValuePair<string, FastRow> pair in markGroupDict)
                            {
                                if (pair.Value != null)
                                {
                                    pair.Value[newColindex] = polyvalue[count].ToString();
                                    count++;
                                }
                            }
                        }
                    }
                }
            }

            return ft;
        }

        /// <summary>
        ///   CalculateTrendLine.
        /// </summary>
        /// <param name="col">Unbound column.</param>
        /// <param name="ft">fast table.</param>
        /// <returns>Fast Table.</returns>
        private static FastTable CalculateTrendLine(this UnboundColumn col, FastTable ft)
        {
            TrendLine trendInfo = col.TrendlineInfo;

            // The dimension columns are the unaggregated selected columns plus any treated as a
            // dimension. They drive both the single-series test and the pane layout below.
            List<FactColumn> selectedDimCols = col.SelectedColumns.Where(c => c.Aggregate == AggregateType.None || c.IsTreatAsDim).ToList();

            // The source column is found by SourceColumnGuid when it is set, and otherwise by
            // display name. The output column is found by the trend line GUID.
            string sourceColumnName = trendInfo.SourceColumnGuid != Guid.Empty ?
                       trendInfo.SourceColumnGuid.ToString() : trendInfo.SourceColumn.DisplayName;

            int sourceIndex = ft.GetDataTableColumnIndex(sourceColumnName);

            int newColindex = ft.GetDataTableColumnIndex(trendInfo.GUID.ToString());

            if (sourceIndex == -1)
            {
                return ft;
            }

            if (newColindex == -1)
            {
                string newColName = trendInfo.TrendLineHeader;
                ft.Columns.Add(new FastColumn(newColName, typeof(double)));
                newColindex = ft.Columns.Count - 1;
            }

            // One fit covers the whole table when there is a single dimension, or when the trend
            // is for the whole table and has no mark, colour mark or split columns. The
            // one-argument PolynomialFit uses only the source values in row order.
            if (selectedDimCols.Count == 1 || (trendInfo.CalcFor == TrendLineCalcFor.Table
                 && col.MarkColumn == null && col.MarkColumnOnColor == null && trendInfo.SplitColumns.Count == 0))
            {
                var values = ft.AsEnumerable().Select(r => r[sourceIndex]);

                double[] yVlues = new double[values.Count()];

                int count = 0;
                foreach (var value in values)
                {
                    double val = 0;
                    double.TryParse(value.ToString(), out val);
                    yVlues[count] = val;
                    count++;
                }

                TrendLineDetails trenddetails = new TrendLineDetails(trendInfo.Option, trendInfo.MovingAvgType, trendInfo.Degree, trendInfo.Window);
                // The results are written back row by row, so the fitted array must have at least
                // as many entries as the table has rows.
                yVlues = AnalyticalFunctions.PolynomialFit(yVlues, trenddetails);

                count = 0;
                foreach (FastRow row in ft.Rows)
                {
                    row[newColindex] = yVlues[count].ToString();
                    count++;
                }
            }
            else
            {
                // paneMatchIndex holds the columns whose values define a group that is fitted
                // separately. sourceMatchIndex holds the dimensions that tell rows apart within
                // such a group.
                Dictionary<FactColumn, int> sourceMatchIndex = new Dictionary<FactColumn, int>();
                Dictionary<FactColumn, int> paneMatchIndex = new Dictionary<FactColumn, int>();

                // For PerPane, the leading dimension columns are pane keys. Their number is the
                // dimension count minus the split columns, minus one more, minus one when a colour
                // mark is set. For example, 4 dimensions, 1 split and a colour mark leave 4 - 2 -
                // 1 = 1 pane column.
                if (trendInfo.CalcFor == TrendLineCalcFor.PerPane)
                {
                    //// add pane columns
                    int tempMarkvalue = col.MarkColumnOnColor == null ? 0 : 1;
                    for (int i = 0, id = 0; i < selectedDimCols.Count - (trendInfo.SplitColumns.Count + 1) - tempMarkvalue; i++)
                    {
                        FactColumn col2 = selectedDimCols[i];
                        id = col.SelectedColumns.IndexOf(col2);
                        // The column's index in SelectedColumns is used directly as the table
                        // index, so SelectedColumns must follow ft's column order.
                        paneMatchIndex.Add(col.SelectedColumns[id], id);
                    }
                }

                //// add pane columns
                if (trendInfo.SplitColumns.Count > 0)
                {
                    foreach (FactColumn col2 in trendInfo.SplitColumns)
                    {
                        string displayName = col2.DisplayName;
                        int matchIndex = ft.GetDataTableColumnIndex(displayName);
                        if (matchIndex != -1)
                        {
                            paneMatchIndex.Add(col2, matchIndex);
                        }
                    }

                    //// add dimensions
                    foreach (FactColumn col2 in selectedDimCols)
                    {
                        if (trendInfo.SplitColumns.Find(s => s.GUID == col2.GUID) == null)
                        {
                            string displayname = col2.DisplayName;
                            int matchidx = ft.GetDataTableColumnIndex(displayname);
                            if (matchidx != -1 && !paneMatchIndex.ContainsKey(col2))
                            {
                                sourceMatchIndex.Add(col2, matchidx);

                                if (trendInfo.CalcFor == TrendLineCalcFor.PerPane)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without split columns, the mark column and the colour mark column, when they
                    // are in the table, are the grouping keys. The colour mark case also collects
                    // the other dimensions as within-group keys, again only the first one for
                    // PerPane.
                    if (col.MarkColumn != null)
                    {
                        string displayName = trendInfo.MarkColumn.DisplayName;
                        int matchIndex = ft.GetDataTableColumnIndex(displayName);
                        if (matchIndex != -1)
                        {
                            paneMatchIndex.Add(col.MarkColumn, matchIndex);
                        }
                    }

                    if (col.MarkColumnOnColor != null)
                    {
                        string displayName = col.MarkColumnOnColor.Column.DisplayName;
                        int matchIndex = ft.GetDataTableColumnIndex(displayName);
                        if (matchIndex != -1)
                        {
                            paneMatchIndex.Add(col.MarkColumnOnColor.Column, matchIndex);
                        }

                        //// add dimensions
                        foreach (FactColumn col2 in selectedDimCols)
                        {
                            if (col2.GUID != col.MarkColumnOnColor.Column.GUID)
                            {
                                string displayname = col2.DisplayName;
                                int matchidx = ft.GetDataTableColumnIndex(displayname);
                                if (matchidx != -1 && !paneMatchIndex.ContainsKey(col2))
                                {
                                    sourceMatchIndex.Add(col2, matchidx);

                                    if (trendInfo.CalcFor == TrendLineCalcFor.PerPane)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // With split columns or a colour mark, rows are keyed by their within-group values
                // in a dictionary seeded with every key in the table. Each group is fitted over
                // that shared key set.
                if (trendInfo.SplitColumns.Count > 0 || col.MarkColumnOnColor != null)
                {
                    List<string> panes = new List<string>();

                    Dictionary<string, FastRow> markGroupDict = new Dictionary<string, FastRow>();

                    ////////get unique panes
                    foreach (FastRow row in ft.Rows)
                    {
                        List<string> rowDims = new List<string>();

                        //// forming dim 
                        foreach (KeyValuePair<FactColumn, int> src in sourceMatchIndex)
                        {
                            rowDims.Add(row[src.Value].ToString());
                        }

                        string rowDimensionStringTemp = string.Join(",", rowDims.ToArray());
                        // Every distinct within-group key in the whole table is entered with a
                        // null row. All groups therefore use the same key set.
                        markGroupDict[rowDimensionStringTemp] = null;
                    }

                    foreach (FastRow row in ft.Rows)
                    {
                        List<string> rowDims = new List<string>();

                        //// forming dim 
                        foreach (KeyValuePair<FactColumn, int> src in paneMatchIndex)
                        {
                            rowDims.Add(row[src.Value].ToString());
                        }

                        string rowDimensionString = string.Join(",", rowDims.ToArray());

                        // The panes list makes each distinct group key trigger exactly one fit, at
                        // the first row that carries it.
                        if (panes.IndexOf(rowDimensionString) == -1)
                        {
                            ////reset markGroupDict 
                            foreach (string key in markGroupDict.Keys.ToList())
                            {
                                // The rows of the previous group are cleared while the keys are
                                // kept, so a key missing from this group stays null.
                                markGroupDict[key] = null;
                            }

                            panes.Add(rowDimensionString);

                            foreach (FastRow row2 in ft.Rows)
                            {
                                bool dimEqualAll = true;
                                foreach (KeyValuePair<FactColumn, int> src in paneMatchIndex)
                                {
                                    if (Convert.ToString(row[src.Value]) != Convert.ToString(row2[src.Value]))
                                    {
                                        dimEqualAll = false;
                                    }
                                }

                                if (dimEqualAll)
                                {
                                    //// build dimension list for this row
                                    List<string> rowDims2 = new List<string>();

                                    //// forming dim 
                                    foreach (KeyValuePair<FactColumn, int> src in sourceMatchIndex)
                                    {
                                        rowDims2.Add(row2[src.Value].ToString());
                                    }

                                    string rowDimensionString2 = string.Join(",", rowDims2.ToArray());

                                    // A later row with the same within-group key replaces an
                                    // earlier one, so at most one row per key is fitted and
                                    // written.
                                    markGroupDict[rowDimensionString2] = row2;                                          
                                }
                            }

                            // calculate polynom value
                            var values = markGroupDict.AsEnumerable().Select(r => r.Value != null ? r.Value[sourceIndex] : (object)0);

                            if (trendInfo.CalcFor == TrendLineCalcFor.PerPane)
                            {
                                values = markGroupDict.AsEnumerable().Where(r => r.Value != null).Select(r => r.Value[sourceIndex]);
                            }

                            double[] polyvalue = new double[values.Count()];

                            int count = 0;
                            foreach (var value in values)
                            {
                                double val = 0;
                                double.TryParse(value.ToString(), out val);
                                polyvalue[count] = val;
                                count++;
                            }

                            TrendLineDetails trenddetails = new TrendLineDetails(trendInfo.Option, trendInfo.MovingAvgType, trendInfo.Degree, trendInfo.Window);

                            polyvalue = AnalyticalFunctions.PolynomialFit(polyvalue, trenddetails);

                            count = 0;
                            // The counter follows the fit input: when not PerPane it advances on
                            // every key, so C reads polyvalue[2]. For PerPane it advances only on
                            // present rows, so C reads polyvalue[1]. Null entries receive nothing.
                            foreach (KeyValuePair<string, FastRow> pair in markGroupDict)
                            {
                                if (pair.Value != null)
                                {
                                    pair.Value[newColindex] = polyvalue[count].ToString();
                                }

                                if (trendInfo.CalcFor == TrendLineCalcFor.PerPane)
                                {
                                    if (pair.Value != null)
                                    {
                                        count++;
                                    }
                                }
                                else
                                {
                                    count++;
                                }
                            }
                        }
                    }
                }
                else if (col.MarkColumnOnColor == null)
                {
                    List<string> panes = new List<string>();

                    //// get unique panes
                    foreach (FastRow row in ft.Rows)
                    {
                        List<string> rowDims = new List<string>();

                        //// forming dim 
                        foreach (KeyValuePair<FactColumn, int> src in paneMatchIndex)
                        {
                            rowDims.Add(row[src.Value].ToString());
                        }

                        string rowDimensionString = string.Join(",", rowDims.ToArray());

                        // A group is fitted the first time its key is seen. All rows with equal
                        // key strings are gathered, with null cells compared as empty strings.
                        if (panes.IndexOf(rowDimensionString) == -1)
                        {
                            panes.Add(rowDimensionString);
                            List<FastRow> CurrentPaneRows = new List<FastRow>();
                            foreach (FastRow row2 in ft.Rows)
                            {
                                bool dimEqualAll = true;
                                foreach (KeyValuePair<FactColumn, int> src in paneMatchIndex)
                                {
                                    if (Convert.ToString(row[src.Value]) != Convert.ToString(row2[src.Value]))
                                    {
                                        dimEqualAll = false;
                                    }
                                }

                                if (dimEqualAll)
                                {
                                    CurrentPaneRows.Add(row2);
                                }
                            }

                            var values = CurrentPaneRows.AsEnumerable().Select(r => r[sourceIndex]);

                            double[] yVlues = new double[values.Count()];

                            int count = 0;
                            foreach (var value in values)
                            {
                                double val = 0;
                                double.TryParse(value.ToString(), out val);
                                yVlues[count] = val;
                                count++;
                            }

                            TrendLineDetails trenddetails = new TrendLineDetails(trendInfo.Option, trendInfo.MovingAvgType, trendInfo.Degree, trendInfo.Window);
                            yVlues = AnalyticalFunctions.PolynomialFit(yVlues, trenddetails);

                            count = 0;
                            foreach (FastRow row2 in CurrentPaneRows)
                            {
                                row2[newColindex] = yVlues[count].ToString();
                                count++;
                            }
                        }
                    }
                }
                else
                {
                    List<string> panes = new List<string>();
                    bool isFirstInstance = true;
                    int currentSeqNo = 0;
                    Dictionary<string, int> seqNoMatchdict = new Dictionary<string, int>();

                    ////////get unique panes
                    //// Arrange source column data in sequence of Mark Column on Colour column  

                    foreach (FastRow row in ft.Rows)
                    {
                        int rowcount = 0;
                        Dictionary<int, int> ordereddict = new Dictionary<int, int>();
                        List<string> rowDims = new List<string>();

                        //// forming dim 
                        foreach (KeyValuePair<FactColumn, int> src in paneMatchIndex) 
                        { 
                            rowDims.Add(row[src.Value].ToString()); 
                        }

                        string rowDimensionString = string.Join(",", rowDims.ToArray());

                        if (panes.IndexOf(rowDimensionString) == -1)
                        {
                            panes.Add(rowDimensionString);
                            List<FastRow> currentPaneRows = new List<FastRow>();

                            foreach (FastRow row2 in ft.Rows)
                            {
                                bool dimEqualAll = true;
                                foreach (KeyValuePair<FactColumn, int> src in paneMatchIndex)
                                {
                                    if (Convert.ToString(row[src.Value]) != Convert.ToString(row2[src.Value]))
                                    {
                                        dimEqualAll = false;
                                    }
                                }

                                if (dimEqualAll)
                                {
                                    string otherdim = string.Empty;
                                    foreach (KeyValuePair<FactColumn, int> src in sourceMatchIndex)
                                    {
                                        otherdim += row2[src.Value]?.ToString();
                                    }

                                    if (isFirstInstance)
                                    {
                                        seqNoMatchdict[otherdim] = currentSeqNo;
                                        currentSeqNo++;
                                    }
                                    else
                                    {
                                        if (!seqNoMatchdict.ContainsKey(otherdim))
                                        {
                                            seqNoMatchdict[otherdim] = currentSeqNo;
                                            currentSeqNo++;
                                        }

                                        ordereddict[seqNoMatchdict[otherdim]] = rowcount;
                                    }

                                    currentPaneRows.Add(row2);
                                    rowcount++;
                                }
                            }

                            var values = currentPaneRows.AsEnumerable()
                                .Select(r => r[sourceIndex]);

                            double[] yVlues = new double[values.Count()];

                            int count = 0;
                            foreach (var value in values)
                            {
                                double val = 0;
                                double.TryParse(value.ToString(), out val);
                                if (isFirstInstance)
                                {
                                    yVlues[count] = val;
                                }
                                else
                                {
                                    // When no row sits at sequence number count, count is moved
                                    // forward to the next one present. The do-while stops at the
                                    // last sequence number, and a value with no later key is skipped.
                                    if (ordereddict.ContainsKey(count))
                                    {
                                        yVlues[ordereddict[count]] = val;
                                    }
                                    else
                                    {
                                        do
                                        {
                                            count++;
                                        }
                                        while (!ordereddict.ContainsKey(count) && count < currentSeqNo);
                                        if (ordereddict.ContainsKey(count))
                                        {
                                            yVlues[ordereddict[count]] = val;
                                        }
                                    }
                                }

                                count++;
                            }

                            TrendLineDetails trenddetails = new TrendLineDetails(trendInfo.Option, trendInfo.MovingAvgType, trendInfo.Degree, trendInfo.Window);

                            yVlues = AnalyticalFunctions.PolynomialFit(yVlues, trenddetails);

                            count = 0;
                            for (int i = 0; i < currentPaneRows.Count; i++)
                            {
                                if (isFirstInstance)
                                {
                                    currentPaneRows[i][newColindex] = yVlues[count].ToString();
                                }
                                else
                                {
                                    if (ordereddict.ContainsKey(count))
                                    {
                                        currentPaneRows[i][newColindex] = yVlues[ordereddict[count]].ToString();
                                    }
                                    else
                                    {
                                        do
                                        {
                                            count++;
                                        }
                                        while (!ordereddict.ContainsKey(count) && count < currentSeqNo);
                                        if (ordereddict.ContainsKey(count))
                                        {
                                            currentPaneRows[i][newColindex] = yVlues[ordereddict[count]].ToString();
                                        }
                                    }
                                }

                                count++;
                            }

                            if (isFirstInstance)
                            {
                                isFirstInstance = false;
                            }
                        }
                    }
                }
            }

            return ft;
        }

        /// <summary>
        /// DifferenceFromAcrossPaneForSplits.
        /// </summary>
        /// <param name="ubCol">unbound column.</param>
        /// <param name="ft">fast table.</param>
        /// <returns>fast table.</returns>
        private static FastTable DifferenceFromAcrossPaneForSplits(this UnboundColumn ubCol, FastTable ft)
        {
            char split = '┴';
            string sep = split.ToString();
            var splitList = ubCol.GetSplitList(ft, sep, true);

            var differenceTable = ubCol.GetSplitList(ft, sep, true);
            return ft;
        }

        /// <summary>
        /// DifferenceFromAcrossPane.
        /// </summary>
        /// <param name="ubCol">unbound column.</param>
        /// <param name="ft">fast table.</param>
        /// <param name="DimColumns">dim column list.</param>
        /// <returns>fast table.</returns>
        private static FastTable DifferenceFromAcrossPane(this UnboundColumn ubCol, FastTable ft, MirandaList<FactColumn> DimColumns)
        {
            // The caller's list is cleared and refilled as pane columns followed by split columns,
            // so the caller sees this change. The mark column's position in this list splits it
            // into outer and inner columns.
            DimColumns.Clear();
            DimColumns.AddRange(ubCol.PaneColumns);
            DimColumns.AddRange(ubCol.SplitColumns);

            // The result is built from ft_new. The calculation itself runs on a padded table, and
            // its values are copied back into ft_new by dimension key at the end.
            FastTable ft_new = ft.Copy();
            char separator = '┴';
            string sep = separator.ToString();
            Dictionary<string, bool> DesiredValues = new Dictionary<string, bool>();
            List<string> rowValues = new List<string>();
            List<FactColumn> dimCols = new List<FactColumn>();
            List<FactColumn> additionColumns = new List<FactColumn>();
            List<string> previousRoot = new List<string>();
            List<string> currentRoot = new List<string>();

            ////dimCols values
            dimCols.AddRange(DimColumns.SkipWhile(f => f.GUID != ubCol.MarkColumn.GUID).Skip(1));

            // With a single inner column plus split columns, the split-based calculation is used
            // instead. The scope is set to None for that call and set back to ResetAcrossPane
            // afterwards, so the column keeps the scope it came in with.
            if (dimCols.Count == 1 && ubCol.SplitColumns.Count != 0)
            {
                ubCol.CalcScope = UnboundCalculationAcrossScope.None;

                FastTable ft1 = ubCol.CalculateDifferenceFrom(ft);
                ubCol.CalcScope = UnboundCalculationAcrossScope.ResetAcrossPane;

                return ft1;
            }


            // DesiredValues collects every distinct inner key in the table, joined with '┴'. Its
            // flag records whether the current group has already shown that key.
            foreach (FastRow row in ft.Rows)
            {
                rowValues.Clear();
                dimCols.ForEach(f => rowValues.Add(row[f.DisplayName].ToString()));
                if (!DesiredValues.ContainsKey(rowValues.joinListValues(sep)))
                {
                    DesiredValues.Add(rowValues.joinListValues(sep), false);
                }
            }

            // additionColumns are the outer columns plus the mark column. Their joined values form
            // a row's group key, called its root.
            additionColumns.AddRange(DimColumns.TakeWhile(f => f.GUID != ubCol.MarkColumn.GUID));
            additionColumns.Add(ubCol.MarkColumn);

            rowValues.Clear();

            FastTable ft2 = ft.Clone();
            int rowCount = 0;
            int repeatCount = 0;

            ////Addind extra rows
            foreach (FastRow row in ft.Rows)
            {
                currentRoot.Clear();
                additionColumns.ForEach(f => currentRoot.Add(row[f.DisplayName].ToString()));
                if (currentRoot.joinListValues(sep) != previousRoot.joinListValues(sep) && previousRoot.Count != 0)
                {
                    foreach (KeyValuePair<string, bool> item in DesiredValues)
                    {
                        if (!item.Value)
                        {
                            try
                            {
                                repeatCount = 0;
                                FastRow newRow = new FastRow(ft, new object[ft.Columns.Count]);
                                // A filler row takes its inner values from the key parts split on
                                // '┴', in dimCols order, and its outer values from the group that
                                // just ended.
                                dimCols.ForEachWithIndex((f, index) => newRow[f.DisplayName] = item.Key.Split(separator)[index]);
                                additionColumns.ForEachWithIndex((f, index) => newRow[f.DisplayName] = previousRoot[index]);
                                newRow[ubCol.Column.DisplayName] = 0;
                                // The filler's position is the key's index plus group number times
                                // key count. For example, with 3 keys, a key at index 2 missing
                                // from group 1 goes to position 2 + 1*3 = 5. Positions past the
                                // end are appended.
                                repeatCount = DesiredValues.Keys.ToList().IndexOf(item.Key) + (rowCount * DesiredValues.Count);
                                if (repeatCount >= ft2.Rows.Count)
                                {
                                    ft2.Rows.Add(newRow.ItemArray);
                                }
                                else
                                {
                                    ft2.Rows.Insert(repeatCount, newRow.ItemArray);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A filler row that fails to build is logged and left out, and
                                // padding goes on for the remaining keys.
                                MirandaLogger.LogError("UnboundColumnExtensions_DifferenceFromAcrossPane()", ex);
                            }
                        }
                    }

                    // All flags are reset so the next group starts with no keys seen.
                    DesiredValues.Keys.ToList().ForEach(f => DesiredValues[f] = false);
                    rowCount++;
                }

                // The current row's key is marked as seen after the group-change check, so the
                // flag belongs to the group this row starts or continues.
                rowValues.Clear();
                dimCols.ToList().ForEach(f => rowValues.Add(row[f.DisplayName].ToString()));
                if (DesiredValues.ContainsKey(rowValues.joinListValues(sep)))
                {
                    DesiredValues[rowValues.joinListValues(sep)] = true;
                }

                ft2.Rows.Add(row.ItemArray);
                previousRoot.Clear();
                previousRoot.AddRange(currentRoot);
            }

            ////Adding extra rows for last row
            foreach (KeyValuePair<string, bool> item in DesiredValues)
            {
                if (!item.Value)
                {
                    try
                    {
                        repeatCount = 0;
                        FastRow newRow = new FastRow(ft, new object[ft.Columns.Count]);
                        dimCols.ForEachWithIndex((f, index) => newRow[f.DisplayName] = item.Key.Split(separator)[index]);
                        additionColumns.ForEachWithIndex((f, index) => newRow[f.DisplayName] = previousRoot[index]);
                        newRow[ubCol.Column.DisplayName] = 0;
                        repeatCount = DesiredValues.Keys.ToList().IndexOf(item.Key) + (rowCount * DesiredValues.Count);
                        if (repeatCount >= ft2.Rows.Count)
                        {
                            ft2.Rows.Add(newRow.ItemArray);
                        }
                        else
                        {
                            ft2.Rows.Insert(repeatCount, newRow.ItemArray);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }

            // From here on, ft refers to the padded table. Null cells in text selected columns are
            // set to 0.
            ft = ft2;
            foreach (FastRow row in ft.Rows)
            {
                foreach (FactColumn col in ubCol.SelectedColumns)
                {
                    if (col.DataType == DataType.AttributeText && row[col.DisplayName] == null) { row[col.DisplayName] = 0; }
                }
            }

            // rowIndex maps each group number to its rows' (inner key, measure) pairs. The inner
            // key concatenates inner values without a separator. rowCount starts at -1 so that the
            // first row opens group 0.
            Dictionary<int, List<KeyValuePair<string, double>>> rowIndex = new Dictionary<int, List<KeyValuePair<string, double>>>();
            rowCount = -1;
            System.Text.StringBuilder colVal = new System.Text.StringBuilder();
            currentRoot.Clear();
            previousRoot.Clear();

            ////Adding values to dictonary
            foreach (FastRow row in ft.Rows)
            {
                colVal.Remove(0, colVal.Length);
                currentRoot.Clear();
                additionColumns.ForEach(f => currentRoot.Add(row[f.DisplayName].ToString()));
                if (currentRoot.joinListValues(sep) != previousRoot.joinListValues(sep) || previousRoot.Count == 0)
                {
                    rowCount++;
                }

                dimCols.ForEach(f => colVal.Append(row[f.DisplayName]));
                KeyValuePair<string, double> rowValue = default(KeyValuePair<string, double>);
                // DBNull is read as 0. Any other value must parse as a double, or double.Parse
                // throws.
                rowValue = new KeyValuePair<string, double>(colVal.ToString(), row[ubCol.Column.DisplayName] is DBNull ? 0 : double.Parse(row[ubCol.Column.DisplayName].ToString()));
                if (!rowIndex.ContainsKey(rowCount))
                {
                    rowIndex.Add(rowCount, new List<KeyValuePair<string, double>>());
                }

                rowIndex[rowCount].Add(rowValue);
                previousRoot.Clear();
                previousRoot.AddRange(currentRoot);
            }

            rowCount = -1;
            double currentValue = 0;
            double previousValue = 0;
            currentRoot.Clear();
            previousRoot.Clear();
            bool isTrue = false;
            double value = 0;

            ////fetching and calculating displacement values
            try
            {
                foreach (FastRow row in ft.Rows)
                {
                    colVal.Remove(0, colVal.Length);
                    currentRoot.Clear();
                    isTrue = false;
                    // Groups are numbered again in this second pass in exactly the same way as
                    // when rowIndex was built, so rowCount here names the row's own entry in
                    // rowIndex.
                    currentValue = row[ubCol.Column.DisplayName] is DBNull ? 0 : double.Parse(row[ubCol.Column.DisplayName].ToString());
                    dimCols.ForEach(f => colVal.Append(row[f.DisplayName].ToString()));
                    additionColumns.ForEach(f => currentRoot.Add(row[f.DisplayName].ToString()));
                    if (currentRoot.joinListValues(sep) != previousRoot.joinListValues(sep) || previousRoot.Count == 0)
                    {
                        rowCount++;
                    }

                    // The reference value is the same inner key taken from another group.
                    // TopOfPage uses group 0, BottomOfPage the last group, and Previous and Next
                    // the neighbouring group. The reference group itself gets 0. A missing key
                    // reads as 0 for TopOfPage and BottomOfPage but throws for Previous and Next.
                    switch (ubCol.CalcParam)
                    {
                        case UnboundCalculationParam.TopOfPage:
                            {
                                if (rowCount == 0)
                                {
                                    isTrue = true;
                                }
                                else
                                {
                                    previousValue = rowIndex.First().Value.Where(f => f.Key == colVal.ToString()).FirstOrDefault().Value;
                                }
                            }

                            break;
                        case UnboundCalculationParam.BottomOfPage:
                            {
                                if (rowCount == rowIndex.Count - 1)
                                {
                                    isTrue = true;
                                }
                                else
                                {
                                    previousValue = rowIndex.Last().Value.Where(f => f.Key == colVal.ToString()).FirstOrDefault().Value;
                                }
                            }

                            break;
                        case UnboundCalculationParam.Previous:
                            {
                                if (rowCount == 0)
                                {
                                    isTrue = true;
                                }
                                else
                                {
                                    previousValue = rowIndex[rowCount - 1].Where(f => f.Key == colVal.ToString()).First().Value;
                                }
                            }

                            break;
                        case UnboundCalculationParam.Next:
                            {
                                if (rowCount == rowIndex.Count - 1)
                                {
                                    isTrue = true;
                                }
                                else
                                {
                                    previousValue = rowIndex[rowCount + 1].Where(f => f.Key == colVal.ToString()).First().Value;
                                }
                            }

                            break;
                        default:

                            throw new Exception("This calculation is not supported");
                    }

                    // Percentage difference divides by the current value and percentage growth by
                    // the reference value, and a zero divisor falls back to the plain difference
                    // times 100. For example, current 120 and reference 100 give 20, about 16.67
                    // or 20 for growth.
                    if (isTrue)
                    {
                        value = 0;
                    }
                    else if (ubCol.IsPercentageDifferece)
                    {
                        value = currentValue != 0 ? ((currentValue - previousValue) / currentValue) * 100 : ((currentValue - previousValue) * 100);
                    }
                    else if (ubCol.IsPercentageGrowthDifferece)
                    {
                        value = previousValue != 0 ? ((currentValue - previousValue) / previousValue) * 100 : ((currentValue - previousValue) * 100);
                    }
                    else
                    {
                        value = currentValue - previousValue;
                    }

                    row[ubCol.Column.DisplayName] = value;
                    previousRoot.Clear();
                    previousRoot.AddRange(currentRoot);
                }

                ////Updating ft
                foreach (FastRow calculated in ft)
                {
                    string oValue = string.Empty;
                    DimColumns.ForEach(f => oValue += calculated[f.DisplayName]?.ToString());
                    foreach (FastRow orign in ft_new)
                    {
                        string nValue = string.Empty;

                        DimColumns.ForEach(f => nValue += orign[f.DisplayName]?.ToString());
                        if (nValue == oValue)
                        {
                            orign[ubCol.Column.DisplayName] = calculated[ubCol.Column.DisplayName];
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is logged with the method's name and then rethrown unchanged to the
                // caller.
                MirandaLogger.LogError("UnboundColumnExtensions_DifferenceFromAcrossPane()", ex);
                throw;
            }

            return ft_new;
        }

        /// <summary>
        /// CalculateDifferenceFromForSplit.
        /// </summary>
        /// <param name="col">unbound column.</param>
        /// <param name="ft">fast table.</param>
        /// <returns>fast table.</returns>
        private static FastTable CalculateDifferenceFromForSplit(this UnboundColumn col, FastTable ft)
        {
            char split = '├';
            string sep = split.ToString();

            // The two lists are built separately from the same table, each with its own Splits
            // objects. splitList is overwritten with results, while differenceTable keeps the
            // original values that are used as references.
            var splitList = col.GetSplitList(ft, sep);
            var differenceTable = col.GetSplitList(ft, sep);

            string currentDim = string.Empty, previousDim = string.Empty, currentSplit = string.Empty, previousSplit = string.Empty;
            double currentRow = 0;
            int rowCount = 0;
            double baseValue = 0;
            int index = 0;
            // The reference set starts as the whole table and is narrowed for each item below.
            var assignValueList = differenceTable;
            foreach (var item in splitList)
            {
                baseValue = item.Value;
                currentSplit = item.Split;

                // With scope None, the references are every entry with the same split. Otherwise
                // they must also share the pane prefix, which is the Dim without its last part;
                // for example, "2020├East" gives "2020", so references restart for each year.
                if (col.CalcScope == UnboundCalculationAcrossScope.None)
                {
                    assignValueList = differenceTable.Where(f => f.Split == item.Split).ToList();
                    currentDim = item.Dim;
                }
                else
                {
                    currentDim = item.Dim.Split(new char[] { split }).ToList().
                        TakeWhile((string f, int i) => i != item.Dim.Split(new char[] { split }).ToList().Count - 1).ToList().
                        joinListValues(split.ToString());

                    assignValueList = differenceTable.Where(f => f.Split == item.Split &&
                        f.Dim.Split(new char[] { split }).ToList().
                        TakeWhile((string d, int i) => i != item.Dim.Split(new char[] { split }).ToList().Count - 1).ToList().
                        joinListValues(split.ToString()) == currentDim).ToList();
                }

                // TopOfPage takes the first matching entry and BottomOfPage the last. Previous and
                // Next stay on the same entry at the ends of the set, which gives a difference of
                // 0.
                switch (col.CalcParam)
                {
                    case UnboundCalculationParam.TopOfPage:
                        currentRow = assignValueList.FirstOrDefault(f => f.Split == item.Split).Value;
                        break;
                    case UnboundCalculationParam.BottomOfPage:
                        currentRow = assignValueList.Where(f => f.Split == item.Split).Last().Value;
                        break;
                    case UnboundCalculationParam.Previous:
                        index = assignValueList.IndexOf(item);
                        index = index - 1 < 0 ? index : index - 1;
                        currentRow = assignValueList[index].Value;
                        break;
                    case UnboundCalculationParam.Next:
                        index = assignValueList.IndexOf(item);
                        index = index + 1 == assignValueList.Count ? index : index + 1;
                        currentRow = assignValueList[index].Value;
                        break;
                    default:
                        throw new Exception("This combination for unbound column is not valid");
                }

                // Unlike the across-pane version, this one subtracts the reference from the item
                // and divides by the absolute value. For example, value 50 and reference 40 give
                // 10, 20 percent, or 25 for growth, and a zero divisor falls back to the
                // difference times 100.
                if (col.IsPercentageDifferece)
                {
                    item.Value = baseValue != 0 ? (((baseValue - currentRow) / Math.Abs(baseValue)) * 100) : ((baseValue - currentRow) * 100);
                }
                else if (col.IsPercentageGrowthDifferece)
                {
                    item.Value = currentRow != 0 ? (((baseValue - currentRow) / Math.Abs(currentRow)) * 100) : ((baseValue - currentRow) * 100);
                }
                else
                {
                    item.Value = baseValue - currentRow;
                }

                rowCount++;
                previousDim = currentDim;
                previousSplit = currentSplit;
            }

            string split1 = string.Empty, dim1 = string.Empty;
            List<string> lstdims = new List<string>();
            // Each row looks its result up by its joined pane and split values. When several
            // entries share a key, the first one gives the value for all of them.
            foreach (FastRow row in ft)
            {
                lstdims.Clear();
                col.PaneColumns.ForEach(f => lstdims.Add(row[f.DisplayName].ToString()));
                dim1 = lstdims.joinListValues(split.ToString());

                lstdims.Clear();
                col.SplitColumns.ForEach(f => lstdims.Add(row[f.DisplayName].ToString()));
                split1 = lstdims.joinListValues(split.ToString());

                row[col.Column.DisplayName] = splitList.FirstOrDefault(f => f.Dim == dim1 && f.Split == split1).Value;
            }

            return ft;
        }

        /// <summary>
        ///  CalculateDifferenceFrom
        /// </summary>
        /// <param name="col">unbound column.</param>
        /// <param name="ft">fast table.</param>
        /// <returns>fast table.</returns>
        private static FastTable CalculateDifferenceFrom(this UnboundColumn col, FastTable ft)
        {
            // ResetAcrossPane needs more than one pane column and a mark column to define the
            // groups; otherwise the table is returned unchanged. Any other scope uses the
            // split-based calculation whenever pane columns exist, even when there are no split
            // columns.
            MirandaList<FactColumn> DimColumns = new MirandaList<FactColumn>();
            DimColumns.AddRange(col.PaneColumns);
            if (col.CalcScope == UnboundCalculationAcrossScope.ResetAcrossPane)
            {
                if (DimColumns.Count > 1 && col.MarkColumn != null)
                {
                    DimColumns.AddRange(col.SplitColumns);
                    return DifferenceFromAcrossPane(col, ft, DimColumns);
                }
                else
                {
                    return ft;
                }
            }
            else
            {
                if (DimColumns.Count == 0)
                {
                    return ft;
                }
                else
                {
                    return CalculateDifferenceFromForSplit(col, ft);
                }
            }
        }

        /// <summary>
        /// GetDictionaryFromTable.
        /// </summary>
        /// <param name="ucCol">UnboundColumn.</param>
        /// <param name="ft">fast table.</param>
        /// <param name="DimColumns">dim columns.</param>
        /// <returns>Keyvalue pair list.</returns>
        private static List<KeyValuePair<string, double>> GetDictionaryFromTable(this UnboundColumn ucCol, FastTable ft, MirandaList<FactColumn> DimColumns)
        {
            List<KeyValuePair<string, double>> diffTable = new List<KeyValuePair<string, double>>();
            StringBuilder x = new StringBuilder();

            MirandaList<FactColumn> dimCols = new MirandaList<FactColumn>();

            switch (ucCol.CalcScope)
            {
                case UnboundCalculationAcrossScope.None:
                    dimCols.AddRange(DimColumns);
                    break;
                case UnboundCalculationAcrossScope.ResetWithSubDimensions:
                    ucCol.MarkColumn = DimColumns[DimColumns.Count - 1];
                    dimCols.AddRange(DimColumns.TakeWhile(f => f != ucCol.MarkColumn));
                    break;
                case UnboundCalculationAcrossScope.ResetAcrossPane:
                    dimCols.AddRange(DimColumns.TakeWhile(f => f != ucCol.MarkColumn));
                    break;
            }

            foreach (FastRow row in ft.Rows)
            {
                x.Remove(0, x.Length);
                foreach (FactColumn col in dimCols)
                {
                    x.Append(row[col.DisplayName]).Append("#Across-Table#");
                }

                double value = row[ucCol.Column.DisplayName] is DBNull ? 0 : double.Parse(row[ucCol.Column.DisplayName].ToString());

                diffTable.Add(new KeyValuePair<string, double>(x.ToString(), value));
            }

            return diffTable;
        }

        /// <summary>
        /// CalculateRunningTotalForSplit.
        /// </summary>
        /// <param name="col">unbound column.</param>
        /// <param name="ft">fast table</param>
        /// <returns>fast table</returns>
        private static FastTable CalculateRunningTotalForSplit(this UnboundColumn col, FastTable ft)
        {
            char split = '├';
            string sep = split.ToString();

            // The list is ordered by split text. The sort is stable, so rows within one split keep
            // their table order, and accumulation runs in that order.
            var splitList = col.GetSplitList(ft, sep);

            double currentValue = 0;
            double sumValue = 0;
            int rowNumber = 1;
            double previousValue = 0;
            string dim1 = string.Empty, previousDim = string.Empty, previousSplit = string.Empty, currentSplit = string.Empty;

            foreach (var item in splitList)
            {
                // With ResetWithSubDimensions and more than one pane column, the group is the pane
                // values without the last one, and accumulation restarts when that prefix or the
                // split changes. Otherwise it restarts only when the split changes.
                if (col.CalcScope == UnboundCalculationAcrossScope.ResetWithSubDimensions && col.PaneColumns.Count > 1)
                {
                    previousDim = item.Dim.Split(new char[] { split }).ToList().
                        TakeWhile((string f, int i) => i != item.Dim.Split(new char[] { split }).ToList().Count - 1).ToList().
                        joinListValues(split.ToString());
                }
                else
                {
                    previousDim = item.Dim;
                }

                currentSplit = item.Split;
                MirandaList<FactColumn> dimCols = new MirandaList<FactColumn>();
                if (col.CalcScope == UnboundCalculationAcrossScope.ResetWithSubDimensions && col.PaneColumns.Count > 1)
                {
                    if (previousDim != dim1 || currentSplit != previousSplit)
                    {
                        previousValue = 0;
                        rowNumber = 1;
                        sumValue = 0;
                    }
                }
                else if (currentSplit != previousSplit)
                {
                    previousValue = 0;
                    rowNumber = 1;
                    sumValue = 0;
                }

                currentValue = item.Value;

                // Sum and Average carry the running value, and Min and Max keep the running
                // extreme, with the first row of a group as the seed. For example, values 3, 5, 2
                // give Sum 3, 8, 10; Average 3, 4, 3.33; Min 3, 3, 2; Max 3, 5, 5.
                switch (col.CalcParam)
                {
                    case UnboundCalculationParam.Sum:
                        currentValue = currentValue + previousValue;
                        previousValue = currentValue;
                        break;
                    case UnboundCalculationParam.Average:
                        {
                            sumValue = sumValue + currentValue;
                            currentValue = sumValue / rowNumber;
                            previousValue = currentValue;
                        }

                        break;
                    case UnboundCalculationParam.Min:
                        if (currentValue < previousValue || rowNumber == 1)
                        {
                            previousValue = currentValue;
                        }

                        break;
                    case UnboundCalculationParam.Max:
                        if (currentValue > previousValue || rowNumber == 1)
                        {
                            previousValue = currentValue;
                        }

                        break;
                    default:
                        throw new Exception("This combination for unbound column is not valid");
                }

                rowNumber++;
                // Each item's value is replaced by the running result. previousDim is kept in dim1
                // so the next item can detect a prefix change.
                item.Value = previousValue;
                previousSplit = currentSplit;
                dim1 = previousDim;
            }

            string split1 = string.Empty, dim = string.Empty;
            List<string> lstdims = new List<string>();

            foreach (FastRow row in ft)
            {
                lstdims.Clear();
                col.PaneColumns.ForEach(f => lstdims.Add(row[f.DisplayName].ToString()));
                dim = lstdims.joinListValues(split.ToString());

                lstdims.Clear();
                col.SplitColumns.ForEach(f => lstdims.Add(row[f.DisplayName].ToString()));
                split1 = lstdims.joinListValues(split.ToString());
                // Each row gets the result of the first entry with its pane and split key.
                row[col.Column.DisplayName] = splitList.FirstOrDefault(f => f.Dim == dim && f.Split == split1).Value;
            }

            return ft;
        }

        /// <summary>
        /// GetSplitList.
        /// </summary>
        /// <param name="col">unbound column.</param>
        /// <param name="ft">fast table.</param>
        /// <param name="sep">separator.</param>
        /// <param name="sync">syncronize.</param>
        /// <returns>splits list.</returns>
        private static List<Splits> GetSplitList(this UnboundColumn col, FastTable ft, string sep, bool sync = false)
        {
            // Each row gives one entry: Dim is the pane values joined by sep, Split is the split
            // values joined by sep, and Value is the measure, with DBNull read as 0 and any other
            // value parsed as a double.
            List<Splits> splitList = new List<Splits>();
            List<string> s = new List<string>();
            foreach (FastRow row in ft)
            {
                s.Clear();
                Splits ss = new Splits();
                col.PaneColumns.ForEach(f => s.Add(row[f.DisplayName].ToString()));
                ss.Dim = s.joinListValues(sep);
                s.Clear();
                col.SplitColumns.ForEach(f => s.Add(row[f.DisplayName].ToString()));
                ss.Split = s.joinListValues(sep);
                ss.Value = (row[col.Column.DisplayName] is DBNull) ? 0 : double.Parse(row[col.Column.DisplayName].ToString());
                splitList.Add(ss);
            }

            // Entries are sorted by their Split text, so each split's rows become one run. The
            // callers in this class rely on this ordering when they accumulate or choose
            // references.
            IEnumerable<Splits> getSplitList = splitList.OrderBy(f => f.Split);
            if (sync)
            {
                int MarkColumnIndex = col.PaneColumns.IndexOf(col.PaneColumns.FirstOrDefault(f => f.GUID == col.MarkColumn.GUID));
                List<string> desiredValuesForEachspilt = new List<string>();
                desiredValuesForEachspilt = getSplitList.Select(f => f.Dim.Split(sep.ToCharArray()).SkipWhile((d, i) => i == MarkColumnIndex).ToList().joinListValues(sep)).Distinct().ToList();
                List<Splits> AddrowSplits = new List<Splits>();
                List<string> desiredValuesForSpilt = getSplitList.Select(f => f.Split).Distinct().ToList().ToList();
                foreach (string item in desiredValuesForSpilt)
                {
                    foreach (string desired in desiredValuesForEachspilt)
                    {
                        if (getSplitList.Count(f => f.Split == item && f.Dim.Split(sep.ToCharArray()).SkipWhile((d, i) => i == MarkColumnIndex).ToList().joinListValues(sep) == desired) == 0)
                        {
                            Splits splitdata = new Splits();
                            splitdata.Dim = string.Empty;
                            splitdata.Split = item;
                            splitdata.Value = 0;
                            AddrowSplits.Add(splitdata);
                        }
                    }
                }

                getSplitList.ToList().AddRange(AddrowSplits);
            }

            // The caller receives a new list of the sorted entries, so its changes to the order do
            // not affect this method's local list.
            return getSplitList.ToList();
        }

        /// <summary>
        /// CalculateRunningTotal
        /// </summary>
        /// <param name="col">unbound column.</param>
        /// <param name="ft">fast table.</param>
        /// <returns>fast table.</returns>
        private static FastTable CalculateRunningTotal(this UnboundColumn col, FastTable ft)
        {
            // When split columns exist, the split-aware calculation is used, and it sorts rows by
            // split before accumulating.
            if (col.SplitColumns.Count != 0)
            {
                return CalculateRunningTotalForSplit(col, ft);
            }

            string prevDimValue = "";
            double val = 0;
            double avgVal = 0;
            int rowNumber = 1;
            double prevVal = 0;
            StringBuilder x = new StringBuilder();

            // The reset key joins the values of the pane columns before MarkColumn. With
            // ResetWithSubDimensions, MarkColumn is set to the last pane column, which changes
            // col. For example, panes [Year, Quarter, Month] give key Year+Quarter, so totals
            // restart each quarter. With scope None the key stays empty and never resets.
            MirandaList<FactColumn> DimColumns = new MirandaList<FactColumn>();
            DimColumns.AddRange(col.PaneColumns);
            foreach (FastRow row in ft.Rows)
            {
                x.Remove(0, x.Length);
                if (col.CalcScope != UnboundCalculationAcrossScope.None)
                {
                    if (col.CalcScope == UnboundCalculationAcrossScope.ResetWithSubDimensions && DimColumns.Count > 0)
                    {
                        col.MarkColumn = DimColumns[DimColumns.Count - 1];
                    }

                    foreach (FactColumn col2 in DimColumns.TakeWhile(f => f != col.MarkColumn))
                    {
                        x.Append(row[col2.DisplayName]);
                    }

                    // Accumulation restarts when the key differs from the previous row's key. So
                    // only consecutive rows are accumulated together, and the table must already
                    // be ordered by these columns.
                    if (x.ToString() != prevDimValue)
                    {
                        prevVal = 0;
                        rowNumber = 1;
                        avgVal = 0;
                    }
                }

                // DBNull is read as 0, and any other value must parse as a double. The same Sum,
                // Average, Min and Max rules as in the split version apply.
                val = (row[col.Column.DisplayName] is DBNull) ? 0 : double.Parse(row[col.Column.DisplayName].ToString());
                switch (col.CalcParam)
                {
                    case UnboundCalculationParam.Sum:
                        val = val + prevVal;
                        prevVal = val;
                        break;
                    case UnboundCalculationParam.Average:
                        avgVal = avgVal + val;
                        val = avgVal / rowNumber;
                        prevVal = val;
                        break;
                    case UnboundCalculationParam.Min:
                        if (val < prevVal || rowNumber == 1)
                        {
                            prevVal = val;
                        }

                        break;
                    case UnboundCalculationParam.Max:
                        if (val > prevVal || rowNumber == 1)
                        {
                            prevVal = val;
                        }

                        break;
                    default:
                        throw new Exception("This combination for unbound column is not valid");
                }

                rowNumber++;
                // The measure column is overwritten with the running result, so the original
                // values are lost once this loop has run.
                row[col.Column.DisplayName] = prevVal;
                prevDimValue = x.ToString();
            }

            return ft;
        }

        /// <summary>
        ///  ForEachWithIndex.
        /// </summary>
        /// <typeparam name="T">type .</typeparam>
        /// <param name="ie">type T list.</param>
        /// <param name="action">Action.</param>
        public static void ForEachWithIndex<T>(this IEnumerable<T> ie, Action<T, int> action)
        {
            // The index is zero-based and follows the enumeration order of the sequence.
            int index = 0;
            foreach (T o in ie)
            {
                action(o, index);
                index++;
            }
        }

        /// <summary>
        /// SetNestedExpressionForUnboundColumn.
        /// </summary>
        /// <param name="col">Unboundcolumn.</param>
        /// <param name="unboundColumns">A list of unbound columns.</param>
        /// <param name="selectedColumns">list of selected columns.</param>
        /// <param name="imdb">IMDDB.</param>
        public static void SetNestedExpressionForUnboundColumn(this UnboundColumn col,
            List<FactColumn> unboundColumns,
            List<FactColumn> selectedColumns,
            IIMDBInterface imdb)
        {
            // The calculated-field parser gets a dataset holding the selected columns plus copies
            // of the unbound columns marked as Unbound. Only the copies are marked, so the
            // passed-in columns keep their own ColumnType.
            DataSetFact dataSetFact = new DataSetFact();
            MirandaList<FactColumn> joinedColumns = new MirandaList<FactColumn>();
            joinedColumns.AddRange(selectedColumns);

            foreach (FactColumn factCol in unboundColumns)
            {
                FactColumn copiedCol = (FactColumn)factCol.Clone();
                copiedCol.ColumnType = ColumnType.Unbound;
                joinedColumns.Add(copiedCol);
            }

            dataSetFact.FactColumnsConfigured = joinedColumns;

            // Global variables are substituted first, and then calculated-field references are
            // replaced. The result is stored in NestedCalculationExpression, which is the
            // expression CalculateExpression evaluates for each row.
            string str = GlobalVariableEvaluator.SubstituteVariables(col.Column.Expression, imdb);
            col.Column.NestedCalculationExpression = Parser.SubtituteCalcualatedFields(str, dataSetFact, CalculationTypes.ComputedAndCalculatedColumn);
        }
    }
}

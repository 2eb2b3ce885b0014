/*
 * Builds the tablespace space-history chart from the snapshots of the tablespaces selected in the
 * list, either one used/total/free series group per tablespace or a single summed group, with an
 * optional linear-regression line and usage prediction. SetTsChart first gathers points into
 * dictionaries keyed by group name and then by minute-truncated OLE Automation date. In sum mode,
 * each later tablespace is merged into the first by adding values at matching minutes and
 * interpolating between neighbouring points. A second pass turns each group into three chart
 * series and rescales the secondary Y axis. Regression and prediction series are then built from
 * the collected used sizes. All chart changes happen between TSChart.BeginInit and EndInit, with
 * DoDateTimeAggregation called just before EndInit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Controls;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2Utility;
using Quest.Toad.General;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.SQL;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    public partial class ViewSpaceHistoryControl : Quest.Toad.Controls.BaseUserControl, ISettingsEventSink
    {
        //===================================================================================================================
        private void SetTsChart()
        {
            using (new Busy())
            {
                ((Title)TSChart.Titles[0]).Text = "Tablespace Metrics (" + m_formatter.UnitShort + ")";
                ((Title)TSChart.Titles[1]).Text = string.Empty;
                // Clears any message left by an earlier prediction attempt; the prediction
                // branches below set this label again when a limit cannot be computed.
                lblErrorMessageTS.Text = "";

                // Running maxima in the formatter's unit: the first is the largest total size over
                // all snapshots, the second the largest used size. Both later scale the secondary
                // axis, and the first also caps the prediction's total point.
                double maxTsChartAxisYValue = 0;
                double maxTsAxisYSecValue = 0;
                // Enum.Parse is case-insensitive here, but a style text that matches no ViewType
                // throws before BeginInit is reached.
                ViewType viewType = (ViewType)Enum.Parse(typeof(ViewType), cmbTsChartStyle.Text, true);
                // BeginInit pairs with the EndInit at the end, and the series are cleared so each
                // call rebuilds the chart from scratch.
                TSChart.BeginInit();
                TSChart.Series.Clear();
                int chartCount = 0;
                int selectedItemCount = tablespacesList1.SelectedItems.Count;
                bool isSummationMode = tablespacesList1.IsSumModeEnabled;
                bool showSpaceCharts = false;
                // Outer key is the group name (the tablespace name, or "" for everything in sum
                // mode); inner key is the snapshot time as an OA date truncated to the minute.
                Dictionary<string, Dictionary<double, SeriesPoint>> totalTsChartData2 = new Dictionary<string, Dictionary<double, SeriesPoint>>();
                Dictionary<string, Dictionary<double, SeriesPoint>> totalFreeChartData2 = new Dictionary<string, Dictionary<double, SeriesPoint>>();
                Dictionary<string, Dictionary<double, SeriesPoint>> usedChartData2 = new Dictionary<string, Dictionary<double, SeriesPoint>>();
                // Becomes true from the second tablespace on; together with sum mode it switches
                // snapshot handling from direct insertion to merging into the first tablespace's
                // points.
                bool interpolationRequired = false;
                double maxPredictionValue = 0;
                // Regression input: each entry pairs the snapshot time as "G" text and as a minute
                // OA date with the used size of that snapshot.
                List<KeyValuePair<KeyValuePair<string, double>, double>> dataLinearRegression = new List<KeyValuePair<KeyValuePair<string, double>, double>>();

                // Summing needs at least two tablespaces; with one selected, the group is named
                // after the tablespace instead of "".
                if (tablespacesList1.SelectedItems.Count < 2)
                {
                    isSummationMode = false;
                }

                // Gather all the space history information regarding all tablespaces obtained
                List<CaptureSpaceTsObject> capturedList = tablespacesList1.SelectedItems.Values.OrderByDescending(x => x.Snapshots.Count).ToList();
                // Because of the descending order, the tablespace with the most snapshots is
                // processed first and, in sum mode, forms the base grid that the others are merged
                // into.
                foreach (var captureSpaceTs in capturedList)
                {
                    double minDate;
                    double maxDate;

                    string seriesName = isSummationMode ? "" : captureSpaceTs.TablespaceName;

                    // In sum mode, only the first pass creates the "" entries and later passes
                    // reuse them. Otherwise, each tablespace gets its own entries, so
                    // Dictionary.Add requires distinct tablespace names.
                    if ((isSummationMode && chartCount == 0) || (!isSummationMode))
                    {
                        totalTsChartData2.Add(seriesName, new Dictionary<double, SeriesPoint>());
                        totalFreeChartData2.Add(seriesName, new Dictionary<double, SeriesPoint>());
                        usedChartData2.Add(seriesName, new Dictionary<double, SeriesPoint>());
                    }

                    Dictionary<double, SeriesPoint> totalChartData = totalTsChartData2[seriesName];
                    Dictionary<double, SeriesPoint> totalFreeChartData = totalFreeChartData2[seriesName];
                    Dictionary<double, SeriesPoint> usedChartData = usedChartData2[seriesName];

                    // The counter is incremented before the limit check, so 17 tablespaces are
                    // processed and the loop stops at the 18th.
                    chartCount++;
                    if (chartCount > 1)
                    {
                        interpolationRequired = true;
                    }

                    if (chartCount > 17)
                    {
                        ((Title)TSChart.Titles[1]).Text = "Note: series count reduced to 17 for visibility";
                        break;
                    }

                    // A tablespace without snapshots adds no points and does not set
                    // showSpaceCharts.
                    if (captureSpaceTs.Snapshots.Count > 0)
                    {
                        // Merged points for the current tablespace in sum mode; processPoints
                        // fills them, and interpolateX moves them back into the group dictionaries
                        // after the snapshot loop.
                        Dictionary<double, SeriesPoint> usedInterpolData = new Dictionary<double, SeriesPoint>();
                        Dictionary<double, SeriesPoint> freeInterpolData = new Dictionary<double, SeriesPoint>();
                        Dictionary<double, SeriesPoint> totalInterpolData = new Dictionary<double, SeriesPoint>();

                        // This tablespace's time span as OA dates. It extends the group's points
                        // before merging and limits which group points interpolateX rewrites.
                        minDate = captureSpaceTs.OldestSnapshotTime.Value.ToOADate();
                        maxDate = captureSpaceTs.YoungestSnapshotTime.Value.ToOADate();

                        // Extends an existing group so its X range covers this tablespace. Despite
                        // the names, maxKey_ holds the smallest key and minKey_ the largest.
                        // Example: group keys {10, 20} and a span of 5..25 add a clone of point 10
                        // at 5 and a clone of point 20 at 25. An empty dictionary, as on the first
                        // tablespace, is left unchanged. Clones keep the new edge points
                        // independent of the originals.
                        Func<Dictionary<double, SeriesPoint>, double, double, bool> setMaxMinInterpolData = (dict, minKey, maxKey) =>
                        {
                            if (dict.Keys.OrderBy(x => x).Count() > 0)
                            {
                                double maxKey_ = dict.Keys.OrderBy(x => x).FirstOrDefault();
                                double minKey_ = dict.Keys.OrderBy(x => x).LastOrDefault();

                                if (minKey < maxKey_)
                                {
                                    dict.Add(minKey, dict[maxKey_].Clone() as SeriesPoint);
                                }

                                if (maxKey > minKey_)
                                {
                                    dict.Add(maxKey, dict[minKey_].Clone() as SeriesPoint);
                                }
                            }

                            return true;
                        };
                        
                        // Returns the nearest key below and above xVal in sorted order, with 0
                        // where no such key exists. Example: keys {1, 3, 5} and xVal 4 give (3,
                        // 5); xVal 0.5 gives (0, 1), which callers reject because both items must
                        // be above 0.
                        Func<Dictionary<double, SeriesPoint>, double, Tuple<double, double>> findNeighbor = (dict, xVal) =>
                        {
                            List<double> xVect = dict.Keys.OrderBy(x => x).ToList();
                            double leftVal = 0;
                            double rightVal = 0;
                            for(int i = 0 ; i < xVect.Count; i++)
                            {
                                if (xVect[i] < xVal)
                                {
                                    leftVal = xVect[i];
                                }

                                if (xVect[i] > xVal)
                                {
                                    rightVal = xVect[i];
                                    return new Tuple<double, double>(leftVal, rightVal);
                                }
                            }

                            return new Tuple<double, double>(leftVal, rightVal);
                        };

                        // Setting min and max in order to get the whole visual range for X-axis 
                        setMaxMinInterpolData(usedChartData, minDate, maxDate);
                        setMaxMinInterpolData(totalChartData, minDate, maxDate);
                        setMaxMinInterpolData(totalFreeChartData, minDate, maxDate);

                        // Gather the space history information
                        foreach (var _snapshot in captureSpaceTs.Snapshots)
                        {
                            try
                            {
                                // Despite the names, totalPages is the used size,
                                // totalEffectivePages the total size and freePages the free size,
                                // each converted from pages to the chosen unit.
                                decimal totalPages = m_formatter.ConvertPagesToUnit(_snapshot.TBSP_USED_PAGES, _snapshot.TBSP_PAGE_SIZE);
                                decimal totalEffectivePages = m_formatter.ConvertPagesToUnit(_snapshot.TBSP_TOTAL_PAGES, _snapshot.TBSP_PAGE_SIZE);
                                decimal freePages = m_formatter.ConvertPagesToUnit(_snapshot.TBSP_FREE_PAGES, _snapshot.TBSP_PAGE_SIZE);

                                // Obtain maximal values out of all Y-axes to display them nicely
                                if (maxTsChartAxisYValue < (double)totalEffectivePages) maxTsChartAxisYValue = (double)totalEffectivePages;
                                if (maxTsAxisYSecValue < (double)totalPages) maxTsAxisYSecValue = (double)totalPages;

                                // X-axis' value for line points obtained from date-time information
                                DateTime dtConv = (DateTime)_snapshot.SnapshotTimeStamp;
                                // Milliseconds and then seconds are subtracted, so 10:15:42.350
                                // becomes 10:15:00. Snapshots taken within the same minute share
                                // one key, and the ContainsKey checks below keep the first.
                                DateTime dtConvWithoutMillisAndSecs = dtConv.AddMilliseconds(_snapshot.SnapshotTimeStamp.Value.Millisecond * -1);
                                DateTime dtConvWithoutMillisAndSecs2 = dtConvWithoutMillisAndSecs.AddSeconds(_snapshot.SnapshotTimeStamp.Value.Second * -1);
                                double dtConv2 = dtConvWithoutMillisAndSecs2.ToOADate();

                                // Regression data is collected only while this box is checked, so
                                // the prediction block further down can run only when regression
                                // is also enabled.
                                if (chkLinearRegression.Checked == true)
                                {
                                    DateTime dtConvLReg = (DateTime)_snapshot.SnapshotTimeStamp;

                                    // The "G" text becomes the argument of each regression point
                                    // and is parsed back with Convert.ToDateTime to find the
                                    // latest snapshot.
                                    KeyValuePair<string, double> dtumgewandeltKV = new KeyValuePair<string, double>(dtConvLReg.ToString("G"), dtConv2);
                                    dataLinearRegression.Add(new KeyValuePair<KeyValuePair<string, double>, double>(dtumgewandeltKV, (double)totalPages));
                                    if (chkTSShowPrediction.Checked == true)
                                    {
                                        // Largest total size seen; limit mode 0 uses it as the
                                        // default prediction target.
                                        if (maxPredictionValue < (double)totalEffectivePages)
                                            maxPredictionValue = (double)totalEffectivePages;
                                    }
                                }

                                SeriesPoint usedPt = null;
                                SeriesPoint totPt;
                                SeriesPoint freePt;
                                // Direct path for per-tablespace mode or the first tablespace in
                                // sum mode. Values are rounded to two decimals away from zero, so
                                // 12.345 becomes 12.35.
                                if (isSummationMode == false || interpolationRequired == false)
                                {
                                    if (!usedChartData.ContainsKey(dtConv2))
                                    {
                                        usedPt = new SeriesPoint((DateTime)_snapshot.SnapshotTimeStamp, Math.Round(totalPages, 2, MidpointRounding.AwayFromZero));
                                        usedPt.Tag = totalPages.ToString() + " " + m_formatter.UnitShort;
                                        usedChartData.Add(dtConv2, usedPt);
                                    }

                                    if (!totalChartData.ContainsKey(dtConv2))
                                    {
                                        totPt = new SeriesPoint((DateTime)_snapshot.SnapshotTimeStamp, Math.Round(totalEffectivePages, 2, MidpointRounding.AwayFromZero));
                                        totPt.Tag = totalPages.ToString() + " " + m_formatter.UnitShort;
                                        totalChartData.Add(dtConv2, totPt);
                                    }

                                    if (!totalFreeChartData.ContainsKey(dtConv2))
                                    {
                                        freePt = new SeriesPoint((DateTime)_snapshot.SnapshotTimeStamp, Math.Round(freePages, 2, MidpointRounding.AwayFromZero));
                                        freePt.Tag = totalPages.ToString() + " " + m_formatter.UnitShort;
                                        totalFreeChartData.Add(dtConv2, freePt);
                                    }
                                }
                                else 
                                {
                                    // X-axis parameter is the same -> adding values up
                                    Func<Dictionary<double, SeriesPoint>, decimal, SeriesPoint> processPoints = (dict, yVal) =>
                                    {
                                        // When the group already has a point at this minute, the
                                        // point is taken out of the group and its value is
                                        // increased, for example 100 + 12.35 = 112.35. Removing it
                                        // lets interpolateX add it back without a duplicate key.
                                        // The lambda writes the outer usedPt variable rather than
                                        // a local one.
                                        if (dict.ContainsKey(dtConv2))
                                        {
                                            usedPt = dict[dtConv2];
                                            dict.Remove(dtConv2);

                                            usedPt.Values[0] = usedPt.Values[0] + (double)Math.Round(yVal, 2, MidpointRounding.AwayFromZero);
                                        }
                                        else
                                        {
                                            decimal yLocalValue = yVal;

                                            // With no exact match, the group's value at this time
                                            // is interpolated between its neighbours and added. If
                                            // the time lies before the group's first key or after
                                            // its last, only this tablespace's value is used.
                                            Tuple<double, double> fnDict = findNeighbor(dict, dtConv2);
                                            if (fnDict != null && fnDict.Item1 > 0 && fnDict.Item2 > 0)
                                            {
                                                double yInterpolValue = LinearInterpolation.InterpolateforXAxis(fnDict.Item1, dict[fnDict.Item1].Values[0], fnDict.Item2, dict[fnDict.Item2].Values[0], dtConv2);
                                                yLocalValue = yLocalValue + (decimal)yInterpolValue;
                                            }

                                            usedPt = new SeriesPoint((DateTime)_snapshot.SnapshotTimeStamp, Math.Round(yLocalValue, 2, MidpointRounding.AwayFromZero));
                                            usedPt.Tag = yLocalValue.ToString() + " " + m_formatter.UnitShort;
                                        }

                                        return usedPt;
                                    };

                                    // processPoints runs in the order used, free, total. Only the
                                    // first snapshot that falls on a given minute is merged.
                                    if (!usedInterpolData.ContainsKey(dtConv2))
                                    {
                                        usedInterpolData.Add(dtConv2, processPoints(usedChartData, totalPages));
                                    }

                                    if (!freeInterpolData.ContainsKey(dtConv2))
                                    {

                                        freeInterpolData.Add(dtConv2, processPoints(totalFreeChartData, freePages));
                                    }

                                    if (!totalInterpolData.ContainsKey(dtConv2))
                                    {
                                        totalInterpolData.Add(dtConv2, processPoints(totalChartData, totalEffectivePages));
                                    }                                    
                                }
                            }
                            catch (System.Exception ex)
                            {
                                // The message shows the partition and total pages of the failing
                                // snapshot. The break skips only the rest of this tablespace's
                                // snapshots: later tablespaces are still processed, and
                                // interpolateX still runs on the points gathered so far.
                                String message = Global.GetString("Unable to draw chart.{0}{1}{0}(Partition:  {2}, Space:  {3}{0}{4})", Environment.NewLine, ex.Message, _snapshot.TablespacePartition.ToString(), _snapshot.TBSP_TOTAL_PAGES.ToString(), ex.StackTrace);
                                ConfirmationForm.Show(Confirmations.Close, ConfirmationButtons.OK, System.Drawing.SystemIcons.Exclamation, Global.ApplicationTitle, message);
                                break;
                            }
                        } // End of foreach loop for points
                        if (isSummationMode && interpolationRequired)
                        {
                            // Group points strictly inside this tablespace's span that matched no
                            // snapshot still hold only the earlier tablespaces' sum. Each of them
                            // is reset to the value interpolated between the neighbouring merged
                            // points, and then every merged point is added back. Keys cannot
                            // clash, because processPoints removed every group point it matched.
                            Func<Dictionary<double, SeriesPoint>, Dictionary<double, SeriesPoint>, Dictionary<double, SeriesPoint>> interpolateX = (dict, dictInterpolated) =>
                            {
                                // Look for X-axis aggreation 
                                List<KeyValuePair<double, SeriesPoint>> dictFiltered = (from x in dict.Where(x => x.Key > minDate && x.Key < maxDate) select x).ToList();
                                if (dictFiltered != null)
                                {
                                    foreach (var item in dictFiltered)
                                    {
                                        Tuple<double, double> fnDict = findNeighbor(dictInterpolated, item.Key);
                                        if (fnDict != null && fnDict.Item1 > 0 && fnDict.Item2 > 0)
                                        {
                                            double yInterpolValue = LinearInterpolation.InterpolateforXAxis(fnDict.Item1, dictInterpolated[fnDict.Item1].Values[0], fnDict.Item2, dictInterpolated[fnDict.Item2].Values[0], item.Key);
                                            item.Value.Values[0] = yInterpolValue;
                                        }
                                    }
                                }
                                // Adding new values that did not exist due to missing X-axis align
                                foreach (var v in dictInterpolated)
                                {
                                    dict.Add(v.Key, v.Value);
                                }

                                return dict;
                            };

                            // interpolateX mutates and returns the same instances, so the entries
                            // in the outer dictionaries are updated in place.
                            totalChartData = interpolateX(totalChartData, totalInterpolData);
                            totalFreeChartData = interpolateX(totalFreeChartData, freeInterpolData);
                            usedChartData = interpolateX(usedChartData, usedInterpolData);
                        }

                        // Set only after a tablespace with snapshots has been processed; if it
                        // stays false, the chart is cleared at the end.
                        showSpaceCharts = true;
                    }
                }

                // -2 means no series added yet; each Series.Add below replaces it with the
                // returned index.
                int lastUsedPartitionValue = -2;
                int lastTotalPartitionValue = -2;
                int lastFreePartitionValue = -2;
                Series usedChartValue = null;
                Series totalChartValue = null;
                Series freeChartValue = null;
                Series linearRegression = null;
                Series usagePrediction = null;
                // Both view types start from the chosen style. Changes made to them persist into
                // later groups and into the regression and prediction series.
                ViewType tempViewTypeUsed = viewType;
                ViewType tempViewTypeFreeTotal = viewType;

                // Once we have all space information we can draw the chart with everything required
                foreach (var chartGroup in usedChartData2.Keys)
                {
                    // Header (Series) for Used tablespaces
                    try
                    {
                        // DateTimeMeasureUnit is ordered from small to large units, so Month,
                        // Quarter and Year switch the used series to bars. Plain bars are used for
                        // a single group, stacked bars when several tablespaces are drawn
                        // separately.
                        DateTimeMeasureUnit unit = (DateTimeMeasureUnit)Enum.Parse(typeof(DateTimeMeasureUnit), comboBoxTsTimeUnit.Text, true);
                        if (unit >= DateTimeMeasureUnit.Month)
                        {
                            if (isSummationMode || tablespacesList1.SelectedItems.Count < 2)
                            {
                                tempViewTypeUsed = ViewType.Bar;
                            }
                            else
                            {
                                tempViewTypeUsed = ViewType.StackedBar;
                            }
                        }

                        // With several tablespaces drawn separately, the total and free series
                        // stack as areas.
                        if (isSummationMode == false && tablespacesList1.SelectedItems.Count > 1)
                        {
                            tempViewTypeFreeTotal = ViewType.StackedArea;
                        }

                        // The regression and prediction series are recreated for every group, so
                        // only those made in the last iteration are filled and added below.
                        if (chkLinearRegression.Checked == true)
                        {
                            linearRegression = new Series("Lin. Regression", tempViewTypeUsed);
                        }

                        if (chkTSShowPrediction.Checked == true)
                        {
                            usagePrediction = new Series("Prediction", tempViewTypeUsed);
                        }

                        usedChartValue = new Series("Used " + chartGroup, tempViewTypeUsed);
                        totalChartValue = new Series("Total " + chartGroup, tempViewTypeFreeTotal);
                        freeChartValue = new Series("Free " + chartGroup, tempViewTypeFreeTotal);

                        // In sum mode the group name is "", so the names become "Used ", "Total "
                        // and "Free ".
                        usedChartValue.Name = usedChartValue.LegendText = "Used " + chartGroup;
                        totalChartValue.Name = totalChartValue.LegendText = "Total " + chartGroup;
                        freeChartValue.Name = freeChartValue.LegendText = "Free " + chartGroup;

                        // The used series takes the view from m_ViewList only in line mode. Total
                        // and free always take entries 1 and 2.
                        if (tempViewTypeUsed == ViewType.Line)
                        {
                            usedChartValue.View = m_ViewList[0]; 
                        }

                        totalChartValue.View = m_ViewList[1];
                        freeChartValue.View = m_ViewList[2];


                        // The returned indices are how the point ranges below find their series.
                        lastUsedPartitionValue = TSChart.Series.Add(usedChartValue);
                        lastTotalPartitionValue = TSChart.Series.Add(totalChartValue);
                        lastFreePartitionValue = TSChart.Series.Add(freeChartValue);

                        usedChartValue.ValueScaleType = ScaleType.Numerical;                        

                        if (TSChart.Diagram is XYDiagram)
                        {
                            usedChartValue.ArgumentScaleType = ScaleType.DateTime;
                        }

                        if (TSChart.Diagram is Diagram3D)
                        {
                            TSChart.Zoom3D += TSGrowthChart_Zoom3D;
                        }

                        // Popup value display
                        usedChartValue.LabelsVisibility = DefaultBoolean.False;
                        usedChartValue.Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
                        usedChartValue.Label.TextPattern = "{V}";
                    }
                    catch (Exception ex)
                    {
                        string faultMessage = Global.GetString("Unable to add series.{0}{1}{0}({2}{0}{3})", Environment.NewLine, ex.Message, "Part # " + 0.ToString(), ex.StackTrace);
                        ConfirmationForm.Show(Confirmations.Close, ConfirmationButtons.OK, System.Drawing.SystemIcons.Exclamation, Global.ApplicationTitle, faultMessage);
                        break;
                    }

                    // Points
                    XYDiagram diag = TSChart.Diagram as XYDiagram;
                    // Points come straight from the group dictionaries, including the cloned edge
                    // points and the merged sum-mode points.
                    TSChart.Series[lastUsedPartitionValue].Points.AddRange(usedChartData2[chartGroup].Values.ToArray());
                    TSChart.Series[lastTotalPartitionValue].Points.AddRange(totalTsChartData2[chartGroup].Values.ToArray());
                    if (diag != null)
                    {
                        // Only an XY diagram has the second pane and secondary axis shown and
                        // titled; other diagrams get the points alone.
                        diag.Panes[1].Visibility = ChartElementVisibility.Visible;
                        diag.SecondaryAxesY[1].Title.Text = "Total/Free";
                    }
                    TSChart.Series[lastFreePartitionValue].Points.AddRange(totalFreeChartData2[chartGroup].Values.ToArray());
                }

                if (TSChart.Diagram is XYDiagram)
                {
                    List<Axis2D> ys2 = ((XYDiagram2D)(XYDiagram)TSChart.Diagram).GetAllAxesY();
                    // The secondary axis shows the largest used size as a percentage of the
                    // largest total size, plus a 5% margin. Example: used 40 and total 200 give
                    // 20, then 21, set as the maximum of the second Y axis when at least two Y
                    // axes exist.
                    double tempMaxTsAxisYSecValue = maxTsAxisYSecValue / (maxTsChartAxisYValue / 100.0);

                    tempMaxTsAxisYSecValue = tempMaxTsAxisYSecValue + ( (double)tempMaxTsAxisYSecValue / 20.0 );

                    if (ys2.Count >= 2)
                    {
                        ys2[1].VisualRange.MaxValue = Math.Round(tempMaxTsAxisYSecValue, 0, MidpointRounding.AwayFromZero);
                    }
                }

                // Linear regression (X axis)
                if (dataLinearRegression != null && dataLinearRegression.Count > 0)
                {
                    // GetYAxisLine is given the data first, and the later limit queries in the
                    // prediction block are made on this same instance.
                    var linearAlgorithm = new PredictiveSpaceUsageAlgorithm();
                    List<double> line = null;
                    double minDateValue_double = 0;
                    // Despite its name, minDateValue_string holds a fitted used value, while
                    // minDateValue_double holds the latest snapshot's OA date. Both stay 0 unless
                    // prediction is on, and they serve as lower bounds in limit modes 1 and 2.
                    double minDateValue_string = 0;

                    if (chkLinearRegression.Checked == true)
                    {
                        // The fitted values are read with the same index as dataLinearRegression,
                        // so line[i] belongs to the i-th collected snapshot.
                        line = linearAlgorithm.GetYAxisLine(dataLinearRegression);
                        DateTime prediction = DateTime.MinValue;
                        string x_axis_where_nn_exists_string = string.Empty;
                        double[] x_axis_where_nn_exists_double = null;
                        double x_axis_where_nn_exists_double_value = 0;

                        int i = 0;
                        foreach (var xyVal in dataLinearRegression)
                        {
                            SeriesPoint line2 = new SeriesPoint(xyVal.Key.Key, Math.Round(line[i], 2, MidpointRounding.AwayFromZero));
                            line2.Tag = string.Format("{0:0.##}", line[i]) + " " + m_formatter.UnitShort;
                            linearRegression.Points.Add(line2);

                            // With prediction on, the latest timestamp is tracked, and its text,
                            // OA date and fitted value become the prediction series' starting
                            // point.
                            DateTime current = Convert.ToDateTime(xyVal.Key.Key);
                            if (current > prediction && chkTSShowPrediction.Checked == true)
                            {
                                prediction = current;
                                x_axis_where_nn_exists_string = xyVal.Key.Key;
                                x_axis_where_nn_exists_double_value = xyVal.Key.Value;
                                x_axis_where_nn_exists_double = new[] { Math.Round(line[i], 2, MidpointRounding.AwayFromZero) };
                            }

                            i++;
                        }

                        // Marking point where the prediction starts
                        if (chkTSShowPrediction.Checked == true && x_axis_where_nn_exists_double != null)
                        {
                            // line[i - 1] is the fitted value of the last collected entry, which
                            // comes from the last tablespace processed and need not be the latest
                            // timestamp.
                            minDateValue_string = Math.Round(line[i - 1], 2, MidpointRounding.AwayFromZero);
                            minDateValue_double = x_axis_where_nn_exists_double_value;
                            usagePrediction.Points.Add(new SeriesPoint(x_axis_where_nn_exists_string, x_axis_where_nn_exists_double));
                        }

                        // The regression series is added to the chart only in line mode; in bar
                        // modes its points are built but not shown.
                        if (tempViewTypeUsed == ViewType.Line)
                        {
                            TSChart.Series.Add(linearRegression);
                        }
                    }

                    double linearRegressionStartVal = line[0];
                    double linearRegressionEndVal = line[line.Count - 1];

                    if (chkTSShowPrediction.Checked == true)
                    {
                        // Despite its name, a true value means the prediction points are drawn. It
                        // turns false when the target lies before the existing data or cannot be
                        // computed.
                        Boolean prediction_limit_too_close = true;
                        double predictionMax = 0;
                        SeriesPoint sP_predictionValue = null;
                        SeriesPoint sP_predictionValue2 = null;
                        SeriesPoint sP_predictionAsDifference = null;

                        // Mode 0 targets the largest total size seen, shown in the text box
                        // truncated to an integer. The algorithm's result is treated as an OA
                        // date, and DateTime.FromOADate throws ArgumentException when it is out of
                        // range.
                        if (cmbTSPredictionLimit.SelectedIndex == 0)
                        {
                            txtTSPredictionLimit.Text = ((Int64)maxPredictionValue).ToString();
                            predictionMax = linearAlgorithm.GetMaximalXAxisParameter(maxPredictionValue);
                            try
                            {
                                DateTime dt = DateTime.FromOADate(predictionMax);
                                // The prediction is dropped when its date falls before the last
                                // point of the prediction series, which is the latest snapshot's
                                // fitted value.
                                if (usagePrediction != null && usagePrediction.Points != null && dt < usagePrediction.Points.ToArray()[usagePrediction.Points.Count- 1].DateTimeArgument)
                                {
                                    prediction_limit_too_close = false;
                                }
                            }
                            catch (System.ArgumentException ) {
                                lblErrorMessageTS.Text = "It is not possible to calculate prediction.";
                                prediction_limit_too_close = false;
                            }

                            if (prediction_limit_too_close)
                            {
                                // Three points at the predicted date: the usage reaches the limit,
                                // the total series rises to the larger of the largest total and
                                // the limit, and the free series gets the difference. In this mode
                                // both are the same maximum, so free is 0.
                                sP_predictionValue = new SeriesPoint(DateTime.FromOADate(predictionMax), maxPredictionValue);
                                sP_predictionValue2 = new SeriesPoint(DateTime.FromOADate(predictionMax), maxTsChartAxisYValue > maxPredictionValue ? maxTsChartAxisYValue : maxPredictionValue);
                                sP_predictionAsDifference = new SeriesPoint(DateTime.FromOADate(predictionMax), sP_predictionValue2.Values[0] - maxPredictionValue);
                            }
                        }
                        else if (cmbTSPredictionLimit.SelectedIndex == 1) 
                        {
                            // Mode 1 takes the date from the editor and asks the algorithm for the
                            // value at that date.
                            predictionMax = linearAlgorithm.GetMaximalYAxisParameter(dateEditorTS.DateTime.ToOADate());
                            DateTime prelimitDate = dateEditorTS.DateTime;

                            try
                            {
                                // The prediction is dropped when the chosen date lies before the
                                // latest snapshot.
                                if (minDateValue_double > dateEditorTS.DateTime.ToOADate())
                                {
                                    prediction_limit_too_close = false;
                                }
                            }
                            catch (System.ArgumentException)
                            {
                                lblErrorMessageTS.Text = "It is not possible to calculate prediction.";
                                prediction_limit_too_close = false;
                            }

                            if (prediction_limit_too_close)
                            {
                                sP_predictionValue = new SeriesPoint(prelimitDate, Math.Round(predictionMax, 2, MidpointRounding.AwayFromZero));
                                sP_predictionValue2 = new SeriesPoint(prelimitDate, maxTsChartAxisYValue > predictionMax ? maxTsChartAxisYValue : predictionMax);
                                // Example: largest total 500 and predicted value 420 give total
                                // 500 and free 80; predicted 600 gives total 600 and free 0.
                                sP_predictionAsDifference = new SeriesPoint(prelimitDate, sP_predictionValue2.Values[0] - predictionMax);
                            }
                        }
                        else if (cmbTSPredictionLimit.SelectedIndex == 2)
                        {
                            // Mode 2 reads a target size from the text box. double.TryParse sets
                            // predNumeric to 0 on failure, so the check against -1 below only
                            // excludes negative input.
                            double predNumeric = -1;
                            try
                            {
                                double.TryParse(txtTSPredictionLimit.Text, out predNumeric);
                                predictionMax = linearAlgorithm.GetMaximalXAxisParameter(predNumeric);
                                DateTime dt = DateTime.FromOADate(predictionMax);
                                // The prediction is dropped when the target is below the last
                                // fitted value or its date is before the prediction's start. Any
                                // exception, such as an out-of-range OA date or a prediction
                                // series without points, shows the error label instead.
                                if (predNumeric < minDateValue_string || usagePrediction.Points[0].DateTimeArgument > dt)
                                {
                                    prediction_limit_too_close = false;
                                }
                            }
                            catch (Exception)
                            {
                                lblErrorMessageTS.Text = "It is not possible to calculate prediction.";
                                prediction_limit_too_close = false;
                            }



                            if (predNumeric > -1 && prediction_limit_too_close)
                            {
                                sP_predictionValue = new SeriesPoint(DateTime.FromOADate(predictionMax), predNumeric);
                                sP_predictionValue2 = new SeriesPoint(DateTime.FromOADate(predictionMax), maxTsChartAxisYValue > predNumeric ? maxTsChartAxisYValue : predNumeric);
                                sP_predictionAsDifference = new SeriesPoint(DateTime.FromOADate(predictionMax), sP_predictionValue2.Values[0] - predNumeric);
                            }
                        }

                        // Display additional stuff only if right series can be calculated
                        if (prediction_limit_too_close)
                        {
                            // The new points go into the last group's total and free series, and
                            // the prediction series is added only when the computed limit is
                            // positive.
                            if (predictionMax > 0)
                            {                                
                                usagePrediction.Points.Add(sP_predictionValue);
                                totalChartValue.Points.Add(sP_predictionValue2);
                                freeChartValue.Points.Add(sP_predictionAsDifference);

                                TSChart.Series.Add(usagePrediction);
                            }
                        }

                        if (TSChart.Diagram is XYDiagram)
                        {
                            List<Axis2D> ys2 = ((XYDiagram2D)(XYDiagram)TSChart.Diagram).GetAllAxesY();
                            // With prediction on, the secondary axis maximum is fixed at 110,
                            // replacing the percentage computed above.
                            ys2[1].VisualRange.MaxValue = 110;
                        }
                    }
                }

                // Nothing to show, either because no series was added or because no selected
                // tablespace had snapshots: the chart is emptied and the subtitle says so.
                if (TSChart.Series.Count <= 0 || showSpaceCharts == false)
                {                 
                    TSChart.Series.Clear();
                    ((Title)TSChart.Titles[1]).Text = "- no space history found -";
                }
                // Date-time aggregation is applied to the finished series before EndInit.
                DoDateTimeAggregation();

                TSChart.EndInit();
            }            
        }
    }
}

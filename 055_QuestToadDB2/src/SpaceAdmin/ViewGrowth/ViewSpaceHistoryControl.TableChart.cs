/*
 * Builds and rebuilds the DevExpress charts that show space-history snapshots for tablespaces and
 * tables. DoDateTimeAggregation merges the tablespace chart's points into time buckets and
 * averages their values. ConvertToGridAlignment maps a time unit to an axis grid alignment.
 * CreateTSGrowthChart and CreateTableChart set up the two chart controls once. SetTableChart then
 * refills the table chart from the rows selected in the tables grid, using the chosen metric and
 * date range. For a single selected row it can add a linear-regression line and a prediction
 * point.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Quest.Toad.Controls;
using Quest.Toad.DB2;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    public partial class ViewSpaceHistoryControl : BaseUserControl, ISettingsEventSink
    {
        /// <summary>
        /// Regroups every series in TSChart by the time unit picked in comboBoxTsTimeUnit and
        /// replaces the chart's series with the regrouped copies. Points whose arguments fall in
        /// the same minute, hour, day or week become one point, and that point's value is the
        /// running average of the merged values, rounded to two decimals. For any other unit no
        /// point ever matches, so each point is copied as its own bucket.
        /// </summary>
        private void DoDateTimeAggregation()
        {
            // Enum.Parse ignores case here and throws if the combo text is not a
            // DateTimeMeasureUnit name, so the combo must hold only enum names.
            DateTimeMeasureUnit timeUnit = (DateTimeMeasureUnit)Enum.Parse(typeof(DateTimeMeasureUnit), this.comboBoxTsTimeUnit.Text, true);

            // The rebuilt series are collected first and swapped into the chart after the loop, so
            // the loop never changes TSChart.Series while it is reading it.
            List<Series> seriesList = new List<Series>();
            // Holds how many source points have been merged into each bucket point so far, keyed
            // by the bucket point itself. The running average below needs this count.
            Dictionary<SeriesPoint, int> dictSeriesPointCount = new Dictionary<SeriesPoint, int>();

            foreach (Series series in this.TSChart.Series)
            {
                // Assign copies the series settings, such as its view and name, and Clear then
                // empties the copy, so the copy keeps the look but starts with no points.
                Series newSeries = new Series();
                newSeries.Assign(series);
                newSeries.Points.Clear();

                foreach (SeriesPoint seriesPoint in series.Points)
                {
                    SeriesPoint newPoint = new SeriesPoint();
                    SeriesPoint foundPoint = null;

                    // Scans the buckets already built for this series. A bucket is only created
                    // when no existing one matches, so at most one bucket can match any point.
                    foreach (SeriesPoint newSeriesPoint in newSeries.Points)
                    {
                        // Minute, hour and day are all matched on the calendar date as well, so
                        // the same hour on two different days stays separate.
                        if (timeUnit == DateTimeMeasureUnit.Minute)
                        {
                            if (seriesPoint.DateTimeArgument.Date == newSeriesPoint.DateTimeArgument.Date && seriesPoint.DateTimeArgument.Hour == newSeriesPoint.DateTimeArgument.Hour && seriesPoint.DateTimeArgument.Minute == newSeriesPoint.DateTimeArgument.Minute)
                            {
                                foundPoint = newSeriesPoint;
                            }
                        }
                        else if (timeUnit == DateTimeMeasureUnit.Hour)
                        {
                            if (seriesPoint.DateTimeArgument.Date == newSeriesPoint.DateTimeArgument.Date && seriesPoint.DateTimeArgument.Hour == newSeriesPoint.DateTimeArgument.Hour)
                            {
                                foundPoint = newSeriesPoint;
                            }

                        }
                        else if (timeUnit == DateTimeMeasureUnit.Day)
                        {
                            if (seriesPoint.DateTimeArgument.Date == newSeriesPoint.DateTimeArgument.Date)
                            {
                                foundPoint = newSeriesPoint;
                            }
                        }
                        else if (timeUnit == DateTimeMeasureUnit.Week)
                        {
                            // Week numbers follow the current culture's calendar, first day of
                            // week and week rule, so the weekly buckets can change with the user's
                            // regional settings.
                            Calendar cal = CultureInfo.CurrentCulture.Calendar;
                            DayOfWeek firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
                            CalendarWeekRule calendarWeekRule = CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule;

                            // The week number and the calendar year are both compared, so the same
                            // week of different years stays in separate buckets.
                            int weekNumberSeriesPoint = cal.GetWeekOfYear(seriesPoint.DateTimeArgument, calendarWeekRule, firstDayOfWeek);
                            int weekNumberNewSeriesPoint = cal.GetWeekOfYear(newSeriesPoint.DateTimeArgument, calendarWeekRule, firstDayOfWeek);

                            if (weekNumberSeriesPoint == weekNumberNewSeriesPoint && cal.GetYear(seriesPoint.DateTimeArgument) == cal.GetYear(newSeriesPoint.DateTimeArgument))
                            {
                                foundPoint = newSeriesPoint;
                            }
                        }
                    }
                    // No bucket matches, so this point opens a new bucket with a count of 1. Its
                    // first value is rounded to two decimals.
                    if (foundPoint == null)
                    {
                        newPoint.DateTimeArgument = seriesPoint.DateTimeArgument;
                        newPoint.Values = seriesPoint.Values;
                        newPoint.Values[0] = Math.Round(newPoint.Values[0], 2);

                        newSeries.Points.Add(newPoint);
                        dictSeriesPointCount.Add(newPoint, 1);
                    }
                    else
                    {
                        // Incremental mean: new average = ((n - 1) * old average + new value) / n.
                        // Example: a bucket holding 10 with n = 1 takes 20, so n = 2 and (1*10 +
                        // 20)/2 = 15. A third value, 30, gives n = 3 and (2*15 + 30)/3 = 20.
                        dictSeriesPointCount[foundPoint]++;

                        double avg = (((dictSeriesPointCount[foundPoint] - 1) * foundPoint.Values[0] + seriesPoint.Values[0]) / dictSeriesPointCount[foundPoint]);
                        foundPoint.Values[0] = Math.Round(avg, 2);
                    }
                }
                seriesList.Add(newSeries);
            }

            // Swaps the chart's series for the aggregated copies in the same order as the
            // originals.
            TSChart.Series.Clear();
            foreach (Series series in seriesList)
            {
                TSChart.Series.Add(series);
            }
        }

        /// <summary>
        /// Translates a DateTimeMeasureUnit into the DateTimeGridAlignment used on the X axis of
        /// the table chart. Any value not listed falls back to Day.
        /// </summary>
        private DateTimeGridAlignment ConvertToGridAlignment(DateTimeMeasureUnit val)
        {
            switch (val)
            {
                case DateTimeMeasureUnit.Minute:
                    return DateTimeGridAlignment.Minute;
                case DateTimeMeasureUnit.Hour:
                    return DateTimeGridAlignment.Hour;
                case DateTimeMeasureUnit.Day:
                    return DateTimeGridAlignment.Day;
                case DateTimeMeasureUnit.Week:
                    return DateTimeGridAlignment.Week;
                case DateTimeMeasureUnit.Month:
                    return DateTimeGridAlignment.Month;
                case DateTimeMeasureUnit.Year:
                    return DateTimeGridAlignment.Year;
                case DateTimeMeasureUnit.Quarter:
                    return DateTimeGridAlignment.Second;
                case DateTimeMeasureUnit.Second:
                    return DateTimeGridAlignment.Second;
                case DateTimeMeasureUnit.Millisecond:
                    return DateTimeGridAlignment.Millisecond;
            }
            return DateTimeGridAlignment.Day;
        }

        /// <summary>
        /// Creates TSChart if needed and applies its one-time settings. The title count serves as
        /// the guard, because two titles are added the first time through, so repeat calls change
        /// nothing.
        /// </summary>
        private void CreateTSGrowthChart()
        {
            if (TSChart == null)
            {
                TSChart = new ChartControl();
            }
            if (TSChart.Titles.Count == 0)
            {
                foreach (Series series in TSChart.Series)
                {
                    // Records the view of each series already on the chart in m_ViewList before
                    // the chart is configured.
                    m_ViewList.Add(series.View);
                }
                TSChart.HardwareAcceleration = true;
                TSChart.RefreshDataOnRepaint = false;
                TSChart.CacheToMemory = true;
                TSChart.BackColor = SystemColors.Control;
                TSChart.MouseClick += TSChart_MouseClick;
                TSChart.Name = "Tablespace History";
                TSChart.RuntimeHitTesting = false;
                TSChart.Titles.Add(new ChartTitle());
                TSChart.Titles.Add(new ChartTitle());
                // Both title fonts are derived from the default title font, one 8 points smaller
                // and one 10 points smaller. Title 0 holds the heading and title 1 holds status
                // notes.
                TSChart.Titles[0].Font = new Font(TSChart.Titles[0].Font.Name, TSChart.Titles[0].Font.Size - 8.0f);
                TSChart.Titles[1].Font = new Font(TSChart.Titles[1].Font.Name, TSChart.Titles[1].Font.Size - 10.0f);
                TSChart.Titles[0].Text = "Tablespace History";
                TSChart.Titles[1].Text = "";
            }
        }

        /// <summary>
        /// Rebuilds TBChart from the rows selected in gridviewTables. Each selected table gives one
        /// series per partition of its snapshots, filtered by date range and valued by the metric
        /// in comboBoxTbMetric. With exactly one row and a Logical or Physical metric, a regression
        /// series is also added, plus an optional prediction series.
        /// </summary>
        private void SetTableChart()
        {
            // The range-control handler is detached while the chart is rebuilt and attached again
            // at the end, so it does not fire part-way through the rebuild.
            rangeControlUsedData.RangeChanged -= rangeControlUsedData_RangeChanged;

            using (new Busy())
            {
                // Title 0 shows the unit that m_formatter converts values into. This assumes
                // TBChart already has two titles, as CreateTableChart sets up.
                TBChart.Titles[0].Text = "Table Metrics ("
                    + m_formatter.UnitShort + ")";

                TBChart.Titles[1].Text = string.Empty;

                ViewType tbViewType = ViewType.Line;
                lblErrorMessageTB.Text = "";

                // BeginInit and EndInit wrap the whole rebuild, so the chart applies the series
                // and diagram changes as one batch.
                TBChart.BeginInit();
                TBChart.Series.Clear();

                int i = 0;
                var selectedRowHandles = gridviewTables.GetSelectedRows();

                // Several tables are drawn as area series and a single table as line series. The
                // view type is fixed before any series is created.
                if (selectedRowHandles.Length > 1)
                {
                    tbViewType = ViewType.Area;
                }
                else
                {
                    tbViewType = ViewType.Line;
                }
                foreach (var handle in selectedRowHandles)
                {
                    // The counter is raised before the check, so 17 rows are charted and the 18th
                    // selected row triggers the note and stops the loop. Rows that are not table
                    // objects still count toward the 17.
                    i++;
                    if (i > 17)
                    {
                        TBChart.Titles[1].Text = "Note: series count reduced to 17 for visibility";
                        break;
                    }

                    var rowHandle = gridviewTables.GetRow(handle);

                    // Only CaptureSpaceTableObject rows that have at least one snapshot produce
                    // series. Other rows are skipped without a message.
                    if (rowHandle != null && (rowHandle is CaptureSpaceTableObject) &&
                        ((CaptureSpaceTableObject)rowHandle).Snapshots.Count > 0)
                    {
                        // The -2 sentinels make the first snapshot that passes the filter count as
                        // a partition change and open a series, unless its partition numbers are
                        // themselves -2. seriesIdx then holds the chart index of the series being
                        // filled.
                        int seriesIdx = -2;
                        short lastDbPartitionNum = -2;
                        short currentDbPartitionNum = -2;
                        int lastDataPartitionId = -2;
                        int currentDataPartitionId = -2;

                        // The number of data partitions decides, together with the row's NumParts,
                        // whether series names and legends carry the database partition, the data
                        // partition, both or neither.
                        int numPartitions = NumTableDataParts(((CaptureSpaceTableObject)rowHandle).Schema, ((CaptureSpaceTableObject)rowHandle).Name, ((CaptureSpaceTableObject)rowHandle).DbPartitionNum);

                        Series linRegressionSeries = null;
                        Series predictionSeries = null;

                        // Collects (timestamp text, OLE Automation date) keys paired with the
                        // converted value, for the regression step after the loop. It is filled
                        // only for a single-row Logical or Physical chart.
                        List<KeyValuePair<KeyValuePair<string, double>, double>> myHashtable = new List<KeyValuePair<KeyValuePair<string, double>, double>>();

                        foreach (CaptureSpaceTableSnapshot snapshot in ((CaptureSpaceTableObject)rowHandle).Snapshots)
                        {
                            DateTime dt = (DateTime)snapshot.SnapshotTimeStamp;

                            // In the Tables_Indexes visibility mode every snapshot is charted.
                            // Otherwise only snapshots inside the inclusive range from
                            // m_dateRangeMin to m_dateRangeMax are charted.
                            if (ChartsVisibility == EChartsVisibility.Tables_Indexes ||
                                (!(dt < m_dateRangeMin) && !(dt > m_dateRangeMax)))
                            {
                                currentDbPartitionNum = snapshot.DbPartitionNum;
                                currentDataPartitionId = snapshot.DataPartitionId;

                                // A new series starts when either the database partition or the
                                // data partition changes compared with the previous snapshot,
                                // so this relies on snapshots being ordered by partition.
                                if (currentDbPartitionNum != lastDbPartitionNum || currentDataPartitionId != lastDataPartitionId)
                                {
                                    try
                                    {
                                        // The regression and prediction series are created anew at
                                        // each partition change. The ones created at the last
                                        // change are the ones filled after the loop.
                                        if (selectedRowHandles.Length == 1)
                                        {
                                            if ( comboBoxTbMetric.Text == TbChartableMetric.Logical.ToString() || comboBoxTbMetric.Text == TbChartableMetric.Physical.ToString())
                                            {
                                                linRegressionSeries = new Series("Lin. Regression", tbViewType);
                                                if (this.chkTBShowPrediction.Checked)
                                                {
                                                    predictionSeries = new Series("Prediction", tbViewType);
                                                }
                                            }
                                        }
                                        Series series = null;

                                        // Example: NumParts 2 and 3 data partitions give the name
                                        // Schema+Name+DbPartitionNum+DataPartitionId and a legend
                                        // such as "S.T Part #0 DataPart #1". With both counts at 1
                                        // or less, only schema and name are used.
                                        if ((((CaptureSpaceTableObject)rowHandle).NumParts > 1) && (numPartitions > 1))
                                        {
                                            series = new Series(snapshot.Schema + snapshot.Name + snapshot.DbPartitionNum.ToString() + snapshot.DataPartitionId.ToString(), tbViewType);
                                            series.LegendText = snapshot.Schema + "."
                                           + snapshot.Name + " Part #"
                                           + snapshot.DbPartitionNum.ToString()
                                           + " DataPart #"
                                           + snapshot.DataPartitionId.ToString();
                                        }
                                        else if ((((CaptureSpaceTableObject)rowHandle).NumParts > 1) && (numPartitions <= 1))
                                        {
                                            series = new Series(snapshot.Schema + snapshot.Name + snapshot.DbPartitionNum.ToString(), tbViewType);
                                            series.LegendText = snapshot.Schema + "."
                                           + snapshot.Name + " Part #"
                                           + snapshot.DbPartitionNum.ToString();
                                        }
                                        else if ((((CaptureSpaceTableObject)rowHandle).NumParts <= 1) && (numPartitions > 1))
                                        {
                                            series = new Series(snapshot.Schema + snapshot.Name + snapshot.DataPartitionId.ToString(), tbViewType);
                                            series.LegendText = snapshot.Schema + "."
                                           + snapshot.Name + " DataPart #"
                                           + snapshot.DataPartitionId.ToString();
                                        }
                                        else
                                        {
                                            series = new Series(snapshot.Schema + snapshot.Name, tbViewType);
                                            series.LegendText = snapshot.Schema + "."
                                           + snapshot.Name;
                                        }
                                        // Add returns the new series' index. Later points for the
                                        // same partition go to TBChart.Series[seriesIdx] until the
                                        // partition changes again.
                                        seriesIdx = TBChart.Series.Add(series);

                                        series.ValueScaleType = ScaleType.Numerical;

                                        // Date-time arguments are set only for a 2D XY diagram. A
                                        // 3D diagram instead has the zoom handler attached each
                                        // time a series is created here.
                                        if (TBChart.Diagram is XYDiagram)
                                        {
                                            series.ArgumentScaleType = ScaleType.DateTime;
                                        }
                                        if (TBChart.Diagram is Diagram3D)
                                        {
                                            TBChart.Zoom3D += TBGrowthChart_Zoom3D;
                                        }

                                        // Point labels are hidden, but when shown they display
                                        // only the value.
                                        series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                                        series.Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
                                        series.Label.TextPattern = "{V}";
                                    }
                                    catch (Exception ex)
                                    {
                                        // If the series cannot be created, the error is shown and
                                        // the loop over this table's snapshots ends. Series
                                        // already added for the table stay on the chart.
                                        string Message = Global.GetString("Unable to add series.{0}{1}{0}({2}{0}{3})", Environment.NewLine, ex.Message, "Part # " + snapshot.DbPartitionNum.ToString(), ex.StackTrace);
                                        ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OK, SystemIcons.Exclamation
                                                , Global.ApplicationTitle, Message);
                                        break;
                                    }
                                }
                                try
                                {
                                    long val = 0;

                                    // The combo text is compared with the TbChartableMetric names.
                                    // Text that matches none of them leaves val at 0, so
                                    // zero-valued points are plotted.
                                    if (comboBoxTbMetric.Text == TbChartableMetric.Logical.ToString())
                                    {
                                        val = snapshot.DATA_OBJECT_L_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.Physical.ToString())
                                    {
                                        val = snapshot.DATA_OBJECT_P_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.IndexLogical.ToString())
                                    {
                                        val = snapshot.INDEX_OBJECT_L_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.IndexPhysical.ToString())
                                    {
                                        val = snapshot.INDEX_OBJECT_P_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.LongLogical.ToString())
                                    {
                                        val = snapshot.LONG_OBJECT_L_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.LongPhysical.ToString())
                                    {
                                        val = snapshot.LONG_OBJECT_P_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.LobLogical.ToString())
                                    {
                                        val = snapshot.LOB_OBJECT_L_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.LobPhysical.ToString())
                                    {
                                        val = snapshot.LOB_OBJECT_P_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.XmlLogical.ToString())
                                    {
                                        val = snapshot.XML_OBJECT_L_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.XmlPhysical.ToString())
                                    {
                                        val = snapshot.XML_OBJECT_P_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.Dictionary.ToString())
                                    {
                                        val = snapshot.DICTIONARY_SIZE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.Reclaimable.ToString())
                                    {
                                        val = snapshot.RECLAIMABLE_SPACE;
                                    }
                                    else if (comboBoxTbMetric.Text == TbChartableMetric.XmlDictionary.ToString())
                                    {
                                        val = snapshot.XML_DICTIONARY_SIZE;
                                    }

                                    long plotValue;

                                    // The two dictionary metrics are passed to ConvertBytesToUnit
                                    // unscaled. Every other metric is multiplied by 1024 first.
                                    // Example: a DATA_OBJECT_L_SIZE of 5 becomes 5120 before
                                    // conversion.
                                    if (comboBoxTbMetric.Text == TbChartableMetric.Dictionary.ToString() || comboBoxTbMetric.Text == TbChartableMetric.XmlDictionary.ToString())
                                    {
                                        plotValue = val;
                                    }
                                    else
                                    {
                                        plotValue = 1024 * val;
                                    }

                                    // ConvertBytesToUnit also receives the snapshot's page size,
                                    // and its result is in the unit named by
                                    // m_formatter.UnitShort.
                                    decimal newVal = (decimal)m_formatter.ConvertBytesToUnit(plotValue
                                        , snapshot.PageSize);
                                    // The formatted value and unit are kept in the point's Tag,
                                    // next to the numeric value that is plotted.
                                    string info = newVal.ToString() + " " + m_formatter.UnitShort;


                                    if (selectedRowHandles.Length == 1)
                                    {
                                        if (comboBoxTbMetric.Text == TbChartableMetric.Logical.ToString() || comboBoxTbMetric.Text == TbChartableMetric.Physical.ToString())
                                        {
                                            // The key pairs the snapshot time as "G"-format text,
                                            // used later as the regression point's argument, with
                                            // its OLE Automation date, the numeric X value passed
                                            // to the regression.
                                            KeyValuePair<string, double> instantKey = new KeyValuePair<string, double>(((DateTime)snapshot.SnapshotTimeStamp).ToString("G"), snapshot.SnapshotTimeStamp.Value.ToOADate());
                                            myHashtable.Add(new KeyValuePair<KeyValuePair<string, double>, double>(instantKey, (double)newVal));
                                        }
                                    }

                                    // The point goes into the series for the current partition,
                                    // found by seriesIdx rather than by reference.
                                    int pointId = TBChart.Series[seriesIdx].Points.Add(new SeriesPoint((DateTime)snapshot.SnapshotTimeStamp, new object[] { newVal }));
                                    TBChart.Series[seriesIdx].Points[pointId].Tag = info;
                                }
                                catch (Exception ex)
                                {
                                    // A failure while adding a point is reported with the
                                    // partition and the logical data size, and ends this table's
                                    // snapshot loop.
                                    string Message = Global.GetString("Unable to draw chart.{0}{1}{0}(Partition:  {2}, Space:  {3}{0}{4})", Environment.NewLine, ex.Message, snapshot.DbPartitionNum.ToString(), snapshot.DATA_OBJECT_L_SIZE.ToString(), ex.StackTrace);
                                    ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OK, SystemIcons.Exclamation
                                            , Global.ApplicationTitle, Message);
                                    break;
                                }
                                // The partition numbers are remembered only after a snapshot is
                                // charted, so filtered-out snapshots never trigger a series
                                // change.
                                lastDbPartitionNum = currentDbPartitionNum;
                                lastDataPartitionId = currentDataPartitionId;
                            }
                        }

                        // Regression and prediction run only for a single selected table with at
                        // least one Logical or Physical value collected.
                        if (selectedRowHandles.Length == 1 && myHashtable.Count != 0)
                        {
                            if (comboBoxTbMetric.Text == TbChartableMetric.Logical.ToString() || comboBoxTbMetric.Text == TbChartableMetric.Physical.ToString())
                            {
                                Quest.Toad.DB2Utility.PredictiveSpaceUsageAlgorithm usageAlgorithm = new Quest.Toad.DB2Utility.PredictiveSpaceUsageAlgorithm();
                                // GetYAxisLine returns the fitted values, which are indexed in
                                // step with myHashtable, so it is expected to return one value for
                                // each collected pair.
                                List<double> dList = usageAlgorithm.GetYAxisLine(myHashtable);
                                double newPredictionValue = 0;
                                double maxVal = 0;
                                int iterator = 0;
                                foreach (KeyValuePair<KeyValuePair<string, double>, double> pair in myHashtable)
                                {
                                    // Each fitted point reuses the snapshot's timestamp text as
                                    // its argument. The value is rounded to two decimals away from
                                    // zero, and the Tag keeps up to two decimals plus the unit.
                                    SeriesPoint point = new SeriesPoint(pair.Key.Key, new double[] { Math.Round(dList[iterator], 2, MidpointRounding.AwayFromZero) });
                                    point.Tag = (string.Format("{0:0.##}", dList[iterator]) + " " + m_formatter.UnitShort);
                                    linRegressionSeries.Points.Add(point);
                                    iterator++;
                                    // On the last pair, the prediction line's starting point is
                                    // set from the last fitted value. newPredictionValue keeps the
                                    // last snapshot's OLE Automation date and maxVal keeps the
                                    // last fitted size for the checks below.
                                    if (chkTBShowPrediction.Checked && iterator == dList.Count)
                                    {
                                        newPredictionValue = pair.Key.Value;
                                        maxVal = Math.Round(dList[iterator - 1], 2, MidpointRounding.AwayFromZero);
                                        predictionSeries.Points.Add(new SeriesPoint(pair.Key.Key, new double[] { Math.Round(dList[iterator - 1], 2, MidpointRounding.AwayFromZero) }));
                                    }
                                }

                                // The regression series is always added here. The prediction
                                // series is added only if a valid end point is found below.
                                TBChart.Series.Add(linRegressionSeries);
                                if (chkTBShowPrediction.Checked)
                                {
                                    double value = 0;
                                    SeriesPoint seriesPoint = null;
                                    bool showPrediction = true;
                                    DateTime xAxisLine = DateTime.Now;

                                    // Limit mode 0 predicts the size at the date chosen in
                                    // dateEditorTB. The prediction is suppressed when that date is
                                    // earlier than the last snapshot.
                                    if (cmbTBPredictionLimit.SelectedIndex == 0)
                                    {
                                        // In this mode value is the predicted size, and the end
                                        // point is placed at the chosen date with that size
                                        // rounded to two decimals.
                                        value = usageAlgorithm.GetMaximalYAxisParameter(this.dateEditorTB.DateTime.ToOADate());
                                        try
                                        {
                                            xAxisLine = this.dateEditorTB.DateTime;

                                            if (newPredictionValue > this.dateEditorTB.DateTime.ToOADate())
                                            {
                                                showPrediction = false;
                                            }
                                        }
                                        catch (ArgumentException)
                                        {
                                            this.lblErrorMessageTB.Text = "It is not possible to calculate prediction.";
                                            showPrediction = false;
                                        }
                                        if (showPrediction)
                                        {
                                            seriesPoint = new SeriesPoint(this.dateEditorTB.DateTime, new double[] { Math.Round(value, 2, MidpointRounding.AwayFromZero) });
                                        }
                                    }
                                    else if (cmbTBPredictionLimit.SelectedIndex == 1)
                                    {
                                        double limit = -1;

                                        try
                                        {
                                            // Text that does not parse leaves limit at 0, not at
                                            // -1, so the limit > -1 check below still passes with
                                            // a limit of 0.
                                            Double.TryParse(this.txtTBPredictionLimit.Text, out limit);
                                            value = usageAlgorithm.GetMaximalXAxisParameter(limit);
                                            // FromOADate throws for out-of-range dates, and that
                                            // throw is caught below, which sets the error label
                                            // and suppresses the prediction.
                                            xAxisLine = DateTime.FromOADate(value);

                                            // A limit below the last fitted size would lie behind
                                            // the trend, so no prediction point is shown.
                                            if (limit < maxVal)
                                            {
                                                showPrediction = false;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            this.lblErrorMessageTB.Text = "It is not possible to calculate prediction.";
                                            showPrediction = false;
                                        }

                                        if (limit > -1 && showPrediction)
                                        {
                                            seriesPoint = new SeriesPoint(
                                            xAxisLine,
                                            new double[] { limit });
                                        }
                                    }
                                    // The prediction end point and series are added only when
                                    // value is positive. In mode 0 value is the predicted size and
                                    // in mode 1 it is the predicted date.
                                    if (value > 0 && showPrediction)
                                    {
                                        predictionSeries.Points.Add(seriesPoint);
                                        TBChart.Series.Add(predictionSeries);
                                    }
                                }
                            }
                        }
                    }
                }
                // For a 3D diagram, the zoom editor is switched on with 150 percent the first
                // time, and rotation, zoom and perspective are enabled. The X axis grid and
                // measure unit follow comboBoxTbTimeUnit, and axis labels show dates in short
                // form.
                if (TBChart.Diagram is Diagram3D)
                {
                    if (edtTbZoomPercent.Enabled == false)
                    {
                        edtTbZoomPercent.Enabled = true;
                        edtTbZoomPercent.Value = 150;
                    }
                    (TBChart.Diagram as Diagram3D).PerspectiveEnabled = true;
                    (TBChart.Diagram as Diagram3D).RuntimeRotation = true;
                    (TBChart.Diagram as Diagram3D).RuntimeZooming = true;
                    (TBChart.Diagram as Diagram3D).ZoomPercent = Convert.ToInt32(edtTbZoomPercent.Value);
                    (TBChart.Diagram as XYDiagram3D).AxisX.DateTimeScaleOptions.GridAlignment = ConvertToGridAlignment((DateTimeMeasureUnit)Enum.Parse(typeof(DateTimeMeasureUnit), this.comboBoxTbTimeUnit.Text, true));
                    (TBChart.Diagram as XYDiagram3D).AxisX.DateTimeScaleOptions.MeasureUnit = (DateTimeMeasureUnit)Enum.Parse(typeof(DateTimeMeasureUnit), this.comboBoxTbTimeUnit.Text, true);
                    (TBChart.Diagram as XYDiagram3D).AxisX.Label.TextPattern = "{A:d}";
                }
                // For a 2D XY diagram, zoom is switched off and reset to 100. Vertical scrolling
                // is allowed, and the X axis range is automatic, with the same time-unit grid and
                // short-date labels.
                if (TBChart.Diagram is XYDiagram)
                {
                    edtTbZoomPercent.Enabled = false;
                    edtTbZoomPercent.Value = 100;
                    (TBChart.Diagram as XYDiagram).EnableAxisYScrolling = true;
                    (TBChart.Diagram as XYDiagram).EnableAxisYZooming = false;
                    (TBChart.Diagram as XYDiagram).AxisX.VisualRange.Auto = true;
                    (TBChart.Diagram as XYDiagram).AxisX.DateTimeScaleOptions.GridAlignment = ConvertToGridAlignment((DateTimeMeasureUnit)Enum.Parse(typeof(DateTimeMeasureUnit), this.comboBoxTbTimeUnit.Text, true));
                    (TBChart.Diagram as XYDiagram).AxisX.DateTimeScaleOptions.MeasureUnit = (DateTimeMeasureUnit)Enum.Parse(typeof(DateTimeMeasureUnit), this.comboBoxTbTimeUnit.Text, true);
                    (TBChart.Diagram as XYDiagram).AxisX.Label.TextPattern = "{A:d}";
                }
                // When no table produced any series, the subtitle reports that no history was
                // found.
                if (TBChart.Series.Count <= 0)
                {
                    TBChart.Titles[1].Text = "- no space history found -";
                }
                TBChart.EndInit();
            }
            // The range-control handler is attached again only after EndInit. An exception
            // escaping the rebuild would skip this step.
            rangeControlUsedData.RangeChanged += rangeControlUsedData_RangeChanged;
        }

        /// <summary>
        /// Creates TBChart once, with its custom palette, two titles and mouse handler, and docks
        /// it to fill panelTbGrowthChart. SetTableChart relies on the two titles made here.
        /// </summary>
        private void CreateTableChart()
        {
            if (TBChart == null)
            {
                TBChart = new ChartControl();

                TBChart.HardwareAcceleration = true;
                TBChart.RefreshDataOnRepaint = false;
                TBChart.CacheToMemory = true;
                TBChart.MouseClick += TBChart_MouseClick;
                TBChart.BackColor = SystemColors.Control;
                TBChart.Name = "Table History";
                // The palette is registered under m_palettename and then selected by name. This
                // runs only when the chart is first created, so the name is added to this chart's
                // repository once.
                TBChart.PaletteRepository.Add(m_palettename, m_palette);
                TBChart.PaletteName = m_palettename;
                TBChart.RuntimeHitTesting = false;
                TBChart.Titles.Add(new ChartTitle());
                TBChart.Titles.Add(new ChartTitle());
                TBChart.Titles[0].Font = new Font(TBChart.Titles[0].Font.Name, TBChart.Titles[0].Font.Size - 8.0f);
                TBChart.Titles[1].Font = new Font(TBChart.Titles[1].Font.Name, TBChart.Titles[1].Font.Size - 10.0f);
                TBChart.Titles[0].Text = "Table History";
                TBChart.Titles[1].Text = "";
                panelTbGrowthChart.Controls.Add(this.TBChart);
                TBChart.Dock = DockStyle.Fill;
            }
        }
    }
}

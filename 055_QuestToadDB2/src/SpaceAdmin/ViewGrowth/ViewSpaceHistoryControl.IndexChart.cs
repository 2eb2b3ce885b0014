/*
 * Builds and maintains the index growth chart of the space history view, and holds chart helpers
 * shared with the tablespace and table charts. SetIndexChart reads the rows selected in the index
 * grid and turns each row's capture snapshots into one series per database/data partition pair.
 * When exactly one row is selected with the Logical or Physical metric, it also adds a fitted
 * regression line and an optional prediction point from PredictiveSpaceUsageAlgorithm.
 * CreateIndexChart must run before SetIndexChart, which writes to the two titles it adds. The
 * remaining handlers react to time unit, zoom, label and mouse input by rewriting axis label
 * patterns, zoom values or label visibility on the matching chart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Controls;
using Quest.Toad.Notification;
using Quest.Toad.Preferences;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.DB2Utility;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    public partial class ViewSpaceHistoryControl : BaseUserControl
    {
        #region Index Chart

        /// <summary>
        /// Rebuilds every series of the index chart from the current grid selection, metric
        /// combobox, date range and prediction settings. The titles, error label and series
        /// collection are reset on each call, so it can be rerun whenever one of those settings
        /// changes.
        /// </summary>
        private void SetIndexChart()
        {
            // The Busy object is disposed when the using block exits, whether normally or through
            // an exception.
            using (new Processing.Busy())
            {
                // set the title to include the space metric
                IXChart.Titles[0].Text = "Index Metrics (" + m_formatter.UnitShort + ")";

                // Title 1 is the footer; it is cleared here and may later carry the row-limit note
                // or the no-history message.
                IXChart.Titles[1].Text = string.Empty;
                ViewType seriesType = ViewType.Line;
                lblErrorMessageIX.Text = "";
                // BeginInit is paired with the EndInit at the end of the method, so all series and
                // points below are added while the chart is in initialization.
                IXChart.BeginInit();
                IXChart.Series.Clear();
                short seriesCount = 0;
                int[] rowsSelected = gridviewIndexes.GetSelectedRows();
                // Several selected rows are drawn as area series and a single row as a line; the
                // choice applies to every series made in this call, regression and prediction
                // included.
                if (rowsSelected.Length > 1)
                {
                    seriesType = ViewType.Area;
                }
                else
                {
                    seriesType = ViewType.Line;
                }

                foreach (int rowIndex in rowsSelected)
                {
                    // The counter is raised before the test, so the 18th selected row stops the
                    // loop and at most 17 rows are charted; the limit counts rows, and one row can
                    // still yield several series.
                    seriesCount++;
                    if (seriesCount > 17)
                    {
                        IXChart.Titles[1].Text = "Note: series count reduced to 17 for visibility";
                        break;
                    }

                    // Rows that are not CaptureSpaceIndexObject, or that have no snapshots,
                    // produce no series.
                    object row = gridviewIndexes.GetRow(rowIndex);
                    if (row != null && row is CaptureSpaceIndexObject && ((CaptureSpaceIndexObject)row).Snapshots.Count > 0)
                    {
                        // -2 serves as a starting marker: the first drawn snapshot differs from it
                        // and so opens a series, provided its partition numbers are not -2.
                        int currentSeriesIndex = -2;
                        short currentDbPartition = -2;
                        short prevDbPartition = -2;
                        int currentDataPartitionId = -2;
                        int prevDataPartitionId = -2;
                        CaptureSpaceIndexObject indexObj = (CaptureSpaceIndexObject)row;
                        // Counts entries in m_indexes that share this row's schema, name and
                        // database partition; a count above 1 puts the data partition id into the
                        // series name and legend.
                        int numberParts = this.NumIndexDataParts(indexObj.Schema, indexObj.Name, indexObj.DbPartitionNum);
                        Series linRegressSeries = null;
                        Series linRegressSeriesPrediction = null;
                        double xAxisLimit = 0;
                        // Each training entry pairs the timestamp, as a "G" string and as an OLE
                        // date, with the value in display units; it collects every drawn snapshot
                        // of this row for the regression.
                        List<KeyValuePair<KeyValuePair<string, double>, double>> trainingList =
                            new List<KeyValuePair<KeyValuePair<string, double>, double>>();
                        foreach (CaptureSpaceIndexSnapshot snapshot in indexObj.Snapshots)
                        {
                            currentDbPartition = snapshot.DbPartitionNum;
                            currentDataPartitionId = snapshot.DataPartitionId;

                            DateTime snapshotTimeStamp = (DateTime)snapshot.SnapshotTimeStamp;
                            // When ChartsVisibility is Tables_Indexes every snapshot is drawn;
                            // otherwise only those inside m_dateRangeMin..m_dateRangeMax, both
                            // ends inclusive.
                            if (ChartsVisibility == EChartsVisibility.Tables_Indexes || 
                                !(
                                    snapshotTimeStamp < m_dateRangeMin ||
                                    snapshotTimeStamp > m_dateRangeMax
                                 )) 
                                {
                                // A new series starts when either the database partition or the
                                // data partition differs from the previous snapshot. Otherwise
                                // the snapshot is added as a point to the current series.
                                if (currentDbPartition != prevDbPartition || currentDataPartitionId != prevDataPartitionId)
                                {
                                    try
                                    {
                                        // Regression series are created only for a single selected
                                        // row charting Logical or Physical size, and the
                                        // prediction series only when its checkbox is set; both
                                        // are created again at each new series start.
                                        if (rowsSelected.Length == 1)
                                        {
                                            if (comboBoxIxMetric.Text == IxChartableMetric.Logical.ToString()
                                                || comboBoxIxMetric.Text == IxChartableMetric.Physical.ToString())
                                            {
                                                linRegressSeries = new Series("Lin. Regression", seriesType);
                                                if (chkIXShowPrediction.Checked)
                                                {
                                                    linRegressSeriesPrediction = new Series("Prediction", seriesType);
                                                }
                                            }
                                        }


                                        Series series;

                                        // The series name joins schema, name and partition numbers
                                        // with no separators, while the legend shows them
                                        // readably; e.g. NumParts 4, numberParts 3, schema S, name
                                        // IX, partition 0 and data partition 2 give the legend
                                        // "S.IX Part #0 DataPart #2".
                                        if (indexObj.NumParts > 1 && numberParts > 1)
                                        {
                                            series = new Series(snapshot.Schema + snapshot.Name + snapshot.DbPartitionNum.ToString() + snapshot.DataPartitionId.ToString(), seriesType);
                                            series.LegendText = snapshot.Schema + "." + snapshot.Name + " Part #" +
                                                                snapshot.DbPartitionNum.ToString() +
                                                                " DataPart #" + snapshot.DataPartitionId.ToString();
                                        }
                                        else if (indexObj.NumParts > 1 && numberParts <= 1)
                                        {
                                            series = new Series(snapshot.Schema + snapshot.Name + snapshot.DbPartitionNum.ToString(), seriesType);
                                            series.LegendText = snapshot.Schema + "." + snapshot.Name + " Part #" +
                                                                snapshot.DbPartitionNum.ToString();
                                        }
                                        else if (indexObj.NumParts <= 1 && numberParts > 1)
                                        {
                                            series = new Series(snapshot.Schema + snapshot.Name + snapshot.DataPartitionId.ToString(), seriesType);
                                            series.LegendText = snapshot.Schema + "." + snapshot.Name + " DataPart #" +
                                                                snapshot.DataPartitionId.ToString();
                                        }
                                        else
                                        {
                                            series = new Series(snapshot.Schema + snapshot.Name, seriesType);
                                            series.LegendText = snapshot.Schema + "." + snapshot.Name;
                                        }
                                        

                                        // currentSeriesIndex keeps the position of the newest
                                        // series, and the following points go to it until the
                                        // partitions change again.
                                        currentSeriesIndex = IXChart.Series.Add(series);
                                        series.ValueScaleType = ScaleType.Numerical;
                                        // The DateTime argument scale is set only when the diagram
                                        // is a 2D XYDiagram.
                                        if (IXChart.Diagram is XYDiagram)
                                        {
                                            series.ArgumentScaleType = ScaleType.DateTime;
                                        }
                                        // Labels show the raw value through {V}, and overlapping
                                        // labels are hidden; right clicks on the chart toggle them
                                        // later.
                                        series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                                        series.Label.ResolveOverlappingMode = ResolveOverlappingMode.HideOverlapped;
                                        series.Label.TextPattern = "{V}";
                                    }
                                    catch (Exception ex)
                                    {
                                        // On failure the user sees the message, and the break ends
                                        // this row's snapshot loop; series already added stay in
                                        // the chart.
                                        string errorMsg = Global.GetString("Unable to add series.{0}{1}{0}({2}{0}{3})", Environment.NewLine, ex.Message, "Part # " + snapshot.DbPartitionNum.ToString(), ex.StackTrace);
                                        ConfirmationForm.Show(Confirmations.OK, ConfirmationButtons.OK, SystemIcons.Exclamation, Global.ApplicationTitle, errorMsg);
                                        break;
                                    }
                                }
                                
                                DateTime time;
                                try
                                {
                                    time = Convert.ToDateTime(snapshot.SnapshotTimeStamp.Value);
                                }
                                catch (Exception)
                                {
                                    time = Convert.ToDateTime((string)null);
                                }

                                try
                                {
                                    long kbSize = 0;
                                    // The metric combobox text selects which snapshot column is
                                    // charted; text matching none of the three leaves kbSize at 0,
                                    // so every point is 0.
                                    if (comboBoxIxMetric.Text == IxChartableMetric.Logical.ToString())
                                    {
                                        kbSize = snapshot.INDEX_OBJECT_L_SIZE;
                                    }
                                    else if (comboBoxIxMetric.Text == IxChartableMetric.Physical.ToString())
                                    {
                                        kbSize = snapshot.INDEX_OBJECT_P_SIZE;
                                    }
                                    else if (comboBoxIxMetric.Text == IxChartableMetric.Reclaimable.ToString())
                                    {
                                        kbSize = snapshot.RECLAIMABLE_SPACE;
                                    }
                                    // The snapshot value is multiplied by 1024 in long before
                                    // ConvertBytesToUnit; e.g. 2048 becomes 2097152 bytes.
                                    long bytes = (1024 * kbSize);
                                    decimal unitSize = m_formatter.ConvertBytesToUnit(bytes, snapshot.PageSize);
                                    // The point tag holds the converted value followed by the
                                    // short unit text, stored next to the numeric value of the
                                    // point.
                                    string tagData = unitSize.ToString() + " " + m_formatter.UnitShort;

                                    if (rowsSelected.Length == 1)
                                    {
                                        if (comboBoxIxMetric.Text == IxChartableMetric.Logical.ToString()
                                            || comboBoxIxMetric.Text == IxChartableMetric.Physical.ToString())
                                        {
                                            // Training points carry the OLE date so the algorithm
                                            // works on a numeric X axis, and the "G" string so
                                            // fitted points can be placed back on the chart as
                                            // arguments.
                                            KeyValuePair<string, double> xx = new KeyValuePair<string, double>(snapshot.SnapshotTimeStamp.Value.ToString("G"), snapshot.SnapshotTimeStamp.Value.ToOADate());
                                            trainingList.Add(new KeyValuePair<KeyValuePair<string, double>, double>(xx, (double)unitSize));

                                            if (chkIXShowPrediction.Checked)
                                            {
                                                // The space limit for the Space Limit mode is 4096
                                                // pages converted to the display unit at the
                                                // snapshot's page size; each drawn snapshot
                                                // overwrites it, so the last one decides.
                                                xAxisLimit = (double)m_formatter.ConvertPagesToUnit(4096, snapshot.PageSize);
                                            }
                                        }
                                    }

                                    // The point's argument is the snapshot timestamp and its value
                                    // the converted size; the returned index is used to attach the
                                    // tag to that same point.
                                    int recentIndex = IXChart.Series[currentSeriesIndex].Points.Add(new SeriesPoint(snapshot.SnapshotTimeStamp, unitSize));
                                    IXChart.Series[currentSeriesIndex].Points[recentIndex].Tag = tagData;                      // tag value
                                }
                                catch (Exception ex)
                                {
                                    // As with series creation, a failure shows a message and ends
                                    // this row's snapshot loop.
                                    string errorMsg = Global.GetString("Unable to draw chart.{0}{1}{0}(Partition:  {2}, Space:  {3}{0}{4})", Environment.NewLine, ex.Message, snapshot.DbPartitionNum.ToString(), snapshot.INDEX_OBJECT_L_SIZE.ToString(), ex.StackTrace);
                                    ConfirmationForm.Show(Confirmations.OK, ConfirmationButtons.OK, SystemIcons.Exclamation, Global.ApplicationTitle, errorMsg);
                                    break;
                                }

                                // The previous partition values are updated only for drawn
                                // snapshots, so a snapshot skipped by the date range does not
                                // split the current series.
                                prevDbPartition = currentDbPartition;
                                prevDataPartitionId = currentDataPartitionId;
                            } 
                        }

                        // The regression is drawn only when a single row is selected and at least
                        // one snapshot reached the training list.
                        if (rowsSelected.Length == 1 && trainingList.Count > 0)
                        {
                            if (! comboBoxIxMetric.Text.Equals(IxChartableMetric.Logical.ToString())
                                && ! comboBoxIxMetric.Text.Equals(IxChartableMetric.Physical.ToString()))
                            {
                                // continue moves on to the next selected row; with a single row
                                // selected, this ends the row loop.
                                continue;
                            }


                            PredictiveSpaceUsageAlgorithm predictiveAlgorithm = new PredictiveSpaceUsageAlgorithm();
                            // GetYAxisLine returns one fitted value per training entry, and these
                            // are read by position through counter, so the two lists must keep the
                            // same order and length.
                            List<double> coordinateLine = predictiveAlgorithm.GetYAxisLine(trainingList);
                            double lastX = 0.0, lastY = 0.0;

                            int counter = 0;
                            foreach (KeyValuePair<KeyValuePair<string, double>, double> arg in trainingList)
                            {
                                // Fitted points use the "G" timestamp string as their argument and
                                // are rounded to two decimals away from zero; e.g. 0.125 becomes
                                // 0.13.
                                SeriesPoint sp = new SeriesPoint(arg.Key.Key, Math.Round(coordinateLine[counter], 2, MidpointRounding.AwayFromZero));
                                // The tag drops trailing zeros through the "0.##" format and
                                // appends the unit text.
                                sp.Tag = string.Format("{0:0.##}", coordinateLine[counter]) + " " + m_formatter.UnitShort;

                                linRegressSeries.Points.Add(sp);

                                counter++;
                                if (chkIXShowPrediction.Checked)
                                {
                                    // Only the last fitted point starts the prediction series; its
                                    // OLE date and rounded value are kept in lastX and lastY for
                                    // the checks below.
                                    if (counter == coordinateLine.Count)
                                    {
                                        lastX = arg.Key.Value;
                                        lastY = Math.Round(coordinateLine[counter - 1], 2, MidpointRounding.AwayFromZero);
                                        linRegressSeriesPrediction.Points.Add(new SeriesPoint(arg.Key.Key, Math.Round(coordinateLine[counter - 1], 2, MidpointRounding.AwayFromZero)));
                                    }
                                }
                            }
                            // The regression series is added only after all of its points are
                            // filled, after the data series of this row.
                            this.IXChart.Series.Add(linRegressSeries);

                            if (chkIXShowPrediction.Checked)
                            {
                                // The prediction series gets a second point, limit, only if
                                // calculationOK stays true and xValue ends positive; the combobox
                                // index chooses how that point is found, and any other index
                                // leaves xValue at 0.
                                double xValue = 0.0; SeriesPoint limit = null; bool calculationOK = true;
                                DateTime forcastedDate = DateTime.Now;
                                if (cmbIXPredictionLimit.SelectedIndex == 0) // Space Limit
                                {
                                    // Space Limit mode shows the page-derived limit in the text
                                    // box as a whole number; GetMaximalXAxisParameter maps that
                                    // limit to an X value, which is then read as an OLE date.
                                    txtIXPredictionLimit.Text = ((long)xAxisLimit).ToString();
                                    xValue = predictiveAlgorithm.GetMaximalXAxisParameter(xAxisLimit);
                                    
                                    try
                                    {
                                        // DateTime.FromOADate throws ArgumentException for values
                                        // outside the OLE date range; here that is reported as no
                                        // possible prediction.
                                        forcastedDate = DateTime.FromOADate(xValue);
                                    }
                                    catch (System.ArgumentException)
                                    {
                                        lblErrorMessageIX.Text = "It is not possible to calculate prediction.";
                                        calculationOK = false;
                                    }

                                    if (calculationOK)
                                    {
                                        limit = new SeriesPoint(forcastedDate, xAxisLimit);
                                    }                                    
                                }
                                else if (cmbIXPredictionLimit.SelectedIndex == 1) // Time Schedule
                                {
                                    // In Time Schedule mode the chosen date is passed as an OLE
                                    // date, and GetMaximalYAxisParameter returns a value stored in
                                    // xValue that becomes the Y of the limit point. A result of 0
                                    // or less therefore fails the final xValue check.
                                    xValue = predictiveAlgorithm.GetMaximalYAxisParameter(dateEditorIX.DateTime.ToOADate());

                                    try
                                    {
                                        forcastedDate = dateEditorIX.DateTime;
                                        // A chosen date earlier than the last fitted point rejects
                                        // the prediction without setting the error label.
                                        if (lastX > dateEditorIX.DateTime.ToOADate()) calculationOK = false;
                                    }
                                    catch (System.ArgumentException)
                                    {
                                        lblErrorMessageIX.Text = "It is not possible to calculate prediction.";
                                        calculationOK = false;
                                    }

                                    if (calculationOK)
                                    {
                                        limit = new SeriesPoint(dateEditorIX.DateTime, Math.Round(xValue, 2, MidpointRounding.AwayFromZero));
                                    }
                                    
                                }
                                else if (cmbIXPredictionLimit.SelectedIndex == 2) // Next Years
                                {
                                    double nextYears = -1;
                                    try
                                    {
                                        // In this mode the text box value is used as a space
                                        // target and goes through GetMaximalXAxisParameter, as the
                                        // space limit does. TryParse writes 0 when the text does
                                        // not parse, so such text acts as 0.
                                        Double.TryParse(txtIXPredictionLimit.Text, out nextYears);
                                        xValue = predictiveAlgorithm.GetMaximalXAxisParameter(nextYears);
                                        forcastedDate = DateTime.FromOADate(xValue);
                                        // A target below the last fitted value is rejected; e.g.
                                        // with lastY at 120.5, a target of 100 gives no prediction
                                        // point.
                                        if (nextYears < lastY) calculationOK = false;
                                    }
                                    catch (Exception)
                                    {
                                        lblErrorMessageIX.Text = "It is not possible to calculate prediction.";
                                        calculationOK = false;
                                    }

                                    // The target must be above -1 for the point to be built, so a
                                    // parsed 0 still passes this test.
                                    if (nextYears > -1 && calculationOK)
                                    {
                                        limit = new SeriesPoint(forcastedDate, nextYears);
                                    }
                                }

                                // With the limit point added, the prediction series runs from the
                                // last fitted point to the limit.
                                if (xValue > 0 && calculationOK)
                                {
                                    linRegressSeriesPrediction.Points.Add(limit);
                                    this.IXChart.Series.Add(linRegressSeriesPrediction);
                                }
                            }

                        }
                    }        
                }

                // Axis time settings come from comboBoxIxTimeUnit, parsed case-insensitively as a
                // DateTimeMeasureUnit name; text that is not such a name makes Enum.Parse throw. A
                // 3D diagram also gets perspective, runtime rotation and zooming, and a 150
                // percent zoom.
                if (IXChart.Diagram is Diagram3D)
                {
                    (IXChart.Diagram as Diagram3D).PerspectiveEnabled = true;
                    (IXChart.Diagram as Diagram3D).RuntimeRotation = true;
                    (IXChart.Diagram as Diagram3D).RuntimeZooming = true;
                    (IXChart.Diagram as Diagram3D).ZoomPercent = Convert.ToInt32(150);
                    (IXChart.Diagram as XYDiagram3D).AxisX.DateTimeScaleOptions.GridAlignment = ConvertToGridAlignment((DateTimeMeasureUnit)DateTimeMeasureUnit.Parse(typeof(DateTimeMeasureUnit), comboBoxIxTimeUnit.Text, true));
                    (IXChart.Diagram as XYDiagram3D).AxisX.DateTimeScaleOptions.MeasureUnit = (DateTimeMeasureUnit)DateTimeMeasureUnit.Parse(typeof(DateTimeMeasureUnit), comboBoxIxTimeUnit.Text, true);
                    (IXChart.Diagram as XYDiagram3D).AxisX.Label.TextPattern = "{A:d}";
                }
                // On a 2D diagram Y scrolling is on, Y zooming is off and the X visual range is
                // automatic; axis labels use the short date pattern {A:d} until
                // ConvertDateToTimeFormat replaces it.
                if (IXChart.Diagram is XYDiagram)
                {
                    ((XYDiagram)IXChart.Diagram).EnableAxisYScrolling = true;
                    ((XYDiagram)IXChart.Diagram).EnableAxisYZooming = false;
                    (IXChart.Diagram as XYDiagram).AxisX.VisualRange.Auto = true;
                    (IXChart.Diagram as XYDiagram).AxisX.DateTimeScaleOptions.GridAlignment = ConvertToGridAlignment((DateTimeMeasureUnit)DateTimeMeasureUnit.Parse(typeof(DateTimeMeasureUnit), comboBoxIxTimeUnit.Text, true));
                    (IXChart.Diagram as XYDiagram).AxisX.DateTimeScaleOptions.MeasureUnit = (DateTimeMeasureUnit)DateTimeMeasureUnit.Parse(typeof(DateTimeMeasureUnit), comboBoxIxTimeUnit.Text, true);
                    (IXChart.Diagram as XYDiagram).AxisX.Label.TextPattern = "{A:d}";
                }

                // An empty series list, whether from no selection, date filtering or errors, shows
                // a footer note instead of a blank chart.
                if (IXChart.Series.Count <= 0)
                {
                    IXChart.Titles[1].Text = "- no space history found -";            // inform user
                }

                // Closes the BeginInit above; it is reached only if nothing in between threw.
                IXChart.EndInit();
            }
        }

        /// <summary>
        /// Create the chart, initialize properties and series
        /// </summary>
        private void CreateIndexChart()
        {
            // The chart is created once and then reused, so later calls leave it unchanged;
            // SetIndexChart relies on the two titles added here.
            if (IXChart == null)
            {
                IXChart = new ChartControl();
                IXChart.HardwareAcceleration = true;
                IXChart.RefreshDataOnRepaint = false;   // performance
                IXChart.CacheToMemory = true;
                // The right-click label toggle is wired here because the chart is built in code.
                IXChart.MouseClick += IXChart_MouseClick;

                IXChart.BackColor = SystemColors.Control;
                IXChart.Name = "Index History";
                // The palette is registered under m_palettename before PaletteName refers to it.
                this.IXChart.PaletteRepository.Add(m_palettename, this.m_palette);
                this.IXChart.PaletteName = m_palettename;
                IXChart.RuntimeHitTesting = false;
                IXChart.Titles.Add(new ChartTitle());       // header
                IXChart.Titles.Add(new ChartTitle());       // footer
                // Header and footer fonts keep the default family but are 8 and 10 points smaller
                // than the default title size.
                IXChart.Titles[0].Font = new Font(IXChart.Titles[0].Font.Name, IXChart.Titles[0].Font.Size - 8);
                IXChart.Titles[1].Font = new Font(IXChart.Titles[1].Font.Name, IXChart.Titles[1].Font.Size - 10);
                this.IXChart.Titles[0].Text = "Index History";
                this.IXChart.Titles[1].Text = "";
                // The chart is placed in panelIxGrowthChart and docked to fill it.
                panelIxGrowthChart.Controls.Add(IXChart);
                IXChart.Dock = DockStyle.Fill;
            }
        }
        #endregion

        #region Combobox Event Handlers (SelectedValueChanged event)
        /// <summary>
        /// Helper method that converts series points that are of DateTime type to a string that represents time that can be displayed.
        /// </summary>
        /// <param name="objectType">Specifies graph object type which the time unit is concerned. Can be either table, index or tablespace type.</param>
        private void ConvertDateToTimeFormat(GraphObjectType objectType)
        {
            // argumentScaleTypeFormat becomes a .NET date format string placed inside the axis
            // label pattern.
            string argumentScaleTypeFormat = "";
            string timeUnit = null;

            // The time unit text comes from the combobox of the chart being changed; an object
            // type matching none of the three leaves timeUnit null, and Enum.Parse then throws
            // ArgumentNullException.
            if (objectType == GraphObjectType.Tablespace)
            {
                timeUnit = comboBoxTsTimeUnit.Text;
            }
            else if (objectType == GraphObjectType.Table)
            {
                timeUnit = comboBoxTbTimeUnit.Text;
            }
            else if (objectType == GraphObjectType.Index)
            {
                timeUnit = comboBoxIxTimeUnit.Text;
            }
            
            // Most units use the current culture's patterns, so labels follow regional settings;
            // for en-US, Hour gives "M/d/yyyy h:mm tt". Millisecond, Quarter and Year use fixed
            // patterns, and Hour and Minute share one.
            switch ((DateTimeMeasureUnit)DateTimeMeasureUnit.Parse(typeof(DateTimeMeasureUnit), timeUnit, true))
            {
                case DateTimeMeasureUnit.Day:
                    argumentScaleTypeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                    break;
                case DateTimeMeasureUnit.Hour:
                    argumentScaleTypeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
                    break;
                case DateTimeMeasureUnit.Millisecond:
                    argumentScaleTypeFormat = "dd.MM.yyyy HH:mm:ss fff";
                    break;
                case DateTimeMeasureUnit.Minute:
                    argumentScaleTypeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
                    break;
                case DateTimeMeasureUnit.Month:
                    argumentScaleTypeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.MonthDayPattern;
                    break;
                case DateTimeMeasureUnit.Quarter:
                    argumentScaleTypeFormat = "MMMM yyyy";
                    break;
                case DateTimeMeasureUnit.Second:
                    argumentScaleTypeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
                    break;
                case DateTimeMeasureUnit.Week:
                    argumentScaleTypeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
                    break;
                case DateTimeMeasureUnit.Year:
                    argumentScaleTypeFormat = "yyyy";
                    break;
                default:
                    argumentScaleTypeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                    break;
            }

            // Only the chart of the given type is changed, and only if it and its diagram exist;
            // e.g. a Year unit sets "{A:yyyy}". A diagram that is neither XYDiagram nor
            // XYDiagram3D keeps its pattern.
            if (objectType == GraphObjectType.Tablespace && TSChart != null && TSChart.Diagram != null)
            {
                if (TSChart.Diagram is XYDiagram)
                    (TSChart.Diagram as XYDiagram).AxisX.Label.TextPattern = "{A:" + argumentScaleTypeFormat + "}";
                else if (TSChart.Diagram is XYDiagram3D)
                    (TSChart.Diagram as XYDiagram3D).AxisX.Label.TextPattern = "{A:" + argumentScaleTypeFormat + "}";
            }
            else if (objectType == GraphObjectType.Table && TBChart != null && TBChart.Diagram != null)
            {
                if (TBChart.Diagram is XYDiagram)
                    (TBChart.Diagram as XYDiagram).AxisX.Label.TextPattern = "{A:" + argumentScaleTypeFormat + "}";
                else if (TBChart.Diagram is XYDiagram3D)
                    (TBChart.Diagram as XYDiagram3D).AxisX.Label.TextPattern = "{A:" + argumentScaleTypeFormat + "}";
            }
            else if (objectType == GraphObjectType.Index && IXChart != null && IXChart.Diagram != null)
            {                 
                if (IXChart.Diagram is XYDiagram)
                    (IXChart.Diagram as XYDiagram).AxisX.Label.TextPattern = "{A:" + argumentScaleTypeFormat + "}";
                else if (IXChart.Diagram is XYDiagram3D)
                    (IXChart.Diagram as XYDiagram3D).AxisX.Label.TextPattern = "{A:" + argumentScaleTypeFormat + "}";
            }
        }
        #endregion

        #region Data Helper Methods
        /// <summary>
        /// Determines the number of Data Partitions for a given table
        /// </summary>
        /// <param name="Schema">Table Schema</param>
        /// <param name="Name">Table Name</param>
        /// <param name="Partition">Database Partition Num</param>
        /// <returns></returns>
        private int NumTableDataParts(string Schema, string Name, short Partition)
        {
            // Counts m_tables entries with the same schema, name and database partition;
            // duplicates each count, and no match returns 0.
            short cnt = 0;
            foreach (CaptureSpaceTableObject item in this.m_tables)
            {
                if (item.Schema == Schema && item.Name == Name && item.DbPartitionNum == Partition)
                {
                    cnt++;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Determine the number of data partitions
        /// </summary>
        /// <param name="Schema"></param>
        /// <param name="Name"></param>
        /// <param name="Partition"></param>
        /// <returns></returns>
        private int NumIndexDataParts(string Schema, string Name, short Partition)
        {
            // Same count as NumTableDataParts, but over m_indexes; SetIndexChart treats a result
            // above 1 as a data-partitioned index.
            short cnt = 0;
            foreach (CaptureSpaceIndexObject item in this.m_indexes)
            {
                if (item.Schema == Schema && item.Name == Name && item.DbPartitionNum == Partition)
                {
                    cnt++;
                }
            }
            return cnt;
        }
        #endregion

        #region Mouse Events

        /// <summary>
        ///  Toggle the series labels on a right click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TSChart_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a right click acts, and each series flips on its own: False becomes True, and
            // any other state, Default included, becomes False.
            if (e.Button == MouseButtons.Right)
            {
                foreach (Series s in TSChart.Series)
                {
                    if (s.LabelsVisibility == DevExpress.Utils.DefaultBoolean.False)
                    {
                        s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                    }
                    else
                    {
                        s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                    }
                }
            }
        }

        /// <summary>
        ///  Toggle the series labels on a right click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TBChart_MouseClick(object sender, MouseEventArgs e)
        {
            // Same right-click toggle as the tablespace chart, applied to the table chart's
            // series.
            if (e.Button == MouseButtons.Right)
            {
                foreach (Series s in TBChart.Series)
                {
                    if (s.LabelsVisibility == DevExpress.Utils.DefaultBoolean.False)
                    {
                        s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                    }
                    else
                    {
                        s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                    }
                }
            }
        }

        /// <summary>
        /// Right-click label toggle for the index chart, wired in CreateIndexChart; it works like
        /// the tablespace and table versions.
        /// </summary>
        private void IXChart_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                foreach (Series s in IXChart.Series)
                {
                    if (s.LabelsVisibility == DevExpress.Utils.DefaultBoolean.False)
                    {
                        s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                    }
                    else
                    {
                        s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                    }
                }
            }
        }


        /// <summary>
        /// On any check state change, labels are made visible on every index series; before the
        /// chart exists, nothing happens.
        /// </summary>
        private void cbIxSeriesLabels_CheckStateChanged(object sender, EventArgs e)
        {
            if (IXChart != null)
            {
                foreach (Series s in IXChart.Series)
                {
                    s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                }
            }
        }

        /// <summary>
        /// Applies the editor value as the zoom percent, e.g. 150 gives 150 percent; only a 3D
        /// diagram has a zoom percent, so 2D diagrams are left unchanged.
        /// </summary>
        private void edtTsZoomPercent_ValueChanged(object sender, EventArgs e)
        {
            if (TSChart != null && TSChart.Diagram is Diagram3D)
            {
                (TSChart.Diagram as Diagram3D).ZoomPercent = Convert.ToInt32(edtTsZoomPercent.Value);
            }
        }

        private void edtTbZoomPercent_ValueChanged(object sender, EventArgs e)
        {
            if (TBChart != null && TBChart.Diagram is Diagram3D)
            {
                (TBChart.Diagram as Diagram3D).ZoomPercent = Convert.ToInt32(edtTbZoomPercent.Value);
            }
        }

        /// <summary>
        /// Copies the zoom percent reached by user zooming back into the editor, so the editor and
        /// the 3D chart show the same value.
        /// </summary>
        private void TSGrowthChart_Zoom3D(object sender, ChartZoom3DEventArgs e)
        {
            if (TSChart.Diagram is Diagram3D)
            {
                edtTsZoomPercent.EditValue = (TSChart.Diagram as Diagram3D).ZoomPercent;
            }
        }

        /// <summary>
        /// Same zoom-to-editor sync as the tablespace chart, for the table chart and its editor.
        /// </summary>
        private void TBGrowthChart_Zoom3D(object sender, ChartZoom3DEventArgs e)
        {
            if (TBChart.Diagram is Diagram3D)
            {
                edtTbZoomPercent.EditValue = (TBChart.Diagram as Diagram3D).ZoomPercent;
            }
        }

        /// <summary>
        /// The label format is set first, then SetTsChart rebuilds the chart, and then the measure
        /// unit is set from the same combobox text.
        /// </summary>
        private void comboBoxTsTimeUnit_SelectedValueChanged(object sender, EventArgs e)
        {
            if (TSChart != null)
            {
                ConvertDateToTimeFormat(GraphObjectType.Tablespace);
                SetTsChart();
                if (TSChart.Diagram is XYDiagram)
                {
                    (TSChart.Diagram as XYDiagram).AxisX.DateTimeScaleOptions.MeasureUnit = (DateTimeMeasureUnit)DateTimeMeasureUnit.Parse(typeof(DateTimeMeasureUnit), comboBoxTsTimeUnit.Text, true);
                }
                else
                {
                    if (TSChart.Diagram is Diagram3D)
                    {
                        (TSChart.Diagram as XYDiagram3D).AxisX.DateTimeScaleOptions.MeasureUnit = (DateTimeMeasureUnit)DateTimeMeasureUnit.Parse(typeof(DateTimeMeasureUnit), comboBoxTsTimeUnit.Text, true);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the tablespace handler, this does not rebuild the table chart; only the measure
        /// unit and then the label pattern change.
        /// </summary>
        private void comboBoxTbTimeUnit_SelectedValueChanged(object sender, EventArgs e)
        {
            if (TBChart != null)
            {
                if (TBChart.Diagram is XYDiagram)
                {
                    (TBChart.Diagram as XYDiagram).AxisX.DateTimeScaleOptions.MeasureUnit = (DateTimeMeasureUnit)DateTimeMeasureUnit.Parse(typeof(DateTimeMeasureUnit), comboBoxTbTimeUnit.Text, true);
                }
                else if (TBChart.Diagram is Diagram3D)
                {
                    (TBChart.Diagram as XYDiagram3D).AxisX.DateTimeScaleOptions.MeasureUnit = (DateTimeMeasureUnit)DateTimeMeasureUnit.Parse(typeof(DateTimeMeasureUnit), comboBoxTbTimeUnit.Text, true);
                }

                ConvertDateToTimeFormat(GraphObjectType.Table);                
            }
        }
        #endregion
    }
}

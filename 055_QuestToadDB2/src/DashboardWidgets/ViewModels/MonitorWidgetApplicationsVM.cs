/*
 * Feeds a two-series live chart of connection counts from the newest row of the monitor data set,
 * and supplies fixed sample data for the widget preview. SetDataSource reads the last row of
 * tableDbaseAll and then, on the dispatcher, appends one point per series, keeping each series to
 * a rolling window of 20. SetColorPallete builds the palette only while none exists, so both
 * SetDataSource and SetPreviewViewModel can call it repeatedly.
 */
using DevExpress.Xpf.Charts;
using System;
using System.Data;
using System.Linq;
using Quest.Toad.DB2.DashboardWidgets.DataSets;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class MonitorWidgetApplicationsVM : MonitorWidgetVM
    {
        protected override void SetDataSource()
        {
            // The time is taken here rather than inside the queued action, so the label reflects
            // when the refresh was requested. "h:mm:ss" is a 12-hour clock without AM/PM, so
            // 13:05:09 shows as 1:05:09.
            string sNow = DateTime.Now.ToString("h:mm:ss");
            if (CurrDataSet.tableDbaseAll.Rows.Count < 1) return;
            if (Dispatcher != null)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    SetColorPallete();

                    // Checked again because the table may have changed or emptied between queuing
                    // and running on the dispatcher thread.
                    if (CurrDataSet == null || CurrDataSet.tableDbaseAll.Rows.Count < 1) return;
                    DataRow dr = CurrDataSet.tableDbaseAll.Rows[CurrDataSet.tableDbaseAll.Rows.Count - 1];
                    if (dr == null) return;

                    // Drop the oldest point before appending, so a full series of 20 stays at 20
                    // instead of growing.
                    if (PointsValue1.Count >= 20) PointsValue1.RemoveAt(0);
                    if (PointsValue2.Count >= 20) PointsValue2.RemoveAt(0);

                    SeriesPoint p1 = new
                        SeriesPoint(sNow, Convert.ToDouble(dr["ApplsCurCons"]));
                    PointsValue1.Add(p1);
                    NotifyPropertyChanged("PointsValue1");
                    PointName1 = "Connections";

                    SeriesPoint p2 = new
                        SeriesPoint(sNow, Convert.ToDouble(dr["ActiveInDB2"]));
                    PointsValue2.Add(p2);
                    NotifyPropertyChanged("PointsValue2");
                    PointName2 = "Active in DB2";
                }));
            }
        }

        /// <summary>
        /// The palette is created only while Palette is null, so later calls leave the existing
        /// colours unchanged.
        /// </summary>
        private void SetColorPallete()
        {
            if (Palette == null)
            {
                Palette = new CustomPalette();
                Palette.Colors.Add((System.Windows.Media.Color)Resources["cBlue"]);
                Palette.Colors.Add((System.Windows.Media.Color)Resources["cBlueDark"]);
            }
        }

        /// <summary>
        /// Replaces any existing points with three fixed samples at 30, 20 and 10 minutes before
        /// now, without reading the data set.
        /// </summary>
        public override void SetPreviewViewModel()
        {
            SetColorPallete();
            PointsValue1.Clear();
            PointsValue2.Clear();

            string sTime;
            sTime = DateTime.Now.Subtract(TimeSpan.FromMinutes(30)).ToString("h:mm:ss");
            PointsValue1.Add(new SeriesPoint(sTime, 1));
            PointsValue2.Add(new SeriesPoint(sTime, 3));

            sTime = DateTime.Now.Subtract(TimeSpan.FromMinutes(20)).ToString("h:mm:ss");
            PointsValue1.Add(new SeriesPoint(sTime, 2));
            PointsValue2.Add(new SeriesPoint(sTime, 5));

            sTime = DateTime.Now.Subtract(TimeSpan.FromMinutes(10)).ToString("h:mm:ss");
            PointsValue1.Add(new SeriesPoint(sTime, 3));
            PointsValue2.Add(new SeriesPoint(sTime, 7));
        }

    }
}

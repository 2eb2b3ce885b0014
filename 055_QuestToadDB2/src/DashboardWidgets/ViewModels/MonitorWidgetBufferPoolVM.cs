using DevExpress.Xpf.Charts;
using System;
using System.Data;
using System.Linq;
using Quest.Toad.DB2.DashboardWidgets.DataSets;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class MonitorWidgetBufferPoolVM : MonitorWidgetVM
    {
        protected override void SetDataSource()
        {
            // Taken before queuing, so all four points of one refresh share this label. The format
            // is 12-hour without AM/PM.
            string sNow = DateTime.Now.ToString("h:mm:ss");
            if (CurrDataSet.tableDbaseAll.Rows.Count < 1) return;
            if (Dispatcher != null)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    SetColorPallete();

                    // Rechecked on the dispatcher thread because the data set may have changed
                    // after the action was queued.
                    if (CurrDataSet == null || CurrDataSet.tableDbaseAll.Rows.Count < 1) return;
                    DataRow dr = CurrDataSet.tableDbaseAll.Rows[CurrDataSet.tableDbaseAll.Rows.Count - 1];
                    if (dr == null) return;

                    // All four series are trimmed even when row or column data is missing further
                    // down. A series that gets no new point therefore shrinks by one per refresh:
                    // with 20 points and an empty RowDataHitRate, PointsValue3 drops to 19.
                    if (PointsValue1.Count >= 20) PointsValue1.RemoveAt(0);
                    if (PointsValue2.Count >= 20) PointsValue2.RemoveAt(0);
                    if (PointsValue3.Count >= 20) PointsValue3.RemoveAt(0);
                    if (PointsValue4.Count >= 20) PointsValue4.RemoveAt(0);

                    string overall = dr["OverallHitRate"].ToString();
                    string index = dr["IndexHitRate"].ToString();
                    string row = dr["RowDataHitRate"].ToString();
                    string col = dr["ColDataHitRate"].ToString();

                    SeriesPoint p1 = new
                        SeriesPoint(sNow, Convert.ToDouble(overall));
                    PointsValue1.Add(p1);
                    NotifyPropertyChanged("PointsValue1");
                    PointName1 = "Overall";

                    SeriesPoint p2 = new
                        SeriesPoint(sNow, Convert.ToDouble(index));
                    PointsValue2.Add(p2);
                    NotifyPropertyChanged("PointsValue2");
                    PointName2 = "Index";

                    // When the row or column rate is absent, its series gets no point and its
                    // PointName is not set on this refresh.
                    if (!string.IsNullOrEmpty(row))
                    {

                        SeriesPoint p3 = new
                            SeriesPoint(sNow, Convert.ToDouble(row));
                        PointsValue3.Add(p3);
                        NotifyPropertyChanged("PointsValue3");
                        PointName3 = "Row data";
                    }

                    if (!string.IsNullOrEmpty(col))
                    {

                        SeriesPoint p4 = new
                            SeriesPoint(sNow, Convert.ToDouble(col));
                        PointsValue4.Add(p4);
                        NotifyPropertyChanged("PointsValue4");
                        PointName4 = "Col data";
                    }
                }));
            }
        }

        /// <summary>
        /// The four colours are added only on the first call, in the order blue, yellow, green,
        /// dark red.
        /// </summary>
        private void SetColorPallete()
        {
            if (Palette == null)
            {
                Palette = new CustomPalette();
                Palette.Colors.Add((System.Windows.Media.Color)Resources["cBlue"]);
                Palette.Colors.Add((System.Windows.Media.Color)Resources["cYellow"]);
                Palette.Colors.Add((System.Windows.Media.Color)Resources["cGreen"]);
                Palette.Colors.Add((System.Windows.Media.Color)Resources["cDarkRed"]);
            }
        }

        /// <summary>
        /// Clears all four series first, so repeated preview calls replace the samples instead of
        /// accumulating them. It then adds three fixed points per series at 30, 20 and 10 minutes
        /// ago.
        /// </summary>
        public override void SetPreviewViewModel()
        {
            SetColorPallete();
            PointsValue1.Clear();
            PointsValue2.Clear();
            PointsValue3.Clear();
            PointsValue4.Clear();
            string sTime;
            sTime = DateTime.Now.Subtract(TimeSpan.FromMinutes(30)).ToString("h:mm:ss");
            PointsValue1.Add(new SeriesPoint(sTime, 2));
            PointsValue2.Add(new SeriesPoint(sTime, 3));
            PointsValue3.Add(new SeriesPoint(sTime, 4));
            PointsValue4.Add(new SeriesPoint(sTime, 5));

            sTime = DateTime.Now.Subtract(TimeSpan.FromMinutes(20)).ToString("h:mm:ss");
            PointsValue1.Add(new SeriesPoint(sTime, 2));
            PointsValue2.Add(new SeriesPoint(sTime, 2));
            PointsValue3.Add(new SeriesPoint(sTime, 1));
            PointsValue4.Add(new SeriesPoint(sTime, 6));

            sTime = DateTime.Now.Subtract(TimeSpan.FromMinutes(10)).ToString("h:mm:ss");
            PointsValue1.Add(new SeriesPoint(sTime, 3));
            PointsValue2.Add(new SeriesPoint(sTime, 5));
            PointsValue3.Add(new SeriesPoint(sTime, 2));
            PointsValue4.Add(new SeriesPoint(sTime, 3));
        }

    }
}

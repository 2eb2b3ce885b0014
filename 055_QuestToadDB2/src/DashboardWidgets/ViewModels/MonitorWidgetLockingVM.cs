using DevExpress.Xpf.Charts;
using System;
using System.Data;
using System.Linq;
using Quest.Toad.DB2.DashboardWidgets.DataSets;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class MonitorWidgetLockingVM : MonitorWidgetVM
    {
        protected override void SetDataSource()
        {
            // One label shared by all four points of this refresh. It uses a 12-hour clock, so
            // 14:30:00 becomes 2:30:00.
            string sNow = DateTime.Now.ToString("h:mm:ss");
            if (CurrDataSet.tableDbaseAll.Rows.Count < 1) return;
            if (Dispatcher != null)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    SetColorPallete();

                    // Repeated on the dispatcher thread because the table may have been emptied or
                    // replaced after queuing.
                    if (CurrDataSet == null || CurrDataSet.tableDbaseAll.Rows.Count < 1) return;
                    DataRow dr = CurrDataSet.tableDbaseAll.Rows[CurrDataSet.tableDbaseAll.Rows.Count - 1];
                    if (dr == null) return;

                    // Every series gets a new point below, so trimming the oldest here holds each
                    // series at no more than 20.
                    if (PointsValue1.Count >= 20) PointsValue1.RemoveAt(0);
                    if (PointsValue2.Count >= 20) PointsValue2.RemoveAt(0);
                    if (PointsValue3.Count >= 20) PointsValue3.RemoveAt(0);
                    if (PointsValue4.Count >= 20) PointsValue4.RemoveAt(0);

                    // Each series name is reassigned on every refresh, right after its point is
                    // added.
                    SeriesPoint p1 = new
                        SeriesPoint(sNow, Convert.ToDouble(dr["Deadlocks"]));
                    PointsValue1.Add(p1);
                    NotifyPropertyChanged("PointsValue1");
                    PointName1 = "Deadlocks";
                    SeriesPoint p2 = new
                        SeriesPoint(sNow, Convert.ToDouble(dr["DeadlockRollbacks"]));
                    PointsValue2.Add(p2);
                    NotifyPropertyChanged("PointsValue2");
                    PointName2 = "Rollbacks";
                    SeriesPoint p3 = new
                        SeriesPoint(sNow, Convert.ToDouble(dr["Timeouts"]));
                    PointsValue3.Add(p3);
                    NotifyPropertyChanged("PointsValue3");
                    PointName3 = "Timeouts";
                    SeriesPoint p4 = new
                        SeriesPoint(sNow, Convert.ToDouble(dr["LocksHeld"]));
                    PointsValue4.Add(p4);
                    NotifyPropertyChanged("PointsValue4");
                    PointName4 = "Locks Held";
                }));
            }
        }

        /// <summary>
        /// Built once while Palette is null. The colours are added in the order dark red, blue,
        /// green, yellow.
        /// </summary>
        private void SetColorPallete()
        {
            if (Palette == null)
            {
                Palette = new CustomPalette();
                Palette.Colors.Add((System.Windows.Media.Color)Resources["cDarkRed"]);
                Palette.Colors.Add((System.Windows.Media.Color)Resources["cBlue"]);
                Palette.Colors.Add((System.Windows.Media.Color)Resources["cGreen"]);
                Palette.Colors.Add((System.Windows.Media.Color)Resources["cYellow"]);
            }
        }

        /// <summary>
        /// Clears all four series, then adds three fixed points each at 30, 20 and 10 minutes
        /// before now, independent of any monitor data.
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
            PointsValue2.Add(new SeriesPoint(sTime, 4));
            PointsValue3.Add(new SeriesPoint(sTime, 1));
            PointsValue4.Add(new SeriesPoint(sTime, 6));

            sTime = DateTime.Now.Subtract(TimeSpan.FromMinutes(10)).ToString("h:mm:ss");
            PointsValue1.Add(new SeriesPoint(sTime, 3));
            PointsValue2.Add(new SeriesPoint(sTime, 6));
            PointsValue3.Add(new SeriesPoint(sTime, 2));
            PointsValue4.Add(new SeriesPoint(sTime, 8));
        }

    }
}

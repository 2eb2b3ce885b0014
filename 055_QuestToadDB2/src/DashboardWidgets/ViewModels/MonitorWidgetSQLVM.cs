/*
 * Feeds a three-series live chart of static SQL statements, dynamic SQL statements and
 * transactions, using the newest row of the current monitor data set. Each SetDataSource call
 * appends one timestamped point per series on the UI thread and keeps each series to at most 20
 * points. The palette is created lazily, once, from three named color resources. The preview fills
 * the same series with fixed sample points.
 */
using System;
using DevExpress.Xpf.Charts;
using Quest.Toad.MonitorClientLib.ViewModels;
using System.Windows.Media;
using System.Data;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class MonitorWidgetSQLVM : MonitorWidgetVM
    {
        protected override void SetDataSource()
        {
            // The label is captured before dispatching, so it reflects the time of the call rather
            // than the time the point is drawn. The "h:mm:ss" format is 12-hour with no AM/PM
            // marker, so 1:05 AM and 1:05 PM produce the same label.
            string sNow = DateTime.Now.ToString("h:mm:ss");
            if (CurrDataSet.tableDbaseAll.Rows.Count < 1) return;
            this.Dispatcher?.BeginInvoke(new Action(() =>
            {
                SetColorPallete();
                if (CurrDataSet == null || CurrDataSet.tableDbaseAll.Rows.Count < 1)
                    return;
                DataRow dataRow;
                // Only the last row is charted. Earlier rows in the table are not read.
                dataRow = CurrDataSet.tableDbaseAll.Rows[CurrDataSet.tableDbaseAll.Rows.Count - 1];
                if (dataRow == null) return;
                // Removing the oldest point before adding keeps each series at 20 points at most.
                // When 20 are present, one is dropped and the new point makes 20 again.
                if (PointsValue1.Count >= 20)
                    PointsValue1.RemoveAt(0);
                if (PointsValue2.Count >= 20)
                    PointsValue2.RemoveAt(0);
                if (PointsValue3.Count >= 20)
                    PointsValue3.RemoveAt(0);
                SeriesPoint point1 = new SeriesPoint(sNow, Convert.ToDouble(dataRow["StaticSqlStmts"]));
                PointsValue1.Add(point1);
                // The change is raised explicitly after each Add, so bindings that read the
                // property rather than the collection also refresh.
                NotifyPropertyChanged("PointsValue1");
                PointName1 = "Static";
                SeriesPoint point2 = new SeriesPoint(sNow, Convert.ToDouble(dataRow["DynamicSqlStmts"]));
                PointsValue2.Add(point2);
                NotifyPropertyChanged("PointsValue2");
                PointName2 = "Dynamic";
                SeriesPoint point3 = new SeriesPoint(sNow, Convert.ToDouble(dataRow["Transactions"]));
                PointsValue3.Add(point3);
                NotifyPropertyChanged("PointsValue3");
                PointName3 = "Transactions";
            }));
        }
        
        private void SetColorPallete()
        {
            // Creating the palette only when it is null lets both SetDataSource and the preview
            // call this method repeatedly without adding duplicate colors.
            if (Palette == null)
            {
                Palette = new CustomPalette();
                Palette.Colors.Add((Color) this.Resources["cBlue"]);
                Palette.Colors.Add((Color) this.Resources["cBlueDark"]);
                Palette.Colors.Add((Color) this.Resources["cTeal"]);
            }
        }

        public override void SetPreviewViewModel()
        {
            SetColorPallete();
            // Clearing first lets the preview be rebuilt without piling up points. The three
            // samples are spaced 10 minutes apart, ending 10 minutes before now.
            PointsValue1.Clear();
            PointsValue2.Clear();
            PointsValue3.Clear();

            string sNow = DateTime.Now.Subtract(TimeSpan.FromMinutes(30)).ToString("h:mm:ss");
            PointsValue1.Add(new SeriesPoint(sNow, 2));
            PointsValue2.Add(new SeriesPoint(sNow, 3));
            PointsValue3.Add(new SeriesPoint(sNow, 4));

            sNow = DateTime.Now.Subtract(TimeSpan.FromMinutes(20)).ToString("h:mm:ss");
            PointsValue1.Add(new SeriesPoint(sNow, 3));
            PointsValue2.Add(new SeriesPoint(sNow, 7));
            PointsValue3.Add(new SeriesPoint(sNow, 1));

            sNow = DateTime.Now.Subtract(TimeSpan.FromMinutes(10)).ToString("h:mm:ss");
            PointsValue1.Add(new SeriesPoint(sNow, 3));
            PointsValue2.Add(new SeriesPoint(sNow, 7));
            PointsValue3.Add(new SeriesPoint(sNow, 2));
        }
    }
}
